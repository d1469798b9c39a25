/*
 * Shows one test bench slot as a status row and runs a readiness check for the water meter in that
 * slot. SetSlot binds the row to a slot number and a meter batch. Start then runs a background
 * pass: it opens the meter, reads its PCB id, starts a web lookup of the stored meter data, logs
 * in, and collects streamed flow and path records for a few seconds. Each step sets a private
 * TaskState through changeCurrentSlotState, which raises OnStateChanged and repaints the row on
 * the UI thread, while a one-second timer makes in-progress labels blink. The row's toggle buttons
 * and target value are read back by GetMeterTestSettings.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Newtonsoft.Json;

using Jaltelio.Common.CommonCore.Configuration;
using Jaltelio.Common.CommonCore.Consts;

using Jaltelio.Common.Hardware.Interfaces.Protocols.ProtocolCore.EventArguments;

using Jaltelio.Common.Hardware.WaterMeter.Genesis.DataPackages.EventArguments;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.DataPackages.MeasurementRecords;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore.Consts;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.Registers;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;

using Jaltelio.Common.Logic.ProductionOrderCore.OrderData;
using Jaltelio.Common.Logic.SoftwareAccessHelper;

using Jaltelio.Common.Metrology.Measurements;

using PelmeZa.DataPackage;
using PelmeZa.Enums;

namespace PelmeZa
{
    public partial class ctlMeterReady : UserControl
    {
        /// <summary>
        /// Steps of a check pass. The declaration order matters: setUi and changeCurrentSlotState
        /// compare states with &gt;=, so LoginFailed, LedFailed, MessurementFailed and Fatal,
        /// declared after the done states, count as past login. For example, LedFailed paints login
        /// green and LED red.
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
        /// Verdicts for the flow records and for paths 1 to 3. Each pass resets them to NotStarted,
        /// and they are painted onto lblDataDisplay and lblDataP1 to P3.
        /// </summary>
        private MeterReadyResults FlowState = MeterReadyResults.NotStarted;
        private MeterReadyResults Path1State = MeterReadyResults.NotStarted;
        private MeterReadyResults Path2State = MeterReadyResults.NotStarted;
        private MeterReadyResults Path3State = MeterReadyResults.NotStarted;

        /// <summary>
        /// NonColor marks idle labels. CurrentColor and alterColor are the two blink shades that
        /// tmrBusy swaps for in-progress labels. ErrorColor and DoneColor mark failure and success.
        /// </summary>
        private readonly Color NonColor = Color.LightGray;
        private readonly Color CurrentColor = Color.FromArgb(255, 245, 157);//FFF59D
        private readonly Color alterColor = Color.FromArgb(255, 249, 196);//FFF9C4
        private readonly Color ErrorColor = Color.FromArgb(239, 83, 80);//EF5350
        private readonly Color DoneColor = Color.FromArgb(129, 199, 132);//81C784

        /// <summary>
        /// Cancelled only in Dispose; its token is the one passed by the label-click restarts.
        /// </summary>
        private readonly CancellationTokenSource CancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Replaced with fresh bags in each pass before the decode handler is attached. The handler
        /// adds to them while the polling loop in Start reads them.
        /// </summary>
        private ConcurrentBag<FlowTestRecord> FlowRecords;
        private ConcurrentBag<CalibrationRecord> PathRecords;
        public event EventHandler OnStateChanged;

        private Task MainTask;
        /// <summary>
        /// Blocks overlapping passes and enables the blink timer. It is set on the caller's thread
        /// and cleared in the worker's finally block.
        /// </summary>
        private bool isBusy = false;
        private TaskState currentState = TaskState.Init;
        /// <summary>
        /// Created anew in each pass and disposed in that pass's finally block; Dispose also
        /// disposes whatever is left here.
        /// </summary>
        private GenesisMeter meter;

        /// <summary>
        /// Shown in lblPcbId; holds "-" until a pass reads the id from the meter.
        /// </summary>
        public string PcbId = "-";
        public MeterSize Metersize { get; set; } = MeterSize.Meter250;
        /// <summary>
        /// Current blink phase toggled by tmrBusy_Tick.
        /// </summary>
        private bool Light = false;
        /// <summary>
        /// Set by SetSlot. Each pass adds its meter here and removes it in finally, so SetSlot must
        /// run before Start.
        /// </summary>
        private MeterBatch overallMeterBatch;
        /// <summary>
        /// Filled by StartGetMeterInfos, and only when the lookup returns a non-empty serial
        /// number.
        /// </summary>
        public string OrderNumber { get; set; }
        public string RadioAdress { get; set; }
        public string CustomerSerialNr { get; set; }
        public string CalibrationRun { get; set; }
        /// <summary>
        /// Drives the V indicator: 20 or less shows gray, 21 to 30 green, above 30 red.
        /// </summary>
        public int LastTestBechState { get; set; }

        /// <summary>
        /// Selects the meter configuration and staggers pass start by 10 ms per slot number.
        /// </summary>
        private int meterSlot;
        public ctlMeterReady()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raises OnStateChanged only on a real change, passing the TaskState itself as sender. The
        /// repaint runs for every state from SetPcbId on, even an unchanged one, so Init and
        /// SetSlot never repaint. Invoke waits until the UI thread has finished setUi.
        /// </summary>
        private void changeCurrentSlotState(TaskState NewState)
        {
            if (NewState != this.currentState)
            {
                this.currentState = NewState;
                this.OnStateChanged?.Invoke(this.currentState, EventArgs.Empty);
            }

            if (NewState >= TaskState.SetPcbId)
            {
                _ = this.Invoke((Action)(() =>
                  {
                      setUi(this.PcbId, NewState, FlowState, Path1State, Path2State, Path3State);
                  }));
            }
        }

        /// <summary>
        /// Rebuilds the row from scratch. Every status label goes gray, then the stages are colored
        /// in order. The method returns at the first stage that is running or failed, leaving later
        /// stages gray. Example: MessurementInProgress gives green login and LED, yellow Messwert,
        /// and path labels in their current verdict colors.
        /// </summary>
        private void setUi( string pcbId, TaskState newState, MeterReadyResults flowState, MeterReadyResults path1State, MeterReadyResults path2State, MeterReadyResults path3State)
        {
            this.lblPcbId.Text = pcbId;
            this.lblLogin.BackColor = this.NonColor;
            this.lblLed.BackColor = this.NonColor;
            this.lblDataOverall.BackColor = this.NonColor;

            this.lblDataDisplay.BackColor = this.NonColor;
            this.lblDataP1.BackColor = this.NonColor;
            this.lblDataP2.BackColor = this.NonColor;
            this.lblDataP3.BackColor = this.NonColor;
            // While login is running or after it fails, the path labels stay gray.
            if (newState == TaskState.LoginInProgress)
            {
                this.lblLogin.BackColor = this.CurrentColor; return;
            }

            if (newState == TaskState.Fatal || newState == TaskState.LoginFailed)
            {
                this.lblLogin.BackColor = this.ErrorColor; return;
            }

            this.lblDataDisplay.BackColor = this.MeterStateToColor(flowState);
            this.lblDataP1.BackColor = this.MeterStateToColor(path1State);
            this.lblDataP2.BackColor = this.MeterStateToColor(path2State);
            this.lblDataP3.BackColor = this.MeterStateToColor(path3State);

            if (newState >= TaskState.LoginDone)
            {
                this.lblLogin.BackColor = this.DoneColor;
                if (newState == TaskState.LedInProgress)
                {
                    this.lblLed.BackColor = this.CurrentColor;
                    return;
                }

                if (newState == TaskState.Fatal || newState == TaskState.LedFailed)
                {
                    this.lblLed.BackColor = this.ErrorColor;
                    return;
                }
                if (newState >= TaskState.LedDone)
                {
                    this.lblLed.BackColor = this.DoneColor;

                    if (newState == TaskState.MessurementInProgress)
                    {
                        this.lblDataOverall.BackColor = this.CurrentColor;
                        return;
                    }

                    if (newState == TaskState.Fatal || newState == TaskState.MessurementFailed)
                    {
                        this.lblDataOverall.BackColor = this.ErrorColor;
                        return;
                    }

                    // Only done states reach here. MessurementDoneWithHint is painted green like a
                    // clean pass; the hint shows only in the path label colors.
                    if (newState == TaskState.MessurementDone || newState == TaskState.MessurementDoneWithHint)
                    {
                        this.lblDataOverall.BackColor = this.DoneColor;
                    }
                }
            }
        }

        /// <summary>
        /// The CheckedChanged handler then switches the button caption between "V" and "-".
        /// </summary>
        internal void SetPreadjustmentValue(bool @checked)
        {
            cbxDoPreajdustment.Checked = @checked;
        }

        internal void SetFlowCalibration(bool @checked)
        {
            cbDoFlowCalibration.Checked = @checked;
        }

        /// <summary>
        /// NumericUpDown rejects values outside its designer bounds of −5 to 5 with
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal void SetCalibrationTarget(decimal value)
        {
            this.nudCalibrationTarget.Value = value;
        }

        /// <summary>
        /// Must run before Start, which uses both the slot number and the batch. The SetSlot state
        /// raises OnStateChanged but does not repaint.
        /// </summary>
        internal void SetSlot(int key, MeterBatch meterBatch)
        {
            this.changeCurrentSlotState(TaskState.SetSlot);
            this.meterSlot = key;
            this.lblSlot.Text = key.ToString();
            this.overallMeterBatch = meterBatch;
        }

        /// <summary>
        /// Orange marks a channel with both valid and invalid records. No records, only invalid
        /// records and unknown verdicts all show red.
        /// </summary>
        private Color MeterStateToColor(MeterReadyResults state)
        {
            switch (state)
            {
                case MeterReadyResults.NotStarted: return this.NonColor;
                case MeterReadyResults.NoRecords: return this.ErrorColor;
                case MeterReadyResults.OnlyInvalidRecords: return this.ErrorColor;
                case MeterReadyResults.MixedInvalidRecords: return Color.Orange;
                case MeterReadyResults.OnlyValidRecords: return this.DoneColor;
                default: return this.ErrorColor;
            }
        }
        /// <summary>
        /// Marshals to the UI thread and waits; called from the background tasks of
        /// StartGetMeterInfos and Start.
        /// </summary>
        private void setMeterInfo(string SerialNumber, bool? Preadjustment, bool? FlowTest)
        {
            this.Invoke((Action)(() =>
            {
                setMeterInfoUi(SerialNumber, Preadjustment, FlowTest);
            }));
        }

        /// <summary>
        /// Flow testing is preselected only for a real serial number, not for empty text or the "-"
        /// placeholder. Each bool? maps null to gray, true to green and false to red, on the V and
        /// H labels.
        /// </summary>
        private void setMeterInfoUi(string SerialNumber, bool? Preadjustment, bool? FlowTest)
        {
            this.lblSerialNr.Text = SerialNumber;
            cbxDoTesting.Checked = false;
            if (!string.IsNullOrEmpty(SerialNumber) && SerialNumber != "-")
            {
                this.cbxDoTesting.Checked = true;
            }

            if (Preadjustment.HasValue)
            {
                if (Preadjustment.Value)
                {
                    this.lblPreadjustment.BackColor = DoneColor;
                }
                else
                {
                    this.lblPreadjustment.BackColor = ErrorColor;
                }
            }
            else
            {
                this.lblPreadjustment.BackColor = this.NonColor;
            }

            if (FlowTest.HasValue)
            {
                if (FlowTest.Value)
                {
                    this.lblFlowTest.BackColor = this.DoneColor;
                }
                else
                {
                    this.lblFlowTest.BackColor = this.ErrorColor;
                }
            }
            else
            {
                this.lblFlowTest.BackColor = this.NonColor;
            }

        }

        /// <summary>
        /// Runs in a background task. The lookup happens only when the id parses as an integer;
        /// otherwise the row shows "-" with both indicators red. The response is read as a string
        /// array of at least eight entries. When its first entry, the serial, is empty, nothing is
        /// updated at all.
        /// </summary>
        internal void StartGetMeterInfos(string PcbId)
        {
            Task task = new Task(() =>
            {
                if (int.TryParse(PcbId, out int id))
                {
                    string result = LocalWebRequest.GetRequest(ServiceUrls.MeterInfoForTestBench() + PcbId);
                    string[] meterInfo = JsonConvert.DeserializeObject<string[]>(result);

                    string sernr = meterInfo[0];
                    if (!string.IsNullOrEmpty(sernr))
                    {
                        this.OrderNumber = meterInfo[1];
                        this.RadioAdress = meterInfo[2];
                        this.CustomerSerialNr = meterInfo[3];
                        this.CalibrationRun = meterInfo[4];
                        this.LastTestBechState = 0;

                        bool? Preadjustment = null;
                        bool? FlowTest = null;
                        if (!string.IsNullOrEmpty(meterInfo[5])){
                            int.TryParse(meterInfo[5], out int lastbechstate);
                            this.LastTestBechState = lastbechstate;
                        }

                        // Index 7 is read after index 6, so when both are filled the value cast
                        // from index 7 replaces the converted size.
                        if (!string.IsNullOrEmpty(meterInfo[6]))
                        {
                            int.TryParse(meterInfo[6], out int metersize);
                            this.Metersize = MeterSizeConverter.ConvertToMeter(metersize);
                        }
                        if (!string.IsNullOrEmpty(meterInfo[7]))
                        {
                            int.TryParse(meterInfo[7], out int metersize);
                            this.Metersize = (MeterSize)metersize;
                        }


                        // Example: a bench state of 25 gives a green V, 35 a red V, and 0 or a
                        // missing value a gray V.
                        if (this.LastTestBechState <= 20)
                        {
                            Preadjustment = null;
                        }
                        else if (this.LastTestBechState <= 30)
                        {
                            Preadjustment = true;
                        }
                        else
                        {
                            Preadjustment = false;
                        }
                        // Any recorded calibration run turns H green; without one H stays gray.
                        if (!string.IsNullOrEmpty(this.CalibrationRun))
                        {
                            FlowTest = true;
                        }
                        this.setMeterInfo(sernr, Preadjustment, FlowTest);
                        return;
                    }
                }
                else
                {
                    this.setMeterInfo("-", false, false);

                }
            });
            task.Start();
        }



        /// <summary>
        /// One check pass per call. A call while isBusy is set does nothing; isBusy is set before
        /// the pass starts. The pass moves the row
        /// through login, LED and measurement. It streams records for a few seconds and reduces
        /// them to a final TaskState.
        /// </summary>
        internal void Start(CancellationToken ctlCancellationToken, bool forceDisplayClear = false, DefaultSettings settingsToUse = null)
        {
            if (!this.isBusy)
            {
                this.isBusy = true;
                // The whole pass runs on a task so the UI thread stays free; all UI changes go
                // through Invoke.
                Task task = new Task(() =>
                {

                    try
                    {
                        if (settingsToUse == null)
                        {
                            settingsToUse = new DefaultSettings();
                        }
                        // If opening the meter fails, the row goes to Fatal, and the next block
                        // returns on seeing it.
                        this.meter = new GenesisMeter();
                        this.meter.SetupFromConfigFile(this.meterSlot, false, true, true);

                        this.overallMeterBatch.AddMeter(this.meter);
                        this.changeCurrentSlotState(TaskState.SetPcbId);
                    }
                    catch (Exception)
                    {
                        this.changeCurrentSlotState(TaskState.Fatal);
                    }

                    // Clears the serial field and the indicators; the lookup started below
                    // overwrites them when it returns.
                    this.setMeterInfo("-", null, null);

                    try
                    {
                        if (ctlCancellationToken.IsCancellationRequested) { return; }

                        if (this.currentState == TaskState.Fatal)
                        {
                            return;
                        }

                        this.FlowState = MeterReadyResults.NotStarted;
                        this.Path1State = MeterReadyResults.NotStarted;
                        this.Path2State = MeterReadyResults.NotStarted;
                        this.Path3State = MeterReadyResults.NotStarted;

                        // Waits ten times the slot number in milliseconds, so slot 10 waits 100 ms
                        // and passes started together begin at different times.
                        Thread.Sleep(this.meterSlot * 10);

                        // Asks the device only when the meter object does not already hold an id.
                        if (string.IsNullOrEmpty(this.meter.PcbId))
                        {
                            this.PcbId = this.meter.GetPcbId();
                        }
                        else
                        {
                            this.PcbId = this.meter.PcbId;
                        }

                        if (ctlCancellationToken.IsCancellationRequested) { return; }
                              
                        // Not awaited: the indicators update whenever the lookup answers,
                        // independent of login and measurement below.
                        StartGetMeterInfos(this.PcbId);

                        this.changeCurrentSlotState(TaskState.LoginInProgress);


                        if (ctlCancellationToken.IsCancellationRequested) { return; }

                        // Login is tried only when the meter object holds a PCB id; otherwise the
                        // row goes to LoginFailed.
                        if (!string.IsNullOrEmpty(this.meter.PcbId) && this.meter.Login())
                         {
                             this.changeCurrentSlotState(TaskState.LoginDone);

                             if (ctlCancellationToken.IsCancellationRequested) { return; }

                             // Set only by the display-label click: alarms are reset and 0 is
                             // written to the idle trigger register before measuring.
                             if (forceDisplayClear)
                             {
                                this.meter.ResetAlarm((Alarm)int.MaxValue);

                                 this.meter.WriteRegister(Register.Genesisflow.TriggerIdle, 0, true, true);

                             }

                             this.meter.InitMeasurement();
                             // New bags are created before the handler is attached, so each
                             // decoded record lands in this pass's bags.
                             this.FlowRecords = new ConcurrentBag<FlowTestRecord>();
                             this.PathRecords = new ConcurrentBag<CalibrationRecord>();
                             this.meter.StreamingProtocol.OnRecordIsDecoded += this.StreamingProtocol_OnRecordIsDecoded;
                             this.meter.SyncStreamingBuffer(SyncMarkRecord.TestMarkRecord);





                             this.changeCurrentSlotState(TaskState.LedInProgress);

                             // Two phases share one counter. While the state is LedInProgress, the
                             // loop waits up to 50 × 100 ms, about 5 s, for any record. The first
                             // record switches to MessurementInProgress and resets the counter to
                             // 100. That gives about 10 s more, during which the verdicts are
                             // recomputed every 100 ms from all records so far.
                             int waitloops = 50;
                             while (waitloops > 0)
                             {
                                 if (ctlCancellationToken.IsCancellationRequested) { return; }

                                 if (this.currentState == TaskState.LedInProgress)
                                 {
                                     if (this.PathRecords.Any() || this.FlowRecords.Any())
                                     {
                                         this.changeCurrentSlotState(TaskState.MessurementInProgress);
                                         waitloops = 100;
                                     }
                                 }
                                 else
                                 {
                                     if (this.FlowRecords.Any())
                                     {
                                         // Mixed is final for the flow channel: once reached it is
                                         // not re-judged, while an all-valid or all-invalid
                                         // verdict can still turn mixed.
                                         if (FlowState != MeterReadyResults.MixedInvalidRecords)
                                         {
                                             if (this.FlowRecords.All(a => a.IsValid))
                                             {
                                                 FlowState = MeterReadyResults.OnlyValidRecords;
                                             }
                                             else if (this.FlowRecords.All(a => !a.IsValid))
                                             {
                                                 FlowState = MeterReadyResults.OnlyInvalidRecords;
                                             }
                                             else
                                             {
                                                 FlowState = MeterReadyResults.MixedInvalidRecords;
                                             }
                                         }
                                     }
                                     else
                                     {
                                         // No flow record yet counts as NoRecords, even when path
                                         // records exist.
                                         FlowState = MeterReadyResults.NoRecords;
                                     }


                                     // Path verdicts are judged only once some path record exists;
                                     // until then they stay NotStarted. The labels show the
                                     // verdicts only at the next repaint, which is the final state
                                     // change.
                                     if (this.PathRecords.Any())
                                     {
                                         Path1State = JudgePathRecords(Path1State, this.PathRecords.Where(c => c.Channel == 1).ToList());
                                         Path2State = JudgePathRecords(Path2State, this.PathRecords.Where(c => c.Channel == 2).ToList());
                                         Path3State = JudgePathRecords(Path3State, this.PathRecords.Where(c => c.Channel == 3).ToList());
                                     }
                                 }
                                 waitloops--;
                                 Thread.Sleep(100);
                             }

                             // Still LedInProgress means no record arrived within about 5 s.
                             if (this.currentState == TaskState.LedInProgress)
                             {
                                 this.changeCurrentSlotState(TaskState.LedFailed);

                             }
                             else
                             {
                                 // Example: flow and paths 1 to 3 all OnlyValidRecords give
                                 // MessurementDone. Any OnlyInvalidRecords gives
                                 // MessurementFailed. Otherwise, for instance a path with
                                 // NoRecords or mixed records, the result is
                                 // MessurementDoneWithHint.
                                 List<MeterReadyResults> states = new List<MeterReadyResults>();
                                 states.Add(FlowState);
                                 states.Add(Path1State);
                                 states.Add(Path2State);
                                 states.Add(Path3State);

                                 if (states.All(a => a == MeterReadyResults.OnlyValidRecords))
                                 {
                                     this.changeCurrentSlotState(TaskState.MessurementDone);
                                 }
                                 else if (states.Any(a => a == MeterReadyResults.OnlyInvalidRecords))
                                 {
                                     this.changeCurrentSlotState(TaskState.MessurementFailed);
                                 }
                                 else
                                 {
                                     this.changeCurrentSlotState(TaskState.MessurementDoneWithHint);
                                 }

                             }

                         }
                         else
                         {
                             this.changeCurrentSlotState(TaskState.LoginFailed);
                         }
                     }
                    catch (Exception exc)
                    {
                        // Errors after setup show a message box raised from the worker thread, and
                        // the state stays where it was.
                        MessageBox.Show(exc.Message + exc.StackTrace, "Error on check meter is ready");
                    }
                    finally
                    {
                        // Runs on every exit, including cancellation and the early returns. It
                        // re-enables Start, takes the meter out of the batch and disposes it.
                        this.isBusy = false;
                        this.overallMeterBatch.RemoveMeter(this.meter);
                        this.meter?.Dispose();
                    }
                });

                task.Start();


            }
        }

        /// <summary>
        /// Snapshot of the row's choices for the test run. SerialNr is whatever the text box holds,
        /// which may be "-".
        /// </summary>
        internal MeterTestSettings GetMeterTestSettings()
        {
            return new MeterTestSettings()
            {
                FlowTesting = this.cbxDoTesting.Checked,
                FlowAdjustment = this.cbDoFlowCalibration.Checked,
                PreAdjustment = this.cbxDoPreajdustment.Checked,
                Slot = this.meterSlot,
                SerialNr = this.lblSerialNr.Text,
                FlowAdjustmentTarget = this.nudCalibrationTarget.Value
            };
        }

        /// <summary>
        /// The verdict depends only on the records passed in, and Validation 0 counts as valid.
        /// Example: Validation values 0, 0, 3 give MixedInvalidRecords, and an empty list gives
        /// NoRecords.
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
        /// Sorts decoded records into the two bags by event type. Other event types are ignored,
        /// and exceptions here are swallowed without a report.
        /// </summary>
        private void StreamingProtocol_OnRecordIsDecoded(object sender, BaseDataEventArgs e)
        {
            try
            {
                if (e is CalibDataEventArgs)
                {
                    this.PathRecords.Add(((CalibDataEventArgs)e).CalibChl);
                }

                if (e is FlowDataEventArgs)
                {
                    this.FlowRecords.Add(((FlowDataEventArgs)e).NewData);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Cancels the token used by the click restarts and disposes the current meter before the
        /// base control is disposed.
        /// </summary>
        public void Dispose()
        {
            this.CancellationTokenSource?.Cancel();
            this.meter?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Every second while a pass runs, swaps in-progress labels between the two yellow shades.
        /// A label that setUi repainted to CurrentColor joins the blink at the next swap to
        /// alterColor.
        /// </summary>
        private void tmrBusy_Tick(object sender, EventArgs e)
        {
            if (this.isBusy)
            {
                List<Label> labels = new List<Label>() { this.lblLogin, this.lblLed, this.lblDataOverall, this.lblDataDisplay, this.lblDataP1, this.lblDataP2, this.lblDataP3 };
                if (this.Light)
                {
                    labels.Where(a => a.BackColor == this.CurrentColor).ToList().ForEach(a => a.BackColor = this.alterColor);
                    this.Light = false;
                }
                else
                {
                    labels.Where(a => a.BackColor == this.alterColor).ToList().ForEach(a => a.BackColor = this.CurrentColor);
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

        /// <summary>
        /// Clicking a caption label toggles its matching button, so the small button is not the
        /// only click target.
        /// </summary>
        private void lblDoPreajustment_Click(object sender, EventArgs e)
        {
            cbxDoPreajdustment.Checked = !cbxDoPreajdustment.Checked;
        }

        private void duFlowCalibration_Click(object sender, EventArgs e)
        {
            cbDoFlowCalibration.Checked = !cbDoFlowCalibration.Checked;
        }

        /// <summary>
        /// The caption shows "V" when on and "-" when off; the same scheme is used for flow
        /// calibration and testing below.
        /// </summary>
        private void cbxDoPreajdustment_CheckedChanged(object sender, EventArgs e)
        {
            if (cbxDoPreajdustment.Checked)
            {
                cbxDoPreajdustment.Text = "V";
            }
            else
            {
                cbxDoPreajdustment.Text = "-";
            }
        }

        private void cbDoFlowCalibration_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDoFlowCalibration.Checked)
            {
                cbDoFlowCalibration.Text = "V";
            }
            else
            {
                cbDoFlowCalibration.Text = "-";
            }
        }

        private void cbxDoTesting_CheckedChanged(object sender, EventArgs e)
        {
            if (cbxDoTesting.Checked)
            {
                cbxDoTesting.Text = "V";
            }
            else
            {
                cbxDoTesting.Text = "-";
            }
        }

        private void ctlMeterReady_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Restarts the check with the control's own token, like the slot and PCB id clicks.
        /// </summary>
        private void lblSerialNr_Click(object sender, EventArgs e)
        {
            this.Start(this.CancellationTokenSource.Token, false, null);
        }

        /// <summary>
        /// A click on the slot number restarts the check without clearing the display.
        /// </summary>
        private void lblSlot_Click(object sender, EventArgs e)
        {
            this.Start(this.CancellationTokenSource.Token, false, null);
        }

        private void lblPcbId_Click(object sender, EventArgs e)
        {
            this.Start(this.CancellationTokenSource.Token, false, null);
        }

        /// <summary>
        /// Opens the meter's detail page through the shell only when the serial field holds more
        /// than five characters, which excludes empty text and "-".
        /// </summary>
        private void lblFlowTest_Click(object sender, EventArgs e)
        {
            if (this.lblSerialNr.Text.Length > 5)
            {
                Process.Start(new ProcessStartInfo("http://meterportal.example:4442/Meter/Detail?SerialNr=" + this.lblSerialNr.Text));
            }
        }

        /// <summary>
        /// Restarts the check with forceDisplayClear set, which resets alarms and the idle trigger
        /// right after login.
        /// </summary>
        private void lblDataDisplay_Click(object sender, EventArgs e)
        {
            this.Start(this.CancellationTokenSource.Token, true, null);
        }
    }
}
