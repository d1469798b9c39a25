/*
 * A COM-visible WinForms control that hosts a PreAdjustmentControl and turns its events into one
 * polled state value, pollingAction, which the host reads through GetPollingAction. The host hands
 * over a TestSetupContainer and then calls PrepareAction (or PrepareActionAuto), which builds the
 * settings, enables the slots and picks a mode. StartAction then runs the wrapped control's own
 * automatic run, or a zero-flow measurement for MagFlux meters on a background task. While
 * polling, the host answers DoFlush with SetFlushIsDone and RequestTemp with SetTestBenchTemp,
 * which both return the state to IsBusy. On IsDone or IsOnError it asks GetMeterIsDone slot by
 * slot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Linq;
using System.Text;
using Jaltelio.Common.Ui.CordonelPreadjustmentUi;
using CordonelPreadjustmentUi;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;
using Jaltelio.Common.Hardware.WaterMeter.MagFlux.MagFluxCore;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore;
using System.ComponentModel;
using System.Runtime.InteropServices;
using NLog;
using Jaltelio.Common.Utils.Logging;
using PelmeZa.DataPackage;
using Jaltelio.Common.Hardware.WaterMeter.DataPackages.MeasurementRecords;
using PelmeZa.Enums;
using Jaltelio.Common.Ui.CordonelPreadjustmentUi.Parameters;
using Jaltelio.Common.Metrology.Measurements.Consts;
using Jaltelio.Common.Metrology.Measurements;
using Newtonsoft.Json;
using Jaltelio.Common.Hardware.Interfaces.Ports.PortCore;
using System.IO;

namespace PelmeZa
{
    /// <summary>
    /// Event data for COM clients that carries a single show or hide flag; AutoDual exposes its
    /// members to late- and early-bound callers.
    /// </summary>
    [Guid("FDD23F12-5AE6-4D23-BF34-9C46EA72F02E"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class PopEventArgs : EventArgs
    {
        public bool Show
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Event data for COM clients that reports whether a run is active and whether it has met
    /// errors.
    /// </summary>
    [Guid("AE0875F7-D30D-4113-AE28-E0CBD0373544"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class StateChangeEventArgs : EventArgs
    {
        public bool IsRunning
        {
            get;
            set;
        }
        public bool HasErrors
        {
            get;
            set;
        }
    }

    /// <summary>
    /// ICtlPreadjustment is both the COM event source interface and the interface this class
    /// implements, so COM clients reach the methods below through it.
    /// </summary>
    [Guid("C5367517-AAAA-439A-A124-40A0A95F2A4D"), ClassInterface(ClassInterfaceType.None), ComVisible(true), ComSourceInterfaces(typeof(ICtlPreadjustment))]
    public class PreAdjWr : UserControl, ICtlPreadjustment
    {
        /// <summary>
        /// The hosted pre-adjustment UI; the event handlers below translate its events into
        /// pollingAction.
        /// </summary>
        private PreAdjustmentControl wrappedControl;
        /// <summary>
        /// Chosen in internalPrepareAction and read by StartAction to pick the automatic run or the
        /// MagFlux zero-flow run.
        /// </summary>
        public MeterTypes Mode { get; private set; }
        /// <summary>
        /// Set by the flush request event and read only while pollingAction is DoFlush.
        /// </summary>
        FlushParams flushParams;
        /// <summary>
        /// The state the host polls; it starts as IsBusy, so a poll made before any event means
        /// keep waiting.
        /// </summary>
        private PollingAction pollingAction = PollingAction.IsBusy;
        NLog.ILogger _logger;
        /// <summary>
        /// Either supplied by the host through SetTestSetupContainer or created with defaults in
        /// internalPrepareAction when none was supplied.
        /// </summary>
        private TestSetupContainer TestsetuptContainer;
        private IContainer components;
        /// <summary>
        /// Slot numbers reported as passed by the done or abort event; empty until one of them
        /// arrives.
        /// </summary>
        List<int> MetersFinallyPassed = new List<int>();
        /// <summary>
        /// Builds the wrapped control with a null argument, subscribes to its four events and adds
        /// it to this control's children.
        /// </summary>
        public PreAdjWr()
        {
            try
            {
                InitializeComponent();
                _logger = NLogHelper.CreateOrGetLogger("PreAdjWr");
                _logger.Trace("ctor start");
                wrappedControl = new PreAdjustmentControl(null);
                wrappedControl.OnAbort += WrappedControl_OnAbort;
                wrappedControl.OnIsDone += WrappedControl_OnIsDone;
                wrappedControl.OnRequestFlush += WrappedControl_OnFlushRequested;
                wrappedControl.OnRequestTemperatur += WrappedControl_OnTemperaturRequested;
                if (!Controls.Contains(wrappedControl))
                    Controls.Add(wrappedControl);
                _logger.Trace("ctor end");
            }
            catch (Exception ex)
            {
                // If InitializeComponent or the logger creation throws, there is no logger yet, so
                // the error is shown in a message box instead.
                if (_logger != null)
                    _logger.Fatal(ex);
                else
                    MessageBox.Show("FATAL Ctor "+ex.Message);
            }
        }
        private void PreAdjWr_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Returns 0 unless a flush is being requested and parameters exist; for example DoFlush
        /// with DurationS 650 returns 650, while IsBusy returns 0 whatever flushParams holds.
        /// </summary>
        public int GetFlushDurationS()
        {
            if (pollingAction != PollingAction.DoFlush)
                return 0;

            if (flushParams != null)
                return flushParams.DurationS;
            return 0;
        }
        /// <summary>
        /// Mirrors GetFlushDurationS for the flow rate, with the same two conditions that yield 0.
        /// </summary>
        public int GetFlushFlowrateQmH()
        {
            if (pollingAction != PollingAction.DoFlush)
                return 0;

            if (flushParams != null)
                return flushParams.FlowrateQmH;
            return 0;
        }

        /// <summary>
        /// Storing the parameters before switching the state means that a host which sees DoFlush
        /// finds the matching values in GetFlushDurationS and GetFlushFlowrateQmH.
        /// </summary>
        private void WrappedControl_OnFlushRequested(object sender, CordonelPreadjustmentUi.Processes.Itinerary.EventArgsFlushRequest e)
        {
            flushParams = e.Value;
            pollingAction = PollingAction.DoFlush;
        }
        /// <summary>
        /// Signals the host to measure the bench temperature and send it back through
        /// SetTestBenchTemp.
        /// </summary>
        private void WrappedControl_OnTemperaturRequested(object sender, EventArgs e)
        {
            pollingAction = PollingAction.RequestTemp;
        }
        /// <summary>
        /// Records the passed slots, then disposes this control, which also closes the wrapped
        /// control's connections; pollingAction and the list are plain fields, so the host can
        /// still read them afterwards.
        /// </summary>
        private void WrappedControl_OnIsDone(object sender, CordonelPreadjustmentUi.Processes.Itinerary.EventArgsMeterSuccsessfull e)
        {
            MetersFinallyPassed = e.Value;
            pollingAction = PollingAction.IsDone;
            Dispose(true);
        }
        /// <summary>
        /// Same as the done handler, but the state becomes IsOnError; the slots reported as passed
        /// so far stay queryable through GetMeterIsDone.
        /// </summary>
        private void WrappedControl_OnAbort(object sender, CordonelPreadjustmentUi.Processes.Itinerary.EventArgsMeterSuccsessfull e)
        {
            MetersFinallyPassed = e.Value;
            pollingAction = PollingAction.IsOnError;
            Dispose(true);
        }
        /// <summary>
        /// Reads SerialConfig.json, first from the Genesis folder under the user's application data
        /// and then from the working directory, and returns false with both lists empty if neither
        /// exists.
        /// </summary>
        private bool loadTempMetersConfig(out List<int> Meters, out List<int> TempMeters)
        {
            TempMeters = new List<int>();
            Meters = new List<int>();
            var path = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Genesis", "SerialConfig.json");
            if (!File.Exists(path))
            {
                path = "SerialConfig.json";
                if (!File.Exists(path))
                    return false;
            }
            SlotConfig[] slotConfig = JsonConvert.DeserializeObject<SlotConfig[]>(File.ReadAllText(path));
            // Slots of type TempModule go to TempMeters; every other slot type counts as a meter
            // slot.
            foreach (var item in slotConfig)
            {
                if (item.Type == SlotType.TempModule)
                    TempMeters.Add(item.Slot);
                else
                    Meters.Add(item.Slot);
            }
            return true;
        }

        public void PrepareActionAuto(int slotCount, string cultureStr)
        {
            internalPrepareAction(slotCount, cultureStr);
        }
        /// <summary>
        /// Shared body of both prepare entry points.
        /// </summary>
        private void internalPrepareAction(int slotCount, string cultureStr)
        {
            try
            {
                // Without a host container, a default one is built with PtOverSps temperature,
                // non-production mode and slotCount empty settings and result entries, so no slot
                // is enabled below.
                if (TestsetuptContainer == null)
                {
                    TestsetuptContainer = new TestSetupContainer();
                    TestsetuptContainer.TempSouce = TempSouceType.PtOverSps;
                    TestsetuptContainer.ProductionMode = false;
                    TestsetuptContainer.meterTestSettings = new MeterTestSettings[slotCount];
                    TestsetuptContainer.meterTestResults = new MeterTestResults[slotCount];
                }
                // Three measuring paths when every channel is required, otherwise one.
                int numberOfPaths = TestsetuptContainer.AllChanelsRequired ? 3 : 1;
                _logger.Info($"PrepareAction [numberOfPaths  = {numberOfPaths},slotCount  = {slotCount},cultureStr  = {cultureStr}, size = {TestsetuptContainer.MeterSize}]");
                // The return value is not checked; when no config file is found, the settings are
                // built with empty meter and temperature slot lists.
                loadTempMetersConfig(out List<int> Meters, out List<int> TempMeters);
                var parameter = new PreAdjustmentSettingsContainer(numberOfPaths, Meters.ToArray(), cultureStr,

                                                 TempMeters.ToArray(), TestsetuptContainer.MeterSize,
                                                 minimumFlow: 35,
                                                 maximumFlow: 15,
                                                 nominalFlow: 1,
                                                 timeoutFlushS: 6,
                                                 tempOffset: 0.5,
                                                 useTempFlansh: true,
                                                 usePtOverSps: true,
                                                 pollConeMinTemperaturInmin: 12,
                                                 minConeTemperatur: 32,
                                                 timeoutTemperatureOutsideInmin: 7,
                                                 timeoutTemperatureWithinInmin: 5,
                                                 timeoutWaitingTemperatureInmin: 35,
                                                 timeoutWaitingCheckSerialNumberSec: 6,
                                                 useTempModule: true,
                                                 flushDurationDefaultS: 650,
                                                 flushFlowrateDefaultQmH: 200,
                                                 SPSHoldTimerSec: 300,
                                                 SPSTempControllTimerS: 60,
                                                 RedLineTemperatur: 9000,
                                                 FlangeTimerDefaultSec: 2,
                                                 MinFlowTimerSec: 3,
                                                 NumberOfStepsOption: 10);
                // The constructor arguments switch on both the flange and PtOverSps sources.
                // ManualInput and TempFlansh turn PtOverSps off again, PtOverSps only confirms its
                // own flag, and any other value leaves the constructor flags as they are.
                switch (TestsetuptContainer.TempSouce)
                {
                    case TempSouceType.ManualInput:
                        parameter.SetTempUseManualInput(true);
                        parameter.SetTempUsePtOverSps(false);
                        break;
                    case TempSouceType.PtOverSps:
                        parameter.SetTempUsePtOverSps(true);
                        break;
                    case TempSouceType.TempFlansh:
                        parameter.SetTempUseTempFlansh(true);
                        parameter.SetTempUsePtOverSps(false);
                        break;
                }
                _logger.Info($"SetSettings [{parameter}]");
                _logger.Info($"TestsetuptContainer [{TestsetuptContainer}]");

                // Production is assigned to the settings object only after it has been passed to
                // the wrapped control.
                wrappedControl.SetSettings(parameter);
                parameter.Production = TestsetuptContainer.ProductionMode;

                // Only slots flagged for pre-adjustment that carry a serial number other than
                // empty or "-" are enabled.
                foreach (MeterTestSettings MeterSettings in TestsetuptContainer?.meterTestSettings.Where(f => f != null && f.PreAdjustment
                                                                                                  && !string.IsNullOrEmpty(f.SerialNr) && f.SerialNr != "-"))
                    EnableMeter(MeterSettings.Slot, true, MeterSettings.SerialNr);

                // A single MagFlux slot switches the whole run to MagFlux; for example, slots of
                // types eRegister, MagFlux and eRegister give Mode MagFlux.
                Mode = MeterTypes.eRegister;
                if (TestsetuptContainer.meterTestSettings.Any(a => a != null && a.meterType == MeterTypes.MagFlux))
                    Mode = MeterTypes.MagFlux;
            }
            catch (Exception ex)
            {
                _logger.Fatal(ex);
                MessageBox.Show("FATAL internalPrep "+ ex.Message);
            }
        }

        public void PrepareAction(int slotCount, string cultureStr)
        {
            internalPrepareAction(slotCount, cultureStr);
        }
        /// <summary>
        /// Errors from the wrapped control are logged and shown, not passed back to the COM caller.
        /// </summary>
        public void EnableMeter(int slot, bool Enabled, string Srn)
        {
            try
            {
                wrappedControl.EnableMeter(slot, Enabled, Srn);
            }
            catch (Exception ex)
            {
                _logger.Fatal(ex);
                MessageBox.Show("FATAL EnableMeter "+ex.Message);
            }
        }

        public void StartAction()
        {
            try
            {
                _logger.Info("Start Action");
                // In eRegister mode, every slot flagged for pre-adjustment with a real serial
                // number is enabled again, as in preparation. Then the wrapped control's automatic
                // run starts.
                if (Mode == MeterTypes.eRegister)
                {
                    foreach (MeterTestSettings MeterSettings in TestsetuptContainer?.meterTestSettings)
                    {
                        if (MeterSettings != null && MeterSettings.PreAdjustment
                            && !string.IsNullOrEmpty(MeterSettings.SerialNr) && MeterSettings.SerialNr != "-")
                            wrappedControl.EnableMeter(MeterSettings.Slot, true, MeterSettings.SerialNr);
                    }
                    // A missing container gives run number 0.
                    wrappedControl.TestRunNumber = TestsetuptContainer?.TestRunNumber ?? 0;
                    wrappedControl.AutoStart();
                }
                else if (Mode == MeterTypes.MagFlux)
                {
                    _logger.Info("MagFlux Zeroflow is preparing");
                    // The control is marked busy and the label set before the background task
                    // starts, because StartAction returns at once.
                    wrappedControl.SetBusy(true);
                    wrappedControl.StatusLabel("MagFlux Zeroflow is preparing");
                    // One batch collects every MagFlux meter set up below, so that they can start
                    // measuring together.
                    MeterBatch batch = new MeterBatch("");
                    Task task = new Task(() =>
                    {
                      try
                      {
                        foreach (MeterTestSettings MeterSettings in TestsetuptContainer?.meterTestSettings)
                        {
                            try
                            {
                                // Only slots flagged for pre-adjustment whose type is MagFlux and
                                // that have a real serial number are set up. A slot that fails
                                // setup is reported and skipped, and the batch goes on with the rest.
                                if (MeterSettings != null && MeterSettings.PreAdjustment && MeterSettings.meterType == MeterTypes.MagFlux
                                    && !string.IsNullOrEmpty(MeterSettings.SerialNr) && MeterSettings.SerialNr != "-")
                                {
                                    // Per meter, the order is: configure from the config file for
                                    // its slot, log in, set the serial number, add it to the
                                    // batch, then initialise calibration.
                                    var magFluxMeter = new MagFluxMeter();
                                    magFluxMeter.SetupFromConfigFile(MeterSettings.Slot, true);
                                    magFluxMeter.Login();
                                    magFluxMeter.SerialNumber = MeterSettings.SerialNr;
                                    batch.AddMeter(magFluxMeter);
                                    magFluxMeter.InitCalibration();
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Meter init error:" + ex.Message);
                            }
                        }
                        // Starts all meters in the batch at once; it is not inside a try, so an
                        // exception here faults the task.
                        batch.MetersStartMeasurement();
                        int count = TestsetuptContainer.meterTestSettings.Count();
                        // The results array is replaced with one entry per settings entry. A
                        // meter whose Slot lies outside them throws below, and the inner catch
                        // only reports it in a message box.
                        TestsetuptContainer.meterTestResults = new MeterTestResults[count];
                        // The zero-flow measurement lasts this many seconds; with 0 the wait loop
                        // below is skipped.
                        int delayInS = TestsetuptContainer.DelayInSBeforStart;
                        wrappedControl.StatusLabel($"MagFlux Zeroflow is running for {delayInS}");

                        var start = DateTimeOffset.UtcNow;
                        var end = start.AddSeconds(delayInS);
                        // Refreshes the progress bars every 500 ms until the delay has passed,
                        // blocking only the background task.
                        while (end > DateTimeOffset.UtcNow)
                        {
                            wrappedControl.PushProgressBars(delayInS, start, delayInS, start);
                            System.Threading.Thread.Sleep(500);
                        }

                        try
                        {
                            foreach (var meter in batch.ListOfMeters)
                            {
                                if (meter is MagFluxMeter magFluxMeter)
                                {
                                    try
                                    {
                                        // After stopping, the task waits 1 s and then polls up to
                                        // 10 more times at 1 s intervals, so at most about 11 s
                                        // per meter. It moves on even if the meter never reports
                                        // Idle.
                                        magFluxMeter.StopMeasurement();
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show("Meter Stop:" + ex.Message);
                                    }
                                    System.Threading.Thread.Sleep(1000);
                                    int timeout = 10;
                                    while ((magFluxMeter.GetMeasurementState() != MeasurementStates.Idle) && (timeout > 0))
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                        timeout--;
                                    }

                                    // Reads the DUT result over the span from 0 to delayInS
                                    // seconds.
                                    MeasurementResults result = meter.GetMainMeasurementResult(0, delayInS);
                                    try
                                    {
                                        // Results are stored at index Slot - 1, so slot 1 fills
                                        // entry 0.
                                        TestsetuptContainer.meterTestResults[meter.Slot - 1] = new MeterTestResults();
                                        TestsetuptContainer.meterTestResults[meter.Slot - 1].Results = new List<FlowDeviations>();
                                        TestsetuptContainer.meterTestResults[meter.Slot - 1].meterType = MeterTypes.MagFlux;
                                        TestsetuptContainer.meterTestResults[meter.Slot - 1].Slot = meter.Slot;
                                        TestsetuptContainer.meterTestResults[meter.Slot - 1].SerialNr = meter.SerialNumber;
                                        // One deviation entry is recorded: a 60 s reference time
                                        // with zero reference and required flow, plus the meter's
                                        // measured flow and time.
                                        TestsetuptContainer.meterTestResults[meter.Slot - 1].Results.Add(new FlowDeviations { RefTimeS = 60, MeasuredRefFlowQmPerH = 0, RequierdTimeS = 60, RequierdFlowQmPerH = 0, MeasuredDutFlowQmPerH = result.DutFlowRateCmPh.Value, DutTimeS = result.DutTimeS });
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show("Meter add results:" + ex.Message);
                                    }

                                    // Each meter is logged out, and any error while disposing it
                                    // is ignored, so the loop goes on to the next meter.
                                    magFluxMeter.Logout();
                                    try
                                    {
                                        magFluxMeter.DisposeMeter();
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.Fatal(ex);
                            MessageBox.Show(ex.Message);
                        }
                      }
                      finally
                      {
                        // The batch is disposed even when setup, measurement or result collection
                        // throws.
                        batch.Dispose();
                      }
                    });
                    // The continuation runs whether the task finishes or faults; a faulted task
                    // (e.g. the start of the measurement threw) ends in IsOnError.
                    task.ContinueWith(r =>
                    {
                        pollingAction = r.IsFaulted ? PollingAction.IsOnError : PollingAction.IsDone;
                    });
                    // The continuation is attached before the start, so it cannot miss the task's
                    // completion.
                    task.Start();
                }
            }
            catch (Exception ex)
            {
                _logger.Fatal(ex);
                MessageBox.Show("FATAL Start Action "+ex.Message);
                // A failure while starting either run is reported to the host through the polled
                // state.
                pollingAction = PollingAction.IsOnError;
            }

        }
        /// <summary>
        /// The host's reply to DoFlush; going back to IsBusy keeps the next poll from reporting the
        /// same flush again.
        /// </summary>
        public void SetFlushIsDone()
        {
            wrappedControl?.SetFlushIsDone();
            pollingAction = PollingAction.IsBusy;
        }
        /// <summary>
        /// The host's reply to RequestTemp; as with flushing, the state returns to IsBusy once the
        /// value has been passed on.
        /// </summary>
        public void SetTestBenchTemp(double Temp)
        {
            wrappedControl?.SetTestBenchTemp(Temp);
            pollingAction = PollingAction.IsBusy;
        }
        /// <summary>
        /// Meant to be called repeatedly by the host; the value changes through wrapped-control
        /// events, the MagFlux task continuation and the two reply methods.
        /// </summary>
        public PollingAction GetPollingAction()
        {
            return pollingAction;
        }

        /// <summary>
        /// Closes the wrapped control's connections and disposes it whatever the disposing flag,
        /// then disposes the designer components only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (wrappedControl != null)
            {
                wrappedControl.CloseConnections();
                wrappedControl.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// True only for slots listed by the done or abort event; before either event every slot
        /// returns false.
        /// </summary>
        public bool GetMeterIsDone(int Slot)
        {
            if (MetersFinallyPassed.Contains(Slot))
                return true;
            return false;
        }
        /// <summary>
        /// Accepts only a TestSetupContainer and silently ignores any other object; it must come
        /// before PrepareAction, or that call builds a default container instead.
        /// </summary>
        public void SetTestSetupContainer(object vbContainer)
        {
            if (vbContainer is TestSetupContainer container)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine( $"WatingForDecision={container.WatingForDecision}");
                sb.AppendLine( $"TempSouce={container.TempSouce}");
                sb.AppendLine( $"MeterSize={container.MeterSize}");
                sb.AppendLine($"DelayInSBeforStart={container.DelayInSBeforStart}");
                sb.AppendLine($"AllChanelsRequired={container.AllChanelsRequired}");
                sb.AppendLine($"ProductionMode={container.ProductionMode}");
                
                // Null settings entries are skipped in the log.
                foreach (var slotSettings in container.meterTestSettings)
                {
                    if (slotSettings != null)
                    {
                        sb.AppendLine($"Slot={slotSettings.Slot}");
                        sb.AppendLine($"SerialNr={slotSettings.SerialNr}");
                        sb.AppendLine($"FlowTesting={slotSettings.FlowTesting}");
                        sb.AppendLine($"PreAdjustment={slotSettings.PreAdjustment}");
                        sb.AppendLine($"FlowAdjustment={slotSettings.FlowAdjustment}");
                        sb.AppendLine($"FlowAdjustmentTarget={slotSettings.FlowAdjustmentTarget}");
                        sb.AppendLine($"meterType={slotSettings.meterType}");
                    }
                }
                _logger.Info($"SetTestSetupContainer ({sb}) ");

                TestsetuptContainer = container;
            }
        }
        /// <summary>
        /// Returns the container as an object for COM callers, including the results that a MagFlux
        /// run wrote into it.
        /// </summary>
        public object GetTestSetupContainer()
        {
            return TestsetuptContainer;
        }
        #region Component Designer generated code
        /// <summary>
        /// Designer layout: font-based scaling, a fixed starting size and the empty Load handler
        /// hooked up.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            Name = "PreAdjWr";
            Size = new Size(976, 658);
            Load += new EventHandler(PreAdjWr_Load);
            ResumeLayout(false);
        }

        #endregion
    }
}
