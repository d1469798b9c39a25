// Stand-in for the maker's library (Jaltelio.Common): the meters on the bench (Genesis, MagFlux,
// eRegister), the batch that holds them, their registers, records and streaming. The meters are
// simulated: each is configured from its slot's entry in the bench file (BenchStandIn.SimulatedBench)
// and computes its results from the configured flow and error and the host's reference.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BenchStandIn;
using Jaltelio.Common.CommonCore.Consts;
using Jaltelio.Common.Hardware.Interfaces.Ports.PortCore;
using Jaltelio.Common.Hardware.Interfaces.Protocols.ProtocolCore;
using Jaltelio.Common.Hardware.Interfaces.Protocols.ProtocolCore.EventArguments;
using Jaltelio.Common.Hardware.WaterMeter.DataPackages.MeasurementRecords;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.DataPackages.EventArguments;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.DataPackages.MeasurementRecords;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore.Consts;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.Registers;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.Consts;
using Jaltelio.Common.Metrology.Measurements;
using Jaltelio.Common.Metrology.Measurements.Consts;
using Jaltelio.Common.Utils.Logging;

namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.Consts
{
    public enum DisplayCodes
    {
    }
}

namespace Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore.Consts
{
    [Flags]
    public enum Alarm
    {
    }
}

namespace Jaltelio.Common.CommonCore.Consts
{
    public enum SyncMarkRecord
    {
        TestMarkRecord = 5
    }
}

namespace Jaltelio.Common.Hardware.WaterMeter.Genesis.Registers
{
    public class Register
    {
        public string Name { get; }

        Register(string name)
        {
            Name = name;
        }

        public static class Genesisflow
        {
            public static readonly Register TriggerIdle = new Register("GENESISFLOW_TriggerIdle");
            public static readonly Register SampleRate = new Register("GENESISFLOW_SampleRate");
            public static readonly Register LedMode = new Register("GENESISFLOW_LedMode");
        }
    }
}

namespace Jaltelio.Common.Hardware.WaterMeter.Genesis.DataPackages.MeasurementRecords
{
    public class FlowTestRecord
    {
        public bool IsValid { get; set; }
    }

    public class CalibrationRecord
    {
        public int Channel { get; set; }
        /// <summary>0 is a valid record.</summary>
        public int Validation { get; set; }
    }
}

namespace Jaltelio.Common.Hardware.Interfaces.Protocols.ProtocolCore.EventArguments
{
    public class BaseDataEventArgs : EventArgs
    {
    }
}

namespace Jaltelio.Common.Hardware.WaterMeter.Genesis.DataPackages.EventArguments
{
    public class FlowDataEventArgs : BaseDataEventArgs
    {
        public FlowTestRecord NewData { get; set; }
    }

    public class CalibDataEventArgs : BaseDataEventArgs
    {
        public CalibrationRecord CalibChl { get; set; }
    }
}

namespace Jaltelio.Common.Hardware.Interfaces.Protocols.ProtocolCore
{
    public class StreamingProtocol
    {
        public event EventHandler<BaseDataEventArgs> OnRecordIsDecoded;

        internal void Decoded(BaseDataEventArgs record)
        {
            OnRecordIsDecoded?.Invoke(this, record);
        }
    }
}

namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore
{
    public enum MeterTypes
    {
        Genesis,
        MagFlux,
        Cordonel,
        eRegister
    }

    public interface IMeter
    {
        int Slot { get; }
        string SerialNumber { get; set; }
        string CurrentActionText { get; set; }
        bool SkipPreparationForTestBench { get; set; }
        void SetupFromConfigFile(int slot, bool forceReload, bool useRequest = false, bool checkConnection = false);
        void LogRawData(bool enable);
        bool Login();
        void WriteLog(string text);
        void InitMeasurement();
        void StartMeasurement();
        void StopMeasurement();
        MeasurementStates GetMeasurementState(int? channel = null);
        MeasurementResults GetMainMeasurementResult(double refVolumeCm = 0, double? refTimeS = null, bool live = false, MeasurementDirection direction = MeasurementDirection.Both);
        List<MeasurementResults> GetAllMeasurementResults(double refVolumeCm, double? refTimeS, bool live);
        void InitCalibration();
        void StartCalibration();
        void StopCalibration();
        MeasurementStates GetCalibrationState();
        void SetProcessState(DisplayCodes code, bool force);
    }

    public class MeterBatch : IDisposable
    {
        readonly List<IMeter> meters = new List<IMeter>();

        public MeterBatch(string name)
        {
        }

        public List<IMeter> ListOfMeters
        {
            get { lock (meters) { return meters.ToList(); } }
        }

        public void AddMeter(IMeter meter)
        {
            lock (meters) { meters.Add(meter); }
        }

        public void RemoveMeter(IMeter meter)
        {
            lock (meters) { meters.Remove(meter); }
        }

        public void RemoveAllMeters()
        {
            lock (meters) { meters.Clear(); }
        }

        public IMeter GetMeter(int slot)
        {
            return ListOfMeters.FirstOrDefault(m => m.Slot == slot);
        }

        public void MetersStartMeasurement()
        {
            ListOfMeters.ForEach(m => m.StartMeasurement());
        }

        public void MetersStopMeasurement()
        {
            ListOfMeters.ForEach(m => m.StopMeasurement());
        }

        /// <summary>The simulated bench holds no connection of its own.</summary>
        public void DisposeTestBench()
        {
        }

        public void Dispose()
        {
            RemoveAllMeters();
        }
    }
}

namespace BenchStandIn
{
    /// <summary>
    /// What the three simulated meter types share: setup from the bench file, login, measurement and
    /// calibration states, and results computed from the slot's configured flow and error.
    /// </summary>
    public abstract class SimulatedMeter : IMeter
    {
        readonly SlotType type;
        readonly NLog.ILogger logger = NLogHelper.CreateOrGetLogger("SimulatedMeter");
        DateTime started;
        DateTime? stopped;
        MeasurementStates calibrationState = MeasurementStates.NotStarted;

        protected SimulatedMeter(SlotType type)
        {
            this.type = type;
        }

        protected SlotConfig Config { get; private set; }
        protected MeasurementStates MeasurementState { get; set; } = MeasurementStates.NotStarted;
        protected bool Calibrating { get; private set; }
        public int Slot { get; private set; }
        public string PcbId { get; private set; }
        public string SerialNumber { get; set; }
        public string CurrentActionText { get; set; }
        public bool SkipPreparationForTestBench { get; set; }
        public bool IsLoggedOn { get; private set; }

        public void SetupFromConfigFile(int slot, bool forceReload, bool useRequest = false, bool checkConnection = false)
        {
            var config = SimulatedBench.GetSlot(slot);
            if (config.Type != type)
            {
                throw new InvalidOperationException($"Slot {slot} holds a {config.Type} meter, not a {type} meter");
            }
            Config = config;
            Slot = slot;
            PcbId = config.PcbId;
        }

        public void LogRawData(bool enable)
        {
            WriteLog($"raw logging {enable}");
        }

        public bool Login()
        {
            IsLoggedOn = Config != null;
            return IsLoggedOn;
        }

        public void Logout()
        {
            IsLoggedOn = false;
        }

        public void WriteLog(string text)
        {
            logger.Info($"slot {Slot} {SerialNumber} [{CurrentActionText}] {text}");
        }

        public void InitMeasurement()
        {
            Calibrating = false;
            MeasurementState = MeasurementStates.Ok;
        }

        public void StartMeasurement()
        {
            started = DateTime.UtcNow;
            stopped = null;
            MeasurementState = MeasurementStates.Active;
        }

        public virtual void StopMeasurement()
        {
            stopped = DateTime.UtcNow;
            MeasurementState = MeasurementStates.Completed;
        }

        public MeasurementStates GetMeasurementState(int? channel = null)
        {
            return MeasurementState;
        }

        public void InitCalibration()
        {
            Calibrating = true;
            calibrationState = MeasurementStates.Ok;
        }

        public void StartCalibration()
        {
            StartMeasurement();
            calibrationState = MeasurementStates.Active;
        }

        public void StopCalibration()
        {
            StopMeasurement();
            calibrationState = MeasurementStates.Completed;
        }

        public MeasurementStates GetCalibrationState()
        {
            return calibrationState;
        }

        public void SetProcessState(DisplayCodes code, bool force)
        {
            WriteRegister(Register.Genesisflow.TriggerIdle.Name, (int)code, true, true, 4);
        }

        public void WriteRegister(string name, int value, bool verify, bool wait, int size = 4)
        {
            WriteRegister(name, BitConverter.GetBytes(value).Take(size).Reverse().ToArray(), verify, wait, size);
        }

        public void WriteRegister(string name, byte[] value, bool verify, bool wait, int size = 4)
        {
            if (!IsLoggedOn)
            {
                throw new InvalidOperationException($"Meter at slot {Slot} is not logged on");
            }
            SimulatedBench.WriteRegister(Slot, name, value);
        }

        public byte[] ReadRegister(Register register)
        {
            if (!IsLoggedOn)
            {
                throw new InvalidOperationException($"Meter at slot {Slot} is not logged on");
            }
            return SimulatedBench.ReadRegister(Slot, register.Name);
        }

        /// <summary>
        /// The volume the meter counted in the given time, before its calibration factor: forward
        /// and reverse are counted apart, Both is their difference.
        /// </summary>
        protected double CountedVolume(double timeS, MeasurementDirection direction)
        {
            var flowing = Config.FlowQmH * timeS / 3600 * (1 + Config.ErrorPer / 100);
            var forward = Config.ReverseFlow ? 0 : flowing;
            var reverse = Config.ReverseFlow ? flowing : 0;
            switch (direction)
            {
                case MeasurementDirection.Forward: return forward;
                case MeasurementDirection.Reverse: return reverse;
                default: return forward - reverse;
            }
        }

        protected double ElapsedS()
        {
            if (MeasurementState == MeasurementStates.NotStarted || MeasurementState == MeasurementStates.Ok)
            {
                return 0;
            }
            return ((stopped ?? DateTime.UtcNow) - started).TotalSeconds;
        }

        public virtual MeasurementResults GetMainMeasurementResult(double refVolumeCm = 0, double? refTimeS = null, bool live = false, MeasurementDirection direction = MeasurementDirection.Both)
        {
            return Result(0, refVolumeCm, refTimeS, direction);
        }

        public List<MeasurementResults> GetAllMeasurementResults(double refVolumeCm, double? refTimeS, bool live)
        {
            return Enumerable.Range(0, 4).Select(channel => Result(channel, refVolumeCm, refTimeS, MeasurementDirection.Both)).ToList();
        }

        protected MeasurementResults Result(int channel, double refVolumeCm, double? refTimeS, MeasurementDirection direction)
        {
            var timeS = refTimeS ?? ElapsedS();
            var volume = CountedVolume(timeS, direction);
            var corrected = volume * SimulatedBench.GetCalibFactor(Slot);
            var deviation = refVolumeCm != 0 ? (corrected - refVolumeCm) / refVolumeCm * 100 : (double?)null;
            return new MeasurementResults
            {
                Channel = channel,
                DutTimeS = timeS,
                DutVolumeCm = volume,
                CorrectedDutVolumeCm = corrected,
                DutFlowRateCmPh = timeS > 0 ? corrected / timeS * 3600 : (double?)null,
                RefVolumeCm = refVolumeCm,
                RefTimeS = refTimeS,
                RefFlowRateCmPh = refTimeS > 0 ? refVolumeCm / refTimeS * 3600 : null,
                DeviationDutToRefPer = deviation,
                DeviationDutToRefRel = deviation / 100,
                ScaleFactorRefToDut = corrected != 0 ? refVolumeCm / corrected : (double?)null,
                DutStartRecord = new MeasurementRecord(0, 0),
                DutStopRecord = new MeasurementRecord(timeS, corrected)
            };
        }
    }
}

namespace Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore
{
    public class GenesisMeter : SimulatedMeter, IDisposable
    {
        Thread streaming;
        volatile bool disposed;
        double? builtCalibFactor;

        public GenesisMeter() : base(SlotType.Genesis)
        {
        }

        public StreamingProtocol StreamingProtocol { get; } = new StreamingProtocol();
        public bool AllChannelsRequired { get; set; }
        public string LutCrc => Config?.LutCrc;

        public string GetPcbId()
        {
            if (Config == null)
            {
                throw new InvalidOperationException("Meter is not set up");
            }
            return PcbId;
        }

        public void ReLogin()
        {
            Logout();
            Login();
        }

        public void EnableAutoLogon()
        {
            Login();
        }

        public void WriteRegister(Register register, int value, bool verify = true, bool wait = true, int size = 4)
        {
            WriteRegister(register.Name, value, verify, wait, size);
        }

        public void ResetAlarm(Alarm alarms)
        {
            WriteLog($"reset alarms {(int)alarms:X}");
        }

        public void PushProgress(string tool, string version)
        {
            WriteLog($"progress {tool} {version}");
        }

        /// <summary>
        /// After the sync the meter streams, every 100 ms until it is disposed, a flow record and a
        /// calibration record per path, invalid where the bench file says so.
        /// </summary>
        public void SyncStreamingBuffer(SyncMarkRecord mark)
        {
            if (Config.NoRecords || streaming != null)
            {
                return;
            }
            var flowRecords = 0;
            streaming = new Thread(() =>
            {
                while (!disposed)
                {
                    var mixedInvalid = Config.MixedFlowRecords && flowRecords++ % 2 == 1;
                    StreamingProtocol.Decoded(new FlowDataEventArgs { NewData = new FlowTestRecord { IsValid = !Config.InvalidPaths.Contains(0) && !mixedInvalid } });
                    for (int channel = 1; channel <= 3; channel++)
                    {
                        StreamingProtocol.Decoded(new CalibDataEventArgs { CalibChl = new CalibrationRecord { Channel = channel, Validation = Config.InvalidPaths.Contains(channel) ? 1 : 0 } });
                    }
                    Thread.Sleep(100);
                }
            }) { IsBackground = true };
            streaming.Start();
        }

        /// <summary>
        /// The factor that brings the meter's deviation over the calibration run to the target;
        /// refused when it changes the meter by more than it accepts.
        /// </summary>
        public void BuildAndCheckCalibFactorsAllChannels(double refVolumeCm, double refTimeS, double targetPer, int offset, int? Channel = null)
        {
            var counted = CountedVolume(refTimeS, MeasurementDirection.Both);
            var factor = refVolumeCm * (1 + targetPer / 100) / counted;
            if (double.IsNaN(factor) || Math.Abs(factor - 1) > SimulatedBench.MaxCalibFactorChange)
            {
                throw new InvalidOperationException($"Calibration factor {factor} refused by the meter at slot {Slot}");
            }
            builtCalibFactor = factor;
        }

        public void SetCalibFactorsAllChannels()
        {
            if (builtCalibFactor == null)
            {
                throw new InvalidOperationException("No calibration factors built");
            }
            SimulatedBench.SetCalibFactor(Slot, builtCalibFactor.Value);
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}

namespace Jaltelio.Common.Hardware.WaterMeter.MagFlux.MagFluxCore
{
    public class MagFluxMeter : SimulatedMeter
    {
        public MagFluxMeter() : base(SlotType.MagFlux)
        {
        }

        /// <summary>In the zero-flow (calibration) mode the meter goes back to Idle after a stop.</summary>
        public override void StopMeasurement()
        {
            base.StopMeasurement();
            if (Calibrating)
            {
                MeasurementState = MeasurementStates.Idle;
            }
        }

        /// <summary>
        /// In the zero-flow measurement (calibrating, no reference volume) the meter reports its
        /// zero-flow offset; otherwise the flow it counted.
        /// </summary>
        public override MeasurementResults GetMainMeasurementResult(double refVolumeCm = 0, double? refTimeS = null, bool live = false, MeasurementDirection direction = MeasurementDirection.Both)
        {
            var result = base.GetMainMeasurementResult(refVolumeCm, refTimeS, live, direction);
            if (Calibrating && refVolumeCm == 0)
            {
                result.DutFlowRateCmPh = Config.ZeroFlowOffsetCmPh;
            }
            return result;
        }

        public void WriteCalibrationTestBench(List<FlowDeviations> deviations)
        {
            foreach (var d in deviations)
            {
                WriteLog($"calibration point: ref {d.MeasuredRefFlowQmPerH} m³/h, dut {d.MeasuredDutFlowQmPerH} m³/h");
            }
        }

        public void DisposeMeter()
        {
            Logout();
        }
    }
}

namespace Jaltelio.Common.Hardware.WaterMeter.eRegister.eRegisterCore
{
    public class eRegisterMeter : SimulatedMeter
    {
        public eRegisterMeter() : base(SlotType.eRegister)
        {
        }
    }
}
