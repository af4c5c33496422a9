/*
 * Calibration records for several measurement types turn their fields into label-to-text
 * dictionaries through GetDataValues. Every override starts with the inherited CalDateTime under
 * "Cal Date/Time" and then adds its own fields. List fields are flattened into one comma-separated
 * string, and counts become text through ToString. The labels are literal keys, so a caller
 * reading a value back must use the exact spelling given here, such as "No.Of Cal Done Points".
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.Services.Data
{
    /// <summary>
    /// TDS calibration holds the cell constant, factor and temperature as text, plus lists of
    /// values for each calibration point.
    /// </summary>
    public class TDSCalibrationData : CalibrationData
    {
        public string CellConstant;
        public string TDSFactor;
        public string CalTemperature;

        public int NoOfCalDonePoints;
        public List<string> CalTdsValues;
        public List<string> CalFactorValues;
        public List<string> CalRange;

        /// <summary>
        /// Keys are fixed for each type, and Dictionary.Add throws on a repeated key, so each label
        /// may appear only once in an override.
        /// </summary>
        public override Dictionary<string, string> GetDataValues()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            result.Add("Cal Date/Time", this.CalDateTime);
            result.Add("Cell Constant", this.CellConstant);
            result.Add("TDS Factor", this.TDSFactor);
            result.Add("Cal Temperature", this.CalTemperature);

            result.Add("No.Of Cal Done Points", this.NoOfCalDonePoints.ToString());

            // Each point is joined with ", " and the tail is trimmed: ["10.0","20.0"] gives "10.0,
            // 20.0, " and then "10.0, 20.0". An empty list yields an empty string. The list must
            // be non-null, because foreach over null throws.
            string ph = string.Empty;
            foreach (string item in this.CalTdsValues)
            {
                ph = ph + item + ", ";
            }
            // TrimEnd strips every trailing comma and space, not just the last separator, so an
            // item that itself ends in a comma or space loses those characters too.
            result.Add("Cal TDS Values", ph.TrimEnd(new char[] { ',', ' ' }));

            string factor = string.Empty;
            foreach (string item in this.CalFactorValues)
            {
                factor = factor + item + ", ";
            }
            result.Add("Cal Factor Values", factor.TrimEnd(new char[] { ',', ' ' }));

            return result;
        }
    }

    /// <summary>
    /// Resistivity calibration follows the TDS layout without the TDS factor, and its points come
    /// from CalResistivityValues.
    /// </summary>
    public class ResistivityCalibrationData : CalibrationData
    {
        public string CellConstant;
        public string CalTemperature;

        public int NoOfCalDonePoints;
        public List<string> CalResistivityValues;
        public List<string> CalFactorValues;
        public List<string> CalRange;

        public override Dictionary<string, string> GetDataValues()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            result.Add("Cal Date/Time", this.CalDateTime);
            result.Add("Cell Constant", this.CellConstant);
            result.Add("Cal Temperature", this.CalTemperature);

            result.Add("No.Of Cal Done Points", this.NoOfCalDonePoints.ToString());

            string ph = string.Empty;
            foreach (string item in this.CalResistivityValues)
            {
                ph = ph + item + ", ";
            }
            result.Add("Cal Resistivity Values", ph.TrimEnd(new char[] { ',', ' ' }));

            string factor = string.Empty;
            foreach (string item in this.CalFactorValues)
            {
                factor = factor + item + ", ";
            }
            result.Add("Cal Factor Values", factor.TrimEnd(new char[] { ',', ' ' }));

            return result;
        }
    }

    /// <summary>
    /// mV calibration carries only an offset, so its dictionary has exactly two entries.
    /// </summary>
    public class MvCalibrationData : CalibrationData
    {
        public string Offset;
        public override Dictionary<string, string> GetDataValues()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            result.Add("Cal Date/Time", this.CalDateTime);
            result.Add("mV Offset", this.Offset);
            return result;
        }
    }

    /// <summary>
    /// Ion calibration reports a list of points and a list of slopes. The ion list is written under
    /// the label "Cal ISE Values".
    /// </summary>
    public class IonCalibrationData : CalibrationData
    {
        public int NoOfCalDonePoints;
        public List<string> CalIONValues;
        public List<string> CalSlopeValues;

        public override Dictionary<string, string> GetDataValues()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            result.Add("Cal Date/Time", this.CalDateTime);

            result.Add("No.Of Cal Done Points", this.NoOfCalDonePoints.ToString());

            string ion = string.Empty;
            foreach (string item in this.CalIONValues)
            {
                ion = ion + item + ", ";
            }
            result.Add("Cal ISE Values", ion.TrimEnd(new char[] { ',', ' ' }));

            string slope = string.Empty;
            foreach (string item in this.CalSlopeValues)
            {
                slope = slope + item + ", ";
            }
            result.Add("Cal Slope Values", slope.TrimEnd(new char[] { ',', ' ' }));

            return result;
        }
    }

    /// <summary>
    /// Salinity calibration has the same shape as resistivity, with its points taken from
    /// CalSalinityValues.
    /// </summary>
    public class SalinityCalibrationData : CalibrationData
    {
        public string CellConstant;
        public string CalTemperature;

        public int NoOfCalDonePoints;
        public List<string> CalSalinityValues;
        public List<string> CalFactorValues;
        public List<string> CalRange;

        public override Dictionary<string, string> GetDataValues()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            result.Add("Cal Date/Time", this.CalDateTime);
            result.Add("Cell Constant", this.CellConstant);
            result.Add("Cal Temperature", this.CalTemperature);

            result.Add("No.Of Cal Done Points", this.NoOfCalDonePoints.ToString());

            string ph = string.Empty;
            foreach (string item in this.CalSalinityValues)
            {
                ph = ph + item + ", ";
            }
            result.Add("Cal Salinity Values", ph.TrimEnd(new char[] { ',', ' ' }));

            string factor = string.Empty;
            foreach (string item in this.CalFactorValues)
            {
                factor = factor + item + ", ";
            }
            result.Add("Cal Factor Values", factor.TrimEnd(new char[] { ',', ' ' }));

            return result;
        }
    }

    /// <summary>
    /// DO percent calibration joins CalValues like the other lists and places it ahead of the
    /// temperature, pressure and offset.
    /// </summary>
    public class DOPercentCalibrationData : CalibrationData
    {
        public List<string> CalValues;
        public string CalTemperature;
        public string CalPressure;
        public string CalOffset;

        public override Dictionary<string, string> GetDataValues()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            result.Add("Cal Date/Time", this.CalDateTime);

            string values = string.Empty;
            foreach (string item in this.CalValues)
            {
                values = values + item + ", ";
            }
            result.Add("Cal Values", values.TrimEnd(new char[] { ',', ' ' }));

            result.Add("Cal Temperature", this.CalTemperature);
            result.Add("Cal Pressure", this.CalPressure);
            result.Add("Cal Offset", this.CalOffset);

            return result;
        }
    }

    /// <summary>
    /// DO mg/L calibration keeps every field as a single string, including CalValues, so nothing is
    /// joined here.
    /// </summary>
    public class DOMglCalibrationData : CalibrationData
    {
        public string CalValues;
        public string CalFactor;
        public string CalTemperature;
        public string CalPressure;
        public string SalinityValues;

        public override Dictionary<string, string> GetDataValues()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            result.Add("Cal Date/Time", this.CalDateTime);

            result.Add("Cal Values", this.CalValues);
            result.Add("Cal Factor", this.CalFactor);
            result.Add("Cal Temperature", this.CalTemperature);
            result.Add("Cal Pressure", this.CalPressure);
            result.Add("Salinity Values", this.SalinityValues);

            return result;
        }
    }
}
