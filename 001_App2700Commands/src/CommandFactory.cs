/*
 * Creates the device commands through static methods, each returning a new instance typed as
 * ICommand. The online, offline and calibration commands take the mode they will work in, so
 * callers pick the mode here. The stop and system-info commands take no arguments.
 */
using Common.Services;

namespace App2700.Commands
{
    public class CommandFactory
    {
        public static ICommand GetOnlineDataRetrievalCommand(MeasurementMode mode)
        {
            return new OnlineMeasurementRetrievalCommand(mode);
        }

        public static ICommand GetStopOnlineDataRetrievalCommand()
        {
            return new StopOnlineMeasurementRetrievalCommand();
        }

        public static ICommand GetOfflineDataRetrievalCommand(MeasurementMode mode)
        {
            return new OfflineDataLogRetrievalCommand(mode);
        }

        public static ICommand GetCalibrationDataRetrievalCommand(CalibrationMode mode)
        {
            return new CalibrationDataRetrievalCommand(mode);
        }

        public static ICommand GetSystemInfoRetrievalCommand()
        {
            return new SystemInfoRetrievalCommand();
        }
    }
}
