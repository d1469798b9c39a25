using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore;
using Jaltelio.Common.Metrology.Measurements;

namespace PelmeZa
{
	[ComVisible(true)]
	[Guid("F8776118-8F65-4361-A7F2-6857621D5538")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces(typeof(ICtlBatch))]
	internal class easyBatch
	{
		private MeterBatch mb;
		private bool rawLogging;
		public void PrepareBatch(bool useRequest, bool rawLogging)
		{
			// Replaces any earlier batch, so meters added before this call are no longer part of
			// the batch.
			mb = new MeterBatch("");
			this.rawLogging = rawLogging;
		}

		public void AddMeter(string serialNumber, int slot)
		{
			GenesisMeter gmeter;
			gmeter = new GenesisMeter();
			gmeter.SerialNumber = serialNumber;
			
			// The meter is configured for its slot before it joins the batch, so the batch only
			// holds meters that are already set up.
			gmeter.SetupFromConfigFile(slot, true);

			gmeter.LogRawData(rawLogging);

			mb.AddMeter(gmeter);

		}

		public void PrepareMeters(double errorFrame, bool isAdjustment, bool IsFlyingStartStop)
		{
		}

		public void SetBatchInfos(double refFlowrate = 0.0, double refTestTime = 0.0, 
			double refFlowUncorrected = 0.0, int currentPulse = 0, double currentRefVolume = 0.0, 
			int remainingPulse = 0, string period = "-")
		{
		}

		public void StartMeasurement()
		{
			mb.MetersStartMeasurement();
		}

		public void StopMeasurement()
		{
			mb.MetersStopMeasurement();
		}

		//
		// Gets the measured volume of the meter in the given slot
		//
		public double GetVolume(int Slot, int Chnnl, double refVol, double doubleRefTime)
		{
			int retry = 0;
			var meter = mb.GetMeter(Slot);

			// Polls every 10 ms for up to 100 tries, so it waits about one second at most for the
			// meter to reach Completed before giving up.
			while ((meter.GetMeasurementState() != Jaltelio.Common.Metrology.Measurements.Consts.MeasurementStates.Completed) && (retry < 100))
			{
				Thread.Sleep(10);
				retry++;
			}

			if (meter.GetMeasurementState() == Jaltelio.Common.Metrology.Measurements.Consts.MeasurementStates.Completed)
			{
				return meter.GetMainMeasurementResult(refVol, doubleRefTime).DutVolumeCm;
			}
			// Reached when the measurement is not finished after the wait; 0.0 is returned instead
			// of a result.
			return 0.0;
		}

	}

	[ComVisible(true)]
	[Guid("D4615BA6-BB83-4C87-BBBB-E5A080BB28EE")]
	public class MeterTable : TableLayoutPanel, IDisposable
	{
		private readonly System.Collections.Concurrent.ConcurrentDictionary<int, Meter> meters;

		public MeterTable() : base()
		{
			InitializeComponent();
			meters = new System.Collections.Concurrent.ConcurrentDictionary<int, Meter>();
		}

		public void AddMeter(int slotNr, uint address, string serialNr)
		{
			var newMeter = new Meter(slotNr, address, serialNr);
			// A second call for the same slot replaces the earlier entry, so each slot holds at
			// most one meter.
			meters.AddOrUpdate(slotNr, newMeter, (slot,meter) => 
			{
				return newMeter;
			});
			UpdateComponent();
		}


		// remove old values from the tableLayoutPanel (except the heading)
		public void ClearComponent()
		{
			// Before the panel has a window handle the cells are changed right away.
			RunOnPanelThread(new Action(() =>
			{
				// Removes the cells below the heading row 0, and their rows.
				for (int i = Controls.Count - 1; i >= 0; i--)
				{
					if (GetRow(Controls[i]) > 0)
					{
						Controls.RemoveAt(i);
					}
				}
				while (RowStyles.Count > 1)
				{
					RowStyles.RemoveAt(1);
				}
			}));
		}

		private void RunOnPanelThread(Action action)
		{
			if (IsHandleCreated) { BeginInvoke(action); } else { action(); }
		}

		/// <summary>
		/// transform the value to string and add a label to the cell
		/// </summary>
		/// <param name="text"></param>
		/// <param name="col"></param>
		/// <param name="row"></param>
	    private void AddCell(string text, int col, int row)
		{
			Label l = new Label { Text = text, Dock = DockStyle.Fill, FlatStyle = FlatStyle.Flat, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
			Controls.Add(l, col, row);
		}

		/// <summary>
		/// add a bold heading label to the cell with the given column and row
		/// </summary>
		/// <param name="text"></param>
		/// <param name="col"></param>
		/// <param name="row"></param>
		private void AddColumnHeader(string text, int col, int row)
		{
			Label l = new Label { Text = text, Dock = DockStyle.Fill, FlatStyle = FlatStyle.Flat, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
			l.Font = new Font(l.Font, FontStyle.Bold);
			Controls.Add(l, col, row);
		}

		/// <summary>
		/// create the heading of the table
		/// </summary>
		private void InitializeComponent()
		{

			this.Dock = DockStyle.Top;
			this.BackColor = System.Drawing.Color.White;

			this.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;

			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ColumnCount = 4;
			this.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
			this.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
			this.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
			this.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));

			AddColumnHeader("Einbauplatz", 0, 0);
			AddColumnHeader("Radio Address", 1, 0);
			AddColumnHeader("Serial Nr.", 2, 0);
			AddColumnHeader("Ablauf", 3, 0);
		}

		/// <summary>
		/// Adds a row with slot, address and serial number for each meter to the table.
		/// </summary>
		private void UpdateComponent()
		{
			// Once the panel has a handle, the table is rebuilt through BeginInvoke so that controls
			// are only changed on the thread that owns the panel; the earlier rows are cleared first.
			ClearComponent();
			RunOnPanelThread(new Action(() =>
			{

				foreach (KeyValuePair<int, Meter> meter in meters)
				{
					
					var m = meter.Value;
					// One row for each stored meter.
					m.Row = RowStyles.Add(new RowStyle(SizeType.AutoSize));

					// The three cells fill the columns 0 to 2; Col is advanced after each cell.
					m.Col = 0;
					AddCell($"{m.SlotNr}", m.Col++, m.Row);
					AddCell($"{m.AddressI}", m.Col++, m.Row);
					AddCell(m.SerialNr, m.Col++, m.Row);
				}
			}));
		}
	}
	#region Meter

	/// <summary>
	/// This object holds the information of a meter shown in the table.
	/// </summary>
	public class Meter
	{
		#region public properties

		public Meter(int slotNr, uint address, string serialNr)
		{
			SlotNr = slotNr;
			AddressI = address;
			SerialNr = serialNr;
		}

		public int SlotNr { get; set; }
		public uint AddressI { get; set; }
		public uint AddressII { get; set; }
		public string SerialNr { get; set; }
		public bool Connected { get; set; }
		public bool Parameterized { get; set; }
		public bool Closed { get; set; }
		public int Row { get; set; }
		public int Col { get; set; }
		#endregion
	}
	#endregion
}
