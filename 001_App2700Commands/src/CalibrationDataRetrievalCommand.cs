/*
 * Builds the GETCAL request for one calibration mode and turns the device's reply into a typed
 * calibration record. The mode given at construction goes into the command string as its integer
 * value and later picks which parser reads the reply, so a reply is always read in the layout of
 * the mode this instance requested. Each parser checks the field count, copies fields by fixed
 * positions into a record, often joining a value and its unit with a space, and returns null when
 * the count check fails. ParseResponse turns a null result into UnknownData holding the raw
 * message, and otherwise stores the raw message on the record.
 */
using System.Collections.Generic;
using Common.Services;
using Common.Services.Data;

namespace App2700.Commands
{
    //to read a calibration data, PC (MobiPro Host system) -> Device
    //GETCAL <mode>
    public class CalibrationDataRetrievalCommand : ICalibrationRetrievalCommand
    {
        /// <summary>
        /// Field counts used by the parsers' length checks. For pH, Ion, Conductivity, TDS,
        /// Salinity and Resistivity they are minimums, because those replies grow with the number
        /// of calibration points. For mV and DO mg/L they are exact counts. DO percent accepts
        /// exactly either of its two counts.
        /// </summary>
        private const int PH_FIELDS_COUNT = 9;
        private const int MV_FIELDS_COUNT = 4;
        private const int ION_FIELDS_COUNT = 3;
        private const int CON_FIELDS_COUNT = 7;
        private const int TDS_FIELDS_COUNT = 7;
        private const int SAL_FIELDS_COUNT = 7;
        private const int RES_FIELDS_COUNT = 7;
        private const int DOMGL_FIELDS_COUNT = 11;
        private const int DOPER_FIELDS_COUNT1 = 8;
        private const int DOPER_FIELDS_COUNT2 = 9;

        /// <summary>
        /// Every mode's reply starts with the date in field 0 and the time in field 1. Each parser
        /// joins them with a space into CalDateTime.
        /// </summary>
        private const int DATE_INDEX = 0;
        private const int TIME_INDEX = 1;

        /// <summary>
        /// Fixed positions in a pH reply. The point count at field 7 is followed by that many pH
        /// values and then one fewer slope values.
        /// </summary>
        private const int PH_BUFFER_GROUP_INDEX = 2;
        private const int PH_OFFSET_INDEX = 3;
        private const int PH_OFFSET_UNIT_INDEX = 4;
        private const int PH_CAL_TEMP_INDEX = 5;
        private const int PH_CAL_TEMP_UNIT_INDEX = 6;
        private const int PH_CAL_POINTS_INDEX = 7;

        private const int MV_OFFSET_INDEX = 2;
        private const int MV_OFFSET_UNIT_INDEX = 3;

        /// <summary>
        /// In an Ion reply the point values start right after this position, at field 2. There is
        /// no count field, so the count is worked out from the reply length.
        /// </summary>
        private const int ION_CAL_POINTS_INDEX = 1;

        /// <summary>
        /// In Conductivity, TDS, Salinity and Resistivity replies, field 3 holds the point count.
        /// The parsers then read one group of four fields per point, starting at field 4.
        /// </summary>
        private const int CON_CELL_CONSTANT_INDEX = 2;
        private const int CON_CAL_TEMP_INDEX = 3;
        private const int CON_CAL_TEMP_UNIT_INDEX = 3;
        private const int CON_CAL_POINTS_INDEX = 3;

        private const int TDS_CELL_CONSTANT_INDEX = 2;
        private const int TDS_FACTOR_INDEX = 3;
        private const int TDS_CAL_TEMP_INDEX = 4;
        private const int TDS_CAL_TEMP_UNIT_INDEX = 5;
        private const int TDS_CAL_POINTS_INDEX = 3;

        private const int SAL_CELL_CONSTANT_INDEX = 2;
        private const int SAL_CAL_TEMP_INDEX = 3;
        private const int SAL_CAL_TEMP_UNIT_INDEX = 4;
        private const int SAL_CAL_POINTS_INDEX = 3;

        private const int RES_CELL_CONSTANT_INDEX = 2;
        private const int RES_CAL_TEMP_INDEX = 3;
        private const int RES_CAL_TEMP_UNIT_INDEX = 4;
        private const int RES_CAL_POINTS_INDEX = 3;

        /// <summary>
        /// DO mg/L layout, covering all 11 fields: calibration value and unit at 2 and 3, factor at
        /// 4, temperature and unit at 5 and 6, pressure and unit at 7 and 8, salinity value and
        /// unit at 9 and 10.
        /// </summary>
        private const int DOMGL_CAL_VALUES_INDEX = 2;        
        private const int DOMGL_CAL_FACTOR_INDEX = 4;
        private const int DOMGL_CAL_TEMP_INDEX = 5;
        private const int DOMGL_CAL_TEMP_UNIT_INDEX = 6;
        private const int DOMGL_CAL_PRESSURE_VALUES_INDEX = 7;
        private const int DOMGL_SAL_VALUES_INDEX = 9;

        /// <summary>
        /// DO percent positions for the 8-field reply. The 9-field reply has one extra calibration
        /// value, so GetDOPercentCalibrationData shifts every later position by one.
        /// </summary>
        private const int DOPER_CAL_VALUES_INDEX = 2;        
        private const int DOPER_CAL_TEMP_INDEX = 3;
        private const int DOPER_CAL_TEMP_UNIT_INDEX = 4;
        private const int DOPER_CAL_PRESSURE_VALUES_INDEX = 5;
        private const int DOPER_OFFSET_INDEX = 6;

        /// <summary>
        /// Set once by the constructor and never changed. It is used both for the command text and
        /// for choosing the reply parser.
        /// </summary>
        private CalibrationMode mode;

        internal CalibrationDataRetrievalCommand(CalibrationMode mode)
        {
            this.mode = mode;
        }

        public string GetCommandString()
        {
            // The enum is sent as its integer value, followed by a carriage return.
            return string.Format("GETCAL {0}\r", (int)mode);
        }

        public DeviceResponse ParseResponse(string message)
        {
            DeviceResponse response = null;
            // All parsers index into this array by position. If it is null, every parser returns
            // null.
            string[] fields = Utility.ParseMessage(message);
            // A mode with no case here leaves response null. It ends up as UnknownData, the same
            // as a reply whose field count is rejected.
            switch (mode)
            {
                case CalibrationMode.pH:
                    response = GetPhCalibrationData(fields);
                    break;
                case CalibrationMode.mV:
                    response = GetMvCalibrationData(fields);
                    break;
                case CalibrationMode.Ion:
                    response = GetIonCalibrationData(fields);
                    break;
                case CalibrationMode.Conductivity:
                    response = GetCondCalibrationData(fields);
                    break;
                case CalibrationMode.Salinity:
                    response = GetSalinityCalibrationData(fields);
                    break;
                case CalibrationMode.Resistivity:
                    response = GetResistivityCalibrationData(fields);
                    break;
                case CalibrationMode.TDS:
                    response = GetTDSCalibrationData(fields);
                    break;
                case CalibrationMode.DOmgl:
                    response = GetDOMglCalibrationData(fields);
                    break;
                case CalibrationMode.DOPercent:
                    response = GetDOPercentCalibrationData(fields);
                    break;
            }

            if (response == null)
            {
                return new UnknownData(message);
            }

            // The raw reply is kept on successfully parsed records, as well as being passed into
            // UnknownData on failure.
            response.ReceivedData = message;
            return response;
        }

        private DeviceResponse GetPhCalibrationData(string[] fields)
        {
            // With N as the point count read from field 7, the parser reads fields up to index 6 +
            // 2N. For example, N = 3 needs 13 fields.
            if (fields == null || fields.Length < PH_FIELDS_COUNT)
            {
                return null;
            }

            PhCalibrationData phCalData = new PhCalibrationData();
            phCalData.CalDateTime = Utility.GetStringValue(fields[DATE_INDEX]) + " " +
                Utility.GetStringValue(fields[TIME_INDEX]);
            phCalData.BufferGroup = Utility.GetStringValue(fields[PH_BUFFER_GROUP_INDEX]);
            phCalData.Offset = Utility.GetStringValue(fields[PH_OFFSET_INDEX]) + " " +
                Utility.GetStringValue(fields[PH_OFFSET_UNIT_INDEX]);
            phCalData.CalTemperature = Utility.GetStringValue(fields[PH_CAL_TEMP_INDEX]) + " " +
                Utility.GetStringValue(fields[PH_CAL_TEMP_UNIT_INDEX]);
            phCalData.NoOfCalDonePoints = Utility.GetIntValue(fields[PH_CAL_POINTS_INDEX]);

            List<string> calphValues = new List<string>();
            // pH values come right after the count. For N = 3 they are fields 8, 9 and 10.
            for (int index = 1; index <= phCalData.NoOfCalDonePoints; index++)
            {
                calphValues.Add(Utility.GetStringValue(fields[PH_CAL_POINTS_INDEX + index]));
            }
            List<string> calSlopeValues = new List<string>();
            // There is one slope fewer than the number of points, and the slopes follow the pH
            // values. For N = 3 they are fields 11 and 12. For N = 0 or 1 the loop does not run,
            // so the slope list is empty.
            for (int index = 1; index <= phCalData.NoOfCalDonePoints-1; index++)
            {
                calSlopeValues.Add(Utility.GetStringValue(fields[PH_CAL_POINTS_INDEX +
                    phCalData.NoOfCalDonePoints + index]));
            }

            phCalData.CalPhValues = calphValues;
            phCalData.CalSlopeValues = calSlopeValues;

            return phCalData;
        }

        private DeviceResponse GetMvCalibrationData(string[] fields)
        {
            // An mV reply must have exactly four fields: date, time, offset and offset unit.
            if (fields == null || fields.Length != MV_FIELDS_COUNT)
            {
                return null;
            }

            MvCalibrationData mvCalData = new MvCalibrationData();
            mvCalData.CalDateTime = Utility.GetStringValue(fields[DATE_INDEX]) + " " +
                Utility.GetStringValue(fields[TIME_INDEX]);
            mvCalData.Offset = Utility.GetStringValue(fields[MV_OFFSET_INDEX]) + " " +
                Utility.GetStringValue(fields[MV_OFFSET_UNIT_INDEX]);

            return mvCalData;
        }

        private DeviceResponse GetIonCalibrationData(string[] fields)
        {
            if (fields == null || fields.Length < ION_FIELDS_COUNT)
            {
                return null;
            }

            IonCalibrationData ionCalData = new IonCalibrationData();
            ionCalData.CalDateTime = Utility.GetStringValue(fields[DATE_INDEX]) + " " +
                Utility.GetStringValue(fields[TIME_INDEX]);
            // The point count comes from the reply length, using integer division. For example, 7
            // fields give (7 - 2) / 2 = 2 points, and 3 fields give 0 points with empty lists.
            ionCalData.NoOfCalDonePoints = (fields.Length - 2) / 2;

            List<string> calIonValues = new List<string>();
            // Ion values start at field 2. With 2 points they are fields 2 and 3.
            for (int index = 1; index <= ionCalData.NoOfCalDonePoints; index++)
            {
                calIonValues.Add(Utility.GetStringValue(fields[ION_CAL_POINTS_INDEX + index]));
            }

            List<string> calSlopeValues = new List<string>();
            // There is one slope fewer than the number of points. The slopes start at field 2 + N.
            // With 7 fields (N = 2) the only slope is field 4, and fields 5 and 6 are not read.
            // With 8 fields (N = 3) the slopes are fields 5 and 6, and field 7 is not read.
            for (int index = 1; index <= ionCalData.NoOfCalDonePoints - 1; index++)
            {
                calSlopeValues.Add(Utility.GetStringValue(fields[ION_CAL_POINTS_INDEX +
                    ionCalData.NoOfCalDonePoints + index]));
            }

            ionCalData.CalIONValues = calIonValues;
            ionCalData.CalSlopeValues = calSlopeValues;

            return ionCalData;
        }

        private DeviceResponse GetCondCalibrationData(string[] fields)
        {
            if (fields == null || fields.Length < CON_FIELDS_COUNT)
            {
                return null;
            }

            CondCalibrationData conCalData = new CondCalibrationData();
            conCalData.CalDateTime = Utility.GetStringValue(fields[DATE_INDEX]) + " " +
                Utility.GetStringValue(fields[TIME_INDEX]);
            conCalData.CellConstant = Utility.GetStringValue(fields[CON_CELL_CONSTANT_INDEX]);
            // The calibration temperature is always this fixed text. It is never read from the
            // reply.
            conCalData.CalTemperature = "25.0";
            conCalData.NoOfCalDonePoints = Utility.GetIntValue(fields[CON_CAL_POINTS_INDEX]);

            List<string> calConValues = new List<string>();
            List<string> calCondValues = new List<string>();
            List<string> calFactorValues = new List<string>();

            // Each point i uses the four fields from 4i to 4i + 3. The value and its unit are
            // joined, then come the factor, and then the fourth field, which is stored in
            // CalRange. For example, point 1 uses fields 4 to 7 and point 2 uses fields 8 to 11,
            // so N points reach index 4N + 3.
            for (int index = 1; index <= conCalData.NoOfCalDonePoints; index++)
            {
                calCondValues.Add(Utility.GetStringValue(fields[CON_CAL_POINTS_INDEX + (index - 1) * 4 + 1]) + " " + 
                    Utility.GetStringValue(fields[CON_CAL_POINTS_INDEX + (index - 1) * 4 + 2]));
                calFactorValues.Add(Utility.GetStringValue(fields[CON_CAL_POINTS_INDEX + (4 * index - 1)]));
                calConValues.Add(Utility.GetStringValue(fields[CON_CAL_POINTS_INDEX + (4 * index)]));
            }
            
            conCalData.CalCondValues = calCondValues;
            conCalData.CalFactorValues = calFactorValues;
            conCalData.CalRange = calConValues;

            return conCalData;
        }

        private DeviceResponse GetTDSCalibrationData(string[] fields)
        {
            if (fields == null || fields.Length < TDS_FIELDS_COUNT)
            {
                return null;
            }

            TDSCalibrationData tdsCalData = new TDSCalibrationData();
            tdsCalData.CalDateTime = Utility.GetStringValue(fields[DATE_INDEX]) + " " +
                Utility.GetStringValue(fields[TIME_INDEX]);
            tdsCalData.CellConstant = Utility.GetStringValue(fields[TDS_CELL_CONSTANT_INDEX]);
            // The TDS factor and the calibration temperature are fixed texts. Neither is read from
            // the reply.
            tdsCalData.TDSFactor = "0.645";
            tdsCalData.CalTemperature = "25.0";
            tdsCalData.NoOfCalDonePoints = Utility.GetIntValue(fields[TDS_CAL_POINTS_INDEX]);

            List<string> calConValues = new List<string>();
            List<string> calTDSValues = new List<string>();
            List<string> calFactorValues = new List<string>();

            // The layout matches Conductivity, with four fields per point starting at field 4. The
            // value and unit go to CalTdsValues, the third field goes to CalFactorValues, and the
            // fourth goes to CalRange.
            for (int index = 1; index <= tdsCalData.NoOfCalDonePoints; index++)
            {
                calTDSValues.Add(Utility.GetStringValue(fields[TDS_CAL_POINTS_INDEX + (index - 1) * 4 + 1]) + " " +
                    Utility.GetStringValue(fields[TDS_CAL_POINTS_INDEX + (index - 1) * 4 + 2]));
                calFactorValues.Add(Utility.GetStringValue(fields[TDS_CAL_POINTS_INDEX + (4 * index - 1)]));
                calConValues.Add(Utility.GetStringValue(fields[TDS_CAL_POINTS_INDEX + (4 * index)]));
            }

            tdsCalData.CalTdsValues = calTDSValues;
            tdsCalData.CalFactorValues = calFactorValues;
            tdsCalData.CalRange = calConValues;

            return tdsCalData;
        }

        private DeviceResponse GetSalinityCalibrationData(string[] fields)
        {
            if (fields == null || fields.Length < SAL_FIELDS_COUNT)
            {
                return null;
            }

            SalinityCalibrationData salCalData = new SalinityCalibrationData();
            salCalData.CalDateTime = Utility.GetStringValue(fields[DATE_INDEX]) + " " +
                Utility.GetStringValue(fields[TIME_INDEX]);
            salCalData.CellConstant = Utility.GetStringValue(fields[SAL_CELL_CONSTANT_INDEX]);
            // The calibration temperature is fixed text and is not taken from the reply.
            salCalData.CalTemperature = "25.0";
            salCalData.NoOfCalDonePoints = Utility.GetIntValue(fields[SAL_CAL_POINTS_INDEX]);

            List<string> calConValues = new List<string>();
            List<string> calSalValues = new List<string>();
            List<string> calFactorValues = new List<string>();

            // The layout matches Conductivity, with four fields per point starting at field 4. For
            // example, point 2 reads its value from 8, unit from 9, factor from 10 and range from
            // 11.
            for (int index = 1; index <= salCalData.NoOfCalDonePoints; index++)
            {
                calSalValues.Add(Utility.GetStringValue(fields[SAL_CAL_POINTS_INDEX + (index - 1) * 4 + 1]) + " " +
                    Utility.GetStringValue(fields[SAL_CAL_POINTS_INDEX + (index - 1) * 4 + 2]));
                calFactorValues.Add(Utility.GetStringValue(fields[SAL_CAL_POINTS_INDEX + (4 * index - 1)]));
                calConValues.Add(Utility.GetStringValue(fields[SAL_CAL_POINTS_INDEX + (4 * index)]));
            }

            salCalData.CalSalinityValues = calSalValues;
            salCalData.CalFactorValues = calFactorValues;
            salCalData.CalRange = calConValues;

            return salCalData;
        }

        private DeviceResponse GetResistivityCalibrationData(string[] fields)
        {
            if (fields == null || fields.Length < RES_FIELDS_COUNT)
            {
                return null;
            }

            ResistivityCalibrationData resCalData = new ResistivityCalibrationData();
            resCalData.CalDateTime = Utility.GetStringValue(fields[DATE_INDEX]) + " " +
                Utility.GetStringValue(fields[TIME_INDEX]);
            resCalData.CellConstant = Utility.GetStringValue(fields[RES_CELL_CONSTANT_INDEX]);
            // The calibration temperature is fixed text and is not taken from the reply.
            resCalData.CalTemperature = "25.0";
            resCalData.NoOfCalDonePoints = Utility.GetIntValue(fields[RES_CAL_POINTS_INDEX]);

            List<string> calConValues = new List<string>();
            List<string> calResValues = new List<string>();
            List<string> calFactorValues = new List<string>();

            // The layout matches Conductivity, with four fields per point starting at field 4. The
            // value and unit go to CalResistivityValues.
            for (int index = 1; index <= resCalData.NoOfCalDonePoints; index++)
            {
                calResValues.Add(Utility.GetStringValue(fields[RES_CAL_POINTS_INDEX + (index - 1) * 4 + 1]) + " " +
                    Utility.GetStringValue(fields[RES_CAL_POINTS_INDEX + (index - 1) * 4 + 2]));
                calFactorValues.Add(Utility.GetStringValue(fields[RES_CAL_POINTS_INDEX + (4 * index - 1)]));
                calConValues.Add(Utility.GetStringValue(fields[RES_CAL_POINTS_INDEX + (4 * index)]));
            }

            resCalData.CalResistivityValues = calResValues;
            resCalData.CalFactorValues = calFactorValues;
            resCalData.CalRange = calConValues;

            return resCalData;
        }

        private DeviceResponse GetDOMglCalibrationData(string[] fields)
        {
            // Because the count must be exactly 11, every fixed position read below exists.
            if (fields == null || fields.Length != DOMGL_FIELDS_COUNT)
            {
                return null;
            }

            DOMglCalibrationData domglCalData = new DOMglCalibrationData();
            domglCalData.CalDateTime = Utility.GetStringValue(fields[DATE_INDEX]) + " " +
                Utility.GetStringValue(fields[TIME_INDEX]);
            // The value and the field after it are joined with a space. Field 3 is treated as the
            // unit of field 2.
            domglCalData.CalValues = Utility.GetStringValue(fields[DOMGL_CAL_VALUES_INDEX]) + " " +
                Utility.GetStringValue(fields[DOMGL_CAL_VALUES_INDEX + 1]);
            domglCalData.CalFactor = Utility.GetStringValue(fields[DOMGL_CAL_FACTOR_INDEX]);
            domglCalData.CalTemperature = Utility.GetStringValue(fields[DOMGL_CAL_TEMP_INDEX]) + " " +
                Utility.GetStringValue(fields[DOMGL_CAL_TEMP_UNIT_INDEX]);
            domglCalData.CalPressure = Utility.GetStringValue(fields[DOMGL_CAL_PRESSURE_VALUES_INDEX]) + " " +
                Utility.GetStringValue(fields[DOMGL_CAL_PRESSURE_VALUES_INDEX + 1]);
            domglCalData.SalinityValues = Utility.GetStringValue(fields[DOMGL_SAL_VALUES_INDEX]) + " " +
                Utility.GetStringValue(fields[DOMGL_SAL_VALUES_INDEX + 1]);

            return domglCalData;
        }

        private DeviceResponse GetDOPercentCalibrationData(string[] fields)
        {
            // The reply has 8 fields with one calibration value, or 9 fields with two. Any other
            // count returns null.
            if (fields == null || (fields.Length != DOPER_FIELDS_COUNT1 &&
                fields.Length != DOPER_FIELDS_COUNT2))
            {
                return null;
            }

            DOPercentCalibrationData doPerCalData = new DOPercentCalibrationData();
            doPerCalData.CalDateTime = Utility.GetStringValue(fields[DATE_INDEX]) + " " +
                Utility.GetStringValue(fields[TIME_INDEX]);

            List<string> calValues = new List<string>();
            // This flag is 0 for 8 fields and 1 for 9 fields. It is added to every later position
            // so the extra calibration value at field 3 is skipped.
            int Per0PointFlag = 0;
            calValues.Add(Utility.GetStringValue(fields[DOPER_CAL_VALUES_INDEX]));
            if (fields.Length == DOPER_FIELDS_COUNT2)
            {
                Per0PointFlag = 1;
                calValues.Add(Utility.GetStringValue(fields[DOPER_CAL_VALUES_INDEX + Per0PointFlag]));
            }
            doPerCalData.CalValues = calValues;

            // With 8 fields, temperature and unit are fields 3 and 4 and pressure and unit are
            // fields 5 and 6. With 9 fields, every one of these moves up by one.
            doPerCalData.CalTemperature = Utility.GetStringValue(fields[DOPER_CAL_TEMP_INDEX + Per0PointFlag]) + " " +
                Utility.GetStringValue(fields[DOPER_CAL_TEMP_UNIT_INDEX + Per0PointFlag]);
            doPerCalData.CalPressure = Utility.GetStringValue(fields[DOPER_CAL_PRESSURE_VALUES_INDEX + Per0PointFlag]) + " " +
                Utility.GetStringValue(fields[DOPER_CAL_PRESSURE_VALUES_INDEX + Per0PointFlag + 1]);
            // The extra 1 steps past the two-field pressure. As a result, the offset is always the
            // last field: field 7 of 8, or field 8 of 9.
            doPerCalData.CalOffset = Utility.GetStringValue(fields[DOPER_OFFSET_INDEX + Per0PointFlag + 1]);

            return doPerCalData;
        }
    }
}
