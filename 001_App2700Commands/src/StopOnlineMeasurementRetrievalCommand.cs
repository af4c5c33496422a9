/*
 * Builds the STOPMEAS request, which ends with a carriage return like the GETMEAS request. Unlike
 * the online command it takes no mode. Its ParseResponse returns null for every message without
 * reading it, so callers get no parsed data from this command.
 */
using Common.Services.Data;
using Common.Services;

namespace App2700.Commands
{
    public class StopOnlineMeasurementRetrievalCommand : IStopOnlineRetrievalCommand
    {
        /// <summary>
        /// Field counts per mode. Compared with the online command, pH, ion and both DO layouts
        /// have 11 fields here instead of 10, and mV has 9 instead of 8.
        /// </summary>
        private const int PH_FIELDS_COUNT = 11;
        private const int MV_FIELDS_COUNT = 9;
        private const int ION_FIELDS_COUNT = 11;
        private const int CON_FIELDS_COUNT = 9;
        private const int TDS_FIELDS_COUNT = 9;
        private const int SAL_FIELDS_COUNT = 9;
        private const int RES_FIELDS_COUNT = 9;
        private const int DOMGL_FIELDS_COUNT = 11;
        private const int DOPER_FIELDS_COUNT = 11;

        private const int DATE_INDEX = 0;
        private const int TIME_INDEX = 1;
        private const int SAMPLE_ID_INDEX = 2;
        private const int VALUE_INDEX = 3;
        private const int VALUE_UNIT_INDEX = 4;
        private const int PH_MV_INDEX = 5;
        private const int PH_MV_UNIT_INDEX = 6;
        private const int PH_TEMP_INDEX = 7;
        private const int PH_TEMP_UNIT_INDEX = 8;
        private const int PH_STATUS_INDEX = 9;

        private const int MV_TEMP_INDEX = 5;
        private const int MV_TEMP_UNIT_INDEX = 6;
        private const int MV_STATUS_INDEX = 7;

        private const int ION_MV_INDEX = 5;
        private const int ION_MV_UNIT_INDEX = 6;
        private const int ION_TEMP_INDEX = 7;
        private const int ION_TEMP_UNIT_INDEX = 8;
        private const int ION_STATUS_INDEX = 9;

        /// <summary>
        /// The range-based modes have no range position in this layout, so temperature, temperature
        /// unit and status sit at 5 to 7.
        /// </summary>
        private const int CON_TEMP_INDEX = 5;
        private const int CON_TEMP_UNIT_INDEX = 6;
        private const int CON_STATUS_INDEX = 7;

        private const int TDS_TEMP_INDEX = 5;
        private const int TDS_TEMP_UNIT_INDEX = 6;
        private const int TDS_STATUS_INDEX = 7;

        private const int SAL_TEMP_INDEX = 5;
        private const int SAL_TEMP_UNIT_INDEX = 6;
        private const int SAL_STATUS_INDEX = 7;

        private const int RES_TEMP_INDEX = 5;
        private const int RES_TEMP_UNIT_INDEX = 6;
        private const int RES_STATUS_INDEX = 7;

        private const int DOMGL_PRESSURE_INDEX = 5;
        private const int DOMGL_PRESSURE_UNIT_INDEX = 6;
        private const int DOMGL_TEMP_INDEX = 7;
        private const int DOMGL_TEMP_UNIT_INDEX = 8;
        private const int DOMGL_STATUS_INDEX = 9;

        private const int DOPER_SAL_INDEX = 5;
        private const int DOPER_SAL_UNIT_INDEX = 6;
        private const int DOPER_TEMP_INDEX = 7;
        private const int DOPER_TEMP_UNIT_INDEX = 8;
        private const int DOPER_STATUS_INDEX = 9;

        internal StopOnlineMeasurementRetrievalCommand()
        {
        }

        public string GetCommandString()
        {
            // With no format arguments, string.Format returns the text unchanged.
            return string.Format("STOPMEAS\r");
        }

        /// <summary>
        /// Returns null for any message, including null or empty input, so a caller must not expect
        /// a DeviceResponse from the stop reply.
        /// </summary>
        public DeviceResponse ParseResponse(string message)
        {
            return null;
        }
    }
}
