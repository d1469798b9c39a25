using System;
using System.Runtime.InteropServices;
using PelmeZa.DataPackage;
using PelmeZa.Enums;
/// <summary>
/// Types are hidden from COM by default; only those marked ComVisible(true) are exported.
/// </summary>
[ assembly:      ComVisible(false)]
[ assembly:      Guid("2CC35151-3D39-4899-BBFB-F9615F9A273D")]

namespace PelmeZa
{
    public delegate void OnStateChange(object sender, StateChangeEventArgs e);

    public delegate void OnPop(object sender, PopEventArgs e);

    /// <summary>
    /// Has no ComVisible attribute, so the assembly default hides it from COM.
    /// </summary>
    [  InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [  Guid("A1095409-2795-45C7-B6B6-800B4F76CA60")]
    public interface ICRdy
    {
        [ DispId(1)]
        void OneStateChange();

        [ DispId(2)]
        void OnPop(object sender, PopEventArgs e);

        /// <summary>
        /// These members have no DispId; the runtime assigns them.
        /// </summary>
        void Init(int v);
        void Start();
        void LedOff();
        bool GetAllInfos(out string oPcbId, out string oSerialNumber, out bool oHasPreajustment, out bool oHasWarnings, out string oLUT);
    }


    [   ComVisible(true)]
    [   InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [   Guid("50E93D73-554F-4008-BE54-BA66B4E11112")]
    public interface ICtlAutoDetect : IDisposable
    {
        void Init(int Slots);
        void Start();

        string GetErrorText(int Slot);
        string GetSerialNumber(int Slot);
        bool IsDone();
        void Kill();
    }


    [    ComVisible(true)]
    [    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [    Guid("35C5564E-3279-402E-B504-615467589610")]
    public interface ICtlBatch : IDisposable
    {
        /// <summary>
        /// Set container containing information about the test setup
        /// (TestSetupUserInput, TestSetupOrderData, etc), that is preserved
        /// in every instance of the control.
        /// </summary>
        /// <param name="container"></param>
        void SetTestSetupContainer(object container);

        /// <summary>
        /// Get the test setup container of the control
        /// </summary>
        /// <returns></returns>
        object GetTestSetupContainer();

        void PrepareBatch(string ControlSrt);

        /// <summary>
        /// Every parameter has a default so late-bound callers can leave them out.
        /// </summary>
        void AddAllMeters(string meterDn = "-", double refPulseValence = 0.0,
            double predictedQFlow = 0.0, double predictedTs = 0.0,
            double refError = 0.0, bool isAdjustment = false,bool IsFlyingStartStop=true, int TestRunNr=00);

        /// <summary>
        /// Slot numbering here is not tied to the 1-based rule in TstContHlp by any shown code.
        /// </summary>
        void AddMeter(string serialNumber, int slot);

        void MeterDone(int slot, bool Succeed);

        void MeterDoneWithDetails(int slot, bool Succeed);

        string LutCrc(int slot);

        bool MeterHasPreadjustment(int slot);

        void SetErrorFrame(int slot, double errorFrame = 0.0);

        void SetReadyForMesuremnt();

        void SetBatchInfos(double refFlowrate = 0.0,
            double refTestTime = 0.0,
            double refFlowUncorrected = 0.0,
            int currentPulse = 0,
            double currentRefVolume = 0.0,
            int remainingPulse = 0,
            string period = "-",
            bool forceMeterUpdate = false);

        void StartMeasurement();

        void StopMeasurement();

        void SetLoggerActionText(string ActionText);

        LegacyCalibrationResult GetCalibrationIsDone();
        LegacyCalibrationResult GetCalibrationResult(int slot);

        void StartStoreCalibration(double RefVolume, double testTimeRef);
        void StartStoreCalibrationAuto(double RefVolume, double testTimeRef,double AdjustmentPerc = 0);

        string GetVersion();

        /// <summary>
        /// The return type is the class Results, not IResults.
        /// </summary>
        Results GetResults(int Slot, int Chnnl, double refVol, double doubleRefTime);

        void LogMeter(int slot, string message);

        void RemoveMeter(int slot);

        bool IsBusy();

        /// <summary>
        /// Sits next to IDisposable.Dispose(); fromCode tells the two paths apart.
        /// </summary>
        void Dispose(bool fromCode);

        bool MeasurementIsActive();

        bool MeasurementIsCompleted();

        bool MetersArePrepared();

        bool IsReadyForMesuremnt();
    }

    [   ComVisible(true)]
    [   InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [   Guid("17A13699-79CA-4F07-A65D-18087B932F68")]
    public interface ICtlPreadjustment : IDisposable
    {

        /// <summary>
        /// Duration of flushing
        /// </summary>
        /// <returns></returns>
        int GetFlushDurationS();

        /// <summary>
        /// Flow of flushing
        /// </summary>
        /// <returns></returns>
        int GetFlushFlowrateQmH();

        PollingAction GetPollingAction();

        /// <summary>
        /// Prepare the action.
        /// Set how many slots are concerned and wether the dialogs
        /// should send information in english or in the local culture
        /// </summary>
        /// <param name="slotCount"></param>
        /// <param name="cultureStr"></param>
        void PrepareAction(int slotCount, string cultureStr);
        void PrepareActionAuto(int slotCount, string cultureStr);

        /// <summary>
        /// Set an entry in the form by slot position
        /// </summary>
        /// <param name="slot"></param>
        /// <param name="Enabled"></param>
        /// <param name="Srn"></param>
        void EnableMeter(int slot, bool Enabled, string Srn);

        /// <summary>
        /// Start animation, show forms
        /// </summary>
        void StartAction();

        /// <summary>
        /// Flush is done
        /// </summary>
        void SetFlushIsDone();

        /// <summary>
        /// If a meter has done each of it's adjustments phases
        /// it's done.
        /// </summary>
        /// <param name="Slot"></param>
        /// <returns>true if done</returns>
        bool GetMeterIsDone(int Slot);

        /// <summary>
        /// Only needed to support tPop accrdingly
        /// </summary>
        /// <param name="temp"></param>
        void SetTestBenchTemp(double temp);

        /// <summary>
        /// Set container containing information about the test setup
        /// (TestSetupUserInput, TestSetupOrderData, etc), that is preserved
        /// in every instance of the control.
        /// </summary>
        /// <param name="container"></param>
        void SetTestSetupContainer(object container);

        /// <summary>
        /// Get the test setup container of the control
        /// </summary>
        /// <returns></returns>
        object GetTestSetupContainer();
    }

    [  ComVisible(true)]
    [  InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [  Guid("852A21C6-E5A8-453E-833E-376804AAC368")]
    public interface ICtlTestBench : IDisposable
    {
        void Init(int Slots,int TestBenchId,int UserId, bool Research);

        object GetContainer();


        void Kill();

        bool GetWatingForDecision();
        bool GetDirectStart();

        /// <summary>
        /// Returns the enum, whereas ITstCont exposes the temperature source as three booleans.
        /// </summary>
        TempSouceType GetTempSouce();

        int GetMeterSize();

        int GetDelayInSBeforStart();

        bool GetAllChanelsRequired();



        bool GetProductionMode();


        bool GetSlotPresent(int slot);

        string GetSlotSerialNr(int slot);



        bool GetSlotFlowAdjustment(int slot);
        /// <summary>
        /// Returns decimal here, but double in ITstCont.
        /// </summary>
        decimal GetFlowAdjustmentTarget(int slot);

        bool GetPreAdjustment(int slot);

        bool GetFlowTesting(int slot);

        bool GetSlotFlowAdjustmentAny();

        bool GetPreAdjustmentAny();

        bool GetSlotFlowTestingAny();
    }


    /// <summary>
    /// Member order sets the dispatch ids, so inserting members can break hosts that bind early.
    /// </summary>
    [  ComVisible(true)]
    [  Guid("905FD089-A09F-48CB-9EAF-E8F0328655A1")]
    [  InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITstCont
    {
        void Init();
        object GetContainer();

        void SetWatingForDecision(bool v);
        bool GetWatingForDecision();

        void SetTempSouceFlansch();
        bool GetTempSouceFlansch();
        void SetTempSouceSPS();
        bool GetTempSouceSPS();
        void SetTempSouceManually();
        bool GetTempSouceManually();

        void SetMetersize(int v);

        int GetMetersize();

        void SetTestRun(int v);

        void SetDelayInSBeforStart(int v);

        int GetDelayInSBeforStart();

        void SetAllChanelsRequired(bool v);

        bool GetAllChanelsRequired();

        void SetProductionMode(bool v);

        bool GetProductionMode();


        void SetMeterTestSettings(int Slot, string SerialNr
            , bool FlowAdjustment, double FlowAdjustmentTarget
            , bool PreAdjustment, bool FlowTesting
            , bool MagFlux, bool Cordonel, bool eRegister, bool ReversFlow);

        string GetMeterSerialNr(int Slot);
        bool GetFlowAdjustment(int Slot);
        bool GetPreAdjustment(int Slot);
        double GetFlowAdjustmentTarget(int Slot);
        bool GetFlowTesting(int Slot);

        bool GetAnyMeterFlowAdjustment();
        bool GetAnyMeterPreAdjustment();
        bool GetAnyMeterFlowTesting();

    }


    /// <summary>
    /// Event interface with a single callback.
    /// </summary>
    [  ComVisible(true)]
    [  Guid("93398AD7-0534-43CE-908C-B016B61BFFBC")]
    [  InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITestBenchEvents
    {
        void OnUserInputDone();
    }
}

namespace PelmeZa.DataPackage
{
    [  InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [  Guid("C9441042-95E4-4395-96F9-97533DC47266")]
    [  ComVisible(true)]
    public interface IResults
    {
        /// <summary>
        /// Exposed to COM as methods, because Results keeps its values in fields.
        /// </summary>
        double GetDutVolumeCm();
        double GetTimeS();
    }


    /// <summary>
    /// Part of the polling system
    /// </summary>
    public enum PollingAction
    {
        /// <summary>
        /// flush
        /// </summary>
        DoFlush,

        /// <summary>
        /// is flush done?
        /// </summary>
        IsDone,

        /// <summary>
        /// error
        /// </summary>
        IsOnError,

        /// <summary>
        /// busy
        /// </summary>
        IsBusy,

        /// <summary>
        /// Obsolete request temp
        /// </summary>
        RequestTemp
    }
}
