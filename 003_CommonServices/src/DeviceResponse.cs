/*
 * Shared callback signature and enumerations for modes, units, protocol and report or export
 * choices.
 */
namespace Common.Services
{
    public delegate void OnlineDataReceivedHandler(OnlineDataReceivedArg data);

    public enum SystemMode
    {
        Live = 1,
        Saved = 2
    }

    /// <summary>
    /// The measurement classes match ValueUnit text against these names through ToString, so
    /// renaming a member changes which strings are recognised.
    /// </summary>
    public enum Unit
    {
        None = 0,
        pH,
        mV,
        RmV,
        ohm,
        kiloohm,
        megaohm,
        mS,
        uS,
        ppm,
        molar,
        mgL,
        ppt,
        C,
        F,
        Percent
    }

    public enum MeasurementMode
    {
        None = 0,
        pH = 1,
        mV = 2,
        Ion = 3,
        Conductivity = 4,
        TDS = 5,
        Salinity = 6,
        Resistivity = 7,
        DOPercent = 8,
        DOmgl = 9,
        Temperature = 10,
    }

    /// <summary>
    /// The numbering differs from MeasurementMode: pH is 0 here but 1 there, and DOmgl and
    /// DOPercent swap order, so casting the integer between the two enums does not map modes
    /// correctly.
    /// </summary>
    public enum CalibrationMode
    {
        None = -1,
        pH = 0,
        mV = 1,
        Ion = 2,
        Conductivity = 3,
        TDS = 4,
        Salinity = 5,
        Resistivity = 6,
        DOmgl = 7,
        DOPercent = 8,
    }

    public enum Protocol
    {
        RS232 = 0
    }

    public enum ReportType
    {
        MeasurementReport = 0,
        CalibrationReport = 1,
    }
    public enum ExportFormat
    {
        Excel = 1,
        CSV = 2,
    }
}
