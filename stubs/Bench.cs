// Stand-in for the bench's slot configuration and the simulated bench behind the simulated meters.
// SlotConfig/SlotType are the maker's types of the bench file SerialConfig.json (Slot, Type); the
// other SlotConfig fields are the simulation's own. SimulatedBench is not part of the maker's
// library: it reads the bench file as PreAdjWr does and keeps, per slot, what the meters store
// (registers, calibration factors), so that it can be read back.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Jaltelio.Common.Hardware.Interfaces.Ports.PortCore;
using Newtonsoft.Json;

namespace Jaltelio.Common.Hardware.Interfaces.Ports.PortCore
{
    public enum SlotType
    {
        Genesis,
        MagFlux,
        eRegister,
        TempModule
    }

    public class SlotConfig
    {
        public int Slot { get; set; }
        public SlotType Type { get; set; }

        // the simulation's own fields
        public string PcbId { get; set; } = "";
        public string LutCrc { get; set; } = "";
        public double FlowQmH { get; set; }
        public double ErrorPer { get; set; }
        public bool ReverseFlow { get; set; }
        public double ZeroFlowOffsetCmPh { get; set; }
        /// <summary>Streamed records that are invalid: 0 the flow records, 1..3 the paths.</summary>
        public int[] InvalidPaths { get; set; } = new int[0];
        public bool NoRecords { get; set; }
        /// <summary>Every other streamed flow record is invalid.</summary>
        public bool MixedFlowRecords { get; set; }
    }
}

namespace BenchStandIn
{
    public static class SimulatedBench
    {
        /// <summary>The largest change of a calibration factor that a meter accepts.</summary>
        public const double MaxCalibFactorChange = 0.1;

        static readonly ConcurrentDictionary<string, byte[]> registers = new ConcurrentDictionary<string, byte[]>();
        static readonly ConcurrentDictionary<int, double> calibFactors = new ConcurrentDictionary<int, double>();

        public static string ConfigPath()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Genesis", "SerialConfig.json");
            return File.Exists(path) ? path : "SerialConfig.json";
        }

        public static SlotConfig GetSlot(int slot)
        {
            var path = ConfigPath();
            var slots = File.Exists(path) ? JsonConvert.DeserializeObject<SlotConfig[]>(File.ReadAllText(path)) : new SlotConfig[0];
            var config = slots.FirstOrDefault(s => s.Slot == slot);
            if (config == null)
            {
                throw new InvalidOperationException($"No meter configured at slot {slot} in {path}");
            }
            return config;
        }

        public static void WriteRegister(int slot, string name, byte[] value)
        {
            registers[$"{slot}/{name}"] = value;
        }

        public static byte[] ReadRegister(int slot, string name)
        {
            return registers.TryGetValue($"{slot}/{name}", out var value) ? value : new byte[4];
        }

        public static void SetCalibFactor(int slot, double factor)
        {
            calibFactors[slot] = factor;
        }

        /// <summary>The calibration factor stored in the meter of a slot; 1 until one is set.</summary>
        public static double GetCalibFactor(int slot)
        {
            return calibFactors.TryGetValue(slot, out var factor) ? factor : 1.0;
        }
    }
}
