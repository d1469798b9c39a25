/*
 * Carries one meter's outcome: its type, slot, serial number and a list of FlowDeviations records;
 * TestSetupContainer keeps these in its meterTestResults array, and its ToString walks this list.
 */
using Jaltelio.Common.Hardware.WaterMeter.DataPackages.MeasurementRecords;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;

namespace PelmeZa.DataPackage
{
    public class MeterTestResults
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

        /// <summary>
        /// This must be non-null whenever the entry is placed in
        /// TestSetupContainer.meterTestResults, because ToString enumerates it without a check.
        /// </summary>
        public System.Collections.Generic.List<FlowDeviations> Results
        {
            get; set;
        }
    }
}
