namespace PelmeZa.Enums
{
    /// <summary>
    /// Result of measurement, as used in live system
    /// </summary>
    public enum MeterReadyResults
    {
        /// <summary>
        /// Not started
        /// </summary>
        NotStarted,

        /// <summary>
        /// No records
        /// </summary>
        NoRecords,

        /// <summary>
        /// Only bad records
        /// </summary>
        OnlyInvalidRecords,

        /// <summary>
        /// Good and bad records
        /// </summary>
        MixedInvalidRecords,

        /// <summary>
        /// All records are good
        /// </summary>
        OnlyValidRecords
    }


    /// <summary>
    /// Temerature measurement alternatives
    /// </summary>
    public enum TempSouceType
    {
        /// <summary>
        /// Default
        /// </summary>
        ManualInput,

        /// <summary>
        /// Old PT
        /// </summary>
        PtOverSps,

        /// <summary>
        /// New PT ~ Temp Flansch
        /// </summary>
        TempFlansh
    }

    /// <summary>
    /// Information for the GUI
    /// </summary>
    public enum LegacyCalibrationResult
    {
        /// <summary>
        /// Still calculating
        /// </summary>
        Pending,

        /// <summary>
        /// Calibration for this slot is good
        /// </summary>
        Good,

        /// <summary>
        /// Calibration for this slot is bad, simple notice
        /// </summary>
        BadIgnor,

        /// <summary>
        /// Calibration for this slot is bad, operator can retry after fixing the missing parameters
        /// </summary>
        BadRetry,

        /// <summary>
        /// Calibration is bad, operator can abort
        /// </summary>
        BadAbort,

        /// <summary>
        /// Calibration is good, well done, operator should cehck the results
        /// </summary>
        CheckAllMeters
    }
}
