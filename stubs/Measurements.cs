// Stand-in for the maker's library (Jaltelio.Common): measurement states, directions and results of a
// meter under test, and the flow deviations a test run records.
namespace Jaltelio.Common.Metrology.Measurements.Consts
{
    public enum MeasurementStates
    {
        NotStarted,
        Idle,
        Ok,
        WaitingForResettingOfDisplay,
        Active,
        Paused,
        Completed
    }
}

namespace Jaltelio.Common.Metrology.Measurements
{
    public enum MeasurementDirection
    {
        Both,
        Forward,
        Reverse
    }

    /// <summary>
    /// The meter's totaliser at one moment of a measurement.
    /// </summary>
    public class MeasurementRecord
    {
        readonly double timeS;
        readonly double volumeCm;

        public MeasurementRecord(double timeS, double volumeCm)
        {
            this.timeS = timeS;
            this.volumeCm = volumeCm;
        }

        public double GetTimeS()
        {
            return timeS;
        }

        public double GetVolumeCm()
        {
            return volumeCm;
        }
    }

    public struct MeasurementResults
    {
        public int Channel { get; set; }
        public double DutTimeS { get; set; }
        public double DutVolumeCm { get; set; }
        public double CorrectedDutVolumeCm { get; set; }
        public double? DutFlowRateCmPh { get; set; }
        public double RefVolumeCm { get; set; }
        public double? RefTimeS { get; set; }
        public double? RefFlowRateCmPh { get; set; }
        public double? DeviationDutToRefPer { get; set; }
        public double? DeviationDutToRefRel { get; set; }
        public double? ScaleFactorRefToDut { get; set; }
        public double AccuDutOverflowTimeS { get; set; }
        public double AccuDutOverflowVolumeCm { get; set; }
        public MeasurementRecord DutStartRecord { get; set; }
        public MeasurementRecord DutStopRecord { get; set; }
    }
}

namespace Jaltelio.Common.Hardware.WaterMeter.DataPackages.MeasurementRecords
{
    public class FlowDeviations
    {
        public double MeasuredRefFlowQmPerH { get; set; }
        public double MeasuredDutFlowQmPerH { get; set; }
        public double RequierdFlowQmPerH { get; set; }
        public double RequierdTimeS { get; set; }
        public double RefTimeS { get; set; }
        public double DutTimeS { get; set; }
    }
}
