/*
 * Holds default choices for a test run: optional bench and user ids, temperature source, start
 * delay, view mode, a flow adjustment target and, for adjustment, pre-adjustment and flow testing,
 * a DetectedMeterEnum value; it has only auto-properties, whose initializers give the starting
 * values.
 */
namespace PelmeZa.DataPackage
{
    public class DefaultSettings
    {

        public enum ViewMode { Easy, Mid, Expert }



        public enum DetectedMeterEnum { Always, OnlyforFirstTime, Never }






        /// <summary>
        /// Nullable, so a new instance has no bench id until one is assigned.
        /// </summary>
        public int? TestBenchId
        {
            get;
            set;
        }
        public int? UserId
        {
            get;
            set;
        }

        public Enums.TempSouceType Temp
        {
            get;
            set;
        }

        public int Delay
        {
            get;
            set;
        }

        /// <summary>
        /// Starts at Expert, the last member, not at the enum default Easy.
        /// </summary>
        public ViewMode mode
        {
            get;
            set;
        } = ViewMode.Expert;

        public bool Research
        {
            get;
            set;
        }

        public decimal FlowAdjustmentTarget
        {
            get;
            set;
        } = 0.35m;

        public bool AllChnlsReq
        {
            get;
            set;
        } = true;

        public DetectedMeterEnum Adjustment
        {
            get;
            set;
        } = DetectedMeterEnum.OnlyforFirstTime;

        public DetectedMeterEnum PreAdjustment
        {
            get;
            set;
        } = DetectedMeterEnum.OnlyforFirstTime;

        /// <summary>
        /// This has no initializer, so it starts at Always, the first enum member, unlike
        /// Adjustment and PreAdjustment, which start at OnlyforFirstTime.
        /// </summary>
        public DetectedMeterEnum FlowTesting
        {
            get;
            set;
        }




    }

}
