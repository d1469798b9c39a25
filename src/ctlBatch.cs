/*
 * Drives a batch of up to ten water meters through a measurement or flow adjustment and shows live
 * results in a grid with one column per slot. Callers pass a JSON test setup, then call
 * PrepareBatch, AddAllMeters, StartMeasurement and StopMeasurement, polling MetersArePrepared,
 * MeasurementIsActive and MeasurementIsCompleted between them, and read values with GetResults.
 * Those calls only set _currentState. CtlBatchStateMachine, run by UI timers, then starts the
 * matching _Internal method on a task whose continuation writes the next state or Error.
 * SetBatchInfos feeds reference data that refreshes the labels, the end-time bar and the grid, and
 * worker threads reach controls only through TryInvoke.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelmeZa.DataPackage;
using PelmeZa.Enums;
using Jaltelio.Common.CommonCore.Configuration;
using Jaltelio.Common.Hardware.WaterMeter.DataPackages.MeasurementRecords;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore;
using NLog;
using Jaltelio.Common.Utils.Logging;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;
using Jaltelio.Common.Hardware.WaterMeter.MagFlux.MagFluxCore;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.Registers;
using Jaltelio.Common.Hardware.WaterMeter.eRegister.eRegisterCore;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.Consts;
using Jaltelio.Common.Logic.SoftwareAccessHelper;
using Jaltelio.Common.Metrology.Measurements.Consts;
using Jaltelio.Common.Metrology.Measurements;
using Newtonsoft.Json;
using ByteArrayStyle;
using System.Text;
using Jaltelio.Common.Utils;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.DataPackages;


namespace PelmeZa
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("034A00BD-AAAA-4DF7-97F3-43D0CBF8A805")]
    [ComVisible(true)]
    [ComSourceInterfaces(typeof(ICtlBatch))]
    public partial class ctlBatch : UserControl, ICtlBatch
    {
        #region private fields
        /// <summary>
        /// State requested by callers or written by task continuations. CtlBatchStateMachine acts
        /// on it only when it differs from _backupState, so when the state is written twice between
        /// ticks, only the last write runs. Example: StartMeasurement followed by StopMeasurement
        /// within one 500 ms interval skips StartMeasurement_Internal entirely.
        /// </summary>
        private BatchState _currentState;
        /// <summary>
        /// Last state the state machine has handled. Setting _currentState to this same value again
        /// triggers nothing, so repeating a request while its state is still current has no effect.
        /// </summary>
        private BatchState _backupState = BatchState.Idle;
        private NLog.ILogger _logger;
        /// <summary>
        /// Current meter batch. PrepareBatch replaces it and Dispose releases it. Most public
        /// methods dereference it, so PrepareBatch has to run before meters are added, removed or
        /// queried.
        /// </summary>
        public MeterBatch batch;
        #region label Pos Setting
        /// <summary>
        /// Layout of the info labels: text labels start at x 5, and each line sits LblPositionTop
        /// pixels below the previous one, so index 3 lands at y 80.
        /// </summary>
        private const Int32 LblPositionLeft = 5;
        private const Int32 LblPositionTop = 20;
        private const Int32 LblPositionSize = 70;
        private const Int32 LblPositionHeight = 70;
        private const Int32 LblPositionSpace = 15;
        #endregion
        private const Int32 SizeOfMeter = 140;
        /// <summary>
        /// Reported to callers through ICtlBatch.IsBusy. setBusy changes it unless hideToExternal
        /// is set.
        /// </summary>
        public bool IsBusy { get; private set; }
        /// <summary>
        /// When true, UpdateBatch passes the reference test time into the meter result calls, and
        /// PrepareMeters_Internal skips CheckMetersAreReadyForTest.
        /// </summary>
        public bool IsFlyingStartStop { get; private set; }
        #region Gui settings

        /// <summary>
        /// AutoRefresh makes RefreshTimerWatch show the refresh bar. UpdateBatch returns to View
        /// once every meter in the run reports Completed, and Clear also resets it.
        /// </summary>
        private Mode currentMode = Mode.View;
        /// <summary>
        /// Alarm flags that GetResults checks with HasFlag against a slot's entry in
        /// ErrorMetersAlarms before building an error code text.
        /// </summary>
        private Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore.Consts.Alarm TestBenchRelatedAlarms;
        #endregion
        #region Gui test result view
        /// <summary>
        /// Values shown in the info group box. updateLabelCollection formats each one into its
        /// label, passing doubles through doubleToStringFormat with a fixed number of decimals.
        /// </summary>
        public string MeterDn = "-";
        public double RefPulseValence = 0;
        public double PredictedQFlow = 0;
        public double PredictedTs = 0;
        public double RefError = 0;
        public int CurrentPulse = 0;
        public double CurrentRefVolume = 0;
        public int RemainingPulse = 0;
        public string Period = "-";
        public double RefFlowrate = 0;
        public double RefTestTime = 0;
        public double RefFlowUncorrected = 0;
        public double MeterDefaultCorrection = 0;
        /// <summary>
        /// Per-slot setup, deserialized in SetTestSetupContainer or built by AddMeter. Its
        /// meterTestSettings are searched by Slot throughout. The arrays AddMeter and GetResults
        /// create have ten entries indexed by slot minus one, so slots 1 to 10 fit.
        /// </summary>
        private TestSetupContainer TestSetupContainer;
        /// <summary>
        /// Error limit per slot, set by SetErrorFrame. getErrorColor reads 0 for a slot without an
        /// entry.
        /// </summary>
        private Dictionary<int, double> slotErrorFrameDic=new Dictionary<int, double>();
        /// <summary>
        /// Backing table of the grid. Row order follows rowIndex and column index equals slot
        /// number, with column 0 holding the row titles.
        /// </summary>
        private DataTable dtBatch;
        /// <summary>
        /// Step counts from setProgress. While both are set and nonzero, timProgress_Tick shows
        /// their ratio instead of the running animation. setBusy(false) clears them.
        /// </summary>
        private int? ProgressTotal = null;
        private int? ProgressCurrent = null;
        /// <summary>
        /// Maps each info key to its value label and its latest text. AddInfoLabels adds the keys,
        /// and they must exist before updateLabelCollection runs.
        /// </summary>
        private Dictionary<string, Tuple<Label, string>> labelValueCollection;


        /// <summary>
        /// LUT checksum per slot, stored by MeterDoneWithDetails and returned by LutCrc.
        /// </summary>
        private Dictionary<int, string> slotLut = new Dictionary<int, string>();
        /// <summary>
        /// Whether the meter-info lookup in MeterDoneWithDetails found an integer entry for the
        /// slot. Read by MeterHasPreadjustment.
        /// </summary>
        private Dictionary<int, bool> slotPreadjustment = new Dictionary<int, bool>();
        /// <summary>
        /// Adjustment outcome per slot. PrepareMeters_Internal seeds Pending for each meter, and
        /// btnOk_Click writes Good or BadRetry. The retry dialog can turn failures into BadAbort or
        /// BadIgnor.
        /// </summary>
        private Dictionary<int, LegacyCalibrationResult> CalibrationIsDone = new Dictionary<int, LegacyCalibrationResult>();
        /// <summary>
        /// Reference volume and time captured by StartStoreCalibration and passed to the
        /// calibration factor build in btnOk_Click.
        /// </summary>
        private double StoreRefVolume = 0;
        private double StoreTestTimeRef = 0;
        /// <summary>
        /// Alarm maps per slot, replaced with empty ones by each AddAllMeters call. GetResults
        /// reads ErrorMetersAlarms.
        /// </summary>
        private ConcurrentDictionary<int, Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore.Consts.Alarm> WarningMetersAlarms = new ConcurrentDictionary<int, Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore.Consts.Alarm>();
        private ConcurrentDictionary<int, Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore.Consts.Alarm> ErrorMetersAlarms = new ConcurrentDictionary<int, Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore.Consts.Alarm>();
        /// <summary>
        /// Set by PrepareBatch. When false, PrepareMeters_Internal still adds meters to the grid
        /// but starts no preparation tasks.
        /// </summary>
        private bool _useRequest = false;
        /// <summary>
        /// Passed to LogRawData for every meter added.
        /// </summary>
        private bool _rawLogging = true;
        /// <summary>
        /// Chooses between all channels (null) and channel 0 only when UpdateBatch and
        /// StopMeasurement_Internal read measurement states. PrepareBatch copies it from
        /// AllChanelsRequired.
        /// </summary>
        private bool _checkAllChannels = true;
        /// <summary>
        /// Selects the adjustment path (calibration start, stop and state) over the plain
        /// measurement path. Set by AddAllMeters.
        /// </summary>
        private bool IsAdjustment = false;
        /// <summary>
        /// Restarted by each UpdateBatch, so RefreshTimerWatch can show the time since the last
        /// grid refresh. Close stops it and sets it to null.
        /// </summary>
        private Stopwatch stopWatch = new Stopwatch();
        /// <summary>
        /// Maps row position to row title and is rebuilt by initDt. The cell helpers find a row by
        /// searching for its title, so a title that is not here makes First throw
        /// InvalidOperationException.
        /// </summary>
        private Dictionary<int, string> rowIndex = new Dictionary<int, string>();
        #endregion Gui test result view
        #endregion private fields    

        #region public methods
        public ctlBatch()
        {
            // The info labels are created right after InitializeComponent because AddInfoLabels
            // places them in grbInfo. Starting with Init while the last handled state is Idle
            // makes the first state machine tick log a change to Init. Init has no case, so
            // nothing runs.
            _logger = NLogHelper.CreateOrGetMultiLogger("ctlBatch", "", "Batch", "", "");
            _logger.Info("start construct ctlBatch");
            InitializeComponent();
            labelValueCollection = new Dictionary<string, Tuple<Label, string>>();
            InitLabelValueCollection();
            this.grbInfo.SuspendLayout();
            this.SuspendLayout();
            this.Disposed += CtlBatch_Disposed;
            _currentState = BatchState.Init;
            _backupState = BatchState.Idle;
            _logger.Info("construct ctlBatch end");
        }

        /// <summary>
        /// Handles the control's own Disposed event. Detaching the handler first keeps a further
        /// Disposed event from calling back into it, and Close stops the refresh stopwatch. Any
        /// exception is only logged.
        /// </summary>
        private void CtlBatch_Disposed(object sender, EventArgs e)
        {
            try
            {
                this.Disposed -= CtlBatch_Disposed;
                this.Dispose();
                this.Close();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "error at CtlBatch_Disposed");
            }

        }

        /// <summary>
        /// state call back function
        /// </summary>
        private void CtlBatchStateMachine()
        {
            // Nothing runs unless the state has changed since the last handled one. Both timers
            // call this on the UI thread, so each change starts its work once, on a task that does
            // not block the UI.
            if (_currentState == _backupState)
            {
                Thread.Sleep(1);
                return;
            }
            _logger.Info($"StateMachine has change from {_backupState} to {_currentState}");
            // The state is recorded before the task starts, so a continuation that writes a new
            // state is seen as a change on a later tick. This chains AddMeters into PrepareMeters
            // and then MetersPrepared.
            _backupState = _currentState;
            // States without a case here, such as BatchIsReady or ReadyForMesuremnt, are only
            // recorded. Each internal method catches its own errors and returns false, which the
            // continuation turns into Error.
            switch (_currentState)
            {
                case BatchState.AddMeters:
                    Task.Factory.StartNew(() => AddAllMeters_Internal())
                    .ContinueWith(r =>
                    {
                        _currentState = r.Result
                        ? BatchState.PrepareMeters
                        : BatchState.Error;
                    });
                    break;
                case BatchState.PrepareMeters:
                    Task.Factory.StartNew(() => PrepareMeters_Internal())
                    .ContinueWith(r => {
                        _currentState = r.Result
                        ? BatchState.MetersPrepared
                        : BatchState.Error;
                    });
                    break;

                case BatchState.StartMesurement:
                    Task.Factory.StartNew(() => StartMeasurement_Internal())
                    .ContinueWith(r => {
                        // MeasurementActive is set only after every meter task has finished
                        // starting; until then MeasurementIsActive returns false. A stop the
                        // caller requested meanwhile is kept.
                        if (_currentState == BatchState.StartMesurement)
                        {
                            _currentState = r.Result
                            ? BatchState.MeasurementActive
                            : BatchState.Error;
                        }
                    });
                    break;
                // Unlike the start continuation, this one writes its result unconditionally, so a
                // state a caller sets while the stop is running is overwritten.
                case BatchState.StopMesurement:
                    Task.Factory.StartNew(() => StopMeasurement_Internal())
                    .ContinueWith(r => {
                        _currentState = r.Result
                        ? BatchState.MeasurementCompleted
                        : BatchState.Error;
                    });
                    break;
            }
        }

        /// <summary>
        /// set the gui control in bussy mode during other function runs
        /// </summary>
        /// <param name="val"></param>
        /// <param name="action"></param>
        private void setBusy(bool val, string action = "",bool hideToExternal=false)
        {
            try
            {
                // IsBusy follows val unless hideToExternal is set, so the overlay can appear
                // without callers seeing a busy control.
                if (!hideToExternal)
                {
                    this.IsBusy = val;
                }
                if (val)
                {
                    TryInvoke(new Action(() => {
                        this.pnlBussy.Visible = true;
                        // Enabling timProgress also makes the state machine run on its ticks while
                        // the overlay is shown.
                        this.timProgress.Enabled = true;
                        this.lblAction.Text = action;
                        // The overlay is stretched over the whole control, and the labels are
                        // centered with integer division. For a client height of 463 and 13-pixel
                        // labels, the action text top is (463-13)/2-52 = 173 and the headline top
                        // is 225-26 = 199.
                        this.pnlBussy.Size = this.Size;
                        this.pnlBussy.Location = new Point(0, 0);
                        this.lblAction.Left = (this.ClientSize.Width - this.lblAction.Width) / 2;
                        this.lblAction.Top = (this.ClientSize.Height - this.lblAction.Height) / 2 - this.lblBussyHealine.Height * 4;
                        this.lblBussyHealine.Left = (this.ClientSize.Width - this.lblBussyHealine.Width) / 2;
                        this.lblBussyHealine.Top = (this.ClientSize.Height - this.lblBussyHealine.Height) / 2 - this.lblBussyHealine.Height * 2;
                    }));
                }
                else
                {
                    // Clearing the step counts makes the next busy period start with the running
                    // animation rather than an old ratio.
                    ProgressTotal = null;
                    ProgressCurrent = null;
                    TryInvoke(new Action(() => {
                        this.pnlBussy.Visible = false;
                        this.timProgress.Enabled = false;
                        this.lblAction.Text = action;
                        this.lblProgress.Text = "";
                    }));
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error at setBusy(val={val},action={action}");
            }

        }


        /// <summary>
        /// set the progress for the indirect progress bar in the bussy gui
        /// </summary>
        /// <param name="text">screen text label</param>
        /// <param name="total">total progress level</param>
        /// <param name="current">current progress</param>
        private void setProgress(string text, int total = 0, int current = 0)
        {
            try
            {
                // Only stores the counts and writes the label; timProgress_Tick turns them into
                // the bar value. Example: text "step", total 8 and current 3 show "step (3/8)" and
                // later a bar at 38 percent.
                ProgressTotal = total;
                ProgressCurrent = current;
                TryInvoke(new Action(() => {
                    lblProgress.Text = $"{text} ({current}/{total})";
                }));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error at setProgress(text={text},total={total},current={current}");
            }
        }

        private bool AvoidDisposedTimer(object sender)
        {
            // Returns true while the control is disposed or disposing. In that case it disables
            // and disposes the Forms timer that fired, so its tick handlers stop touching released
            // controls.
            if (this.IsDisposed || this.Disposing)
            {
                if (sender is System.Windows.Forms.Timer timer)
                {
                    timer.Enabled = false;
                    timer.Dispose();                    
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// timer for running indirect progress bar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timProgress_Tick(object sender, EventArgs e)
        {
            try
            {
                // The state machine runs before the disposal check, so a pending state change is
                // still handled on this tick.
                CtlBatchStateMachine();
                if (AvoidDisposedTimer(sender))
                {
                    return;
                }
                if (this.IsBusy)
                {
                    if (ProgressTotal.HasValue && ProgressCurrent.HasValue)
                    {
                        // With both counts nonzero, the bar shows the rounded percentage. Current
                        // 3 of total 8 gives 37.5, which Math.Round's default to-even midpoint
                        // rule turns into 38.
                        if (!ProgressTotal.Value.Equals(0)
                            && !ProgressCurrent.Value.Equals(0))
                        {
                            try
                            {
                                TryInvoke(new Action(() => {
                                    probarBusy.Value = (int)Math.Round(((double)ProgressCurrent.Value / (double)ProgressTotal.Value * 100), 0);
                                }));
                            }
                            catch (Exception ex)
                            {
                                _logger.Error(ex, "Timer routine progress");
                            }
                        }
                        else
                        {
                            // Without usable counts, the bar advances one step per tick and wraps:
                            // a value of 100 becomes 0 and is then set to 1, so it cycles through
                            // 1 to 100.
                            var val = probarBusy.Value;
                            val = val + 1 > 100 ? 0 : val;
                            TryInvoke(new Action(() => {
                                probarBusy.Value = val + 1;
                            }));
                        }
                    }
                    else
                    {
                        var val = probarBusy.Value;
                        val = val + 1 > 100 ? 0 : val;
                        TryInvoke(new Action(() => {
                            probarBusy.Value = val + 1;
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "timProgress_Tick");
            }
        }

        /// <summary>
        /// ManualUpdate timer for manual update progress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshTimerWatch_Tick(object sender, EventArgs e)
        {
            try
            {
                // Runs on every tick of RefreshTimerWatch, which is enabled from construction with
                // the Forms default interval of 100 ms.
                if (AvoidDisposedTimer(sender))
                {
                    return;
                }
                if (this.currentMode == Mode.AutoRefresh)
                {
                    TryInvoke(new Action(() => {
                        this.pgbUpdate.Visible = true;
                    }));
                    // The milliseconds elapsed since the last UpdateBatch fill the bar, capped at
                    // its Maximum, which initAction sets to 10000. So 4200 ms shows 42 percent,
                    // and anything past 10 s shows a full bar. After Close the stopwatch is null
                    // and the bar is left as it was.
                    if (stopWatch != null && stopWatch.IsRunning)
                    {
                        var progress = (int)stopWatch.ElapsedMilliseconds;
                        progress = progress > pgbUpdate.Maximum ? pgbUpdate.Maximum : progress;
                        TryInvoke(new Action(() => {
                            pgbUpdate.Value = progress;
                        }));
                    }
                }
                else
                {
                    TryInvoke(new Action(() => {
                        this.pgbUpdate.Visible = false;
                    }));
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "error at RefreshTimerWatch_Tick()");
            }
        }

        private void RefreshTimer_Tick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// update the overall progress
        /// </summary>
        /// <param name="refTestTime"></param>
        private void updateTotalProgress(double refTestTime)
        {
            double timeLeft;
            try
            {
                // Runs only once both the predicted test time and the reported time are positive.
                // Example: PredictedTs 120 and refTestTime 45 leave 75 s, so the label shows the
                // clock time 75 s from now. The bar, whose Maximum initAction set to 120, shows
                // 45.
                if (this.PredictedTs > 0 && refTestTime > 0)
                {
                    timeLeft = this.PredictedTs - refTestTime;
                    TryInvoke(new Action(() =>
                    {
                        this.lblEndTime.Text = DateTime.Now.AddSeconds(timeLeft).ToString("HH:mm:ss");
                        // The cast truncates to whole seconds, and values at or above Maximum are
                        // clamped to it, so the bar never receives an out-of-range value.
                        this.pgbEndTime.Value = (Int32)refTestTime >= pgbEndTime.Maximum ? pgbEndTime.Maximum : (Int32)refTestTime;
                        this.pnlEndTime.Visible = true;
                    }));
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error at updateTotalProgress(refTestTime={refTestTime}");
            }
        }

        /// <summary>
        /// create test results gui
        /// </summary>
        private void InitLabelValueCollection()
        {
            // Indices 5 and 10 are unused and leave blank lines between groups. The keys must
            // match those in updateLabelCollection, and calling this again without Clear makes
            // Dictionary.Add throw on the first duplicate key.
            this.AddInfoLabels("MeterDn", "MID", 0, this.MeterDn);
            this.AddInfoLabels("PulseValence", "Impulswertigkeit", 1, doubleToStringFormat(this.RefPulseValence, 2));
            this.AddInfoLabels("PredictedQFlow", "Q soll[m³/ h]", 2, doubleToStringFormat(this.PredictedQFlow, 6));
            this.AddInfoLabels("PredictedTs", "T soll[s]", 3, doubleToStringFormat(this.PredictedTs, 1));
            this.AddInfoLabels("RefError", "RZ Fehler[%]", 4, doubleToStringFormat(this.RefError, 3));
            this.AddInfoLabels("CurrentPulse", "Impulse", 6, this.CurrentPulse.ToString());
            this.AddInfoLabels("CurrentRefVolume", "RZ Volumen m³", 7, doubleToStringFormat(this.CurrentRefVolume, 6));
            this.AddInfoLabels("RemainingPulse", "Verbleib.Imp", 8, this.RemainingPulse.ToString());
            this.AddInfoLabels("Period", "Periodendauer", 9, this.Period);
            this.AddInfoLabels("RefFlow", "Ref Q", 11, doubleToStringFormat(this.RefFlowrate, 6));
            this.AddInfoLabels("RefFlowUncorrected", "unkor. Ref Q", 12, doubleToStringFormat(this.RefFlowUncorrected, 6));
        }

        /// <summary>
        /// create separat labels for every information
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        /// <param name="index"></param>
        /// <param name="value"></param>
        private void AddInfoLabels(string name, string text, int index, string value)
        {
            // Each entry is a text label at x 5 and a value label at x 90 on the same line, at y =
            // 20 × (index + 1). Only the value label is kept in the map, since the title text
            // never changes.
            Label lblInfoText = new Label();
            Label lblInfoValue = new Label();
            this.grbInfo.Controls.Add(lblInfoText);
            this.grbInfo.Controls.Add(lblInfoValue);
            // 
            // lblInfoText
            // 
            lblInfoText.AutoSize = true;
            lblInfoText.Location = new System.Drawing.Point(LblPositionLeft, LblPositionTop * (index + 1));
            lblInfoText.Name = "lblInfo" + name + "text";
            lblInfoText.Size = new System.Drawing.Size(LblPositionSize, LblPositionHeight);
            lblInfoText.TabIndex = index;
            lblInfoText.Text = text;
            // 
            // lblInfoValue
            // 
            lblInfoValue.AutoSize = true;
            lblInfoValue.Location = new System.Drawing.Point(90, LblPositionTop * (index + 1));
            lblInfoValue.Name = "lblInfo" + name + "value";
            lblInfoValue.Size = new System.Drawing.Size(LblPositionSize, LblPositionHeight);
            lblInfoValue.TabIndex = index + 1;
            lblInfoValue.Text = value;
            //we need this to update the visible feature
            this.labelValueCollection.Add(name, new Tuple<Label, string>(lblInfoValue, value));
        }

        /// <summary>
        ///  manual & automatric update of test results
        /// </summary>
        public void updateLabelCollection()
        {
            // New tuples are built because Tuple items are read-only. Each indexer read throws
            // KeyNotFoundException if InitLabelValueCollection has not run since the last Clear.
            labelValueCollection["MeterDn"] = new Tuple<Label, string>(labelValueCollection["MeterDn"].Item1, MeterDn);
            labelValueCollection["PulseValence"] = new Tuple<Label, string>(labelValueCollection["PulseValence"].Item1, doubleToStringFormat(RefPulseValence, 2));
            labelValueCollection["PredictedQFlow"] = new Tuple<Label, string>(labelValueCollection["PredictedQFlow"].Item1, doubleToStringFormat(PredictedQFlow, 6));
            labelValueCollection["PredictedTs"] = new Tuple<Label, string>(labelValueCollection["PredictedTs"].Item1, doubleToStringFormat(PredictedTs, 1));
            labelValueCollection["RefError"] = new Tuple<Label, string>(labelValueCollection["RefError"].Item1, doubleToStringFormat(RefError, 3));
            labelValueCollection["CurrentPulse"] = new Tuple<Label, string>(labelValueCollection["CurrentPulse"].Item1, CurrentPulse.ToString());
            labelValueCollection["CurrentRefVolume"] = new Tuple<Label, string>(labelValueCollection["CurrentRefVolume"].Item1, doubleToStringFormat(CurrentRefVolume, 6));
            labelValueCollection["RemainingPulse"] = new Tuple<Label, string>(labelValueCollection["RemainingPulse"].Item1, RemainingPulse.ToString());
            labelValueCollection["Period"] = new Tuple<Label, string>(labelValueCollection["Period"].Item1, Period);
            labelValueCollection["RefFlow"] = new Tuple<Label, string>(labelValueCollection["RefFlow"].Item1, doubleToStringFormat(RefFlowrate, 6));
            labelValueCollection["RefFlowUncorrected"] = new Tuple<Label, string>(labelValueCollection["RefFlowUncorrected"].Item1, doubleToStringFormat(RefFlowUncorrected, 6));
            // All label texts are written in one invoke on the UI thread. A worker calling this
            // blocks until the texts are set, and without a window handle nothing is shown.
            TryInvoke(new Action(() => {
                foreach (var item in labelValueCollection)
                {
                    item.Value.Item1.Text = item.Value.Item2;
                }
            }));
        }

        private Color? getErrorColor(double meterError, int slot)
        {
            // Returns Green within the slot's error limit, LightYellow at or beyond it, and Yellow
            // when either value is NaN. Example: limit 2.0 with error -2.5 gives LightYellow, and
            // error 1.2 gives Green. A slot without a limit reads 0, so every error there is
            // LightYellow.
            Color? colorResult = Color.Green;
            
            var frame = slotErrorFrameDic.FirstOrDefault(e => e.Key.Equals(slot)).Value;
            if (frame <= Math.Abs(meterError)) colorResult = Color.LightYellow;
            if (double.IsNaN(meterError) ||  double.IsNaN(frame)) colorResult = Color.Yellow;
            return colorResult;
        }

        public LegacyCalibrationResult GetCalibrationResult(int slot)
        {
            try
            {
                // Looks up one slot's adjustment outcome. When no adjustment was prepared or the
                // slot is not in it, the thrown exception is logged and CheckAllMeters is
                // returned.
                if (this.CalibrationIsDone == null || !this.CalibrationIsDone.Any()) throw new ApplicationException("No Calibration is running");
                if (!this.CalibrationIsDone.ContainsKey(slot)) throw new ApplicationException($"No Calibration is running on slot {slot}");
                return this.CalibrationIsDone[slot];
            }
            catch (Exception e)
            {
                _logger.Error(e, "error on GetCalibrationIsDone");
                return LegacyCalibrationResult.CheckAllMeters;
            }
        }
        public LegacyCalibrationResult GetCalibrationIsDone()
        {
            try
            {
                // Combines all slots in a fixed priority: any Pending first, then all Good, then
                // any BadAbort, otherwise CheckAllMeters. Example: Good with BadRetry gives
                // CheckAllMeters, while Good, BadAbort and Pending give Pending. An empty map
                // makes All true and returns Good.
                if (this.CalibrationIsDone.Any(any => any.Value == LegacyCalibrationResult.Pending)) return LegacyCalibrationResult.Pending;
                if (this.CalibrationIsDone.All(all => all.Value == LegacyCalibrationResult.Good)) return LegacyCalibrationResult.Good;
                if (this.CalibrationIsDone.Any(any => any.Value == LegacyCalibrationResult.BadAbort)) return LegacyCalibrationResult.BadAbort;
                return LegacyCalibrationResult.CheckAllMeters;
            }
            catch (Exception e)
            {
                _logger.Error(e, "error on GetCalibrationIsDone");
                return LegacyCalibrationResult.CheckAllMeters;
            }
        }

        /// <summary>
        /// enables customer to turn off the possiblity to manual ajustment how meters react with adjustment
        /// </summary>
        /// <param name="refVolume"></param>
        /// <param name="testTimeRef"></param>
        public void StartStoreCalibrationAuto(double refVolume, double testTimeRef, double AdjustmentPerc = 0)
        {
            // Runs what an operator would do: StartStoreCalibration fills the target cells from
            // FlowAdjustmentTarget, and btnOk_Click confirms at once. btnOk_Click finishes on a
            // background task, so completion has to be polled through GetCalibrationIsDone.
            // AdjustmentPerc is only stored in MeterDefaultCorrection here.
            this.MeterDefaultCorrection = AdjustmentPerc;
            this.StartStoreCalibration(refVolume, testTimeRef);
            this.btnOk_Click(null, EventArgs.Empty);
        }

        public void StartStoreCalibration(double refVolume, double testTimeRef)
        {
            try
            {
                this.pnlEndTime.Visible = false;
                // The reference volume and time stored here are what btnOk_Click later uses to
                // build the calibration factors, so this call has to precede the confirmation.
                this.StoreRefVolume = refVolume;
                this.StoreTestTimeRef = testTimeRef;
                this.UpdateBatch();
                pnlCalibration.Visible = true;
                // Only meters flagged for FlowAdjustment get an editable target cell (ReadOnly
                // false), preset to their FlowAdjustmentTarget with two decimals. A meter without
                // settings for its slot makes First throw, which ends the loop and is logged.
                foreach (var baseMeter in batch.ListOfMeters)
                {
                    var curTestSetup = this.TestSetupContainer.meterTestSettings.First(f => f != null && f.Slot == baseMeter.Slot);
                    if (curTestSetup.FlowAdjustment)
                    {
                        this.updateCellToInput("Zielwert Justage [%]", baseMeter.Slot, false);
                        updateCell("Zielwert Justage [%]", baseMeter.Slot, (double)curTestSetup.FlowAdjustmentTarget, 2, Color.Beige);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error on StartStoreCalibration refVolume={refVolume},testTimeRef={testTimeRef}");
            }
        }

        public void AddMeterToGrid(int Slot, string SerialNumber, string PcbId, bool isFlyingStartStop)
        {
            try
            {
                this.IsFlyingStartStop = isFlyingStartStop;
                // Column index equals slot number, so slot 3 fills column "3" and makes it
                // visible. For a slot above 10, updateCell's size check skips the writes and
                // Columns[Slot] throws, which is only logged.
                updateCell("Einbauplatz", Slot, Slot.ToString());
                updateCell("Seriennummer", Slot, SerialNumber);
                updateCell("PcbId", Slot, PcbId);
                TryInvoke(new Action(() => {
                    this.dgvBatch.Columns[Slot].Visible = true;
                }));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error on AddMeterToGrid Slot={Slot},SerialNumber={SerialNumber}," +
                  $"IsFlyingStartStop={IsFlyingStartStop}");
            }
        }

        /// <summary>
        /// end with only review of test resutls
        /// </summary>
        public void ShowTest()
        {
            // Clears the busy state, then ManualUpdate sets it again for about a second while the
            // grid refreshes, and the end-time panel is shown for reviewing the results.
            setBusy(false);
            this.ManualUpdate();
            TryInvoke(new Action(() => { this.pnlEndTime.Visible = true; }));
        }

        /// <summary>
        /// inital test execution
        /// </summary>
        /// <param name="meterDn"></param>
        /// <param name="refPulseValence"></param>
        /// <param name="predictedQFlow"></param>
        /// <param name="predictedTs"></param>
        /// <param name="refError"></param>
        private void initAction(string meterDn = "-", double refPulseValence = 0, double predictedQFlow = 0, double predictedTs = 0, double refError = 0,bool isFlyingStartStop=true)
        {
            // Everything runs in one invoke on the UI thread, and the order matters. initDt
            // rebuilds the grid with all slot columns hidden, Clear disposes the old info labels
            // and resets the shown values, and the labels are rebuilt. Only then are the new
            // values assigned and displayed.
            TryInvoke(new Action(() => {
                initDt();
                this.pnlEndTime.Visible = false;
                this.pnlCalibration.Visible = false;
                this.IsFlyingStartStop = isFlyingStartStop;
                this.Clear();
                this.InitLabelValueCollection();
                this.MeterDn = meterDn;
                this.RefPulseValence = refPulseValence;
                this.PredictedQFlow = predictedQFlow;
                this.PredictedTs = predictedTs;
                this.RefError = refError;
                // AutoRefresh shows the refresh bar. Its Maximum of 10000 matches the stopwatch
                // milliseconds that RefreshTimerWatch_Tick writes into it.
                this.currentMode = Mode.AutoRefresh;
                this.pgbUpdate.Maximum = 10000;
                updateLabelCollection();
                ExpertMode(this.cbxExpert.Checked);
                // The end-time bar counts test seconds, so its Maximum is the predicted time
                // truncated to whole seconds.
                this.pgbEndTime.Maximum = (int)predictedTs;
            }));
        }

        /// <summary>
        /// legacy entry point
        /// </summary>
        /// <param name="meterDn"></param>
        /// <param name="refPulseValence"></param>
        /// <param name="predictedQFlow"></param>
        /// <param name="predictedTs"></param>
        /// <param name="refError"></param>
        public void Init(string meterDn = "-", double refPulseValence = 0, double predictedQFlow = 0, double predictedTs = 0, double refError = 0,bool isFlyingStartStop=true)
        {
            try
            {
                this.IsFlyingStartStop = isFlyingStartStop;
                // Legacy path: the busy overlay is shown only while initAction runs, which blocks
                // in Invoke until the UI thread has finished it.
                setBusy(true, "lade Prüfpunkt");
                initAction(meterDn, refPulseValence, predictedQFlow, predictedTs, refError, IsFlyingStartStop);
                setBusy(false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error on Init meterDn={meterDn},refPulseValence={refPulseValence}," +
                    $"predictedQFlow={predictedQFlow},predictedTs={predictedTs}," +
                    $"refError={refError},IsFlyingStartStop={IsFlyingStartStop}");
            }
        }

        /// <summary>
        /// update live batch information
        /// not for external use
        /// </summary>
        /// <param name="refFlowrate"></param>
        /// <param name="refTestTime"></param>
        /// <param name="refFlowUncorrected"></param>
        /// <param name="currentPulse"></param>
        /// <param name="currentRefVolume"></param>
        /// <param name="remainingPulse"></param>
        /// <param name="period"></param>
        public void SetBatchInfos(double refFlowrate = 0, double refTestTime = 0, double refFlowUncorrected = 0,
            int currentPulse = 0, double currentRefVolume = 0, int remainingPulse = 0, string period = "-", bool forceMeterUpdate = false)
        {
            try
            {
                // Stores the latest reference readings, which UpdateBatch passes into the meter
                // result calls.
                this.CurrentPulse = currentPulse;
                this.CurrentRefVolume = currentRefVolume;
                // After more than 9 s with no reported volume, the reference volume is derived
                // from flow and time: 36 s at 2.5 m³/h gives 36 / 3600 × 2.5 = 0.025 m³.
                if (refTestTime > 9 && currentRefVolume == 0 && refFlowrate != 0)
                {
                    this.CurrentRefVolume = refTestTime / 3600 * refFlowrate;
                }
                this.RemainingPulse = remainingPulse;
                this.Period = period;
                this.RefFlowrate = refFlowrate;
                this.RefTestTime = refTestTime;
                this.RefFlowUncorrected = refFlowUncorrected;
                // Refresh order: the labels first, then the end-time estimate, then the grid,
                // which also restarts the refresh stopwatch.
                this.updateLabelCollection();
                this.updateTotalProgress(refTestTime);
                this.UpdateBatch();

                //alot of callers was depending on that we dont have a results state machine, so we need to allways update if 
                //we have batch infos to give out
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error on SetBatchInfos refFlowrate={refFlowrate}," +
                    $"refTestTime={refTestTime},refFlowUncorrected={refFlowUncorrected}," +
                    $"currentPulse={currentPulse},currentRefVolume={currentRefVolume}," +
                    $"remainingPulse={remainingPulse},period={period}");
            }
        }

        private void UpdateBatch()
        {
            try
            {
                // Collects every meter's state and results into the grid. The stopwatch is reset
                // first and started again at the end, so RefreshTimerWatch measures from the end
                // of this refresh.
                this.stopWatch.Reset();
                var measurementStates = new List<MeasurementStates>();
                foreach (IMeter meter in this.batch.ListOfMeters)
                {
                    try
                    {                        
                        var curTestSetup = this.TestSetupContainer.meterTestSettings.First(f => f != null && f.Slot == meter.Slot);

                        // Meters outside the current run (adjustment without FlowAdjustment, or
                        // test without FlowTesting) show a gray "-" status and are left out of the
                        // completion check below.
                        if ((IsAdjustment && !curTestSetup.FlowAdjustment) || (!IsAdjustment && !curTestSetup.FlowTesting))
                        {
                            updateCell("Status", meter.Slot, "-", Color.Gray);
                            continue;
                        }
                        // null asks the meter for the state over all channels; 0 asks for the main
                        // channel only.
                        int? channel = _checkAllChannels ? null : (int?)0;
                        MeasurementStates measurementState = meter.GetMeasurementState(channel);
                        measurementStates.Add(measurementState);
                        var color = Color.Empty;
                        string statusDescription;
                        // Status text and color per state: Completed is green, Active and Paused
                        // keep the default color, and Ok and waiting-for-display are yellow. Any
                        // other state reads as not started.
                        switch (measurementState)
                        {
                            case MeasurementStates.Completed:
                                statusDescription = "Messung beendet";
                                color = Color.Green;
                                break;
                            case MeasurementStates.Active:
                            case MeasurementStates.Paused:
                                statusDescription = "Messung läuft";
                                break;
                            case MeasurementStates.Ok:
                            case MeasurementStates.WaitingForResettingOfDisplay:
                                statusDescription = "warte auf Daten";
                                color = Color.Yellow;
                                break;
                            default:
                                statusDescription = "nicht gestartet";
                                break;
                        }
                        updateCell("Status", meter.Slot, statusDescription, color);
                        var testTimeS = (double?)null;
                        // A reference time is passed only in flying start-stop mode; otherwise the
                        // meter calls receive null.
                        if (this.IsFlyingStartStop)
                        {
                            testTimeS = this.RefTestTime;
                        }
                        if (measurementState != MeasurementStates.NotStarted)
                        {
                            List<MeasurementResults> listOfResults = new List<MeasurementResults>();
                            // Running meters are read with the final argument true and completed
                            // ones with false. NotStarted meters get a status only and keep their
                            // earlier cell values.
                            if (measurementState == MeasurementStates.Active || measurementState == MeasurementStates.Paused)
                            {
                                if (_checkAllChannels) //check all channels force to check all, because meter is remote controlled with flying changeover DR#I192230060
                                {
                                    listOfResults = meter.GetAllMeasurementResults(this.CurrentRefVolume, testTimeS, true);
                                }
                                else
                                {
                                    listOfResults.Add(meter.GetMainMeasurementResult(this.CurrentRefVolume, testTimeS, true));
                                }


                            }
                            else if (measurementState == MeasurementStates.Completed)
                            {
                                if (_checkAllChannels)
                                {
                                    listOfResults = meter.GetAllMeasurementResults(this.CurrentRefVolume, testTimeS, false);
                                }
                                else
                                {
                                    listOfResults.Add(meter.GetMainMeasurementResult(this.CurrentRefVolume, testTimeS, false));
                                }

                            }
                            // Channel 0 fills the plain rows, and channels 1 to 3 fill the "Pfad
                            // n" rows. A channel without a matching row title throws in the
                            // lookup; the per-meter catch handles it, and the rest of that meter
                            // is skipped.
                            if (!(listOfResults is null) && listOfResults.Any())
                            {
                                foreach (var result in listOfResults)
                                {

                                    var prefixChannelText = "";
                                    if (result.Channel > 0)
                                    {
                                        prefixChannelText = $"Pfad {result.Channel} ";
                                    }
                                    // A null flow is shown as 0 and the volume as its absolute
                                    // value, each with four decimals.
                                    updateCell($"{prefixChannelText}Druchfluss [m³/h]", meter.Slot, result.DutFlowRateCmPh ?? 0, 4);
                                    updateCell($"{prefixChannelText}Volumen [m³]", meter.Slot, Math.Abs(result.DutVolumeCm), 4);
                                    updateCell($"{prefixChannelText}Zeit [S]", meter.Slot, result.DutTimeS, 2);
                                    if (result.DeviationDutToRefPer != null)
                                    {
                                        // The deviation cell is colored by getErrorColor against
                                        // the slot's limit. A missing deviation shows "NaN" with
                                        // the color for a 100 percent error.
                                        updateCell($"{prefixChannelText}Fehler [%]", meter.Slot, result.DeviationDutToRefPer.Value, 2
                                          , getErrorColor(result.DeviationDutToRefPer.Value, meter.Slot));
                                        // it was an important issue to have correct connection of the result and way to proceed the caller (see NAK154034) 
                                        if (result.Channel == 0)
                                        {
                                            this._logger.Info($"CurrentDeviation on  {meter.Slot} =  {result.DeviationDutToRefPer.Value}%" +
                                            $" (DutFlow:{result.DutFlowRateCmPh}, CurrentRefVolume: {this.CurrentRefVolume}, testTime: {testTimeS})");
                                        }
                                    }
                                    else
                                    {
                                        updateCell($"{prefixChannelText}Fehler [%]", meter.Slot, "NaN",
                                            getErrorColor(100, meter.Slot));
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing meter is logged and the loop goes on with the next one, so one
                        // meter does not stop the whole refresh.
                        _logger.Error(ex, $"error on UpdateBatch for meter {ex.Message} ");
                    }
                }
                // When every meter in the run is Completed, or no meter is in the run at all, the
                // mode drops to View and the refresh bar is hidden. Otherwise it stays
                // AutoRefresh.
                var allStopped = measurementStates.All(a => a.Equals(MeasurementStates.Completed));
                if (allStopped)
                {
                    currentMode = Mode.View;
                    TryInvoke(new Action(() => {
                    }));

                }
                else
                {
                    currentMode = Mode.AutoRefresh;
                }
                TryInvoke(new Action(() => {
                }));
                stopWatch.Start();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error on UpdateBatch {ex.Message} ");
            }
        }

        public void Clear()
        {
            try
            {
                // Disposing a child removes it from grbInfo.Controls, so the loop keeps working on
                // index 0 until none is left. The label map is emptied to match, which
                // InitLabelValueCollection needs before it can add its keys again.
                while (this.grbInfo.Controls.Count > 0) { this.grbInfo.Controls[0].Dispose(); }
                this.labelValueCollection.Clear();
                // PredictedQFlow and the live values are not reset here; initAction assigns them
                // afterwards.
                this.MeterDn = string.Empty;
                this.RefPulseValence = 0;
                this.PredictedTs = 0;
                this.RefError = 0;
                this.currentMode = Mode.View;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "error on Clear()");
            }
        }

        private void updateRowVisible(string Row ,bool Value)
        {
            // Finds the row position by its title in rowIndex and shows or hides that grid row on
            // the UI thread.
            TryInvoke(new Action(() =>
            {
                this.dgvBatch.Rows[rowIndex.First(k => k.Value == Row).Key].Visible = Value;
            }));
        }

        private void updateCellToInput(string Row ,int Slot,bool Value)
        {
            // Value is written to ReadOnly, so passing false makes the cell editable. The row and
            // column checks skip rows and slots beyond the grid.
            if (this.dgvBatch!=null)
                if (this.dgvBatch.Rows.Count > rowIndex.First(k => k.Value == Row).Key)
                    if (this.dgvBatch.Rows[rowIndex.First(k => k.Value == Row).Key].Cells.Count > Slot)
                    {
                        TryInvoke(new Action(() => { this.dgvBatch.Rows[rowIndex.First(k => k.Value == Row).Key].Cells[Slot].ReadOnly = Value; }));
                    }
        }

        private T getCellValue<T>(string Row ,int Slot)
        {
            // Reads from dtBatch rather than the grid cells, so edits committed in the grid are
            // seen. The text is converted with T's TypeDescriptor converter in the current
            // culture: under an English culture, "1.5" becomes 1.5 for double. Rows or slots out
            // of range yield default(T).
            if (this.dgvBatch != null)
                if (this.dgvBatch.Rows.Count > rowIndex.First(k => k.Value == Row).Key)
                    if (this.dgvBatch.Rows[rowIndex.First(k => k.Value == Row).Key].Cells.Count > Slot)
                    {
                        var row = rowIndex.First(k => k.Value == Row).Key;
                        var cellVal = (this.dtBatch.Rows[row][Slot]).ToString();
                        return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(cellVal);
                    }
            return default(T);
        }

        private void setColor(string Row, int Slot, Color c)
        {
            // Changes only the cell's back color on the UI thread and leaves its value alone.
            // btnOk_Click uses it to mark adjustment outcomes.
            if (this.dgvBatch != null)
                if (this.dgvBatch.Rows.Count > rowIndex.First(k => k.Value == Row).Key)
                    if (this.dgvBatch.Rows[rowIndex.First(k => k.Value == Row).Key].Cells.Count > Slot)
                    { 
                        TryInvoke(new Action(() =>
                        {
                            var row = rowIndex.First(k => k.Value == Row).Key;
                            var thisCell = (this.dgvBatch.Rows[row].Cells[Slot]);
                            if(dgvBatch.InvokeRequired)
                            {
                                setColor(Row, Slot, c);
                            } else
                            {
                                thisCell.Style.BackColor = c;
                            }
                        }));  
                    }


        }

        private void updateCell(string Row, int Slot, double Value, int digits = 2 ,Color? c = null)
        {
            // Formats the number through doubleToStringFormat, so NaN shows "-".
            updateCell(Row, Slot, doubleToStringFormat(Value, digits), c);
        }

        private void updateCell(string Row ,int Slot,string Value, Color? c = null)
        {
            // Writes the text into dtBatch at the row and slot column. Without a color argument,
            // the cell's back color is reset to Color.Empty, so every write without a color clears
            // an earlier highlight.
            if (this.dgvBatch != null)
                if (this.dgvBatch.Rows.Count > rowIndex.First(k => k.Value == Row).Key)
                    if (this.dgvBatch.Rows[rowIndex.First(k => k.Value == Row).Key].Cells.Count > Slot)
                    {
                        TryInvoke(new Action(() => {
                            var row = rowIndex.First(k => k.Value == Row).Key;
                            this.dtBatch.Rows[row][Slot] = Value;
                            if (c.HasValue)
                            {
                                this.dgvBatch.Rows[row].Cells[Slot].Style.BackColor = c.Value;
                            }
                            else
                            {
                                this.dgvBatch.Rows[row].Cells[Slot].Style.BackColor = Color.Empty;
                            }
                        }));

                    }
        }

        private void initDt()
        {
            // Row order is fixed by insertion: position 0 is Einbauplatz and position 21 is the
            // last channel row, 22 rows in all. These titles are the exact keys every cell helper
            // searches for.
            rowIndex = new Dictionary<int, string>();
            this.rowIndex.Add(rowIndex.Count, "Einbauplatz");
            this.rowIndex.Add(rowIndex.Count, "Seriennummer");
            this.rowIndex.Add(rowIndex.Count, "PcbId");
            this.rowIndex.Add(rowIndex.Count, "Status");
            this.rowIndex.Add(rowIndex.Count, "Fehler [%]");
            this.rowIndex.Add(rowIndex.Count, "Druchfluss [m³/h]");
            this.rowIndex.Add(rowIndex.Count, "Volumen [m³]");
            this.rowIndex.Add(rowIndex.Count, "Zeit [S]");
            this.rowIndex.Add(rowIndex.Count, "Fehlergrenze [%]");

            this.rowIndex.Add(rowIndex.Count, "Zielwert Justage [%]");
            this.rowIndex.Add(rowIndex.Count, "Pfad 1 Fehler [%]");
            this.rowIndex.Add(rowIndex.Count, "Pfad 1 Druchfluss [m³/h]");
            this.rowIndex.Add(rowIndex.Count, "Pfad 1 Volumen [m³]");
            this.rowIndex.Add(rowIndex.Count, "Pfad 1 Zeit [S]");
            this.rowIndex.Add(rowIndex.Count, "Pfad 2 Fehler [%]");
            this.rowIndex.Add(rowIndex.Count, "Pfad 2 Druchfluss [m³/h]");
            this.rowIndex.Add(rowIndex.Count, "Pfad 2 Volumen [m³]");
            this.rowIndex.Add(rowIndex.Count, "Pfad 2 Zeit [S]");
            this.rowIndex.Add(rowIndex.Count, "Pfad 3 Fehler [%]");
            this.rowIndex.Add(rowIndex.Count, "Pfad 3 Druchfluss [m³/h]");
            this.rowIndex.Add(rowIndex.Count, "Pfad 3 Volumen [m³]");
            this.rowIndex.Add(rowIndex.Count, "Pfad 3 Zeit [S]");


            // Column 0 holds the row titles, and columns "1" to "10" hold one slot each, so a
            // column's index equals its slot number.
            dtBatch = new DataTable();
            dtBatch.Columns.Add("RowHeader");
            dtBatch.Columns.Add(1.ToString());
            dtBatch.Columns.Add(2.ToString());
            dtBatch.Columns.Add(3.ToString());
            dtBatch.Columns.Add(4.ToString());
            dtBatch.Columns.Add(5.ToString());
            dtBatch.Columns.Add(6.ToString());
            dtBatch.Columns.Add(7.ToString());
            dtBatch.Columns.Add(8.ToString());
            dtBatch.Columns.Add(9.ToString());
            dtBatch.Columns.Add(10.ToString());

            foreach (var item in rowIndex)
            {
                dtBatch.Rows.Add();
                dtBatch.Rows[dtBatch.Rows.Count - 1][0] = item.Value;
            }

            // Binding creates one grid column per table column. All of them are made read-only,
            // and every slot column stays hidden until AddMeterToGrid shows it.
            dgvBatch.DataSource = dtBatch;

            foreach (var col in dgvBatch.Columns)
            {
                if (col is DataGridViewColumn column)
                {
                    column.ReadOnly = true;
                    if (!column.Name.Equals("RowHeader"))
                    {
                        column.Visible = false;
                    }
                }
            }
        }

        private void ExpertMode(bool visible = true)
        {
            // Shows or hides the twelve per-channel rows; the plain rows stay visible either way.
            updateRowVisible("Pfad 1 Fehler [%]", visible);
            updateRowVisible("Pfad 1 Druchfluss [m³/h]", visible);
            updateRowVisible("Pfad 1 Volumen [m³]", visible);
            updateRowVisible("Pfad 1 Zeit [S]", visible);
            updateRowVisible("Pfad 2 Fehler [%]", visible);
            updateRowVisible("Pfad 2 Druchfluss [m³/h]", visible);
            updateRowVisible("Pfad 2 Volumen [m³]", visible);
            updateRowVisible("Pfad 2 Zeit [S]", visible);
            updateRowVisible("Pfad 3 Fehler [%]", visible);
            updateRowVisible("Pfad 3 Druchfluss [m³/h]", visible);
            updateRowVisible("Pfad 3 Volumen [m³]", visible);
            updateRowVisible("Pfad 3 Zeit [S]", visible);
        }

        #region new interface to make it comaptibel with cordonel
        public void PrepareBatch(string ControlSrt = "JustToCheckUpdate")
        {
            try
            {
                // Needs a test setup container set beforehand, since AllChanelsRequired is read
                // from it. Without one, the NullReferenceException is caught and the state becomes
                // Error. Success only sets BatchIsReady, which starts no work.
                _logger.Trace($"PrepareBatch ControlSrt : {ControlSrt} ");
                // Each call starts an empty batch in place of the previous one, which is released.
                this.batch?.DisposeTestBench();
                this.batch?.Dispose();
                this.batch = new MeterBatch("");
                // With _useRequest on, PrepareMeters_Internal starts a preparation task for each
                // meter.
                this._useRequest = true;
                this._rawLogging = true;
                this._checkAllChannels = this.TestSetupContainer.AllChanelsRequired;
                this._currentState = BatchState.BatchIsReady;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error at ControlSrt : {ControlSrt}");
                this._currentState = BatchState.Error;
            }
        }

        public bool AddAllMeters_Internal()
        {
            try
            {
                // Adds a meter for every non-null setting flagged for adjustment or testing, each
                // on its own task, and waits for all of them. Slots already in the batch are
                // skipped, and unknown types become Genesis meters. A login that fails twice ends
                // that task, with the meter left in the batch. Per-meter exceptions are logged as
                // warnings, so the method still returns true.
                if(this.TestSetupContainer==null)
                {
                    _logger.Error("Test setup container missing");
                    return false;
                }
                var taskList = new List<Task>();
                foreach (var item in this.TestSetupContainer.meterTestSettings)
                {
                    if (item == null)  { continue; }
                    if (item.FlowAdjustment==false && item.FlowTesting==false)     { continue; }
                    // Each iteration of foreach has its own loop variable, so each task reads its
                    // own item.
                    taskList.Add(new Task(() => {
                        if(this.batch.ListOfMeters.All(f => f.Slot != item.Slot))
                        {
                        try
                        {
                            IMeter meterToAdd;
                            switch(item.meterType)
                            {
                                
                                case MeterTypes.Genesis:
                                    meterToAdd = new GenesisMeter();
                                    break;
                                case MeterTypes.MagFlux:
                                    meterToAdd = new MagFluxMeter();
                                    break;
                                case MeterTypes.eRegister:
                                    meterToAdd = new eRegisterMeter();
                                    this._rawLogging = true;
                                    break;
                                default:
                                    meterToAdd = new GenesisMeter();
                                    break;
                            }
                            meterToAdd.SerialNumber = item.SerialNr;
                            meterToAdd.CurrentActionText = "FlowTest";
                            meterToAdd.SetupFromConfigFile(item.Slot, false, this._useRequest,true);
                            meterToAdd.LogRawData(_rawLogging);
                            meterToAdd.SkipPreparationForTestBench = false;
                            this.batch.AddMeter(meterToAdd);
                            var newMeter =this.batch.GetMeter(item.Slot);
                            if (!newMeter.Login())//retry login
                            {
                                if (!newMeter.Login()) { return; }
                            }
                            newMeter.WriteLog("Add from AddAllMeters");
                        }
                        catch (Exception e)
                        {
                            _logger.Warn(e.Message);
                        }

                        }
                    }));
                }
                // The tasks are created unstarted and started together, so all meters connect in
                // parallel, and WaitAll blocks this worker until each has finished.
                taskList.ForEach(t => { t.Start();});
                Task.WaitAll(taskList.ToArray());
                // Clears the busy overlay that AddAllMeters set, on success and failure alike.
                this.setBusy(false);
                return true;
            }
            catch (Exception ex)
            {
                this.setBusy(false);
                _logger.Error(ex, $"Add all meters failed");
                return false;
            }
        }

        public void AddAllMeters(string meterDn = "-", double refPulseValence = 0, double predictedQFlow = 0, double predictedTs = 0, double refError = 0, bool isAdjustment = false, bool isFlyingStartStop = true, int testRunNr = 0)
        {
            try
            {
                // Public entry to the add-and-prepare sequence. It resets the alarm maps, rebuilds
                // the grid and labels through initAction, and records the mode. Setting AddMeters
                // makes the next tick start AddAllMeters_Internal, and MetersArePrepared reports
                // true once PrepareMeters_Internal has succeeded.
                this.setBusy(true, "alle Zähler hinzufügen");
                this.IsFlyingStartStop = isFlyingStartStop;
                _logger.Trace($"Start PrepareMeters(meterDn={meterDn},refPulseValence={refPulseValence}," +
                     $"predictedQFlow ={predictedQFlow},predictedTs={predictedTs},refError={refError}," +
                     $"isAdjustment={isAdjustment},IsFlyingStartStop={IsFlyingStartStop}");
                WarningMetersAlarms = new ConcurrentDictionary<int, Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore.Consts.Alarm>();
                ErrorMetersAlarms = new ConcurrentDictionary<int, Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore.Consts.Alarm>();
                this.initAction(meterDn, refPulseValence, predictedQFlow, predictedTs, refError, IsFlyingStartStop);
                this.IsAdjustment = isAdjustment;
                this._currentState = BatchState.AddMeters; //this moved to a task run for 3 reasons
                //   1) in the UI(constructor) it should be free running
                //   2) in legacy the user has the possiblitity to run this in a background worker  
                //   3) because the state machine naturaly runs other tasks
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error at PrepareMeters(meterDn={meterDn},refPulseValence={refPulseValence}," +
                    $"predictedQFlow ={predictedQFlow},predictedTs={predictedTs},refError={refError}," +
                    $"isAdjustment={isAdjustment},IsFlyingStartStop={IsFlyingStartStop}");
            }
        }

        public void AddMeter(string serialNumber, int slot, bool SkipPrepearation)
        {
            try
            {

                // Replaces any meter on the slot with a new Genesis meter, set up from the
                // configuration file with automatic logon. The work runs on a task, and the
                // continuation clears the busy overlay whether it succeeded or not.
                this.setBusy(true, "Füge " + serialNumber + " hinzu");
                Task.Factory.StartNew(new Action(() => {
                    if (this.batch.ListOfMeters.Any(f => f.Slot == slot))
                    {
                        this.batch.RemoveMeter(this.batch.ListOfMeters.First(f => f.Slot == slot));
                    }

                    var meter = new GenesisMeter();
                    meter.SerialNumber = serialNumber;
                    meter.CurrentActionText = "FlowTest";
                    meter.SkipPreparationForTestBench = SkipPrepearation;
                    meter.SetupFromConfigFile(slot, false, this._useRequest,true);
                    meter.LogRawData(_rawLogging);
                    meter.EnableAutoLogon();
                    this.batch.AddMeter(meter);
                })).ContinueWith((a) => { this.setBusy(false); });
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error at AddMeter(serialNumber={serialNumber},slot={slot}");
            }
        }

        public void AddMeter(string serialNumber, int slot)
        {
            // Makes sure the slot has a setup entry before adding. A missing container gets arrays
            // for ten slots with all channels required. A slot without settings gets testing and
            // adjustment both enabled and an empty result list. Slot n is stored at index n - 1,
            // so only slots 1 to 10 fit, and the meter is added with preparation skipped.
            if (this.TestSetupContainer == null)
            {
                this.TestSetupContainer = new TestSetupContainer();
                this.TestSetupContainer.AllChanelsRequired = true;
                this.TestSetupContainer.meterTestSettings = new MeterTestSettings[10];
                this.TestSetupContainer.meterTestResults = new MeterTestResults[10];
            }
            // A container set before any per-slot setting has no settings array yet.
            if (this.TestSetupContainer.meterTestSettings == null)
            {
                this.TestSetupContainer.meterTestSettings = new MeterTestSettings[10];
            }

            if (!this.TestSetupContainer.meterTestSettings.Any(f => f != null && f.Slot == slot))
            {
                this.TestSetupContainer.meterTestSettings[slot - 1] =
                    new MeterTestSettings()
                    {
                        SerialNr = serialNumber,
                        Slot = slot,
                        FlowAdjustment = true,
                        FlowTesting = true
                    };

                this.TestSetupContainer.meterTestResults[slot - 1] =
                    new MeterTestResults()
                    {
                        SerialNr = serialNumber,
                        Slot = slot,
                        meterType = MeterTypes.MagFlux,
                        Results = new List<FlowDeviations>()
                    };


            }
            this.AddMeter(serialNumber, slot, true);
        }

        public void RemoveMeter(int slot)
        {
            try
            {
                // A slot without a meter makes First throw inside the task; the continuation still
                // clears the busy overlay.
                this.setBusy(true, $"Entferne EP. {slot}");
                Task.Factory.StartNew(new Action(() => {
                    var meter = this.batch.ListOfMeters.First(a => a.Slot == slot);
                    this.batch.RemoveMeter(meter);
                })).ContinueWith((a) => { this.setBusy(false); });
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error at RemoveMeter(slot={slot}");
            }
        }

        public string LutCrc(int slot)
        {
            // Returns the checksum stored by MeterDoneWithDetails, or an empty string for a slot
            // never finished that way.
            if (!this.slotLut.ContainsKey(slot)) { return ""; }
            return this.slotLut[slot];
        }

        public bool MeterHasPreadjustment(int slot)
        {
            // Returns false for slots never finished through MeterDoneWithDetails.
            if (!this.slotPreadjustment.ContainsKey(slot)) { return false; }
            return this.slotPreadjustment[slot];
        }

        public void MeterDoneWithDetails(int slot, bool Succeed)
        {
            // MagFlux meters go straight to MeterDone and keep any earlier cached values. For
            // other meters both caches are reset before MeterDone starts its background work. A
            // Genesis meter then has its LutCrc stored and its meter info looked up by PcbId.
            var Meter = this.batch.ListOfMeters.First(f => f.Slot == slot);
            if (Meter is MagFluxMeter)
            {
                this.MeterDone(slot, Succeed);
                return;
            }
            if (!this.slotLut.ContainsKey(slot))
            {
                this.slotLut.Add(slot, "");
            }
            else
            {
                this.slotLut[slot] = "";
            }

            if (!this.slotPreadjustment.ContainsKey(slot))
            {
                this.slotPreadjustment.Add(slot, false);
            }
            else
            {
                this.slotPreadjustment[slot] = false;
            }


            this.MeterDone(slot, Succeed);
            var genesisMeter = Meter as GenesisMeter;
            if (!(genesisMeter is null))
            {
                this.slotLut[slot] = genesisMeter.LutCrc;
                try
                {
                    // The lookup returns a JSON string array. When the first entry is non-empty,
                    // preadjustment is true exactly when the fifth entry parses as an int: a fifth
                    // entry "12" gives true and an empty one gives false. Request or parse errors
                    // are logged and rethrown to the caller.
                    var meterInfo = JsonConvert.DeserializeObject<string[]>(LocalWebRequest.GetRequest(ServiceUrls.MeterInfoForTestBench() + genesisMeter.PcbId));
                    if (!string.IsNullOrEmpty(meterInfo[0]))
                    {
                        this.slotPreadjustment[slot] = int.TryParse(meterInfo[4], out _);
                    }
                }
                catch (Exception ex)
                {
                    this._logger.Error(ex, "error at meter done web request (PcbId=" + genesisMeter.PcbId);
                    throw;
                }
            }
        }

        /// <summary>
        /// sets meter in official meadure mode
        /// </summary>
        /// <param name="slot"></param>
        /// <param name="Succeed"></param>
        public void MeterDone(int slot, bool Succeed)
        {
            try
            {
                // Runs on a task behind the busy overlay. MagFlux meters only get their stored
                // flow results logged and written as calibration, and only when their setting has
                // PreAdjustment; they receive no process state. Other meters are set to the
                // display code chosen below.
                this.setBusy(true, $"Set {slot} LCD");
                Task.Factory.StartNew(new Action(() => {
                    var Meter = this.batch.ListOfMeters.First(f => f.Slot == slot);
                    var MeterIsDone = (DisplayCodes)0x5555;
                    if (Meter is MagFluxMeter magFluxMeter)
                    {
                        try
                        {
                            var sb = new StringBuilder();
                            if (this.TestSetupContainer.meterTestSettings.Any(s => s!=null && s.Slot == slot && s.PreAdjustment ))
                            {
                                // The results written here are those GetResults collected for
                                // channel 0 of this slot.
                                var res = this.TestSetupContainer.meterTestResults.First(s => s != null && s.Slot == slot);                                
                                sb.AppendLine($"Results: {res.SerialNr} on ep. {res.Slot}");
                                foreach (var line in res.Results)
                                {
                                    sb.AppendLine($"RefFlow {line.MeasuredRefFlowQmPerH} (for {line.RefTimeS} Seconds) vs DutFlow {line.MeasuredDutFlowQmPerH} (for {line.DutTimeS} Seconds)");
                                }
                                magFluxMeter.WriteLog(sb.ToString());
                                magFluxMeter.WriteCalibrationTestBench(res.Results);
                            }
                        }
                        catch(Exception e)
                        {
                            // Errors on this path are shown in a message box rather than logged.
                            MessageBox.Show(e.Message);
                        }
                        return;
                    }
                    // For an unsuccessful meter, the TriggerIdle register decides. If its text
                    // does not start with "FF", the code changes to 0xFF55; otherwise the meter is
                    // logged as inactive and left without a process state. When the login fails,
                    // the register is not read and the first code is kept.
                    if (!Succeed)
                    {
                        // A meter that is not logged on is logged in first, so its register can be read.
                        if (Meter is GenesisMeter genesisMeter && (genesisMeter.IsLoggedOn || genesisMeter.Login()))
                        {
                            var errorstate = ByteStyler.ToString(genesisMeter.ReadRegister(Register.Genesisflow.TriggerIdle));
                            if (errorstate.Substring(0, 2) != "FF")
                            {
                                MeterIsDone = (DisplayCodes)0xFF55;
                            }
                            else
                            {
                                genesisMeter.WriteLog($"meter not active because display code has an error on code:{errorstate}");
                                return;
                            }
                        }
                    }
                    // Genesis meters are logged in if needed and get the process state, sample
                    // rate 2, LED mode 0 and a log line with the LUT checksum. Other types only
                    // get the log line.
                    if (Meter is GenesisMeter genesis)
                    {
                        try
                        {
                            if (!genesis.IsLoggedOn)
                            {
                                genesis.Login();
                            }
                            Meter.SetProcessState(MeterIsDone, true);
                            genesis.WriteRegister(Register.Genesisflow.SampleRate, 2);
                            genesis.WriteRegister(Register.Genesisflow.LedMode, 0);
                            Meter.WriteLog($"MeterIsDone {MeterIsDone} {genesis.LutCrc}");
                        }
                        catch (Exception ex)
                        {
                            Meter.WriteLog($"MeterIsDone {MeterIsDone} with ex {ex.Message}");
                        }
                    }
                    else
                    {
                        Meter.WriteLog($"MeterIsDone {MeterIsDone} ");
                    }
                })).ContinueWith((a) => { this.setBusy(false); });
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error at MeterDone(slot={slot},Succeed={Succeed})");
            }
        }

        public void SetErrorFrame(int slot,double errorFrame = 0)
        {
            try
            {
                // Shows the limit in the grid and replaces any earlier limit for the slot;
                // getErrorColor compares deviations against it.
                this.setBusy(true, "Setze Fehlergrenze");
                this.updateCell("Fehlergrenze [%]", slot, errorFrame, 2);
                if(this.slotErrorFrameDic.ContainsKey(slot))
                {
                    this.slotErrorFrameDic.Remove(slot);
                }
                this.slotErrorFrameDic.Add(slot, errorFrame);
                this.setBusy(false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error at SetErrorFrame(slot={slot},errorFrame={errorFrame}");
            }
        }

        public void LogMeter(int slot,string message)
        {
            try
            {
                // Fire-and-forget: the caller returns before the line is written, and a slot
                // without a meter only faults the background task.
                Task.Factory.StartNew(new Action(() => {
                    var Meter = this.batch.ListOfMeters.First(f => f.Slot == slot);
                    Meter.WriteLog(message);
                }));
            }
            catch(Exception ex)
            {
                _logger.Error(ex, $"error at LogMeter(slot={slot},message={message}");
            }
        }
        /// <summary>
        /// reset actions
        /// </summary>
        /// <returns></returns>
        private bool PrepareMeters_Internal( )
        {
            try
            {
                
                // Started by the state machine after meters are added. In adjustment mode the
                // calibration map is rebuilt with Pending for every meter, which
                // GetCalibrationIsDone reports until btnOk_Click finishes.
                this.setBusy(true, "Bereite Zähler vor");
                if (IsAdjustment) { this.CalibrationIsDone = new Dictionary<int, LegacyCalibrationResult>(); }
                var taskList = new List<Task>();
                foreach (var Meter in this.batch.ListOfMeters)
                {
                    _logger.Debug($"Add Meter To Grid {Meter.Slot}");
                    // The PcbId shown depends on the meter type; other types show "-".
                    if (Meter is GenesisMeter genesisMeter)
                    {
                        this.AddMeterToGrid(Meter.Slot, Meter.SerialNumber, genesisMeter.PcbId, IsFlyingStartStop);
                    }
                    else if (Meter is MagFluxMeter magfluxMeter)
                    {
                        this.AddMeterToGrid(Meter.Slot, Meter.SerialNumber, magfluxMeter.PcbId, IsFlyingStartStop);
                    }
                    else
                    {
                        this.AddMeterToGrid(Meter.Slot, Meter.SerialNumber, "-", IsFlyingStartStop);
                    }

                    if (IsAdjustment) { this.CalibrationIsDone.Add(Meter.Slot, LegacyCalibrationResult.Pending); }
                    // Preparation tasks are created only when PrepareBatch enabled requests. In
                    // each task a Genesis meter logs in again first, then the meter is initialised
                    // for calibration or measurement.
                    if (_useRequest)
                    {
                        taskList.Add(new Task(() => {
                            if (Meter is GenesisMeter genMeter)
                            {

                                genMeter.ReLogin();

                            }
                            Meter.WriteLog("Prepare meter for Measurement/Adjustment ");
                            this._logger.Debug("Prepare Meters for Measurement/Adjustment");
                            if (IsAdjustment) { Meter.InitCalibration(); } else { Meter.InitMeasurement(); }
                        }));
                    }
                }
                taskList.ForEach(t => { t.Start(); });
                Task.WaitAll(taskList.ToArray());

                // The grid refresh runs on the UI thread, and this worker blocks until it has
                // finished.
                TryInvoke(new Action(() =>
                {
                    this.UpdateBatch();
                }));
                // Without flying start-stop, this waits until each Genesis meter shows volume
                // movement, which can take about 75 s, before the method returns and the state
                // becomes MetersPrepared.
                if (!IsFlyingStartStop)
                {
                    CheckMetersAreReadyForTest();
                }
                setBusy(false);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error at PrepareMeters(meterDn={MeterDn},refPulseValence={RefPulseValence}," +
                      $"predictedQFlow ={PredictedQFlow},predictedTs={PredictedTs},refError={RefError}," +
                      $"isAdjustment={IsAdjustment},IsFlyingStartStop={IsFlyingStartStop}");
                return false;
            }
        }

        /// <summary>
        /// give meter the intital movement to detect initial condition
        /// </summary>
        private void CheckMetersAreReadyForTest()
        {
            // Starts a measurement on every Genesis meter and polls until each one's start and
            // stop records show different volumes. A meter's measurement is stopped as soon as it
            // moves.
            _logger.Trace("CheckMetersAreReadyForTest");
            try
            {
                TryInvoke(new Action(() => {
                    lblAction.Text = "Warte auf Zählerstand wechsel von allen Zählern";
                }));
                var taskList = new List<Task>();
                taskList.Add(new Task(() => {
                    var slotsToCheck = new List<int>();
                    // numRetry is a budget in seconds. After a first 5 s pause, each round sleeps
                    // 5 s and subtracts 5, and rounds run while the budget is at least 0. Rounds
                    // start at 65, 60 and so on down to 0, fourteen in all, about 75 s in total.
                    int numRetry = 65; // serial frame duration is 50 s maximum
                    var pauseTime = 5;
                    foreach (var meter in this.batch.ListOfMeters)
                    {
                        if (meter is GenesisMeter gm)
                        {
                            _logger.Debug($" Meter {meter.Slot} CheckMetersAreReadyForTest loops {numRetry};delay {pauseTime}S");                                
                            gm.StartMeasurement();
                            slotsToCheck.Add(gm.Slot);
                        }
                    }                    
                    Thread.Sleep(pauseTime * 1000);
                    while (numRetry >= 0 && slotsToCheck.Any())
                    {                       
                        Thread.Sleep(pauseTime * 1000);
                        numRetry -= pauseTime;
                        foreach (var meter in this.batch.ListOfMeters)
                        {
                            try
                            {
                                if (slotsToCheck.Contains(meter.Slot))
                                {
                                    try
                                    {
                                        var mainResult = ((GenesisMeter)meter).GetMainMeasurementResult();
                                        // Different volumes in the start and stop records count as
                                        // progress; the meter's measurement is stopped and its
                                        // slot dropped from further checks.
                                        if (mainResult.DutStartRecord.GetVolumeCm() != mainResult.DutStopRecord.GetVolumeCm())
                                        {
                                            _logger.Info($" Meter {meter.Slot} Meter has progress {mainResult.DutVolumeCm}");
                                            var gm = (GenesisMeter)meter;
                                            gm.StopMeasurement();
                                            slotsToCheck.Remove(meter.Slot);
                                        }
                                        _logger.Info($" Meter {meter.Slot} display frozen {mainResult.DutVolumeCm} ccm; loops left {numRetry} s");
                                    }
                                    catch (Exception appex)
                                    {
                                        // An ApplicationException about missing measurement
                                        // records is logged as info only, while any other error is
                                        // also logged as an error. Either way the slot stays in
                                        // the list.
                                        if (appex is ApplicationException && appex.Message.Contains("Measurement records missing"))
                                        {
                                            _logger.Info($" Meter {meter.Slot} display frozen  record is missing; loops left {numRetry} s");
                                        }
                                        else
                                        {
                                            _logger.Info($" Meter {meter.Slot} display frozen  record is missing; loops left {numRetry} s");
                                            _logger.Error(appex);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                _logger.Error(ex, $" Meter {meter.Slot} Meter has progress error");
                            }
                        }
                    }
                    // Slots that never moved are only warned about; the method returns normally
                    // either way.
                    if (slotsToCheck.Any())
                    {
                        foreach (var slot in slotsToCheck)
                        {

                            this._logger.Warn($"Slot {slot} has no progress");
                        }
                    }
                    else
                    {
                        this._logger.Debug("All Meters have progress");
                    }
                }));
                // The single task is waited for at once, so the caller blocks for the whole check.
                taskList.ForEach(t => { t.Start(); });
                Task.WaitAll(taskList.ToArray());
            }
            catch (Exception ex)
            {
                this._logger.Error(ex);

            }
        }

        /// <summary>
        /// start meter measuring
        /// </summary>
        /// <returns></returns>
        public bool StartMeasurement_Internal()
        {
            try
            {
                // Starts all meters in parallel. In adjustment, calibration starts on meters with
                // FlowAdjustment; in a test, measurement starts on meters with FlowTesting; other
                // meters get nothing. A slot without settings makes First throw in its task,
                // WaitAll rethrows, and the false result sends the state to Error.
                _logger.Debug("StartMesurment from state machien");
                var taskList = new List<Task>();
                foreach (var meter in this.batch.ListOfMeters)
                {
                    taskList.Add(new Task(() => {
                        var curTestSetup = this.TestSetupContainer.meterTestSettings.First(f => f != null && f.Slot == meter.Slot);
                        if (this.IsAdjustment && curTestSetup.FlowAdjustment)
                        {
                            meter.StartCalibration();
                        }
                        if (!this.IsAdjustment && curTestSetup.FlowTesting)
                        {
                            meter.StartMeasurement();
                        }
                    }));
                }
                taskList.ForEach(t => { t.Start(); });
                Task.WaitAll(taskList.ToArray());
                // AutoRefresh shows the refresh bar while the meters run.
                this.currentMode = Mode.AutoRefresh;
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "StartMeasurement");
            }

            return false;
        }


        /// <summary>
        /// triggers start operation
        /// </summary>
        public void StartMeasurement()
        {
            _logger.Info("Caller start Measurement");
            // Only requests the start. The state machine picks it up within one 500 ms timer tick,
            // and MeasurementIsActive turns true after every meter has started.
            _currentState = BatchState.StartMesurement;
        }


        public void SetLoggerActionText(string ActionText)
        {
            // Sets the action text on Genesis meters only; null becomes an empty string.
            // StopMeasurement_Internal resets it to "FlowTest" after a test run.
            foreach (var meter in this.batch.ListOfMeters)
            {
                if (meter is GenesisMeter thisMeter)
                {
                    thisMeter.CurrentActionText = ActionText ?? "";
                }
            }
        }
        /// <summary>
        /// triggers stop operation
        /// </summary>
        public void StopMeasurement()
        {
            _logger.Info("Caller stop Measurement");
            // Only requests the stop; MeasurementIsCompleted turns true when
            // StopMeasurement_Internal returns.
            _currentState = BatchState.StopMesurement;
        }

        /// <summary>
        /// main stop feature
        /// </summary>
        /// <returns></returns>
        public bool StopMeasurement_Internal()
        {
            try
            {
                // Each meter in the run is polled up to 40 times at 100 ms, about 4 s. At the 20th
                // check, after about 2 s, the stop is sent again.
                var nrOfRetrys = 40;
                _logger.Info("SM Call StopMeasurement_Internal");
                // The first pass sends the stop to each meter one after another. The nested
                // conditions select the same meters as elsewhere: those with FlowAdjustment in
                // adjustment, those with FlowTesting in a test.
                foreach (var meter in this.batch.ListOfMeters)
                {
                    var curTestSetup = this.TestSetupContainer.meterTestSettings.First(f => f != null && f.Slot == meter.Slot);
                    if (!IsAdjustment || curTestSetup.FlowAdjustment)
                    {
                        if (IsAdjustment || curTestSetup.FlowTesting)
                        {
                            if (IsAdjustment)
                            {
                                meter.StopCalibration();
                            }
                            else
                            {
                                meter.StopMeasurement();
                            }
                        }
                    }
                }
                _logger.Info("All Meters Stopped");
                // The second pass waits in parallel for each meter to report Completed.
                var taskList = new List<Task>();
                foreach (var meter in this.batch.ListOfMeters)
                {
                    var curTestSetup = this.TestSetupContainer.meterTestSettings.First(f => f != null && f.Slot == meter.Slot);
                    if (!IsAdjustment || curTestSetup.FlowAdjustment)
                    {
                        if (IsAdjustment || curTestSetup.FlowTesting)
                        {
                            taskList.Add(new Task(() => {
                                if (this.IsAdjustment)
                                {
                                    var i = 0;
                                    while (meter.GetCalibrationState() != MeasurementStates.Completed && i < nrOfRetrys)
                                    {
                                        if (i == nrOfRetrys / 2)
                                        {
                                            meter.StopCalibration();
                                        }
                                        Thread.Sleep(100);
                                        i++;
                                    }
                                }
                                else
                                {

                                    int i = 0;
                                    while (meter.GetMeasurementState(this._checkAllChannels ? null : (int?)0) != MeasurementStates.Completed
                                    && i < nrOfRetrys)
                                    {
                                        if (i == nrOfRetrys / 2)
                                        {
                                            meter.StopMeasurement();
                                        }
                                        Thread.Sleep(100);
                                        i++;
                                    }

                                }
                            }));
                        }
                    }
                }
                // A meter that never completes only ends its own wait. The method still returns
                // true, so the state reaches MeasurementCompleted.
                taskList.ForEach(t => { t.Start(); });
                Task.WaitAll(taskList.ToArray());
                // After a test run, Genesis meters get their action text set back to "FlowTest".
                foreach (var meter in this.batch.ListOfMeters)
                {
                    if (!IsAdjustment)
                    {
                        if (meter is GenesisMeter thisMeter)
                        {
                            thisMeter.CurrentActionText = "FlowTest";
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "StopMeasurement");
            }

            return false;
        }

        bool ICtlBatch.IsBusy()
        {
            return this.IsBusy;
        }

        private MeasurementResults? GetMeasurementResult(int Slot, int Chnnl, double refVolQm, double refTimeS, MeasurementDirection dir = MeasurementDirection.Both)
        {
            try
            {
                // For a Genesis meter and a nonzero channel, the result is the first entry of the
                // all-channel list with that channel; when none matches, FirstOrDefault yields the
                // default value of the result type. For channel 0 on a meter that requires all
                // channels, null comes back until the meter reports Completed. Otherwise the main
                // result is read in the given direction, with a reference time of 0 passed as
                // null, and any exception yields null.
                var curmeter = this.batch.ListOfMeters.First(f => f.Slot == Slot);
                if (curmeter is GenesisMeter genMeter)
                {
                    if (Chnnl != 0)
                    {
                        return genMeter.GetAllMeasurementResults(refVolQm, refTimeS, false).FirstOrDefault(f => f.Channel == Chnnl);
                    }
                    else {
                        if (genMeter.AllChannelsRequired)
                        {
                            if (genMeter.GetMeasurementState() != MeasurementStates.Completed)
                            {
                                return null;
                            }
                        }
                    }
                }
                return refTimeS == 0 ? curmeter.GetMainMeasurementResult(refVolQm, null, false, dir) : curmeter.GetMainMeasurementResult(refVolQm, refTimeS, false, dir);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error on GetResults Slot={Slot},Chnnl={Chnnl},refVolQm={refVolQm},refTimeS={refTimeS}");
                return null;
            }
        }

        public PelmeZa.DataPackage.Results GetResults(int Slot, int Chnnl, double refVolQm, double refTimeS)
        {
            try
            {

                // Direction defaults to Both. OnlyRevers gives Reverse, otherwise OnlyForward
                // gives Forward, and eRegister meters always use Both. MagFlux meters use Reverse
                // if OnlyRevers is set, else Both when FlowAdjustment is set, else Forward.
                // Example: a MagFlux slot with FlowAdjustment and neither only-flag reads Both;
                // without FlowAdjustment it reads Forward.
                MeasurementDirection dir = MeasurementDirection.Both;
                try
                {

                    if (this.TestSetupContainer != null && this.TestSetupContainer.meterTestSettings != null && this.TestSetupContainer.meterTestSettings.Any(ts => ts != null && ts.Slot == Slot))
                    {
                        var slotTestSettings = this.TestSetupContainer.meterTestSettings.First(ts => ts != null && ts.Slot == Slot);
                        if (slotTestSettings.FlowTestingOnlyRevers) { dir = MeasurementDirection.Reverse; }
                        else if (slotTestSettings.FlowTestingOnlyForward) { dir = MeasurementDirection.Forward; }
                        if (slotTestSettings.meterType == MeterTypes.eRegister)
                        {
                            //we need both direction for that 
                            dir = MeasurementDirection.Both;
                        }
                        if (slotTestSettings.meterType == MeterTypes.MagFlux)
                        {
                            if (slotTestSettings.FlowTestingOnlyRevers) { dir = MeasurementDirection.Reverse; }
                            else if (slotTestSettings.FlowAdjustment) { dir = MeasurementDirection.Both; }
                            else { dir = MeasurementDirection.Forward; }
                        }

                    }
                    else
                    {
                        this._logger.Warn($"No TestSetupContainer found ({this.TestSetupContainer != null})" +
                            $" or no MeterTestsetting found ({this.TestSetupContainer?.meterTestSettings != null})" +
                            $" or no Testsettings for Slot {Slot} found ({this.TestSetupContainer?.meterTestSettings?.Any(ts => ts != null && ts.Slot == Slot) == true}) ");
                    }
                }
                catch (Exception e)
                {
                    this._logger.Error(e, $"error on GetResults find Testcontainer Slot={Slot},Chnnl={Chnnl},refVolQm={refVolQm},refTimeS={refTimeS}");
                    // A failure while finding the settings is rethrown to the outer catch, which
                    // logs it and returns an empty Results.
                    throw;
                }
                var result = GetMeasurementResult(Slot, Chnnl, refVolQm, refTimeS, dir);
                // No result, as for channel 0 before all channels have completed, gives an empty
                // Results object rather than null.
                if (!result.HasValue)
                {
                    this._logger.Warn($"No Result found for GetResults(Slot={Slot},Chnnl={Chnnl}," +
                        $"refVolQm={refVolQm},refTimeS={refTimeS})");
                    return new PelmeZa.DataPackage.Results();
                }
                this._logger.Debug($"Result request by caller for Slot={Slot} and Channel={Chnnl} with refVolQm={refVolQm} and refTimeS={refTimeS} are:");
                this._logger.Debug($"AccuDutOverflowTimeS = {result.Value.AccuDutOverflowTimeS}");
                this._logger.Debug($"AccuDutOverflowVolumeCm = {result.Value.AccuDutOverflowVolumeCm}");
                this._logger.Debug($"DeviationDutToRefPer = {result.Value.DeviationDutToRefPer}");
                this._logger.Debug($"DeviationDutToRefRel = {result.Value.DeviationDutToRefRel}");
                this._logger.Debug($"DutFlowRateCmPh = {result.Value.DutFlowRateCmPh}");
                this._logger.Debug($"DutTimeS = {result.Value.DutTimeS}");
                this._logger.Debug($"DutVolumeCm = {result.Value.DutVolumeCm}");
                this._logger.Debug($"RefTimeS = {result.Value.RefTimeS}");
                this._logger.Debug($"RefVolumeCm = {result.Value.RefVolumeCm}");
                this._logger.Debug($"ScaleFactorRefToDut = {result.Value.ScaleFactorRefToDut}");
                this._logger.Debug($"Start Record: TimeS={result.Value.DutStartRecord.GetTimeS()}, VolumeCm={result.Value.DutStartRecord.GetVolumeCm()}");
                this._logger.Debug($"End Record: TimeS={result.Value.DutStopRecord.GetTimeS()}, VolumeCm={result.Value.DutStopRecord.GetVolumeCm()}");
                var allErr = string.Empty;
                // When the slot's error alarms include the test-bench flags, the alarm value's
                // hash code becomes the error text returned with the result.
                if (this.ErrorMetersAlarms.ContainsKey(Slot) && this.ErrorMetersAlarms[Slot].HasFlag(this.TestBenchRelatedAlarms))
                {
                    var alarmCodes = this.ErrorMetersAlarms[Slot].GetHashCode();
                    allErr = $"ErrorCode{alarmCodes}";
                }
                // Channel 0 results are also stored per slot for MeterDone, which writes them as
                // calibration data to MagFlux meters with PreAdjustment. Missing arrays and slot
                // entries are created here, indexed by slot minus one.
                if (Chnnl == 0)
                {
                    try
                    {
                        if (this.TestSetupContainer != null)
                        {
                            if (this.TestSetupContainer.meterTestResults == null)
                            {
                                this.TestSetupContainer.meterTestResults = new MeterTestResults[10];
                            }
                            if (!this.TestSetupContainer.meterTestResults.Any(f => f != null && f.Slot == Slot))
                            {
                                this.TestSetupContainer.meterTestResults[Slot - 1] = new MeterTestResults();
                                this.TestSetupContainer.meterTestResults[Slot - 1].Slot = Slot;
                                this.TestSetupContainer.meterTestResults[Slot - 1].Results = new List<FlowDeviations>();

                            }
                            var localresults = this.TestSetupContainer.meterTestResults[Slot - 1].Results;
                            // One entry per reference flow: a result whose RefFlowRateCmPh equals
                            // an already stored MeasuredRefFlowQmPerH is not added again. Null
                            // values are stored as 0.
                            if (!localresults.Any(f => f.MeasuredRefFlowQmPerH == result.Value.RefFlowRateCmPh))
                            {
                                localresults.Add(new FlowDeviations()
                                {
                                    MeasuredRefFlowQmPerH = result.Value.RefFlowRateCmPh??0,
                                    RefTimeS = result.Value.RefTimeS??0,
                                    RequierdFlowQmPerH  = result.Value.RefFlowRateCmPh??0,
                                    RequierdTimeS = result.Value.RefTimeS??0,
                                    MeasuredDutFlowQmPerH = result.Value.DutFlowRateCmPh??0,
                                    DutTimeS = result.Value.DutTimeS
                                });
                            }
                        }
                        else
                        {
                            this._logger.Error($"error no TestSetupcontainer on GetResults add testresult Slot={Slot},Chnnl={Chnnl},refVolQm={refVolQm},refTimeS={refTimeS}");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors while storing are only logged; the result is still returned.
                        this._logger.Error(ex, $"error on GetResults add testresult Slot={Slot},Chnnl={Chnnl},refVolQm={refVolQm},refTimeS={refTimeS}");
                    }
                }
                return new PelmeZa.DataPackage.Results(result.Value, allErr);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error on GetResults Slot={Slot},Chnnl={Chnnl},refVolQm={refVolQm},refTimeS={refTimeS}");
                return new PelmeZa.DataPackage.Results();
            }
        }

        #endregion
        /// <summary>
        /// States written by callers and task continuations. CtlBatchStateMachine starts work only
        /// for AddMeters, PrepareMeters, StartMesurement and StopMesurement; the others only mark
        /// progress for the polling methods.
        /// </summary>
        private enum BatchState
        {
            Idle = 0, Init = 1, Error = 2,
            PrepareGui = 3, PrepareMeasurement = 4,
            MeasurementActive = 5, MeasurementCompleted = 6,
            TestContainerIsReady = 7, BatchIsReady = 8,AddMeters=9,PrepareMeters=10,
            MetersPrepared=11,ReadyForMesuremnt=12, StartMesurement=13, StopMesurement=14
        }

        /// <summary>
        /// AutoRefresh shows the refresh bar; View hides it.
        /// </summary>
        private enum Mode
        {
            AutoRefresh,
            View
        }
        #endregion

        private void btnPlus1_Click(object sender, EventArgs e)
        {
            // The spin box is configured for -25 to 25, and NumericUpDown throws
            // ArgumentOutOfRangeException for a value beyond that. Each change raises
            // nudFactor_ValueChanged, which copies the value into the target cells.
            this.nudFactor.Value += 1;
        }

        private void btnPlus01_Click(object sender, EventArgs e)
        {
            this.nudFactor.Value += 0.1m;
        }

        private void btnMinus01_Click(object sender, EventArgs e)
        {
            this.nudFactor.Value -= 0.1m;
        }

        private void btnMinus1_Click(object sender, EventArgs e)
        {
            this.nudFactor.Value -= 1;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Only Genesis meters with FlowAdjustment get a task. Each task logs in again,
                // builds the factors for all channels from the stored reference volume and time
                // and the slot's target cell, then writes them. Adjusted meters of other types get
                // no task and stay Pending.
                var taskList = new List<Task<Tuple<bool, int>>>();
                TryInvoke(new Action(() => {
                    this.pnlCalibration.Visible = false;
                }));
                foreach (var baseMeter in batch.ListOfMeters)
                {


                    var targetSetp = TestSetupContainer.meterTestSettings.First(f => f != null && f.Slot == baseMeter.Slot);
                    if (!targetSetp.FlowAdjustment) continue;
                    // The target is read on the calling thread before any task starts, so later
                    // edits to the cell do not affect this run.
                    var calFactor = this.getCellValue<double>("Zielwert Justage [%]", baseMeter.Slot);
                    if (baseMeter is GenesisMeter)
                    {
                       
                        var newTask = new Task<Tuple<bool, int>>(() => {
                            try
                            {

                                var meter = (GenesisMeter)baseMeter;
                                meter.ReLogin();
                                meter.BuildAndCheckCalibFactorsAllChannels(StoreRefVolume, StoreTestTimeRef, calFactor,
                                    0,
                                    Channel: null
                                );
                                meter.SetCalibFactorsAllChannels();

                                return new Tuple<bool, int>(true, baseMeter.Slot);
                            }
                            catch (Exception ex)
                            {
                                _logger.Error(ex, "Calibration went wrong");
                                return new Tuple<bool, int>(false, baseMeter.Slot);
                            }
                        });
                        taskList.Add(newTask);
                    }
                }
                setBusy(true, "Speicher Zielwert Justage");
                taskList.ForEach(ct => { ct.Start(); });
                // Evaluation runs on a separate task, so the click returns at once. The task waits
                // for all calibration tasks, then marks each slot green and Good, or light yellow
                // and BadRetry.
                var customTask = new Task(() => {
                    Task.WaitAll(taskList.ToArray());
                    var returnResult = true;
                    foreach (var item in taskList)
                    {
                        if (item.Result.Item1)
                        {
                            setColor("Zielwert Justage [%]", item.Result.Item2, Color.Green);
                            setColor("Seriennummer", item.Result.Item2, Color.Green);
                            this.CalibrationIsDone[item.Result.Item2] = LegacyCalibrationResult.Good;
                        }
                        else
                        {
                            setColor("Zielwert Justage [%]", item.Result.Item2, Color.LightYellow);
                            setColor("Seriennummer", item.Result.Item2, Color.LightYellow);
                            this.CalibrationIsDone[item.Result.Item2] = LegacyCalibrationResult.BadRetry;
                            returnResult = false;
                        }
                    }
                    setBusy(false);
                    if (!returnResult)
                    {
                        // On any failure the operator chooses. Abort marks every slot that is not
                        // Good as BadAbort, Ignore marks them BadIgnor, and Retry leaves them as
                        // they are. Pending slots without a task count as not Good too.
                        var dialogResult = MessageBox.Show("Calibration went wrong", "Retry", MessageBoxButtons.AbortRetryIgnore);
                        foreach (var item in this.CalibrationIsDone.ToList())
                        {
                            if (item.Value != LegacyCalibrationResult.Good)
                            {
                                switch (dialogResult)
                                {
                                    case DialogResult.Abort:
                                        this.CalibrationIsDone[item.Key] = LegacyCalibrationResult.BadAbort;
                                        break;
                                    case DialogResult.Ignore:
                                        this.CalibrationIsDone[item.Key] = LegacyCalibrationResult.BadIgnor;
                                        break;
                                }
                            }
                        }
                    }
                   
                });
                customTask.Start();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "error on btnOk_Click()");
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            this.ManualUpdate();
        }

        private void ManualUpdate()
        {
            try
            {
                // Shows the busy overlay and waits one second on a task before refreshing the
                // grid. The continuation then clears busy whether the refresh succeeded or not.
                this.setBusy(true, "Update");
                Task.Factory.StartNew(new Action(() => {
                    Thread.Sleep(1000);
                    UpdateBatch();
                })).ContinueWith((a) => { this.setBusy(false); });
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "error on ManuleUpdate()");
            }
        }

        private void cbxExpert_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the box shows or hides all per-channel rows at once.
            this.dgvBatch.ClearSelection();
            ExpertMode(this.cbxExpert.Checked);
        }

        private void nudFactor_ValueChanged(object sender, EventArgs e)
        {
            // Runs on every value change, including each button step, so one press overwrites all
            // target cells, including a value typed into a single slot's cell.
            foreach (var item in this.batch.ListOfMeters)
            {
                // The value is written in the current culture, as getCellValue reads it back, for
                // every meter, including those without FlowAdjustment; btnOk_Click only reads the
                // slots with that flag.
                updateCell("Zielwert Justage [%]", item.Slot, nudFactor.Value.ToString(), Color.Beige);
            }
        }

        private void ctlBatch_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Raised when a direct child is removed from this control, not for the labels disposed
            // inside grbInfo.
            Close();
        }

        private void Close()
        {
            // Stops the refresh stopwatch and drops it; RefreshTimerWatch_Tick then leaves its bar
            // unchanged.
            if (this.stopWatch != null)
            {
                stopWatch.Stop();
                stopWatch = null;
            }
        }

        /// <summary>
        /// legacy string format
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="digits"></param>
        /// <returns></returns>
        private string doubleToStringFormat(double Value, int digits = 2)
        {
            // Uses the N format of the current culture, with group separators: 1234.5678 with 2
            // digits gives "1,234.57" under an English culture, and NaN gives "-".
            string valstring = "-";
            if (!double.IsNaN(Value)) { valstring = String.Format("{0:N" + digits.ToString() + "}", Value) ; }
            return valstring;
        }

        /// <summary>
        /// avoid cross thread execution when users closes the tabpage / user control
        /// </summary>
        /// <param name="d"></param>
        public void TryInvoke(Delegate d)
        {
            // Without a window handle the delegate is dropped silently. Invoke is synchronous:
            // worker threads wait for the UI thread, and a call already on the UI thread runs the
            // delegate directly.
            if (this.IsHandleCreated)
            {
                this.Invoke(d);
            }
        }

        void ICtlBatch.Dispose(bool fromCode)
        {
            this.Dispose(fromCode);
        }

        private void ctlBatch_Resize(object sender, EventArgs e)
        {
            // The grid starts at x 181, so this keeps its right edge on the control's right edge.
            this.dgvBatch.Width = this.Width - 181;
        }

        protected override void Dispose(bool disposing)
        {

            // The meter batch is released on every call, whatever the value of disposing, before
            // the designer components and the base control.
            if (this.batch != null)
            {
                this.batch.DisposeTestBench();
                this.batch.RemoveAllMeters();
                this.batch.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public String GetVersion()
        {
            // Pushes this assembly's version to every Genesis meter in parallel and waits for all
            // of them. A failing push is logged and does not change the returned version string.
            var taskList = new List<Task<bool>>();
            foreach (var baseMeter in batch.ListOfMeters)
            {
                if (baseMeter is GenesisMeter)
                {
                    var newTask = new Task<bool>(() => {
                        try
                        {
                            var meter = (GenesisMeter)baseMeter;
                            meter.PushProgress("LegacyGenCtl", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                            return true;
                        }
                        catch (Exception ex)
                        {
                            _logger.Error(ex, "PushProgress went wrong");
                            return false;
                        }
                    });
                    taskList.Add(newTask);
                }
            }
            taskList.ForEach(ct => { ct.Start(); });
            if(taskList.Count>0)
            {
                Task.WaitAll(taskList.ToArray());
            }
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public void SetTestSetupContainer(object vbContainer)
        {
            // The argument is first turned into its ToString text, so even a TestSetupContainer
            // instance arrives here as a string and is read as JSON; invalid JSON throws to the
            // caller. A deserialized container is stored and the state set to
            // TestContainerIsReady, which starts no work.
            vbContainer = ((dynamic)vbContainer).ToString();
            if (vbContainer is string vbConString)
            {
                vbContainer = JsonConvert.DeserializeObject<TestSetupContainer>(vbConString);
            }
            if (vbContainer is TestSetupContainer container)
            {
                _logger.Info($"SetTestSetupContainer ({vbContainer.ToString()}) ");
                TestSetupContainer = container;
                this._currentState = BatchState.TestContainerIsReady;
            }
            else
            {
                _logger.Error("Test container unkown");
                _logger.Error($"Test container type {vbContainer.GetType()}");
                _logger.Error($"Test container cast {vbContainer}");
                _logger.Error("Test container setup failed");
                _currentState = BatchState.Error;
            }
        }

        public object GetTestSetupContainer()
        {
            // Without a container, a new empty one is returned but not stored.
            if (this.TestSetupContainer == null)
            {
                return new TestSetupContainer();
            }
            return this.TestSetupContainer;
        }

        private void timStateMachine_Tick(object sender, EventArgs e)
        {
            // This timer is enabled from construction with a 500 ms interval, so state requests
            // are picked up twice a second.
            CtlBatchStateMachine();
        }

        public void SetReadyForMesuremnt()
        {
            this._logger.Debug("Caller set batch state to state ReadyForMesuremnt");
            // Only marks the state; no work is tied to ReadyForMesuremnt, and IsReadyForMesuremnt
            // reports true until another state is set.
            this._currentState = BatchState.ReadyForMesuremnt;
        }

        public bool MeasurementIsActive()
        {
            this._logger.Debug($"Caller MeasurementIsActive state is{this._currentState}");
            // True only from the start continuation until the next state change. Each polling
            // method compares against exactly one state, so none of them reports true while the
            // state is Error.
            return this._currentState == BatchState.MeasurementActive;
        }

        public bool MeasurementIsCompleted()
        {
            this._logger.Debug($"Caller MeasurementIsCompleted state is{this._currentState}");
            return this._currentState == BatchState.MeasurementCompleted;
        }

        public bool MetersArePrepared()
        {
            this._logger.Debug($"Caller MetersArePrepared state is{this._currentState}");
            return this._currentState == BatchState.MetersPrepared;
        }

        public bool IsReadyForMesuremnt()
        {
            this._logger.Debug($"Caller IsReadyForMesuremnt state is{this._currentState}");
            return this._currentState == BatchState.ReadyForMesuremnt;
        }
    }
}
