/*
 * Builds a log-retrieval request for one measurement mode and turns the device's delimited reply
 * into a typed measurement record for that mode. The mode given at construction drives both steps:
 * GetCommandString puts its numeric value into the request, and ParseResponse uses it to pick one
 * of nine per-mode parsers after Utility.ParseMessage has split the reply into fields. Every
 * parser reads position, sample id, date and time from the same indexes 0, 2, 3 and 4. Each then
 * reads its own readings from fixed indexes and passes the last field to ParseTemperature. A
 * parser returns null when the field count does not match, and ParseResponse then wraps the raw
 * message in UnknownData.
 */
namespace App2700.Commands {
    using System;
    using Common.Services;
    using Common.Services.Data;

    /// <summary>
    /// Each instance is bound to one mode, so a reply must be parsed by the instance whose command
    /// asked for it. The parser is chosen from the stored mode, not from the reply. Conductivity
    /// and TDS replies both have nine fields, so a reply of one passes the count check of the
    /// other.
    /// </summary>
    public class OfflineDataLogRetrievalCommand : IOfflineRetrievalCommand {
        /// <summary>
        /// Expected number of fields per reply, compared with exact equality, so one extra or
        /// missing field rejects the whole reply. The range modes and ion use nine fields and both
        /// dissolved-oxygen modes use ten.
        /// </summary>
        private const int PH_FIELDS_COUNT = 8;
        private const int MV_FIELDS_COUNT = 8;
        private const int ION_FIELDS_COUNT = 9;
        private const int CON_FIELDS_COUNT = 9;
        private const int TDS_FIELDS_COUNT = 9;
        private const int SAL_FIELDS_COUNT = 9;
        private const int RES_FIELDS_COUNT = 9;
        private const int DOMGL_FIELDS_COUNT = 10;
        private const int DOPER_FIELDS_COUNT = 10;

        /// <summary>
        /// Indexes 0, 2, 3 and 4 are shared by every mode. Index 1 holds the mode name, which only
        /// the pH and mV parsers compare.
        /// </summary>
        private const int DATA_POSITION_INDEX = 0;

        private const int SAMPLE_ID_INDEX = 2;

        private const int DATE_TIME_INDEX = 3;

        private const int DATE_INDEX = 3;

        /// <summary>
        /// Date and time arrive as two separate fields, and Utility.GetDateTimeValue combines them
        /// into one value.
        /// </summary>
        private const int TIME_INDEX = 4;

        /// <summary>
        /// The field at 5 holds the pH value and its unit separated by a space. The field at 6
        /// likewise holds the mV value and its unit, which is why pH fits in eight fields.
        /// </summary>
        private const int PH_VALUE_INDEX = 5;
        private const int PH_MV_INDEX = 6;
        private const int PH_TEMP_INDEX = 7;

        private const int MV_VALUE_INDEX = 5;
        private const int MV_VALUE_UNIT_INDEX = 6;
        private const int MV_TEMP_INDEX = 7;

        private const int ION_VALUE_INDEX = 5;
        private const int ION_VALUE_UNIT_INDEX = 6;
        private const int ION_MV_INDEX = 7;
        private const int ION_TEMP_INDEX = 8;

        private const int CON_VALUE_INDEX = 5;
        private const int CON_VALUE_UNIT_INDEX = 6;
        private const int CON_RANGE_INDEX = 7;
        private const int CON_TEMP_INDEX = 8;

        private const int TDS_VALUE_INDEX = 5;
        private const int TDS_VALUE_UNIT_INDEX = 6;
        private const int TDS_RANGE_INDEX = 7;
        private const int TDS_TEMP_INDEX = 8;

        private const int SAL_VALUE_INDEX = 5;
        private const int SAL_VALUE_UNIT_INDEX = 6;
        private const int SAL_RANGE_INDEX = 7;
        private const int SAL_TEMP_INDEX = 8;

        private const int RES_VALUE_INDEX = 5;
        private const int RES_VALUE_UNIT_INDEX = 6;
        private const int RES_RANGE_INDEX = 7;
        private const int RES_TEMP_INDEX = 8;

        /// <summary>
        /// Indexes 7 and 8 are read into the Salinity and SalinityUnit properties of the mg/L
        /// dissolved-oxygen record.
        /// </summary>
        private const int DOMGL_VALUE_INDEX = 5;
        private const int DOMGL_VALUE_UNIT_INDEX = 6;
        private const int DOMGL_PRESSURE_INDEX = 7;
        private const int DOMGL_PRESSURE_UNIT_INDEX = 8;
        private const int DOMGL_TEMP_INDEX = 9;

        /// <summary>
        /// Pressure unit and temperature have no names of their own and are reached as
        /// DOPER_SAL_INDEX + 1 and + 2, that is 8 and 9. The unit at 6 is read through
        /// DORES_VALUE_UNIT_INDEX.
        /// </summary>
        private const int DOPER_VALUE_INDEX = 5;
        private const int DORES_VALUE_UNIT_INDEX = 6;
        private const int DOPER_SAL_INDEX = 7;

        /// <summary>
        /// Set once in the constructor and read by both GetCommandString and ParseResponse; nothing
        /// in this class changes it afterwards.
        /// </summary>
        private MeasurementMode mode;

        internal OfflineDataLogRetrievalCommand(MeasurementMode mode) {
            this.mode = mode;
        }

        /// <summary>
        /// Writes the enum's numeric value after the keyword and ends with a carriage return, so a
        /// mode whose underlying value is 3 gives "GETLOG 3\r".
        /// </summary>
        public string GetCommandString() {
            return string.Format("GETLOG {0}\r", (int)this.mode);
        }

        public DeviceResponse ParseResponse(string message) {
            // Starts as null, so the default branch and any rejected reply both fall through to
            // the UnknownData wrapper below.
            DeviceResponse deviceResponse = null;

            // Split the message into its fields
            // [DataPosition]<Delimiter>MeasurementMode<Delimiter>sampleId<Delimiter>timeStamp<Delimiter>value<Delimiter>unit<Delimiter>unit2<Delimiter>....
            var fields = Utility.ParseMessage(message);

            // Parse according to the measurement mode
            switch (this.mode) {
                case MeasurementMode.pH:
                    deviceResponse = this.GetPhMeasurementData(fields);
                    break;

                case MeasurementMode.mV:
                    deviceResponse = this.GetMvMeasurementData(fields);
                    break;

                case MeasurementMode.Ion:
                    deviceResponse = this.GetIonMeasurementData(fields);
                    break;

                case MeasurementMode.Conductivity:
                    deviceResponse = this.GetCondMeasurementData(fields);
                    break;

                case MeasurementMode.Salinity:
                    deviceResponse = this.GetSalinityMeasurementData(fields);
                    break;

                case MeasurementMode.Resistivity:
                    deviceResponse = this.GetResistivityMeasurementData(fields);
                    break;

                case MeasurementMode.TDS:
                    deviceResponse = this.GetTDSMeasurementData(fields);
                    break;

                case MeasurementMode.DOmgl:
                    deviceResponse = this.GetDOMglMeasurementData(fields);
                    break;

                case MeasurementMode.DOPercent:
                    deviceResponse = this.GetDOPercentMeasurementData(fields);
                    break;

                // A mode without a parser leaves the response null, which is reported as
                // UnknownData rather than raised as an exception.
                default:
                    break;
            }

            // Null here means either an unhandled mode or a reply that failed a parser's count or
            // name check. The raw message is kept inside UnknownData so the caller can still see
            // what arrived.
            if (deviceResponse == null) {
                return new UnknownData(message);
            }

            // Only records that parsed successfully get ReceivedData set here; the per-mode
            // parsers never set it themselves.
            deviceResponse.ReceivedData = message;

            return deviceResponse;
        }

        /// <summary>
        /// Splits a combined "value unit" field on a single space, so "7.01 pH" gives Value 7.01,
        /// strValue "7.01" and ValueUnit "pH". A field without a space has no tokens[1] and throws
        /// IndexOutOfRangeException, which ParseResponse does not catch. Only the pH parser calls
        /// this.
        /// </summary>
        private void ParseValueUnit(string value, MeasurementData data) {
            string[] tokens = value.Split(' ');
            data.Value = Utility.GetFloatValue(tokens[0]);
            data.strValue = Utility.GetStringValue(tokens[0]);
            data.ValueUnit = Utility.GetStringValue(tokens[1]);
        }

        /// <summary>
        /// Called by every parser on the last field of the reply.
        /// </summary>
        private void ParseTemperature(string value, MeasurementData data) {
            // Parse the temperature field
            // value will look like 25.9C (Manual) (the compensation status is optional)
            string[] tokens = value.Split(' ');
            // The last character is taken as the unit and everything before it as the number, so
            // "25.9C" gives Temperature 25.9 and TemperatureUnit "C". An empty field makes Length
            // - 1 negative, and Substring throws ArgumentOutOfRangeException.
            data.Temperature = Utility.GetFloatValue(tokens[0].Substring(0, tokens[0].Length - 1));
            data.TemperatureUnit = tokens[0].Substring(tokens[0].Length - 1);

            if (tokens.Length > 1) {
                // Parentheses are stripped from the second token, so "(Manual)" becomes Status
                // "Manual". With no second token, Status keeps whatever value the record already
                // had. Only tokens[1] is read, so a status containing a space is cut off at that
                // space.
                string status = tokens[1].Replace("(", "").Replace(")", "");
                data.Status = Utility.GetStringValue(status);
            }
        }

        /// <summary>
        /// Besides the count, this parser requires fields[1] to equal "PH" ignoring case. An
        /// eight-field reply that names another mode is therefore rejected instead of being read as
        /// pH.
        /// </summary>
        private DeviceResponse GetPhMeasurementData(string[] fields) {
            // return API data
            // [DataPosition]<Delimiter>pH<Delimiter>sampleId<Delimiter>timeStamp<Delimiter>pH value<Delimiter>unit<Delimiter>mV value,unit<Delimiter>temp
            if (fields != null && fields.Length == PH_FIELDS_COUNT && fields[1].Equals("PH", StringComparison.InvariantCultureIgnoreCase)) {
                PhMeasurementData data = new PhMeasurementData();

                // Data position
                data.DataPosition = Utility.GetIntValue(fields[DATA_POSITION_INDEX]);

                // Sample Id
                data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);

                // Date time
                data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);

                // pH Value
                this.ParseValueUnit(fields[PH_VALUE_INDEX], data);

                // Split on a space like the pH field, but written out here because the parts go
                // into MvValue and MvUnit rather than Value and ValueUnit. A missing space throws
                // IndexOutOfRangeException.
                var mvTokens = fields[PH_MV_INDEX].Split(' ');
                data.MvValue = Utility.GetFloatValue(mvTokens[0]);
                data.MvUnit = Utility.GetStringValue(mvTokens[1]);

                // Parse the temperature field
                this.ParseTemperature(fields[PH_TEMP_INDEX], data);

                return data;
            }

            // Null tells ParseResponse to wrap the raw message in UnknownData.
            return null;
        }

        /// <summary>
        /// Uses the same name check as pH, against "MV". Here value and unit arrive as separate
        /// fields 5 and 6, so no space splitting is needed.
        /// </summary>
        private DeviceResponse GetMvMeasurementData(string[] fields) {
            // return API data
            // [DataPosition]<Delimiter>mV<Delimiter>sampleId<Delimiter>timeStamp<Delimiter>mV value<Delimiter>unit<Delimiter>temp
            if (fields != null && fields.Length == MV_FIELDS_COUNT && fields[1].Equals("MV", StringComparison.InvariantCultureIgnoreCase)) {
                MvMeasurementData data = new MvMeasurementData();

                // Data position
                data.DataPosition = Utility.GetIntValue(fields[DATA_POSITION_INDEX]);

                // Sample Id
                data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);

                // Date time
                data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);

                // mV Value
                data.Value = Utility.GetFloatValue(fields[MV_VALUE_INDEX]);
                // strValue keeps the reading's text as received, next to the float parsed into
                // Value.
                data.strValue = Utility.GetStringValue(fields[MV_VALUE_INDEX]);
                data.ValueUnit = Utility.GetStringValue(fields[MV_VALUE_UNIT_INDEX]);

                // Parse the temperature field
                this.ParseTemperature(fields[MV_TEMP_INDEX], data);

                return data;
            }

            return null;
        }

        /// <summary>
        /// Only the field count is checked, not the mode name in fields[1]. Any nine-field reply
        /// passes, including one laid out for conductivity, TDS, salinity or resistivity. The mV
        /// reading at 7 is stored without a unit.
        /// </summary>
        private DeviceResponse GetIonMeasurementData(string[] fields) {
            // return API data
            // [DataPosition]<Delimiter>ION<Delimiter>sampleId<Delimiter>timeStamp<Delimiter>ion value<Delimiter>unit<Delimiter>mV value<Delimiter>temp
            if (fields != null && fields.Length == ION_FIELDS_COUNT) {
                IonMeasurementData data = new IonMeasurementData();

                // Data position
                data.DataPosition = Utility.GetIntValue(fields[DATA_POSITION_INDEX]);

                // Sample Id
                data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);

                // Date time
                data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);

                // Ion Value
                data.Value = Utility.GetFloatValue(fields[ION_VALUE_INDEX]);
                data.strValue = Utility.GetStringValue(fields[ION_VALUE_INDEX]);
                data.ValueUnit = Utility.GetStringValue(fields[ION_VALUE_UNIT_INDEX]);

                // mV
                data.MvValue = Utility.GetFloatValue(fields[ION_MV_INDEX]);

                // Parse the temperature field
                this.ParseTemperature(fields[ION_TEMP_INDEX], data);

                return data;
            }

            return null;
        }

        /// <summary>
        /// Conductivity, TDS, salinity and resistivity share one layout: value at 5, unit at 6,
        /// range at 7 and temperature at 8. Only the field count is checked.
        /// </summary>
        private DeviceResponse GetCondMeasurementData(string[] fields) {
            // return API data
            // [DataPosition]<Delimiter>COND<Delimiter>sampleId<Delimiter>timeStamp<Delimiter>conductivity value<Delimiter>unit<Delimiter>range<Delimiter>temp
            if (fields != null && fields.Length == CON_FIELDS_COUNT) {
                CondMeasurementData data = new CondMeasurementData();

                // Data position
                data.DataPosition = Utility.GetIntValue(fields[DATA_POSITION_INDEX]);

                // Sample Id
                data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);

                // Date time
                data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);

                // Conductivity Value
                data.Value = Utility.GetFloatValue(fields[CON_VALUE_INDEX]);
                data.strValue = Utility.GetStringValue(fields[CON_VALUE_INDEX]);
                data.ValueUnit = Utility.GetStringValue(fields[CON_VALUE_UNIT_INDEX]);

                // Range
                data.Range = Utility.GetStringValue(fields[CON_RANGE_INDEX]);
                // Remove(2) keeps just the first two characters of the range field, so "ABxyz"
                // becomes "AB". A range shorter than two characters throws
                // ArgumentOutOfRangeException.
                data.Range = data.Range.Remove(2);

                // Parse the temperature field
                this.ParseTemperature(fields[CON_TEMP_INDEX], data);

                return data;
            }

            return null;
        }

        private DeviceResponse GetTDSMeasurementData(string[] fields) {
            // return API data
            // [DataPosition]<Delimiter>TDS<Delimiter>sampleId<Delimiter>timeStamp<Delimiter>tds value<Delimiter>unit<Delimiter>range<Delimiter>temp
            if (fields != null && fields.Length == TDS_FIELDS_COUNT) {
                TDSMeasurementData data = new TDSMeasurementData();

                // Data position
                data.DataPosition = Utility.GetIntValue(fields[DATA_POSITION_INDEX]);

                // Sample Id
                data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);

                // Date time
                data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);

                // TDS Value
                data.Value = Utility.GetFloatValue(fields[TDS_VALUE_INDEX]);
                data.strValue = Utility.GetStringValue(fields[TDS_VALUE_INDEX]);
                data.ValueUnit = Utility.GetStringValue(fields[TDS_VALUE_UNIT_INDEX]);

                // Range
                data.Range = Utility.GetStringValue(fields[TDS_RANGE_INDEX]);
                // Same two-character cut of the range as for conductivity, with the same exception
                // on a shorter range.
                data.Range = data.Range.Remove(2);

                // Parse the temperature field
                this.ParseTemperature(fields[TDS_TEMP_INDEX], data);

                return data;
            }

            return null;
        }

        private DeviceResponse GetSalinityMeasurementData(string[] fields) {
            // return API data
            // [DataPosition]<Delimiter>Sal<Delimiter>sampleId<Delimiter>timeStamp<Delimiter>salinity value<Delimiter>unit<Delimiter>range<Delimiter>temp
            if (fields != null && fields.Length == SAL_FIELDS_COUNT) {
                SalinityMeasurementData data = new SalinityMeasurementData();

                // Data position
                data.DataPosition = Utility.GetIntValue(fields[DATA_POSITION_INDEX]);

                // Sample Id
                data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);

                // Date time
                data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);

                // Salinity Value
                data.Value = Utility.GetFloatValue(fields[SAL_VALUE_INDEX]);
                data.strValue = Utility.GetStringValue(fields[SAL_VALUE_INDEX]);
                data.ValueUnit = Utility.GetStringValue(fields[SAL_VALUE_UNIT_INDEX]);

                // Range
                data.Range = Utility.GetStringValue(fields[SAL_RANGE_INDEX]);
                // Salinity applies the same two-character range cut.
                data.Range = data.Range.Remove(2);

                // Parse the temperature field
                this.ParseTemperature(fields[SAL_TEMP_INDEX], data);

                return data;
            }

            return null;
        }

        private DeviceResponse GetResistivityMeasurementData(string[] fields) {
            // return API data
            // [DataPosition]<Delimiter>RES<Delimiter>sampleId<Delimiter>timeStamp<Delimiter>res value<Delimiter>unit<Delimiter>range<Delimiter>temp
            if (fields != null && fields.Length == RES_FIELDS_COUNT) {
                ResistivityMeasurementData data = new ResistivityMeasurementData();

                // Data position
                data.DataPosition = Utility.GetIntValue(fields[DATA_POSITION_INDEX]);

                // Sample Id
                data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);

                // Date time
                data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);

                // Resistivity Value
                data.Value = Utility.GetFloatValue(fields[RES_VALUE_INDEX]);
                data.strValue = Utility.GetStringValue(fields[RES_VALUE_INDEX]);
                data.ValueUnit = Utility.GetStringValue(fields[RES_VALUE_UNIT_INDEX]);

                // Range
                data.Range = Utility.GetStringValue(fields[RES_RANGE_INDEX]);
                // Resistivity applies the same two-character range cut.
                data.Range = data.Range.Remove(2);

                // Parse the temperature field
                this.ParseTemperature(fields[RES_TEMP_INDEX], data);

                return data;
            }

            return null;
        }

        /// <summary>
        /// Reads ten fields: value at 5, unit at 6, salinity and its unit at 7 and 8, and
        /// temperature at 9. The mode name is not compared.
        /// </summary>
        private DeviceResponse GetDOMglMeasurementData(string[] fields) {
            // return API data
            // [DataPosition]<Delimiter>DOMgL<Delimiter>sampleId<Delimiter>timeStamp<Delimiter>dissolved oxygen value<Delimiter>unit<Delimiter>salinity<Delimiter>salinity unit<Delimiter>temp
            if (fields != null && fields.Length == DOMGL_FIELDS_COUNT) {
                DOMglMeasurementData data = new DOMglMeasurementData();

                // Data position
                data.DataPosition = Utility.GetIntValue(fields[DATA_POSITION_INDEX]);

                // Sample Id
                data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);

                // Date time
                data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);

                // Dissolved oxygen Value
                data.Value = Utility.GetFloatValue(fields[DOMGL_VALUE_INDEX]);
                // The value's text is kept alongside the float, as in the other parsers.
                data.strValue = Utility.GetStringValue(fields[DOMGL_VALUE_INDEX]);
                data.ValueUnit = Utility.GetStringValue(fields[DOMGL_VALUE_UNIT_INDEX]);

                // Salinity
                data.Salinity = Utility.GetFloatValue(fields[DOMGL_PRESSURE_INDEX]);
                data.SalinityUnit = Utility.GetStringValue(fields[DOMGL_PRESSURE_UNIT_INDEX]);

                // Parse the temperature field
                this.ParseTemperature(fields[DOMGL_TEMP_INDEX], data);

                return data;
            }

            return null;
        }

        /// <summary>
        /// Same ten-field shape as the mg/L parser, but fields 7 and 8 are stored as PressureValue
        /// and PressureUnit.
        /// </summary>
        private DeviceResponse GetDOPercentMeasurementData(string[] fields) {
            // return API data
            // [DataPosition]<Delimiter>DO%<Delimiter>sampleId<Delimiter>timeStamp<Delimiter>dissolved oxygen value<Delimiter>unit<Delimiter>pressure<Delimiter>pressure unit<Delimiter>temp
            if (fields != null && fields.Length == DOPER_FIELDS_COUNT) {
                DOPercentMeasurementData data = new DOPercentMeasurementData();

                // Data position
                data.DataPosition = Utility.GetIntValue(fields[DATA_POSITION_INDEX]);

                // Sample Id
                data.SampleId = Utility.GetStringValue(fields[SAMPLE_ID_INDEX]);

                // Date time
                data.DateTime = Utility.GetDateTimeValue(fields[DATE_INDEX], fields[TIME_INDEX]);

                // Dissolved oxygen Value
                data.Value = Utility.GetFloatValue(fields[DOPER_VALUE_INDEX]);
                data.strValue = Utility.GetStringValue(fields[DOPER_VALUE_INDEX]);
                data.ValueUnit = Utility.GetStringValue(fields[DORES_VALUE_UNIT_INDEX]);

                // Pressure
                data.PressureValue = Utility.GetFloatValue(fields[DOPER_SAL_INDEX]);
                // DOPER_SAL_INDEX + 1 resolves to 8, and the + 2 below resolves to 9, the last
                // index the ten-field check allows.
                data.PressureUnit = Utility.GetStringValue(fields[DOPER_SAL_INDEX + 1]);

                // Parse the temperature field
                this.ParseTemperature(fields[DOPER_SAL_INDEX + 2], data);

                // Returned without ReceivedData, which ParseResponse fills in.
                return data;
            }

            return null;
        }
    }
}
