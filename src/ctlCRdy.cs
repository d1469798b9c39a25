/*
 * A Windows Forms user control that shows and drives the readiness check for one meter on a
 * test-bench slot. Start launches a worker task that sets up a GenesisMeter for the slot, reads
 * its PCB id, fetches stored meter data from a web service in parallel, logs in and prepares the
 * display. It then collects streamed flow and path calibration records and judges them. Worker
 * threads write the shared state fields and reach the UI only through changeCurrentSlotState and
 * setMeterInfo, which recolor the labels, while a one-second timer blinks the running step. Init
 * sets the slot and builds the labels before Start or LedOff, and GetAllInfos lets the host read
 * the outcome once DetectIsDone is set.
 */
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Jaltelio.Common.CommonCore.Configuration;
using Jaltelio.Common.CommonCore.Consts;
using Jaltelio.Common.Hardware.Interfaces.Protocols.ProtocolCore.EventArguments;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.DataPackages.EventArguments;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.DataPackages.MeasurementRecords;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.Registers;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;
using Jaltelio.Common.Logic.ProductionOrderCore.OrderData;
using Jaltelio.Common.Logic.SoftwareAccessHelper;
using PelmeZa.DataPackage;
using PelmeZa.Enums;

namespace PelmeZa
{
    /// <summary>
    /// The attributes expose the control to COM, with ICRdy named as its event source interface.
    /// </summary>
    [Guid("532F05D1-3317-4f00-B5D9-6CBB209B6B58")]
    [ComSourceInterfaces(typeof(ICRdy))]
    [ComVisible(true)]
    public class ctlCRdy : UserControl, ICRdy
    {
        public event OnPop Expand;

        /// <summary>
        /// Stages of one run on the slot. Declaration order matters: changeCurrentSlotState and
        /// setUi compare states with &gt;=, so every failure state and Fatal sit after LoginDone
        /// and LedDone, and any new member must be placed with those comparisons in mind.
        /// </summary>
        private enum TaskState
        {
            Init,
            SetSlot,
            SetPcbId,
            LoginInProgress,
            LoginDone,
            LedInProgress,
            LedDone,
            MessurementInProgress,
            MessurementDone,
            MessurementDoneWithHint,
            LoginFailed,
            LedFailed,
            MessurementFailed,
            Fatal
        }

        /// <summary>
        /// Holds the preadjustment label's hint text, set in setMeterInfoUi.
        /// </summary>
        private readonly ToolTip ToolTip1 = new ToolTip();

        /// <summary>
        /// Label palette: NonColor for a step not reached, CurrentColor for the running step,
        /// alterColor as its blink partner in tmrBusy_Tick, ErrorColor for failure and DoneColor
        /// for success; MeterStateToColor adds Color.Orange for mixed results.
        /// </summary>
        private readonly Color NonColor = Color.LightGray;
        private readonly Color CurrentColor = Color.FromArgb(255, 245, 157);
        private readonly Color alterColor = Color.FromArgb(255, 249, 196);
        private readonly Color ErrorColor = Color.FromArgb(239, 83, 80);
        private readonly Color DoneColor = Color.FromArgb(129, 199, 132);

        public event OnStateChange StateChange;
        /// <summary>
        /// Raised on each real state change, with the new TaskState boxed as sender and empty args;
        /// it fires on whichever thread calls changeCurrentSlotState, usually the worker task.
        /// </summary>
        public event EventHandler OnStateChanged;

        public string SerialNumber { get; set; }
        public string OrderNumber { get; set; }
        public string RadioAdress { get; set; }
        public string CustomerSerialNr { get; set; }
        public string CalibrationRun { get; set; }

        /// <summary>
        /// Numeric status read from index 5 of the meter info, or 0 when that entry is absent or
        /// unparsable; StartGetMeterInfos maps it to the preadjustment result.
        /// </summary>
        public int LastTestBechState { get; set; }
        /// <summary>
        /// Reset to "-" at each Start and replaced by the meter's LUT CRC after a successful login;
        /// it is shown in lblLut.
        /// </summary>
        public string LastLUT { get; set; }

        /// <summary>
        /// Start clears it; each failure exit of Start or LedOff, and Start's final verdict, set it
        /// true. GetAllInfos returns it so the host can poll for completion.
        /// </summary>
        public bool DetectIsDone { get; set; }

        /// <summary>
        /// Reports the run's results through out parameters. With no PCB id (empty or the "-"
        /// placeholder) it returns true with the defaults, where warnings stay true. Otherwise it
        /// copies the id and serial and reports warnings false only when flow and all three paths
        /// are OnlyValidRecords. Preadjustment is true whenever CalibrationRun is non-empty, and
        /// the method returns DetectIsDone. Example: flow valid with P2 mixed gives oHasWarnings
        /// true.
        /// </summary>
        public bool GetAllInfos(out string oPcbId, out string oSerialNumber, out bool oHasPreajustment, out bool oHasWarnings, out string oLUT)
        {
            oPcbId = "";
            oSerialNumber = "";
            oHasPreajustment = false;
            oHasWarnings = true;
            oLUT = "";



            if (string.IsNullOrEmpty(PcbId) || PcbId == "-")
            {
                return true;
            }

            // Any non-empty LastLUT, "-" included, is passed on; null or empty becomes "na".
            if (!string.IsNullOrEmpty(LastLUT) || LastLUT == "-")
            {
                oLUT = LastLUT;
            }
            else
            {
                oLUT = "na";
            }
            oPcbId = PcbId;
            oSerialNumber = SerialNumber;

            if (FlowState == MeterReadyResults.OnlyValidRecords &&
               Path1State == MeterReadyResults.OnlyValidRecords &&
               Path2State == MeterReadyResults.OnlyValidRecords &&
               Path3State == MeterReadyResults.OnlyValidRecords)
            {
                oHasWarnings = false;
            }

            if (!string.IsNullOrEmpty(CalibrationRun))
            {
                oHasPreajustment = true;
            }

            return DetectIsDone;
        }

        /// <summary>
        /// A public field where "-" means no id has been read yet. Worker tasks overwrite it, and
        /// an exception during a run sets it to empty.
        /// </summary>
        public string PcbId = "-";
        public MeterSize Metersize { get; set; } = MeterSize.Meter250;

        /// <summary>
        /// Per-run verdicts for the flow stream and the three path channels. The worker loop writes
        /// them, and setUi, GetAllInfos and Start's final verdict read them.
        /// </summary>
        private MeterReadyResults FlowState = MeterReadyResults.NotStarted;
        private MeterReadyResults Path1State = MeterReadyResults.NotStarted;
        private MeterReadyResults Path2State = MeterReadyResults.NotStarted;
        private MeterReadyResults Path3State = MeterReadyResults.NotStarted;
        /// <summary>
        /// Filled from the streaming protocol's decode event and replaced with new bags before each
        /// subscription. ConcurrentBag lets the event thread add records while the worker
        /// enumerates them.
        /// </summary>
        private ConcurrentBag<FlowTestRecord> FlowRecords = new ConcurrentBag<FlowTestRecord>();
        private ConcurrentBag<CalibrationRecord> PathRecords = new ConcurrentBag<CalibrationRecord>();
        private Task MainTask = null;
        /// <summary>
        /// Guards Start and LedOff against a second run. It is set on the UI thread before the task
        /// starts and cleared in the worker's finally block; tmrBusy_Tick blinks only while it is
        /// set.
        /// </summary>
        private bool isBusy = false;
        private TaskState currentState = TaskState.Init;
        private IContainer components;
        private Label lblLogin;
        private Label lblLed;
        private Label lblDataOverall;
        private Label lblDataDisplay;
        private Label lblDataP1;
        private Label lblDataP2;
        private Label lblDataP3;
        private GenesisMeter meter;
        private bool Light;
        private int meterSlot;
        private System.Windows.Forms.Label lblPcbId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblPreadjustment;
        private System.Windows.Forms.Timer tmrBusy;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblLut;
        /// <summary>
        /// Cancelled by Dispose(); workers check its token between steps and return. It is never
        /// replaced, so after cancellation every later run stops at its first check.
        /// </summary>
        private CancellationTokenSource CancellationTokenSource = new CancellationTokenSource();


        public ctlCRdy()
        {

        }

        public ctlCRdy(int v)
        {

        }
        /// <summary>
        /// Sets the slot and builds the child labels. SetSlot can run before InitializeComponent
        /// because the SetSlot state is below SetPcbId, so changeCurrentSlotState does not touch
        /// the labels that don't exist yet; Start and LedOff rely on those labels.
        /// </summary>
        public void Init(int v)
        {
            SetSlot(v);
            InitializeComponent();
            var show = true;
            lblPreadjustment.Visible = show;
            lblLogin.Visible = show;
            lblLed.Visible = show;
            lblDataOverall.Visible = show;
            lblDataDisplay.Visible = show;
            lblDataP1.Visible = show;
            lblDataP2.Visible = show;
            lblDataP3.Visible = show;
        }
        /// <summary>
        /// Stores the new state and raises OnStateChanged only on an actual change, but repaints on
        /// every call at SetPcbId or later, including Fatal. Invoke blocks the worker until the UI
        /// thread has run setUi, so the state fields read there match the moment of the call.
        /// </summary>
        private void changeCurrentSlotState(TaskState NewState)
        {
            if (NewState != currentState)
            {
                currentState = NewState;
                OnStateChanged?.Invoke(currentState, EventArgs.Empty);
            }
            if (NewState >= TaskState.SetPcbId)
            {
                Invoke((Action)(() =>
                {
                    setUi(PcbId, NewState, FlowState, Path1State, Path2State, Path3State);
                }));
            }
        }

        /// <summary>
        /// Repaints the step labels from scratch: all go gray, then Login, LED and Messwert are
        /// walked in order, and the walk stops at the first step that is running or failed. Fatal
        /// and LoginFailed paint only Login red and leave the data labels gray. Example: LedFailed
        /// paints Login green, the four data labels from their states and LED red.
        /// </summary>
        private void setUi(string pcbId, TaskState newState, MeterReadyResults flowState, MeterReadyResults path1State, MeterReadyResults path2State, MeterReadyResults path3State)
        {
            lblPcbId.Text = pcbId;
            lblLogin.BackColor = NonColor;
            lblLed.BackColor = NonColor;
            lblDataOverall.BackColor = NonColor;
            lblDataDisplay.BackColor = NonColor;
            lblDataP1.BackColor = NonColor;
            lblDataP2.BackColor = NonColor;
            lblDataP3.BackColor = NonColor;

            lblLut.Text = LastLUT;

            if (newState == TaskState.LoginInProgress)
            {
                lblLogin.BackColor = CurrentColor;
                return;
            }
            if (newState == TaskState.Fatal || newState == TaskState.LoginFailed)
            {
                lblLogin.BackColor = ErrorColor;
                return;
            }
            // Past the login stage, the display and path labels show their MeterReadyResults
            // colors; they refresh only when changeCurrentSlotState is called.
            lblDataDisplay.BackColor = MeterStateToColor(flowState);
            lblDataP1.BackColor = MeterStateToColor(path1State);
            lblDataP2.BackColor = MeterStateToColor(path2State);
            lblDataP3.BackColor = MeterStateToColor(path3State);

            if (newState >= TaskState.LoginDone)
            {
                lblLogin.BackColor = DoneColor;
                if (newState == TaskState.LedInProgress)
                {
                    lblLed.BackColor = CurrentColor;
                    return;
                }
                if (newState == TaskState.Fatal || newState == TaskState.LedFailed)
                {
                    lblLed.BackColor = ErrorColor;
                    return;
                }

                if (newState >= TaskState.LedDone)
                {
                    lblLed.BackColor = DoneColor;
                    if (newState == TaskState.MessurementInProgress)
                    {
                        lblDataOverall.BackColor = CurrentColor;
                        return;
                    }

                    if (newState == TaskState.Fatal || newState == TaskState.MessurementFailed)
                    {
                        lblDataOverall.BackColor = ErrorColor;
                        return;
                    }

                    // MessurementDoneWithHint also paints the overall label green; the hint shows
                    // only through the data label colors.
                    if (newState == TaskState.MessurementDone || newState == TaskState.MessurementDoneWithHint)
                    {
                        lblDataOverall.BackColor = DoneColor;
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the slot; the SetSlot state stays below SetPcbId and so needs no UI.
        /// </summary>
        internal void SetSlot(int key)
        {
            changeCurrentSlotState(TaskState.SetSlot);
            this.meterSlot = key;
        }

        /// <summary>
        /// NoRecords, OnlyInvalidRecords and any unlisted value give red, mixed gives orange, all
        /// valid gives green and not started gives gray.
        /// </summary>
        private Color MeterStateToColor(MeterReadyResults state)
        {
            switch (state)
            {
                case MeterReadyResults.NotStarted:
                    return NonColor;
                case MeterReadyResults.NoRecords:
                    return ErrorColor;
                case MeterReadyResults.OnlyInvalidRecords:
                    return ErrorColor;
                case MeterReadyResults.MixedInvalidRecords:
                    return Color.Orange;
                case MeterReadyResults.OnlyValidRecords:
                    return DoneColor;
                default:
                    return ErrorColor;
            }
        }

        /// <summary>
        /// Callers are worker tasks, so the update is marshalled onto the UI thread with a blocking
        /// Invoke.
        /// </summary>
        private void setMeterInfo(string SerialNumber, bool? Preadjustment, bool? FlowTest)
        {

            Invoke((Action)(() =>
            {
                setMeterInfoUi(SerialNumber, Preadjustment, FlowTest);
            }));
        }

        /// <summary>
        /// Preadjustment has three values: true paints the label green, false red and null gray,
        /// each with its own tooltip. lblLut is refreshed here as well.
        /// </summary>
        private void setMeterInfoUi(string SerialNumber, bool? Preadjustment, bool? FlowTest)
        {
            if (Preadjustment != null)
            {
                if ((bool)Preadjustment)
                {
                    this.lblPreadjustment.BackColor = this.DoneColor;
                    this.ToolTip1.SetToolTip(this.lblPreadjustment, "Ein erfolgreiches Preadjustment gefunden Zähler kann geprüft werden");
                }
                else
                {
                    this.lblPreadjustment.BackColor = this.ErrorColor;
                    this.ToolTip1.SetToolTip(this.lblPreadjustment, "Preadjustment nicht erfolgreich");
                }
            }
            else
            {
                this.lblPreadjustment.BackColor = this.NonColor;
                this.ToolTip1.SetToolTip(this.lblPreadjustment, "Kein Preadjustment für diesen Zähler gefunden");
            }
            lblLut.Text = LastLUT;
        }

        /// <summary>
        /// Fetches stored data for the meter on its own task, so Start goes on to login while the
        /// request runs. A numeric PCB id is appended to the service URL, and the reply is read as
        /// a JSON string array in a fixed order: serial, order, radio address, customer serial,
        /// calibration run, bench state and meter size. A non-numeric id skips the request and
        /// paints preadjustment red.
        /// </summary>
        internal void StartGetMeterInfos(string PcbId)
        {

            Task task = new Task(() =>
            {
                int pcbId = 0;
                if (int.TryParse(PcbId, out pcbId))
                {
                    var meterInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<string[]>(LocalWebRequest.GetRequest(ServiceUrls.MeterInfoForTestBench() + PcbId));
                    SerialNumber = meterInfo[0];
                    // An empty serial means no stored meter. The other properties then keep their
                    // previous values and the UI is left unchanged.
                    if (!string.IsNullOrEmpty(SerialNumber))
                    {
                        OrderNumber = meterInfo[1];
                        RadioAdress = meterInfo[2];
                        CustomerSerialNr = meterInfo[3];
                        CalibrationRun = meterInfo[4];
                        LastTestBechState = 0;
                        bool? Preadjustment = null;
                        bool? FlowTest = null;
                        if (!string.IsNullOrEmpty(meterInfo[5]))
                        {
                            int iBechState = 0;
                            // A value that fails to parse leaves 0, which counts as no
                            // preadjustment found.
                            int.TryParse(meterInfo[5], out iBechState);
                            LastTestBechState = iBechState;
                        }

                        if (!string.IsNullOrEmpty(meterInfo[6]))
                        {
                            int iMetersize = 0;
                            // An unparsable size passes 0 to MeterSizeConverter.
                            int.TryParse(meterInfo[6], out iMetersize);
                            Metersize = MeterSizeConverter.ConvertToMeter(iMetersize);
                        }

                        // Bench state bands: up to 20 gives null (none found), 21 to 30 gives true
                        // and above 30 gives false. Example: 25 paints the label green, 35 red and
                        // 0 gray.
                        if (LastTestBechState <= 20)
                        {
                            Preadjustment = null;
                        }
                        else if (LastTestBechState <= 30)
                        {
                            Preadjustment = true;
                        }
                        else
                        {
                            Preadjustment = false;
                        }

                        if (!string.IsNullOrEmpty(CalibrationRun))
                        {
                            FlowTest = true;
                        }

                        setMeterInfo(SerialNumber, Preadjustment, FlowTest);
                    }

                }
                else
                {
                    setMeterInfo("-", false, false);
                }
            });
            task.Start();
        }

        /// <summary>
        /// Follows the same setup and login path as Start, but after login it writes LED mode 0 and
        /// sample rate 2 and stops without measuring. It does not clear DetectIsDone first, and its
        /// login test checks only that the meter's own PcbId is non-empty, not the length rules
        /// Start applies.
        /// </summary>
        public void LedOff()
        {
            // Like Start, LedOff does nothing while a run on this slot is busy.
            if (isBusy)
            {
                return;
            }
            isBusy = true;
            this.BackColor = Color.LightYellow;

            Task task = new Task(() =>
            {
                using (MeterBatch meterbatch = new MeterBatch("Start ctlRdy"))
                {
                    using (GenesisMeter meter = new GenesisMeter())
                    {
                        CancellationToken CT = this.CancellationTokenSource.Token;
                        try
                        {
                            // Configures the meter for this slot from the config file. Any failure
                            // turns into Fatal, and the later steps check for Fatal and are
                            // skipped.
                            meter.SetupFromConfigFile(this.meterSlot, false, true, true);
                            meterbatch.AddMeter(meter);
                            changeCurrentSlotState(TaskState.SetPcbId);
                        }
                        catch (Exception)
                        {
                            changeCurrentSlotState(TaskState.Fatal);
                        }

                        // Resets the preadjustment label to gray for the new run.
                        setMeterInfo("-", null, null);
                        if (CT.IsCancellationRequested)
                        {
                            return;
                        }
                        try
                        {
                            // After a setup failure this block is skipped entirely, and the
                            // finally block still releases the busy flag.
                            if (currentState != TaskState.Fatal)
                            {
                                FlowState = MeterReadyResults.NotStarted;
                                Path1State = MeterReadyResults.NotStarted;
                                Path2State = MeterReadyResults.NotStarted;
                                Path3State = MeterReadyResults.NotStarted;


                                // Uses the id the meter already holds and asks the device only
                                // when it is empty.
                                if (string.IsNullOrEmpty(meter.PcbId))
                                {
                                    this.PcbId = meter.GetPcbId();
                                }
                                else
                                {
                                    this.PcbId = meter.PcbId;
                                }
                                if (CT.IsCancellationRequested)
                                {
                                    return;
                                }
                                changeCurrentSlotState(TaskState.LoginInProgress);

                                if (CT.IsCancellationRequested)
                                {
                                    return;
                                }
                                if (!string.IsNullOrEmpty(meter.PcbId) && meter.Login() == true)
                                {
                                    changeCurrentSlotState(TaskState.LoginDone);

                                    meter.WriteRegister("GENESISFLOW_LedMode", 0, true, true, 4);
                                    meter.WriteRegister("GENESISFLOW_SampleRate", 2, true, true, 4);
                                }
                                else
                                {
                                    changeCurrentSlotState(TaskState.LoginFailed);
                                    DetectIsDone = true;
                                    return;
                                }


                            }
                        }
                        catch (Exception)
                        {
                            this.PcbId = "";
                            changeCurrentSlotState(TaskState.Fatal);
                            DetectIsDone = true;
                            return;
                        }
                        finally
                        {
                            // Runs on every exit from the try, including the returns, so the slot
                            // accepts a new run.
                            isBusy = false;
                            if (meter != null) { meter.Dispose(); }
                        }
                    }
                }
            });
            task.Start();
        }


        public void Start()
        {
            Start(false);
        }

        /// <summary>
        /// Runs the full check on a worker task. forceDisplayClear also writes TriggerIdle before
        /// the display registers; a click on lblDataDisplay uses it. The worker reads the PCB id,
        /// starts StartGetMeterInfos, logs in, prepares the display and measurement, subscribes to
        /// decoded records and polls them in a timed loop before setting the final state.
        /// </summary>
        public void Start(bool forceDisplayClear)
        {
            // A run that is already busy ignores further Start calls. isBusy is set before the
            // task starts.
            if (isBusy == false)
            {
                isBusy = true;
                DetectIsDone = false;

                this.BackColor = Color.LightYellow;

                Task task = new Task(() =>
                {
                    using (MeterBatch meterbatch = new MeterBatch("Start ctlRdy"))
                    {
                        using (GenesisMeter meter = new GenesisMeter())
                        {
                            CancellationToken CT = this.CancellationTokenSource.Token;
                            // The LUT shows "-" until login reads the CRC.
                            LastLUT = "-";
                            try
                            {
                                meter.SetupFromConfigFile(this.meterSlot, false, true, true);
                                meterbatch.AddMeter(meter);
                                changeCurrentSlotState(TaskState.SetPcbId);
                            }
                            catch (Exception e)
                            {
                                changeCurrentSlotState(TaskState.Fatal);
                            }

                            setMeterInfo("-", null, null);
                            if (CT.IsCancellationRequested)
                            {
                                return;
                            }
                            try
                            {
                                if (currentState != TaskState.Fatal)
                                {
                                    FlowState = MeterReadyResults.NotStarted;
                                    Path1State = MeterReadyResults.NotStarted;
                                    Path2State = MeterReadyResults.NotStarted;
                                    Path3State = MeterReadyResults.NotStarted;


                                    if (string.IsNullOrEmpty(meter.PcbId))
                                    {
                                        this.PcbId = meter.GetPcbId();
                                    }
                                    else
                                    {
                                        this.PcbId = meter.PcbId;
                                    }

                                    // An id shorter than 5 characters is read again from the
                                    // device, once.
                                    if (string.IsNullOrEmpty(this.PcbId) || this.PcbId.Length < 5)
                                    {
                                        this.PcbId = meter.GetPcbId();
                                    }

                                    if (CT.IsCancellationRequested)
                                    {
                                        return;
                                    }
                                    // Runs in parallel; its results reach the properties and the
                                    // preadjustment label independently of this task.
                                    StartGetMeterInfos(this.PcbId);
                                    changeCurrentSlotState(TaskState.LoginInProgress);

                                    if (CT.IsCancellationRequested)
                                    {
                                        return;
                                    }
                                    // Login needs an id of at least 7 characters. A shorter one
                                    // short-circuits to LoginFailed without calling meter.Login.
                                    if (!string.IsNullOrEmpty(this.PcbId) && PcbId.Length > 6 && meter.Login() == true)
                                    {
                                        changeCurrentSlotState(TaskState.LoginDone);

                                        LastLUT = meter.LutCrc;
                                        if (CT.IsCancellationRequested)
                                        {
                                            return;
                                        }
                                        if (forceDisplayClear)
                                        {
                                            meter.WriteRegister(Register.Genesisflow.TriggerIdle, 0, true, true, 4);
                                        }
                                        // unseal the display
                                        meter.WriteRegister("GENESISFLOW_SealDisplay", 0, true, true, 4);
                                        meter.WriteRegister("GENESISFLOW_DisplayPow10", new byte[] { 0, 0, 0, 250 }, true, true, 4);
                                        meter.WriteRegister("GENESISFLOW_DisplayUnits", 0, true, true, 4);
                                        // init measurement
                                        meter.InitMeasurement();
                                        // New bags are made before subscribing, so only records
                                        // decoded from here on are judged.
                                        FlowRecords = new ConcurrentBag<FlowTestRecord>();
                                        PathRecords = new ConcurrentBag<CalibrationRecord>();
                                        meter.StreamingProtocol.OnRecordIsDecoded += StreamingProtocol_OnRecordIsDecoded;
                                        // Called after subscribing, so records that arrive from
                                        // the sync onward reach the handler.
                                        meter.SyncStreamingBuffer(SyncMarkRecord.TestMarkRecord);
                                        changeCurrentSlotState(TaskState.LedInProgress);
                                        // Polling budget in 100 ms steps: 50 steps, about 5 s, for
                                        // a first record to appear while in LedInProgress. The
                                        // first record switches to MessurementInProgress and
                                        // resets the count to 100; after the decrement in that
                                        // same pass, 99 judging passes follow, about 9.9 s.
                                        int LoopCount = 50;
                                        while (LoopCount > 0)
                                        {
                                            if (CT.IsCancellationRequested)
                                            {
                                                return;
                                            }
                                            if (currentState == TaskState.LedInProgress)
                                            {
                                                if (PathRecords.Any() || FlowRecords.Any())
                                                {
                                                    changeCurrentSlotState(TaskState.MessurementInProgress);
                                                    LoopCount = 100;
                                                }

                                            }
                                            else
                                            {
                                                // Flow state is derived from IsValid. All valid
                                                // gives OnlyValid, all invalid gives OnlyInvalid,
                                                // and both kinds give Mixed, which stays Mixed for
                                                // the rest of the pass.
                                                if (FlowRecords.Any())
                                                {
                                                    if (FlowState != MeterReadyResults.MixedInvalidRecords)
                                                    {
                                                        if (FlowRecords.All(a => a.IsValid))
                                                            FlowState = MeterReadyResults.OnlyValidRecords;
                                                        else if (FlowRecords.All(a => !a.IsValid))
                                                            FlowState = MeterReadyResults.OnlyInvalidRecords;
                                                        else
                                                            FlowState = MeterReadyResults.MixedInvalidRecords;
                                                    }
                                                }
                                                else
                                                {
                                                    FlowState = MeterReadyResults.NoRecords;
                                                }

                                                if (PathRecords.Any())
                                                {
                                                    // Each pass judges every path from scratch over its
                                                    // channel's records, and records on other channel
                                                    // numbers are ignored. If no path record exists at
                                                    // all, the three states stay NotStarted.
                                                    Path1State = JudgePathRecords(Path1State, PathRecords.Where(c => c.Channel == 1).ToList());
                                                    Path2State = JudgePathRecords(Path2State, PathRecords.Where(c => c.Channel == 2).ToList());
                                                    Path3State = JudgePathRecords(Path3State, PathRecords.Where(c => c.Channel == 3).ToList());
                                                }
                                            }
                                            LoopCount--;
                                            Thread.Sleep(100);
                                        }
                                        // Still being in LedInProgress here means no record
                                        // arrived within the first 50 steps.
                                        if (currentState == TaskState.LedInProgress)
                                        {
                                            changeCurrentSlotState(TaskState.LedFailed);
                                            DetectIsDone = true;
                                            return;
                                        }
                                        else
                                        {
                                            // Final verdict over the flow and the three paths: all
                                            // OnlyValidRecords gives MessurementDone, any
                                            // OnlyInvalidRecords gives MessurementFailed, and
                                            // anything else (mixed, no records, not started) gives
                                            // MessurementDoneWithHint. Example: flow valid, P1
                                            // mixed and P2 and P3 valid gives the hint state.
                                            List<MeterReadyResults> list = new List<MeterReadyResults>();
                                            list.Add(FlowState);
                                            list.Add(Path1State);
                                            list.Add(Path2State);
                                            list.Add(Path3State);
                                            if (list.All(a => a == MeterReadyResults.OnlyValidRecords))
                                            {
                                                changeCurrentSlotState(TaskState.MessurementDone);
                                            }
                                            else if (list.Any(a => a == MeterReadyResults.OnlyInvalidRecords))
                                            {
                                                changeCurrentSlotState(TaskState.MessurementFailed);
                                            }
                                            else
                                            {
                                                changeCurrentSlotState(TaskState.MessurementDoneWithHint);
                                            }
                                            // Set only after the final state is painted, so a host
                                            // polling GetAllInfos finds the result states already
                                            // fixed.
                                            DetectIsDone = true;
                                        }
                                    }
                                    else
                                    {
                                        changeCurrentSlotState(TaskState.LoginFailed);
                                        DetectIsDone = true;
                                        return;
                                    }


                                }
                            }
                            catch (Exception e)
                            {
                                // Any exception during detection clears PcbId, so GetAllInfos
                                // afterwards returns true with empty outputs, and shows Fatal.
                                this.PcbId = "";
                                changeCurrentSlotState(TaskState.Fatal);
                                DetectIsDone = true;
                                return;
                            }
                            finally
                            {
                                isBusy = false;
                                if (meter != null) { meter.Dispose(); }
                            }
                        }
                    }
                });
                task.Start();
            }
        }

        /// <summary>
        /// Only the slot is carried into the settings.
        /// </summary>
        internal MeterTestSettings GetMeterTestSettings()
        {
            return new MeterTestSettings()
            {
                Slot = meterSlot,
            };
        }

        /// <summary>
        /// Judges one channel by Validation, where 0 counts as valid: all 0 gives OnlyValidRecords,
        /// none 0 gives OnlyInvalidRecords, both kinds give MixedInvalidRecords and an empty list
        /// gives NoRecords. oldstate does not affect the result; each call recomputes from the full
        /// list.
        /// </summary>
        private MeterReadyResults JudgePathRecords(MeterReadyResults oldstate, List<CalibrationRecord> records)
        {
            if (records.Any())
            {
                if (records.All(a => a.Validation == 0))
                {
                    return MeterReadyResults.OnlyValidRecords;
                }
                else if (records.All(a => a.Validation != 0))
                {
                    return MeterReadyResults.OnlyInvalidRecords;
                }
                else
                {
                    return MeterReadyResults.MixedInvalidRecords;
                }
            }
            else
            {
                return MeterReadyResults.NoRecords;
            }
        }

        /// <summary>
        /// Called for each decoded record; it files calibration records into PathRecords and flow
        /// records into FlowRecords, whichever bags those fields hold at that moment. Exceptions
        /// are caught and dropped here.
        /// </summary>
        private void StreamingProtocol_OnRecordIsDecoded(object sender, BaseDataEventArgs e)
        {
            try
            {
                if (e is CalibDataEventArgs)
                {
                    PathRecords.Add(((CalibDataEventArgs)e).CalibChl);
                }

                if (e is FlowDataEventArgs)
                {
                    FlowRecords.Add(((FlowDataEventArgs)e).NewData);
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Cancels any running worker through the token, disposes the meter field if it is set,
        /// then disposes the control.
        /// </summary>
        public void Dispose()
        {
            this.CancellationTokenSource?.Cancel();
            if (this.meter != null)
            {
                this.meter.Dispose();
            }
            base.Dispose();
        }

        /// <summary>
        /// Fires each second and, while a run is busy, swaps every label in CurrentColor to
        /// alterColor or back, using Light to alternate the phase. Labels in other colors are left
        /// alone, so a label that setUi has just repainted with CurrentColor may wait one extra
        /// tick before it blinks.
        /// </summary>
        private void tmrBusy_Tick(object sender, EventArgs e)
        {
            if (isBusy == true)
            {
                var labels = new List<Label> { lblLogin, lblLed, lblDataOverall, lblDataDisplay, lblDataP1, lblDataP2, lblDataP3 };
                if (Light == true)
                {
                    labels.Where(a => a.BackColor == CurrentColor).ToList().ForEach(a => { a.BackColor = alterColor; });
                    Light = false;
                }
                else
                {
                    labels.Where(a => a.BackColor == alterColor).ToList().ForEach(a => { a.BackColor = CurrentColor; });
                    Light = true;
                }
            }
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {

        }

        private void label4_Click(object sender, EventArgs e)
        {

        }

        private void ctlCRdy_Load(object sender, EventArgs e)
        {

        }

        private void lblSerialNr_Click(object sender, EventArgs e)
        {
            Start();
        }

        private void lblSlot_Click(object sender, EventArgs e)
        {
            Start();
        }

        private void lblPcbId_Click(object sender, EventArgs e)
        {
            Start();
        }

        /// <summary>
        /// Clicking the Display label starts a run that also writes TriggerIdle.
        /// </summary>
        private void lblDataDisplay_Click(object sender, EventArgs e)
        {
            Start(true);
        }

        private void lblPcbId_MouseLeave(object sender, EventArgs e)
        {
        }

        private void ctlCRdy_MouseLeave(object sender, EventArgs e)
        {
        }

        public void OneStateChange()
        {
        }

        public void OnPop(object sender, PopEventArgs e)
        {
        }

        /// <summary>
        /// Releases the components container, which owns tmrBusy.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void ctlCRdy_MouseEnter(object sender, EventArgs e)
        {
        }

        private void lblPcbId_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clicking the LED label runs LedOff for this slot.
        /// </summary>
        private void lblLed_Click(object sender, EventArgs e)
        {
            LedOff();
        }

        /// <summary>
        /// Creates and places the labels in a 350 by 45 control. Clicks on lblLed and
        /// lblDataDisplay start LedOff and Start(true), and tmrBusy starts enabled with a 1000 ms
        /// interval.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblLogin = new Label();
            this.lblLed = new Label();
            this.lblDataOverall = new Label();
            this.lblDataDisplay = new Label();
            this.lblDataP1 = new Label();
            this.lblDataP2 = new Label();
            this.lblDataP3 = new Label();
            this.tmrBusy = new System.Windows.Forms.Timer(this.components);
            this.lblPcbId = new Label();
            this.label1 = new Label();
            this.lblPreadjustment = new Label();
            this.label2 = new Label();
            this.lblLut = new Label();
            this.SuspendLayout();
            // 
            // lblLogin
            // 
            this.lblLogin.AutoSize = true;
            this.lblLogin.BackColor = Color.LightGray;
            this.lblLogin.BorderStyle = BorderStyle.FixedSingle;
            this.lblLogin.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblLogin.Location = new Point(98, 1);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new Size(55, 22);
            this.lblLogin.TabIndex = 6;
            this.lblLogin.Text = "Login";
            // 
            // lblLed
            // 
            this.lblLed.AutoSize = true;
            this.lblLed.BackColor = Color.LightGray;
            this.lblLed.BorderStyle = BorderStyle.FixedSingle;
            this.lblLed.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblLed.Location = new Point(152, 1);
            this.lblLed.Name = "lblLed";
            this.lblLed.Size = new Size(46, 22);
            this.lblLed.TabIndex = 7;
            this.lblLed.Text = "LED";
            this.lblLed.Click += new EventHandler(this.lblLed_Click);
            // 
            // lblDataOverall
            // 
            this.lblDataOverall.AutoSize = true;
            this.lblDataOverall.BackColor = Color.LightGray;
            this.lblDataOverall.BorderStyle = BorderStyle.FixedSingle;
            this.lblDataOverall.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblDataOverall.Location = new Point(197, 1);
            this.lblDataOverall.Name = "lblDataOverall";
            this.lblDataOverall.Size = new Size(87, 22);
            this.lblDataOverall.TabIndex = 8;
            this.lblDataOverall.Text = "Messwert";
            // 
            // lblDataDisplay
            // 
            this.lblDataDisplay.AutoSize = true;
            this.lblDataDisplay.BackColor = Color.LightGray;
            this.lblDataDisplay.BorderStyle = BorderStyle.FixedSingle;
            this.lblDataDisplay.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold);
            this.lblDataDisplay.Location = new Point(283, 1);
            this.lblDataDisplay.Name = "lblDataDisplay";
            this.lblDataDisplay.Size = new Size(66, 15);
            this.lblDataDisplay.TabIndex = 9;
            this.lblDataDisplay.Text = "  Display  ";
            this.lblDataDisplay.Click += new EventHandler(this.lblDataDisplay_Click);
            // 
            // lblDataP1
            // 
            this.lblDataP1.AutoSize = true;
            this.lblDataP1.BackColor = Color.LightGray;
            this.lblDataP1.BorderStyle = BorderStyle.FixedSingle;
            this.lblDataP1.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblDataP1.Location = new Point(283, 15);
            this.lblDataP1.Name = "lblDataP1";
            this.lblDataP1.Size = new Size(21, 11);
            this.lblDataP1.TabIndex = 10;
            this.lblDataP1.Text = " P1";
            // 
            // lblDataP2
            // 
            this.lblDataP2.AutoSize = true;
            this.lblDataP2.BackColor = Color.LightGray;
            this.lblDataP2.BorderStyle = BorderStyle.FixedSingle;
            this.lblDataP2.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Bold);
            this.lblDataP2.Location = new Point(304, 15);
            this.lblDataP2.Name = "lblDataP2";
            this.lblDataP2.Size = new Size(24, 11);
            this.lblDataP2.TabIndex = 11;
            this.lblDataP2.Text = " P2 ";
            // 
            // lblDataP3
            // 
            this.lblDataP3.AutoSize = true;
            this.lblDataP3.BackColor = Color.LightGray;
            this.lblDataP3.BorderStyle = BorderStyle.FixedSingle;
            this.lblDataP3.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Bold);
            this.lblDataP3.Location = new Point(328, 15);
            this.lblDataP3.Name = "lblDataP3";
            this.lblDataP3.Size = new Size(21, 11);
            this.lblDataP3.TabIndex = 12;
            this.lblDataP3.Text = "P3 ";
            // 
            // tmrBusy
            // 
            this.tmrBusy.Enabled = true;
            this.tmrBusy.Interval = 1000;
            this.tmrBusy.Tick += new EventHandler(this.tmrBusy_Tick);
            // 
            // lblPcbId
            // 
            this.lblPcbId.AutoSize = true;
            this.lblPcbId.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblPcbId.Location = new Point(3, 19);
            this.lblPcbId.Name = "lblPcbId";
            this.lblPcbId.Size = new Size(79, 15);
            this.lblPcbId.TabIndex = 21;
            this.lblPcbId.Text = "000000000";
            this.lblPcbId.Click += new EventHandler(this.lblPcbId_Click_1);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(48, 13);
            this.label1.TabIndex = 24;
            this.label1.Text = "PCBID:";
            // 
            // lblPreadjustment
            // 
            this.lblPreadjustment.AutoSize = true;
            this.lblPreadjustment.BackColor = Color.LightGray;
            this.lblPreadjustment.BorderStyle = BorderStyle.FixedSingle;
            this.lblPreadjustment.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblPreadjustment.Location = new Point(98, 23);
            this.lblPreadjustment.Name = "lblPreadjustment";
            this.lblPreadjustment.Size = new Size(156, 18);
            this.lblPreadjustment.TabIndex = 15;
            this.lblPreadjustment.Text = "Preadjustment Status";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(256, 28);
            this.label2.Name = "label2";
            this.label2.Size = new Size(35, 13);
            this.label2.TabIndex = 26;
            this.label2.Text = "LUT:";
            // 
            // lblLut
            // 
            this.lblLut.AutoSize = true;
            this.lblLut.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblLut.Location = new Point(297, 28);
            this.lblLut.Name = "lblLut";
            this.lblLut.Size = new Size(11, 13);
            this.lblLut.TabIndex = 27;
            this.lblLut.Text = "-";
            // 
            // ctlCRdy
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BorderStyle = BorderStyle.Fixed3D;
            this.Controls.Add(this.lblLut);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblPcbId);
            this.Controls.Add(this.lblPreadjustment);
            this.Controls.Add(this.lblDataP3);
            this.Controls.Add(this.lblDataP2);
            this.Controls.Add(this.lblDataP1);
            this.Controls.Add(this.lblDataDisplay);
            this.Controls.Add(this.lblDataOverall);
            this.Controls.Add(this.lblLed);
            this.Controls.Add(this.lblLogin);
            this.Name = "ctlCRdy";
            this.Size = new Size(350, 45);
            this.Load += new EventHandler(this.ctlCRdy_Load);
            this.MouseEnter += new EventHandler(this.ctlCRdy_MouseEnter);
            this.MouseLeave += new EventHandler(this.ctlCRdy_MouseLeave);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
