/*
 * A WinForms user control, exposed to COM, that searches numbered slots for meters and shows each
 * slot's progress in a grid. Init builds the slot list, and Start (or the search button) runs
 * search on a background task. search sets up one GenesisMeter per slot from the config file into
 * a fresh MeterBatch, then runs one task per meter that reads its PCB id and asks a web service
 * for the serial number mapped to it. Results go into parallel status, error and serial arrays
 * indexed by slot position, which UpdateUi renders through Invoke. The take button cancels a
 * running search, marks the control done and raises OnSearchCompleted; callers then read
 * GetSerialNumber and GetErrorText.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NLog;
using Jaltelio.Common.CommonCore.Configuration;
using Jaltelio.Common.Utils.Logging;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.Registers;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;
using Jaltelio.Common.CommonCore;
using Jaltelio.Common.Hardware.Interfaces.Ports.PortCore;
using Jaltelio.Common.Logic.SoftwareAccessHelper;
using Newtonsoft.Json;
namespace PelmeZa
{
  [Guid("34DE1F5F-BC96-4A28-9ED3-87C1A3E00920")]
  [ComSourceInterfaces(typeof(ICtlAutoDetect))]
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  public class ctlAutoDetect : UserControl, ICtlAutoDetect, IDisposable
  {
    public ctlAutoDetect()
    {
      _logger = NLogHelper.CreateOrGetMultiLogger("ctlBatch", "", "Batch", "", "");
      _logger.Info("start construct ctlAutoDetect");
      InitializeComponent();
    }

    public bool IsDone()
    {
      return isDone;
    }

    #pragma warning disable CS0169
    #pragma warning disable CS0067
    public event EventHandler ErrorOnSlot;

    private event OnSearchCompletedDelegate OnSearchCompleted;

    /// <summary>
    /// Slot is a slot number from Init, not an array index. The result is empty for an unknown
    /// slot, before any search, or when no mapping was found for that slot.
    /// </summary>
    public string GetSerialNumber(int Slot)
    {
      int index = getSlotIndex(Slot);
      if (index == -1 || slotSerialNumbers == null || slotSerialNumbers.Length <= index || slotSerialNumbers[index] == null)
      {
        _logger.Info(string.Format("GetSerialNumber for slot {0} return Empty", Slot));
        return string.Empty;
      }

      _logger.Info(string.Format("GetSerialNumber for slot {0} return {1}", Slot, slotSerialNumbers[index]));
      return slotSerialNumbers[index];
    }

    public string GetErrorText(int Slot)
    {
      int index = getSlotIndex(Slot);
      // Empty for an unknown slot, before any search, or when the last search recorded no error.
      if (index == -1 || slotErrors == null || slotErrors.Length <= index || slotErrors[index] == null)
      {
        return string.Empty;
      }

      return slotErrors[index].Message;
    }

    /// <summary>
    /// Slot numbers are 1-based: Init(3) gives slots {1, 2, 3}, so slot 2 sits at index 1. The
    /// result arrays are not resized here; the next search recreates them.
    /// </summary>
    public void Init(int Slots)
    {
      _logger.Info(string.Format("Init {0} Slots", Slots));
      slots = new int[Slots];
      for (int i = 0; i < Slots; i++)
      {
        slots[i] = i + 1;
      }
    }

    public void Start()
    {
      // Only one search runs at a time. If the previous task is still running, no new one starts
      // and isDone is set to true instead.
      if (searchTask == null || searchTask.IsCompleted)
      {
        // A new token source is needed for each run, because a cancelled source stays cancelled.
        Stop = new CancellationTokenSource();
        isDone = false;
        // Invoke runs the lambda on the UI thread and blocks until it finishes, so Start can be
        // called from a non-UI thread; it needs the control's handle to exist.
        Invoke(new Action(() =>
        {
          btnSearch.Enabled = false;
          btnTake.Enabled = false;
        } ));
        searchTask = new Task(delegate()
        {
          search(Stop.Token);
        }, Stop.Token);

        searchTask.Start();
        return;
      }

      isDone = true;
    }

    /// <summary>
    /// Rows are built on the calling thread from the arrays that search allocated, and only the
    /// grid update is marshalled to the UI thread.
    /// </summary>
    private void UpdateUi()
    {
      var dgvData = new List<object[]>();
      foreach (int slot in slots)
      {
        string text = slotStatus[getSlotIndex(slot)];
        Exception ex = slotErrors[getSlotIndex(slot)];
        // A slot with no status shows "None". A recorded error is appended, so a failed setup
        // shows "None[error]".
        if (string.IsNullOrEmpty(text))
        {
          text = "None";
        }

        if (ex != null)
        {
          text += "[error]";
        }

        dgvData.Add(new object[]
        {
            slot,
            text
        });
      }

      Invoke(new Action(() =>
      {
        dgvDetect.Rows.Clear();
        foreach (var row in dgvData)
        {
          dgvDetect.Rows.Add(row);
        }
      } ));
    }

    private void btnSearch_Click(object sender, EventArgs e)
    {
      Start();
    }

    /// <summary>
    /// Returns the array position of a slot number, or -1 if the slot is unknown (every slot before
    /// Init).
    /// </summary>
    private int getSlotIndex(int Slot)
    {
      int index = 0;
      foreach (int slot in slots ?? new int[0])
      {
        if (Slot == slot)
        {
          return index;
        }

        index++;
      }

      return -1;
    }

    private void search(CancellationToken cancellation)
    {
      _logger.Info("start search");
      if (slots == null)
      {
        _logger.Info("search was not initialized");
        // The buttons that Start disabled are enabled again.
        Invoke(new Action(() =>
        {
          btnSearch.Enabled = true;
          btnTake.Enabled = true;
        } ));
        throw new ApplicationException("Not Init");
      }

      // The arrays are recreated for every run, so results from an earlier search are discarded.
      slotErrors = new Exception[slots.Length];
      slotStatus = new string[slots.Length];
      slotSerialNumbers = new string[slots.Length];
      var list = new List<Task>();
      if (batch != null)
      {
        batch.Dispose();
      }

      batch = new MeterBatch("");
      // The setup loop iterates a snapshot of the slot list.
      int[] slotsCopy = slots.Clone() as int[];
      foreach (int slot in slotsCopy)
      {
        try
        {
          // Cancellation during setup returns before any meter is queried.
          if (cancellation.IsCancellationRequested)
          {
            return;
          }

          var genesisMeter = new GenesisMeter();
          _logger.Info(string.Format("Try to setup meter at slot {0}", slot));
          genesisMeter.SetupFromConfigFile(slot, true);
          batch.AddMeter(genesisMeter);
        }
        catch (Exception ex)
        {
          // A slot whose setup fails is not added to the batch, so it gets no search task; only
          // its error is kept.
          slotStatus[getSlotIndex(slot)] = "None";
          slotErrors[getSlotIndex(slot)] = ex;
          _logger.Error(ex, string.Format("failed to setup slot setup task at slot {0}", slot));
        }
      }
      // This first refresh shows setup failures before the PCB queries begin.
      UpdateUi();
      foreach (IMeter meter in batch.ListOfMeters)
      {
        var searchSlot = meter as GenesisMeter;
        if (searchSlot != null)
        {
          try
          {
            // Tasks are created unstarted and all started together below. Each task catches its
            // own exceptions, so WaitAll is not expected to throw for a failing slot.
            var item = new Task(delegate()
            {
              try
              {
                if (!cancellation.IsCancellationRequested)
                {
                  SearchPcbId(searchSlot, searchSlot.Slot, cancellation);
                }
              }
              catch (Exception ex)
              {
                _logger.Error(ex, string.Format("failed to setup meter at slot {0}", searchSlot.Slot));
                slotStatus[getSlotIndex(searchSlot.Slot)] = "None";
                slotErrors[getSlotIndex(searchSlot.Slot)] = ex;
              }
            } );
            list.Add(item);
          }
          catch (Exception ex2)
          {
            slotStatus[getSlotIndex(searchSlot.Slot)] = "None";
            slotErrors[getSlotIndex(searchSlot.Slot)] = ex2;
            _logger.Error(ex2, string.Format("failed to start slot setup task at slot {0}", searchSlot.Slot));
          }
        }
      }

      list.ForEach(delegate(Task t)
      {
        t.Start();
      } );
      // This blocks the background thread until every slot task has finished, before the final
      // refresh.
      Task.WaitAll(list.ToArray());
      UpdateUi();
      // Setting batch to null lets the finally block in SearchPcbId skip RemoveMeter.
      batch.Dispose();
      batch = null;
      _logger.Info("Batch is disposed");
      Invoke(new Action(() =>
      {
        btnSearch.Enabled = true;
        btnTake.Enabled = true;
      } ));
    }

    /// <summary>
    /// Returns the first element of the JSON string array the service sends back; for example, a
    /// response ["SN1","ORD7"] gives "SN1". An empty pcbID, an empty response or any exception
    /// gives "".
    /// </summary>
    private string GetPcbMapping(string pcbID)
    {
      if (string.IsNullOrEmpty(pcbID))
      {
        return "";
      }

      string requestUri = ServiceUrls.MarriageServiceUrl() + "GetSerialNumberAndOrderNumber?PcbId=" + pcbID;
      try
      {
        string request = LocalWebRequest.GetRequest(requestUri, 2000, null, false);
        if (!string.IsNullOrEmpty(request))
        {
          return JsonConvert.DeserializeObject<string[]>(request)[0];
        }

        return "";
      }
      catch (Exception ex)
      {
        _logger.Error(ex, "failed to get pcb mapping for pcbid " + pcbID);
        return "";
      }
    }

    /// <summary>
    /// The status goes from "detect &lt;id&gt;" to either "found meter &lt;serial&gt;" or "no
    /// mapping found for PCBId &lt;id&gt;". An empty PCB id leaves the status null, which is shown
    /// as "None".
    /// </summary>
    private void SearchPcbId(GenesisMeter newTryMeter, int slot, CancellationToken cancellation)
    {
      try
      {
        if (cancellation.IsCancellationRequested)
        {
          return;
        }

        string pcbId = newTryMeter.GetPcbId();
        // Cancellation is checked again after the read, so a cancel that arrives during GetPcbId
        // skips the service lookup.
        if (cancellation.IsCancellationRequested)
        {
          return;
        }

        if (!string.IsNullOrEmpty(pcbId))
        {
          slotStatus[getSlotIndex(slot)] = "detect " + pcbId;
          string pcbMapping = GetPcbMapping(pcbId);
          if (!string.IsNullOrEmpty(pcbMapping))
          {
            slotStatus[getSlotIndex(slot)] = "found meter " + pcbMapping;
            slotSerialNumbers[getSlotIndex(slot)] = pcbMapping;
          }
          else
          {
            slotStatus[getSlotIndex(slot)] = "no mapping found for PCBId " + pcbId;
          }
        }
      }
      catch (Exception ex)
      {
        _logger.Error(ex, string.Format("failed to search pcbid at slot {0}", slot));
        // The error is recorded, but the status keeps whatever value it last had.
        slotErrors[getSlotIndex(slot)] = ex;
      }
      finally
      {
        // search sets batch to null once all slot tasks have finished, and btnTake_Click can
        // dispose it.
        if (batch != null)
        {
          batch.RemoveMeter(newTryMeter);
        }
      }
    }

    /// <summary>
    /// Empties and disposes the current batch, if any, and then disposes the control itself.
    /// </summary>
    public void Kill()
    {
      batch?.RemoveAllMeters();
      batch?.Dispose();
      Dispose();
    }

    private void btnTake_Click(object sender, EventArgs e)
    {
      // Cancellation only takes effect at the checks inside search and SearchPcbId, so Wait blocks
      // until the running task reaches one of them or finishes.
      if (searchTask != null && (searchTask.Status == TaskStatus.Running || searchTask.Status == TaskStatus.WaitingToRun))
      {
        Stop.Cancel();
        searchTask.Wait();
      }

      searchTask?.Dispose();
      // isDone becomes true even when no search ever ran.
      isDone = true;
      OnSearchCompleted?.Invoke();

      batch?.Dispose();
      btnTake.Enabled = false;
    }

    private void dgvDetect_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
    }

    private void ctlAutoDetect_Load(object sender, EventArgs e)
    {
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      dgvDetect = new DataGridView();
      btnSearch = new Button();
      btnTake = new Button();
      cSlot = new DataGridViewTextBoxColumn();
      cStatus = new DataGridViewTextBoxColumn();
      ((ISupportInitialize)dgvDetect).BeginInit();
      SuspendLayout();
      dgvDetect.AllowUserToAddRows = false;
      dgvDetect.AllowUserToDeleteRows = false;
      dgvDetect.AllowUserToResizeColumns = false;
      dgvDetect.AllowUserToResizeRows = false;
      dgvDetect.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
      dgvDetect.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
      dgvDetect.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      dgvDetect.Columns.AddRange(new DataGridViewColumn[] { cSlot, cStatus });
      dgvDetect.EditMode = DataGridViewEditMode.EditProgrammatically;
      dgvDetect.Enabled = false;
      dgvDetect.Location = new Point(3, 61);
      dgvDetect.Name = "dgvDetect";
      dgvDetect.ReadOnly = true;
      dgvDetect.RowHeadersVisible = false;
      dgvDetect.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
      dgvDetect.SelectionMode = DataGridViewSelectionMode.CellSelect;
      dgvDetect.ShowCellErrors = false;
      dgvDetect.Size = new Size(260, 241);
      dgvDetect.TabIndex = 0;
      dgvDetect.CellContentClick += new DataGridViewCellEventHandler(dgvDetect_CellContentClick);
      btnSearch.Location = new Point(3, 3);
      btnSearch.Name = "btnSearch";
      btnSearch.Size = new Size(256, 23);
      btnSearch.TabIndex = 1;
      btnSearch.Text = "Suchen";
      btnSearch.UseVisualStyleBackColor = true;
      btnSearch.Click += new EventHandler(btnSearch_Click);
      btnTake.Location = new Point(3, 32);
      btnTake.Name = "btnTake";
      btnTake.Size = new Size(256, 23);
      btnTake.TabIndex = 2;
      btnTake.Text = "Übernehmen";
      btnTake.UseVisualStyleBackColor = true;
      btnTake.Click += new EventHandler(btnTake_Click);
      cSlot.Frozen = true;
      cSlot.HeaderText = "Slot";
      cSlot.Name = "cSlot";
      cSlot.ReadOnly = true;
      cSlot.Width = 50;
      cStatus.Frozen = true;
      cStatus.HeaderText = "Status";
      cStatus.Name = "cStatus";
      cStatus.ReadOnly = true;
      cStatus.Width = 62;
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(btnTake);
      Controls.Add(btnSearch);
      Controls.Add(dgvDetect);
      Name = "ctlAutoDetect";
      Size = new Size(267, 305);
      Load += new EventHandler(ctlAutoDetect_Load);
      ((ISupportInitialize)dgvDetect).EndInit();
      ResumeLayout(false);
    }

    /// <summary>
    /// slotErrors, slotStatus and slotSerialNumbers are parallel arrays, sized to slots and indexed
    /// through getSlotIndex. The slot tasks write to them concurrently, each task at its own index.
    /// </summary>
    private Exception[] slotErrors;

    private int[] slots;

    private string[] slotStatus;

    private string[] slotSerialNumbers;

    private ILogger _logger;

    private bool isDone;

    private Task searchTask;

    /// <summary>
    /// Replaced on every Start. btnTake_Click cancels the current instance.
    /// </summary>
    private CancellationTokenSource Stop = new CancellationTokenSource();

    /// <summary>
    /// Replaced by each search and disposed when the search ends, by btnTake_Click or by Kill.
    /// </summary>
    private MeterBatch batch = new MeterBatch("");

    public delegate void OnSearchCompletedDelegate();

    private IContainer components;

    private DataGridView dgvDetect;

    private Button btnSearch;

    private Button btnTake;

    private DataGridViewTextBoxColumn cSlot;

    private DataGridViewTextBoxColumn cStatus;
  }
}
