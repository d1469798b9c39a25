/*
 * Exposes one channel's measurement to COM as a read-only snapshot. The constructors copy the
 * channel, the DUT time and the corrected DUT volume from a MeasurementResults, optionally with a
 * warning text. The two getters return time and volume through IResults.
 */
using System;
using System.Runtime.InteropServices;
using Jaltelio.Common.Metrology.Measurements;

namespace PelmeZa.DataPackage
{
    [  ComVisible(true)]
    [  ClassInterface(ClassInterfaceType.None)]
    [  Guid("02FF165D-165C-4148-8B3B-1A7EE457731A")]
    [  ComSourceInterfaces(typeof(IResults))]
    public class Results : IResults
    {
        /// <summary>
        /// Leaves every field at its default value and WarningText empty; COM needs a public
        /// parameterless constructor to create the class.
        /// </summary>
        public Results()
        {

        }

        public readonly int Channel;

        public Results(MeasurementResults originResult)
        {
            Channel = originResult.Channel;
            DutTimeS = originResult.DutTimeS;
            // This copies the corrected volume, so GetDutVolumeCm reports the corrected figure
            // rather than a raw one.
            DutVolumeCm = originResult.CorrectedDutVolumeCm;
        }

        public Results(MeasurementResults originResult, string warningText)
        {
            Channel = originResult.Channel;
            DutTimeS = originResult.DutTimeS;
            DutVolumeCm = originResult.CorrectedDutVolumeCm;
            WarningText = warningText;
        }

        /// <summary>
        /// Stays empty unless the two-argument constructor assigns a text.
        /// </summary>
        public readonly string WarningText = string.Empty;
        public readonly double DutTimeS;
        public readonly double DutVolumeCm;

        public double GetDutVolumeCm()
        {
            return DutVolumeCm;
        }

        public double GetTimeS()
        {
            return DutTimeS;
        }
    }
}
