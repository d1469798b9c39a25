/*
 * A Windows Forms user control, visible to COM and raising the events of ITestBenchEvents, that
 * collects the operator's per-slot choices for a bench run. Init builds one ctlMeterReady row per
 * slot. All rows share one MeterBatch and one cancellation token, and each row is started. The
 * first time a row reports a state change with its OrderNumber set, its pre-adjustment and
 * flow-calibration choices are preselected on the UI thread from the DefaultSettings rules. The
 * start button clears the waiting flag and raises OnUserInputDone, and the host then reads the
 * choices through the Get methods or GetContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;
using Jaltelio.Common.Logic.ProductionOrderCore.OrderData;
using PelmeZa.DataPackage;
using PelmeZa.Enums;

namespace PelmeZa
{
    /// <summary>
    /// The bench's selection screen: one ctlMeterReady row per slot checks its meter, the operator
    /// picks per slot what to do and presses start. The choices are preselected from DefaultSettings.
    /// </summary>
    [Guid("5AD5DDCB-6CAE-4BB8-8B77-D87C06E06399")]
    [ComSourceInterfaces(typeof(ITestBenchEvents))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class ctlTestBench : UserControl, ICtlTestBench
    {
        public delegate void OnUserInputDoneDelegate();

        /// <summary>
        /// Raised by btnStart_Click only after both flags are set, so a handler that calls
        /// GetWatingForDecision already sees false.
        /// </summary>
        public event OnUserInputDoneDelegate OnUserInputDone;

        /// <summary>
        /// Replaced in Init; until then the getters and GetContainer read a default
        /// DefaultSettings.
        /// </summary>
        private DefaultSettings settings = new DefaultSettings();
        /// <summary>
        /// Kept in slot order, so index slot - 1 holds that slot's row; Row depends on this.
        /// </summary>
        private readonly List<ctlMeterReady> rows = new List<ctlMeterReady>();
        /// <summary>
        /// Rows whose preselection has already been queued, so each row gets its choices at most
        /// once and later state changes do not overwrite them.
        /// </summary>
        private readonly HashSet<ctlMeterReady> infoApplied = new HashSet<ctlMeterReady>();
        /// <summary>
        /// One token for all rows, cancelled in Dispose.
        /// </summary>
        private readonly CancellationTokenSource Stop = new CancellationTokenSource();
        private readonly MeterBatch batch = new MeterBatch("TestBench");
        /// <summary>
        /// Starts true and is cleared only by the start button; nothing sets it back.
        /// </summary>
        private bool watingForDecision = true;
        private bool directStart;

        public ctlTestBench()
        {
            InitializeComponent();
        }

        public void Init(int Slots, int TestBenchId, int UserId, bool Research)
        {
            // Only these three values are set; every other setting keeps the DefaultSettings
            // default.
            this.settings = new DefaultSettings() { TestBenchId = TestBenchId, UserId = UserId, Research = Research };
            // Slots are numbered from 1; a count of zero or less creates no rows, and the slot
            // getters then return their fallbacks.
            for (int slot = 1; slot <= Slots; slot++)
            {
                var row = new ctlMeterReady();
                row.SetSlot(slot, this.batch);
                row.SetCalibrationTarget(this.settings.FlowAdjustmentTarget);
                // The lambda captures this iteration's row, so each handler passes its own row and
                // ignores the sender.
                row.OnStateChanged += (sender, e) => this.Row_OnStateChanged(row);
                this.rows.Add(row);
                this.pnlRows.Controls.Add(row);
            }
            // Rows are started only after every row has been created and added to the panel, all
            // with the same token and settings.
            this.rows.ForEach(row => row.Start(this.Stop.Token, false, this.settings));
        }

        /// <summary>
        /// A row's choices are preselected once its meter is detected: Always selects, Never leaves
        /// off, OnlyforFirstTime selects unless the meter info shows that the step was done before
        /// (a pre-adjustment in the last bench state, a flow calibration run).
        /// </summary>
        private void Row_OnStateChanged(ctlMeterReady row)
        {
            // OrderNumber is set once the meter info service knows the row's meter.
            lock (this.infoApplied)
            {
                // HashSet.Add returns false for a row already handled, so repeated events return
                // here; the lock keeps two concurrent events for one row from both passing.
                if (row.OrderNumber == null || !this.infoApplied.Add(row))
                {
                    return;
                }
            }
            // BeginInvoke queues the setters on the control's UI thread and does not block the
            // thread that raised the event.
            this.BeginInvoke(new Action(() =>
            {
                // A last bench state of 21 to 30 counts as pre-adjusted before: with
                // OnlyforFirstTime, state 25 leaves the choice off, while 20 or 31 selects it.
                row.SetPreadjustmentValue(Preselect(this.settings.PreAdjustment, row.LastTestBechState > 20 && row.LastTestBechState <= 30));
                // Any non-empty CalibrationRun counts as calibrated before.
                row.SetFlowCalibration(Preselect(this.settings.Adjustment, !string.IsNullOrEmpty(row.CalibrationRun)));
            }));
        }

        private static bool Preselect(DefaultSettings.DetectedMeterEnum rule, bool doneBefore)
        {
            switch (rule)
            {
                case DefaultSettings.DetectedMeterEnum.Always: return true;
                case DefaultSettings.DetectedMeterEnum.OnlyforFirstTime: return !doneBefore;
                // Never, and any other enum value, leave the choice off.
                default: return false;
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            this.watingForDecision = false;
            this.directStart = true;
            this.OnUserInputDone?.Invoke();
        }

        public object GetContainer()
        {
            // Uses the first row whose slot has a meter present, or else the first row; with no
            // rows, present is null and MeterSize falls back to its default.
            var present = this.rows.FirstOrDefault(r => this.GetSlotPresent(r.GetMeterTestSettings().Slot)) ?? this.rows.FirstOrDefault();
            // WatingForDecision is copied at call time, so a container built before start keeps
            // true.
            return new TestSetupContainer()
            {
                TempSouce = this.settings.Temp,
                MeterSize = present?.Metersize ?? default(MeterSize),
                DelayInSBeforStart = this.settings.Delay,
                AllChanelsRequired = this.settings.AllChnlsReq,
                ProductionMode = !this.settings.Research,
                WatingForDecision = this.watingForDecision,
                meterTestSettings = this.rows.Select(r => r.GetMeterTestSettings()).ToArray()
            };
        }

        public void Kill()
        {
            // Goes through Dispose(bool), which cancels the rows' checks and disposes the batch.
            this.Dispose();
        }

        public bool GetWatingForDecision()
        {
            return this.watingForDecision;
        }

        public bool GetDirectStart()
        {
            return this.directStart;
        }

        public TempSouceType GetTempSouce()
        {
            return this.settings.Temp;
        }

        public int GetMeterSize()
        {
            // Builds a whole container only to take its meter size, which then goes through
            // MeterSizeConverter with false.
            return MeterSizeConverter.ConvertToOrder(((TestSetupContainer)this.GetContainer()).MeterSize, false);
        }

        public int GetDelayInSBeforStart()
        {
            return this.settings.Delay;
        }

        public bool GetAllChanelsRequired()
        {
            return this.settings.AllChnlsReq;
        }

        public bool GetProductionMode()
        {
            return !this.settings.Research;
        }

        public bool GetSlotPresent(int slot)
        {
            var pcbId = this.Row(slot)?.PcbId;
            // Null, empty or "-" means no meter; a slot out of range gives a null row and
            // therefore false.
            return !string.IsNullOrEmpty(pcbId) && pcbId != "-";
        }

        public string GetSlotSerialNr(int slot)
        {
            // For a slot out of range, this getter and the next four return "", false or 0.
            return this.Settings(slot)?.SerialNr ?? "";
        }

        public bool GetSlotFlowAdjustment(int slot)
        {
            return this.Settings(slot)?.FlowAdjustment ?? false;
        }

        public decimal GetFlowAdjustmentTarget(int slot)
        {
            return this.Settings(slot)?.FlowAdjustmentTarget ?? 0;
        }

        public bool GetPreAdjustment(int slot)
        {
            return this.Settings(slot)?.PreAdjustment ?? false;
        }

        public bool GetFlowTesting(int slot)
        {
            return this.Settings(slot)?.FlowTesting ?? false;
        }

        public bool GetSlotFlowAdjustmentAny()
        {
            // This and the next two getters are false when there are no rows.
            return this.rows.Any(r => r.GetMeterTestSettings().FlowAdjustment);
        }

        public bool GetPreAdjustmentAny()
        {
            return this.rows.Any(r => r.GetMeterTestSettings().PreAdjustment);
        }

        public bool GetSlotFlowTestingAny()
        {
            return this.rows.Any(r => r.GetMeterTestSettings().FlowTesting);
        }

        private ctlMeterReady Row(int slot)
        {
            // Converts a 1-based slot to an index: slot 3 gives rows[2], while 0 or anything above
            // the row count gives null.
            return slot >= 1 && slot <= this.rows.Count ? this.rows[slot - 1] : null;
        }

        private MeterTestSettings Settings(int slot)
        {
            return this.Row(slot)?.GetMeterTestSettings();
        }

        /// <summary>
        /// Ends the rows' checks before the rows are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.Stop.Cancel();
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Runs on every Dispose call, whether or not disposing is true, and comes after the
            // cancel above.
            this.batch.Dispose();
            base.Dispose(disposing);
        }
    }
}
