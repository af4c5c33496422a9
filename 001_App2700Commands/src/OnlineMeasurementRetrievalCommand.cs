/*
 * Turns a measurement mode into a GETMEAS request and turns the device's reply for that same mode
 * into a typed measurement object. The mode given at construction sets both the numeric argument
 * in the command string and which private parser ParseResponse calls, so one instance handles only
 * one mode's reply layout. ParseResponse splits the message with Utility.ParseMessage and passes
 * the fields to the mode's parser. That parser checks the exact field count and copies each
 * positional field into a new data object, and ParseResponse then stores the raw message on the
 * result. A reply with the wrong field count, or a mode with no case, yields null.
 */
using System;
using Common.Services.Data;
using Common.Services;

namespace App2700.Commands
{
    public class OnlineMeasurementRetrievalCommand : IOnlineRetrievalCommand
    {
        /// <summary>
        /// Exact number of fields each mode's reply must split into. Each count equals that mode's
        /// highest index below plus one: pH ends at PH_STATUS_INDEX 9, so it needs 10 fields. A
        /// reply with more or fewer fields is rejected rather than read by position.
        /// </summary>
        private const int PH_FIELDS_COUNT = 10;
        private const int MV_FIELDS_COUNT = 8;
        private const int ION_FIELDS_COUNT = 10;
        private const int CON_FIELDS_COUNT = 9;
        private const int TDS_FIELDS_COUNT = 9;
        private const int SAL_FIELDS_COUNT = 9;
        private const int RES_FIELDS_COUNT = 9;
        private const int DOMGL_FIELDS_COUNT = 10;
        private const int DOPER_FIELDS_COUNT = 10;

        /// <summary>
        /// Positions 0 to 4 are read the same way in every mode: date, time, sample id, value and
        /// value unit. Mode-specific fields start at 5, which is why several groups below reuse the
        /// numbers 5 to 9.
        /// </summary>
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

        /// <summary>
        /// mV replies carry no mV pair, so temperature moves up to 5 and status to 7, giving 8
        /// fields.
        /// </summary>
        private const int MV_TEMP_INDEX = 5;
        private const int MV_TEMP_UNIT_INDEX = 6;
        private const int MV_STATUS_INDEX = 7;

        private const int ION_MV_INDEX = 5;
        private const int ION_MV_UNIT_INDEX = 6;
        private const int ION_TEMP_INDEX = 7;
        private const int ION_TEMP_UNIT_INDEX = 8;
        private const int ION_STATUS_INDEX = 9;

        /// <summary>
        /// Conductivity, TDS, salinity and resistivity share one layout: a range string at 5, then
        /// temperature, temperature unit and status at 6 to 8, for 9 fields in all.
        /// </summary>
        private const int CON_RANGE_INDEX = 5;
        private const int CON_TEMP_INDEX = 6;
        private const int CON_TEMP_UNIT_INDEX = 7;
        private const int CON_STATUS_INDEX = 8;

        private const int TDS_RANGE_INDEX = 5;
        private const int TDS_TEMP_INDEX = 6;
        private const int TDS_TEMP_UNIT_INDEX = 7;
        private const int TDS_STATUS_INDEX = 8;

        private const int SAL_RANGE_INDEX = 5;
        private const int SAL_TEMP_INDEX = 6;
        private const int SAL_TEMP_UNIT_INDEX = 7;
        private const int SAL_STATUS_INDEX = 8;

        private const int RES_RANGE_INDEX = 5;
        private const int RES_TEMP_INDEX = 6;
        private const int RES_TEMP_UNIT_INDEX = 7;
        private const int RES_STATUS_INDEX = 8;

        /// <summary>
        /// Both DO layouts put a value and its unit at 5 and 6, ahead of temperature, temperature
        /// unit and status at 7 to 9, for 10 fields.
        /// </summary>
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

        /// <summary>
        /// Set once by the constructor and never changed. It chooses both the command argument and
        /// the parser, so a different mode needs a different instance.
        /// </summary>
        private MeasurementMode mode;
        /// <summary>
        /// Internal, so code outside this assembly gets instances through CommandFactory.
        /// </summary>
        internal OnlineMeasurementRetrievalCommand(MeasurementMode mode)
        {
            this.mode = mode;
        }

        /// <summary>
        /// Sends the mode's integer value and GlobalData.SampleInterval as it is when this method
        /// is called, not when the command was built. For a mode whose value is 2 and an interval
        /// of 5, the result is "GETMEAS 2, 5" followed by a carriage return.
        /// </summary>
        public string GetCommandString()
        {
            return string.Format("GETMEAS {0}, {1}\r", (int)mode, GlobalData.SampleInterval);
        }

        public DeviceResponse ParseResponse(string message)
        {
            DeviceResponse response = null;
            string[] fields = Utility.ParseMessage(message);
            // The case taken must match the mode the command was sent with, because each layout
            // reads different positions. A mode not listed here leaves response null.
            switch (mode)
            {
                case MeasurementMode.pH:
                    response = GetPhMeasurementData(fields);
                    break;
                case MeasurementMode.mV:
                    response = GetMvMeasurementData(fields);
                    break;
                case MeasurementMode.Ion:
                    response = GetIonMeasurementData(fields);
                    break;
                case MeasurementMode.Conductivity:
                    response = GetCondMeasurementData(fields);
                    break;
                case MeasurementMode.Salinity:
                    response = GetSalinityMeasurementData(fields);
                    break;
                case MeasurementMode.Resistivity:
                    response = GetResistivityMeasurementData(fields);
                    break;
                case MeasurementMode.TDS:
                    response = GetTDSMeasurementData(fields);
                    break;
                case MeasurementMode.DOmgl:
                    response = GetDOMglMeasurementData(fields);
                    break;
                case MeasurementMode.DOPercent:
                    response = GetDOPercentMeasurementData(fields);
                    break;
            }
            // The raw text is attached only to a parsed result, so a rejected reply returns null
            // and nothing of the message is kept.
            if (response != null)
                response.ReceivedData = message;
            return response;
        }

        /// <summary>
        /// The exact-length check is what makes the fixed indexes below safe. With 10 fields every
        /// index 0 to 9 exists, while a 9-field reply returns null instead of throwing an index
        /// exception.
        /// </summary>
        private DeviceResponse GetPhMeasurementData(string[] fields)
        {
            if (fields == null || fields.Length != PH_FIELDS_COUNT)
                return null;
            PhMeasurementData data = new PhMeasurementData();
            data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);
            data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);
            // The value field is read twice, once as a float and once as its string form, so both
            // reach the data object.
            data.Value = Utility.GetFloatValue(fields[VALUE_INDEX]);
            data.strValue = Utility.GetStringValue(fields[VALUE_INDEX]);
            data.ValueUnit = Utility.GetStringValue(fields[VALUE_UNIT_INDEX]);
            data.MvValue = Utility.GetFloatValue(fields[PH_MV_INDEX]);
            data.MvUnit = Utility.GetStringValue(fields[PH_MV_UNIT_INDEX]);
            data.Temperature = Utility.GetFloatValue(fields[PH_TEMP_INDEX]);
            data.TemperatureUnit = Utility.GetStringValue(fields[PH_TEMP_UNIT_INDEX]);
            data.Status = Utility.GetStringValue(fields[PH_STATUS_INDEX]);
            return data;
        }

        /// <summary>
        /// Same pattern as pH but with 8 fields and no mV pair, so temperature is taken from
        /// position 5 and status from 7.
        /// </summary>
        private DeviceResponse GetMvMeasurementData(string[] fields)
        {
            if (fields == null || fields.Length != MV_FIELDS_COUNT)
                return null;
            MvMeasurementData data = new MvMeasurementData();
            data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);
            data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);
            data.Value = Utility.GetFloatValue(fields[VALUE_INDEX]);
            data.strValue = Utility.GetStringValue(fields[VALUE_INDEX]);
            data.ValueUnit = Utility.GetStringValue(fields[VALUE_UNIT_INDEX]);
            data.Temperature = Utility.GetFloatValue(fields[MV_TEMP_INDEX]);
            data.TemperatureUnit = Utility.GetStringValue(fields[MV_TEMP_UNIT_INDEX]);
            data.Status = Utility.GetStringValue(fields[MV_STATUS_INDEX]);
            return data;
        }

        /// <summary>
        /// Ion replies follow the pH layout field for field: 10 fields, with an mV pair at 5 and 6
        /// ahead of temperature.
        /// </summary>
        private DeviceResponse GetIonMeasurementData(string[] fields)
        {
            if (fields == null || fields.Length != ION_FIELDS_COUNT)
                return null;
            IonMeasurementData data = new IonMeasurementData();
            data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);
            data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);
            data.Value = Utility.GetFloatValue(fields[VALUE_INDEX]);
            data.strValue = Utility.GetStringValue(fields[VALUE_INDEX]);
            data.ValueUnit = Utility.GetStringValue(fields[VALUE_UNIT_INDEX]);
            data.MvValue = Utility.GetFloatValue(fields[ION_MV_INDEX]);
            data.MvUnit = Utility.GetStringValue(fields[ION_MV_UNIT_INDEX]);
            data.Temperature = Utility.GetFloatValue(fields[ION_TEMP_INDEX]);
            data.TemperatureUnit = Utility.GetStringValue(fields[ION_TEMP_UNIT_INDEX]);
            data.Status = Utility.GetStringValue(fields[ION_STATUS_INDEX]);
            return data;
        }

        /// <summary>
        /// Reads the shared 9-field range layout. Range is kept as text, not parsed as a number.
        /// </summary>
        private DeviceResponse GetCondMeasurementData(string[] fields)
        {
            if (fields == null || fields.Length != CON_FIELDS_COUNT)
                return null;
            CondMeasurementData data = new CondMeasurementData();
            data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);
            data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);
            data.Value = Utility.GetFloatValue(fields[VALUE_INDEX]);
            data.strValue = Utility.GetStringValue(fields[VALUE_INDEX]);
            data.ValueUnit = Utility.GetStringValue(fields[VALUE_UNIT_INDEX]);
            data.Range = Utility.GetStringValue(fields[CON_RANGE_INDEX]);
            data.Temperature = Utility.GetFloatValue(fields[CON_TEMP_INDEX]);
            data.TemperatureUnit = Utility.GetStringValue(fields[CON_TEMP_UNIT_INDEX]);
            data.Status = Utility.GetStringValue(fields[CON_STATUS_INDEX]);
            return data;
        }

        /// <summary>
        /// TDS uses the same positions and count as conductivity; only the data type created
        /// differs.
        /// </summary>
        private DeviceResponse GetTDSMeasurementData(string[] fields)
        {
            if (fields == null || fields.Length != TDS_FIELDS_COUNT)
                return null;
            TDSMeasurementData data = new TDSMeasurementData();
            data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);
            data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);
            data.Value = Utility.GetFloatValue(fields[VALUE_INDEX]);
            data.strValue = Utility.GetStringValue(fields[VALUE_INDEX]);
            data.ValueUnit = Utility.GetStringValue(fields[VALUE_UNIT_INDEX]);
            data.Range = Utility.GetStringValue(fields[TDS_RANGE_INDEX]);
            data.Temperature = Utility.GetFloatValue(fields[TDS_TEMP_INDEX]);
            data.TemperatureUnit = Utility.GetStringValue(fields[TDS_TEMP_UNIT_INDEX]);
            data.Status = Utility.GetStringValue(fields[TDS_STATUS_INDEX]);
            return data;
        }

        /// <summary>
        /// Salinity matches the conductivity and TDS layout: 9 fields with the range at 5.
        /// </summary>
        private DeviceResponse GetSalinityMeasurementData(string[] fields)
        {
            if (fields == null || fields.Length != SAL_FIELDS_COUNT)
                return null;
            SalinityMeasurementData data = new SalinityMeasurementData();
            data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);
            data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);
            data.Value = Utility.GetFloatValue(fields[VALUE_INDEX]);
            data.strValue = Utility.GetStringValue(fields[VALUE_INDEX]);
            data.ValueUnit = Utility.GetStringValue(fields[VALUE_UNIT_INDEX]);
            data.Range = Utility.GetStringValue(fields[SAL_RANGE_INDEX]);
            data.Temperature = Utility.GetFloatValue(fields[SAL_TEMP_INDEX]);
            data.TemperatureUnit = Utility.GetStringValue(fields[SAL_TEMP_UNIT_INDEX]);
            data.Status = Utility.GetStringValue(fields[SAL_STATUS_INDEX]);
            return data;
        }

        /// <summary>
        /// Resistivity uses the same 9-field positions as the other range-based modes.
        /// </summary>
        private DeviceResponse GetResistivityMeasurementData(string[] fields)
        {
            if (fields == null || fields.Length != RES_FIELDS_COUNT)
                return null;
            ResistivityMeasurementData data = new ResistivityMeasurementData();
            data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);
            data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);
            data.Value = Utility.GetFloatValue(fields[VALUE_INDEX]);
            data.strValue = Utility.GetStringValue(fields[VALUE_INDEX]);
            data.ValueUnit = Utility.GetStringValue(fields[VALUE_UNIT_INDEX]);
            data.Range = Utility.GetStringValue(fields[RES_RANGE_INDEX]);
            data.Temperature = Utility.GetFloatValue(fields[RES_TEMP_INDEX]);
            data.TemperatureUnit = Utility.GetStringValue(fields[RES_TEMP_UNIT_INDEX]);
            data.Status = Utility.GetStringValue(fields[RES_STATUS_INDEX]);
            return data;
        }

        /// <summary>
        /// Needs exactly 10 fields. Positions 5 and 6 are stored in Salinity and SalinityUnit, and
        /// temperature, temperature unit and status come from 7 to 9.
        /// </summary>
        private DeviceResponse GetDOMglMeasurementData(string[] fields)
        {
            if (fields == null || fields.Length != DOMGL_FIELDS_COUNT)
                return null;
            DOMglMeasurementData data = new DOMglMeasurementData();
            data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);
            data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);
            data.Value = Utility.GetFloatValue(fields[VALUE_INDEX]);
            data.strValue = Utility.GetStringValue(fields[VALUE_INDEX]);
            data.ValueUnit = Utility.GetStringValue(fields[VALUE_UNIT_INDEX]);
            data.Salinity = Utility.GetFloatValue(fields[DOMGL_PRESSURE_INDEX]);
            data.SalinityUnit = Utility.GetStringValue(fields[DOMGL_PRESSURE_UNIT_INDEX]);
            data.Temperature = Utility.GetFloatValue(fields[DOMGL_TEMP_INDEX]);
            data.TemperatureUnit = Utility.GetStringValue(fields[DOMGL_TEMP_UNIT_INDEX]);
            data.Status = Utility.GetStringValue(fields[DOMGL_STATUS_INDEX]);
            return data;
        }

        /// <summary>
        /// Needs exactly 10 fields. Positions 5 and 6 are stored in PressureValue and PressureUnit,
        /// and temperature, temperature unit and status come from 7 to 9.
        /// </summary>
        private DeviceResponse GetDOPercentMeasurementData(string[] fields)
        {
            if (fields == null || fields.Length != DOPER_FIELDS_COUNT)
                return null;
            DOPercentMeasurementData data = new DOPercentMeasurementData();
            data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);
            data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);
            data.Value = Utility.GetFloatValue(fields[VALUE_INDEX]);
            data.strValue = Utility.GetStringValue(fields[VALUE_INDEX]);
            data.ValueUnit = Utility.GetStringValue(fields[VALUE_UNIT_INDEX]);
            data.PressureValue = Utility.GetFloatValue(fields[DOPER_SAL_INDEX]);
            data.PressureUnit = Utility.GetStringValue(fields[DOPER_SAL_UNIT_INDEX]);
            data.Temperature = Utility.GetFloatValue(fields[DOPER_TEMP_INDEX]);
            data.TemperatureUnit = Utility.GetStringValue(fields[DOPER_TEMP_UNIT_INDEX]);
            data.Status = Utility.GetStringValue(fields[DOPER_STATUS_INDEX]);
            return data;
        }
    }
}
