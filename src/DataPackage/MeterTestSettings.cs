using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;

namespace PelmeZa.DataPackage
{
    /// <summary>
    /// Per-slot settings, filled by TstContHlp.SetMeterTestSettings.
    /// </summary>
    public class MeterTestSettings
    {
        public MeterTypes meterType
        {
            get; set;
        }

        public int Slot
        {
            get; set;
        }

        public string SerialNr
        {
            get; set;
        }

        public bool FlowAdjustment
        {
            get; set;
        }
        public decimal FlowAdjustmentTarget
        {
            get; set;
        }

        public bool PreAdjustment
        {
            get; set;
        }

        public bool FlowTesting
        {
            get; set;
        }

        /// <summary>
        /// The two direction flags have internal setters, so only this assembly and Json.NET (the
        /// copy ctlBatch makes of the container) set them; SetMeterTestSettings always leaves
        /// exactly one of them true.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public bool FlowTestingOnlyForward
        {
            get; internal set;
        }


        [Newtonsoft.Json.JsonProperty]
        public bool FlowTestingOnlyRevers
        {
            get; internal set;
        }
    }
}
