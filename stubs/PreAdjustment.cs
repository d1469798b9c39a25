// Stand-in for the maker's pre-adjustment UI (CordonelPreadjustmentUi): a plain UserControl that
// runs the pre-adjustment process as PreAdjWr drives it: flush request, temperature request when
// the settings ask for manual input, then each enabled meter passes or fails by the simulated meter
// of its slot (set up and log in); done with the passed slots, or abort when none passed. Its events
// are raised on the UI thread, posted after the call that led to them has returned.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BenchStandIn;
using CordonelPreadjustmentUi.Processes.Itinerary;
using Jaltelio.Common.Hardware.Interfaces.Ports.PortCore;
using Jaltelio.Common.Hardware.WaterMeter.eRegister.eRegisterCore;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore;
using Jaltelio.Common.Logic.ProductionOrderCore.OrderData;
using Jaltelio.Common.Ui.CordonelPreadjustmentUi.Parameters;

namespace Jaltelio.Common.Ui.CordonelPreadjustmentUi.Parameters
{
    public class FlushParams
    {
        public int DurationS { get; set; }
        public int FlowrateQmH { get; set; }
    }
}

namespace CordonelPreadjustmentUi.Processes.Itinerary
{
    public class EventArgsFlushRequest : EventArgs
    {
        public FlushParams Value { get; set; }
    }

    public class EventArgsMeterSuccsessfull : EventArgs
    {
        public List<int> Value { get; set; }
    }
}

namespace CordonelPreadjustmentUi
{
    public class PreAdjustmentSettingsContainer
    {
        public PreAdjustmentSettingsContainer(int numberOfPaths, int[] meters, string culture, int[] tempMeters, MeterSize meterSize,
            double minimumFlow, double maximumFlow, double nominalFlow, int timeoutFlushS, double tempOffset,
            bool useTempFlansh, bool usePtOverSps, int pollConeMinTemperaturInmin, int minConeTemperatur,
            int timeoutTemperatureOutsideInmin, int timeoutTemperatureWithinInmin, int timeoutWaitingTemperatureInmin,
            int timeoutWaitingCheckSerialNumberSec, bool useTempModule, int flushDurationDefaultS, int flushFlowrateDefaultQmH,
            int SPSHoldTimerSec, int SPSTempControllTimerS, int RedLineTemperatur, int FlangeTimerDefaultSec, int MinFlowTimerSec,
            int NumberOfStepsOption)
        {
            FlushDurationDefaultS = flushDurationDefaultS;
            FlushFlowrateDefaultQmH = flushFlowrateDefaultQmH;
            TempUseTempFlansh = useTempFlansh;
            TempUsePtOverSps = usePtOverSps;
            AmpTestActivityCheckInverval = FlangeTimerDefaultSec;
            AmpTestPercentageStop = timeoutWaitingTemperatureInmin;
            AmpTestPercentageStart = timeoutTemperatureWithinInmin;
            AmpTestAmpTestDistance = timeoutTemperatureOutsideInmin;
            OffsetTestLowerVoltageLimitMV = pollConeMinTemperaturInmin;
            AmplitudeTestUpperLimit = minConeTemperatur;
            Samplerate = NumberOfStepsOption;
            PreparationStabiTime = timeoutFlushS;
            ZeroflowOffsetTestActivityCheckInterval = FlangeTimerDefaultSec;
            ZeroflowOffsetTestNumberOfLines = RedLineTemperatur;
            ZeroflowOffsetTestSettlingTime = SPSTempControllTimerS;
            ZeroflowOffsetTestOffsetLimit = SPSHoldTimerSec;
            ZeroflowOffsetTestLowerLimit = flushFlowrateDefaultQmH;
            ZeroflowOffsetTestUpperLimit = flushDurationDefaultS;
            TempMonitorDeviation = (decimal)tempOffset;
            TempMonitorLowerValue = NumberOfStepsOption;
            TempMonitorUpperValue = (decimal)minimumFlow;
        }

        internal int FlushDurationDefaultS { get; }
        internal int FlushFlowrateDefaultQmH { get; }
        internal bool TempUseManualInput { get; private set; }
        internal bool TempUsePtOverSps { get; private set; }
        internal bool TempUseTempFlansh { get; private set; }

        public bool Production { get; set; }
        public decimal AmpTestActivityCheckInverval { get; }
        public decimal AmpTestPercentageStop { get; }
        public decimal AmpTestPercentageStart { get; }
        public decimal AmpTestAmpTestDistance { get; }
        public decimal OffsetTestLowerVoltageLimitMV { get; }
        public decimal AmplitudeTestUpperLimit { get; }
        public decimal Samplerate { get; }
        public decimal PreparationStabiTime { get; }
        public decimal ZeroflowOffsetTestActivityCheckInterval { get; }
        public decimal ZeroflowOffsetTestNumberOfLines { get; }
        public decimal ZeroflowOffsetTestSettlingTime { get; }
        public decimal ZeroflowOffsetTestOffsetLimit { get; }
        public decimal ZeroflowOffsetTestLowerLimit { get; }
        public decimal ZeroflowOffsetTestUpperLimit { get; }
        public decimal TempMonitorDeviation { get; }
        public decimal TempMonitorLowerValue { get; }
        public decimal TempMonitorUpperValue { get; }

        public void SetTempUseManualInput(bool value)
        {
            TempUseManualInput = value;
        }

        public void SetTempUsePtOverSps(bool value)
        {
            TempUsePtOverSps = value;
        }

        public void SetTempUseTempFlansh(bool value)
        {
            TempUseTempFlansh = value;
        }

        public override string ToString()
        {
            return $"flush {FlushDurationDefaultS} s at {FlushFlowrateDefaultQmH} m³/h, manual temperature {TempUseManualInput}, PT over SPS {TempUsePtOverSps}, temperature flange {TempUseTempFlansh}";
        }
    }
}

namespace Jaltelio.Common.Ui.CordonelPreadjustmentUi
{
    public class PreAdjustmentControl : UserControl
    {
        readonly Dictionary<int, string> meters = new Dictionary<int, string>();
        readonly Label status = new Label { Dock = DockStyle.Top, AutoSize = true };
        readonly ListBox meterList = new ListBox { Dock = DockStyle.Fill };
        readonly ProgressBar progress = new ProgressBar { Dock = DockStyle.Bottom };
        global::CordonelPreadjustmentUi.PreAdjustmentSettingsContainer settings;

        public event EventHandler<EventArgsFlushRequest> OnRequestFlush;
        public event EventHandler OnRequestTemperatur;
        public event EventHandler<EventArgsMeterSuccsessfull> OnIsDone;
        public event EventHandler<EventArgsMeterSuccsessfull> OnAbort;

        public PreAdjustmentControl(global::CordonelPreadjustmentUi.PreAdjustmentSettingsContainer settings)
        {
            this.settings = settings;
            Dock = DockStyle.Fill;
            Controls.Add(meterList);
            Controls.Add(progress);
            Controls.Add(status);
        }

        public int TestRunNumber { get; set; }

        public void SetSettings(global::CordonelPreadjustmentUi.PreAdjustmentSettingsContainer settings)
        {
            this.settings = settings;
        }

        public void EnableMeter(int slot, bool enabled, string serialNumber)
        {
            meters.Remove(slot);
            if (enabled)
            {
                meters[slot] = serialNumber;
            }
            meterList.Items.Clear();
            meterList.Items.AddRange(meters.Select(m => (object)$"{m.Key}: {m.Value}").ToArray());
        }

        public void AutoStart()
        {
            Post(() =>
            {
                StatusLabel("Flush");
                OnRequestFlush?.Invoke(this, new EventArgsFlushRequest { Value = new FlushParams { DurationS = settings.FlushDurationDefaultS, FlowrateQmH = settings.FlushFlowrateDefaultQmH } });
            });
        }

        public void SetFlushIsDone()
        {
            if (settings.TempUseManualInput)
            {
                Post(() =>
                {
                    StatusLabel("Temperature");
                    OnRequestTemperatur?.Invoke(this, EventArgs.Empty);
                });
            }
            else
            {
                Post(CheckMeters);
            }
        }

        public void SetTestBenchTemp(double temp)
        {
            Post(CheckMeters);
        }

        public void SetBusy(bool busy)
        {
            Post(() => UseWaitCursor = busy);
        }

        public void StatusLabel(string text)
        {
            Post(() => status.Text = text);
        }

        public void PushProgressBars(int totalS, DateTimeOffset start, int stepS, DateTimeOffset stepStart)
        {
            var done = (int)Math.Min(100, totalS > 0 ? (DateTimeOffset.UtcNow - start).TotalSeconds * 100 / totalS : 100);
            Post(() => progress.Value = Math.Max(0, done));
        }

        /// <summary>The simulated meters keep no connection open.</summary>
        public void CloseConnections()
        {
        }

        void CheckMeters()
        {
            StatusLabel("Pre-adjustment");
            var passed = meters.Keys.Where(Passes).ToList();
            var args = new EventArgsMeterSuccsessfull { Value = passed };
            if (passed.Any())
            {
                OnIsDone?.Invoke(this, args);
            }
            else
            {
                OnAbort?.Invoke(this, args);
            }
        }

        static bool Passes(int slot)
        {
            try
            {
                var meter = SimulatedBench.GetSlot(slot).Type == SlotType.eRegister ? (SimulatedMeter)new eRegisterMeter() : new GenesisMeter();
                meter.SetupFromConfigFile(slot, true);
                return meter.Login();
            }
            catch (Exception)
            {
                return false;
            }
        }

        void Post(Action action)
        {
            if (!IsDisposed)
            {
                BeginInvoke(action);
            }
        }
    }
}
