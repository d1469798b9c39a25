using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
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
    public class ctlTestBench : UserControl, ICtlTestBench
    {
        public delegate void OnUserInputDoneDelegate();

        public event OnUserInputDoneDelegate OnUserInputDone;

        private DefaultSettings settings = new DefaultSettings();
        private readonly List<ctlMeterReady> rows = new List<ctlMeterReady>();
        private readonly HashSet<ctlMeterReady> infoApplied = new HashSet<ctlMeterReady>();
        private readonly CancellationTokenSource Stop = new CancellationTokenSource();
        private readonly MeterBatch batch = new MeterBatch("TestBench");
        private bool watingForDecision = true;
        private bool directStart;

        private IContainer components;
        private FlowLayoutPanel pnlRows;
        private Button btnStart;

        public ctlTestBench()
        {
            InitializeComponent();
        }

        public void Init(int Slots, int TestBenchId, int UserId, bool Research)
        {
            settings = new DefaultSettings() { TestBenchId = TestBenchId, UserId = UserId, Research = Research };
            for (int slot = 1; slot <= Slots; slot++)
            {
                var row = new ctlMeterReady();
                row.SetSlot(slot, batch);
                row.SetCalibrationTarget(settings.FlowAdjustmentTarget);
                row.SetPreadjustmentValue(settings.PreAdjustment != DefaultSettings.DetectedMeterEnum.Never);
                row.SetFlowCalibration(settings.Adjustment != DefaultSettings.DetectedMeterEnum.Never);
                row.OnStateChanged += (sender, e) => Row_OnStateChanged(row);
                rows.Add(row);
                pnlRows.Controls.Add(row);
            }
            rows.ForEach(row => row.Start(Stop.Token, false, settings));
        }

        /// <summary>
        /// OnlyforFirstTime takes back a preselection once the row's meter info shows that the step
        /// was done before: a pre-adjustment in the last bench state, a flow calibration run.
        /// </summary>
        private void Row_OnStateChanged(ctlMeterReady row)
        {
            // OrderNumber is set once the meter info service knows the row's meter.
            lock (infoApplied)
            {
                if (row.OrderNumber == null || !infoApplied.Add(row))
                {
                    return;
                }
            }
            BeginInvoke(new Action(() =>
            {
                if (settings.PreAdjustment == DefaultSettings.DetectedMeterEnum.OnlyforFirstTime && row.LastTestBechState > 20 && row.LastTestBechState <= 30)
                {
                    row.SetPreadjustmentValue(false);
                }
                if (settings.Adjustment == DefaultSettings.DetectedMeterEnum.OnlyforFirstTime && !string.IsNullOrEmpty(row.CalibrationRun))
                {
                    row.SetFlowCalibration(false);
                }
            }));
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            watingForDecision = false;
            directStart = true;
            OnUserInputDone?.Invoke();
        }

        public object GetContainer()
        {
            var present = rows.FirstOrDefault(r => GetSlotPresent(r.GetMeterTestSettings().Slot)) ?? rows.FirstOrDefault();
            return new TestSetupContainer()
            {
                TempSouce = settings.Temp,
                MeterSize = present?.Metersize ?? default(MeterSize),
                DelayInSBeforStart = settings.Delay,
                AllChanelsRequired = settings.AllChnlsReq,
                ProductionMode = !settings.Research,
                WatingForDecision = watingForDecision,
                meterTestSettings = rows.Select(r => r.GetMeterTestSettings()).ToArray()
            };
        }

        public void Kill()
        {
            Stop.Cancel();
            Dispose();
        }

        public bool GetWatingForDecision()
        {
            return watingForDecision;
        }

        public bool GetDirectStart()
        {
            return directStart;
        }

        public TempSouceType GetTempSouce()
        {
            return settings.Temp;
        }

        public int GetMeterSize()
        {
            return MeterSizeConverter.ConvertToOrder(((TestSetupContainer)GetContainer()).MeterSize, false);
        }

        public int GetDelayInSBeforStart()
        {
            return settings.Delay;
        }

        public bool GetAllChanelsRequired()
        {
            return settings.AllChnlsReq;
        }

        public bool GetProductionMode()
        {
            return !settings.Research;
        }

        public bool GetSlotPresent(int slot)
        {
            var pcbId = Row(slot)?.PcbId;
            return !string.IsNullOrEmpty(pcbId) && pcbId != "-";
        }

        public string GetSlotSerialNr(int slot)
        {
            return Settings(slot)?.SerialNr ?? "";
        }

        public bool GetSlotFlowAdjustment(int slot)
        {
            return Settings(slot)?.FlowAdjustment ?? false;
        }

        public decimal GetFlowAdjustmentTarget(int slot)
        {
            return Settings(slot)?.FlowAdjustmentTarget ?? 0;
        }

        public bool GetPreAdjustment(int slot)
        {
            return Settings(slot)?.PreAdjustment ?? false;
        }

        public bool GetFlowTesting(int slot)
        {
            return Settings(slot)?.FlowTesting ?? false;
        }

        public bool GetSlotFlowAdjustmentAny()
        {
            return rows.Any(r => r.GetMeterTestSettings().FlowAdjustment);
        }

        public bool GetPreAdjustmentAny()
        {
            return rows.Any(r => r.GetMeterTestSettings().PreAdjustment);
        }

        public bool GetSlotFlowTestingAny()
        {
            return rows.Any(r => r.GetMeterTestSettings().FlowTesting);
        }

        private ctlMeterReady Row(int slot)
        {
            return slot >= 1 && slot <= rows.Count ? rows[slot - 1] : null;
        }

        private MeterTestSettings Settings(int slot)
        {
            return Row(slot)?.GetMeterTestSettings();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            batch.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            pnlRows = new FlowLayoutPanel();
            btnStart = new Button();
            SuspendLayout();
            pnlRows.AutoScroll = true;
            pnlRows.Dock = DockStyle.Fill;
            pnlRows.FlowDirection = FlowDirection.TopDown;
            pnlRows.Name = "pnlRows";
            pnlRows.WrapContents = false;
            btnStart.Dock = DockStyle.Bottom;
            btnStart.Name = "btnStart";
            btnStart.Size = new Size(530, 30);
            btnStart.Text = "Start";
            btnStart.UseVisualStyleBackColor = true;
            btnStart.Click += new EventHandler(btnStart_Click);
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlRows);
            Controls.Add(btnStart);
            Name = "ctlTestBench";
            Size = new Size(540, 420);
            ResumeLayout(false);
        }
    }
}
