/*
 * Measurement records for several modes supply table column headers with widths, a row of text
 * values in the same order, and unit handling. Each constructor stamps the inherited mode field so
 * the record identifies its measurement type. GetCurrentUnit maps the ValueUnit text to a Unit,
 * and GetBaseUnit names the unit that values are normalised to. Where GetBaseValue is overridden,
 * it uses UnitConverter to rescale the numeric Value into that base unit, while the row shows the
 * strValue text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace Common.Services.Data
{
    public class CondMeasurementData : MeasurementData
    {
        public string Range;

        /// <summary>
        /// The constructor marks the record as Conductivity, and the base unit is uS.
        /// </summary>
        public CondMeasurementData()
        {
            this.mode = MeasurementMode.Conductivity;
        }

        /// <summary>
        /// Returns header-to-width pairs, with Date/Time at 140 and every other column at 100. The
        /// header order must match GetColumnValues, which fills the row position by position.
        /// </summary>
        public override Dictionary<string, int> GetColumns()
        {
            Dictionary<string, int> result = new Dictionary<string, int>();
            result.Add("Date/Time", 140);
            result.Add("Sample Id", 100);
            result.Add("Value", 100);
            result.Add("Unit", 100);
            result.Add("Range", 100);
            result.Add("Temperature", 100);

            return result;
        }

        /// <summary>
        /// Builds the row in the same order as GetColumns, using the display text strValue rather
        /// than the numeric Value.
        /// </summary>
        public override List<string> GetColumnValues()
        {
            List<string> values = new List<string>();
            values.Add(this.DateTime.ToString());
            values.Add(this.SampleId);
            values.Add(this.strValue);
            values.Add(this.ValueUnit);
            values.Add(this.Range);
            // The temperature, its unit and the Status share one cell in the form "25.3 C
            // (status)". Both numbers use the current culture's formatting.
            values.Add(this.Temperature.ToString() + " " + TemperatureUnit + " (" + this.Status + ")");

            return values;
        }

        /// <summary>
        /// Only mS is rescaled, so 1.41 mS becomes 1410 uS. A uS value, or any unrecognised unit,
        /// is returned unchanged and is therefore treated as already being in uS.
        /// </summary>
        public override float GetBaseValue()
        {
            // ValueUnit must be non-null, because Equals is called on it.
            if (this.ValueUnit.Equals(Unit.mS.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                return UnitConverter.Convert(this.Value, Unit.mS, Unit.uS);
            }
            else
            {
                return this.Value;
            }
        }

        public override Unit GetBaseUnit()
        {
            return Unit.uS;
        }

        /// <summary>
        /// Matches enum names ignoring case, so "uS", "US" and "mS" are recognised. Any other
        /// spelling, including the "μS" text from GetUnitDisplayName, gives Unit.None.
        /// </summary>
        public override Unit GetCurrentUnit()
        {
            if (this.ValueUnit.Equals(Unit.uS.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                return Unit.uS;
            }
            else if (this.ValueUnit.Equals(Unit.mS.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                return Unit.mS;
            }
            else
            {
                return Unit.None;
            }
        }
    }

    /// <summary>
    /// Ion reading that also carries a millivolt value, which is shown in the mV column.
    /// </summary>
    public class IonMeasurementData : MeasurementData
    {
        public float MvValue;
        public string MvUnit;

        public IonMeasurementData()
        {
            this.mode = MeasurementMode.Ion;
        }

        public override Dictionary<string, int> GetColumns()
        {
            Dictionary<string, int> result = new Dictionary<string, int>();
            result.Add("Date/Time", 140);
            result.Add("Sample Id", 100);
            result.Add("Value", 100);
            result.Add("Unit", 100);
            result.Add("mV", 100);
            result.Add("Temperature", 100);

            return result;
        }

        public override List<string> GetColumnValues()
        {
            List<string> values = new List<string>();
            values.Add(this.DateTime.ToString());
            values.Add(this.SampleId);
            values.Add(this.strValue);
            values.Add(this.ValueUnit);
            // MvValue is a float, so it prints with the current culture's default formatting.
            values.Add(this.MvValue.ToString());
            values.Add(this.Temperature.ToString() + " " + TemperatureUnit + " (" + this.Status + ")");

            return values;
        }
        public override Unit GetBaseUnit()
        {
            return Unit.ppm;
        }

        /// <summary>
        /// mg/L is compared as a literal because the enum name mgL is not its written form. ppm and
        /// molar match their enum names, ignoring case.
        /// </summary>
        public override Unit GetCurrentUnit()
        {
            if (this.ValueUnit.Equals(Unit.ppm.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                return Unit.ppm;
            }
            else if (this.ValueUnit.Equals(Unit.molar.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                return Unit.molar;
            }
            else if (this.ValueUnit.Equals("mg/L", StringComparison.InvariantCultureIgnoreCase))
            {
                return Unit.mgL;
            }
            else
            {
                return Unit.None;
            }
        }
    }

    public class ResistivityMeasurementData : MeasurementData
    {
        public string Range;

        public ResistivityMeasurementData()
        {
            this.mode = MeasurementMode.Resistivity;
        }

        public override Dictionary<string, int> GetColumns()
        {
            Dictionary<string, int> result = new Dictionary<string, int>();
            result.Add("Date/Time", 140);
            result.Add("Sample Id", 100);
            result.Add("Value", 100);
            result.Add("Unit", 100);
            result.Add("Range", 100);
            result.Add("Temperature", 100);

            return result;
        }

        public override List<string> GetColumnValues()
        {
            List<string> values = new List<string>();
            values.Add(this.DateTime.ToString());
            values.Add(this.SampleId);
            values.Add(this.strValue);
            values.Add(this.ValueUnit);
            values.Add(this.Range);
            values.Add(this.Temperature.ToString() + " " + TemperatureUnit + " (" + this.Status + ")");

            return values;
        }

        /// <summary>
        /// GetCurrentUnit is evaluated for each test, so the same matching rules apply. For
        /// example, 2.5 kiloohm returns 2500 ohm and 18.2 megaohm returns 18,200,000 ohm. Ohm and
        /// any unrecognised unit return Value unchanged.
        /// </summary>
        public override float GetBaseValue()
        {
            if (this.GetCurrentUnit() == Unit.kiloohm)
            {
                return UnitConverter.Convert(this.Value, Unit.kiloohm, Unit.ohm);
            }
            else if (this.GetCurrentUnit() == Unit.megaohm)
            {
                return UnitConverter.Convert(this.Value, Unit.megaohm, Unit.ohm);
            }
            else
            {
                return this.Value;
            }
        }

        public override Unit GetBaseUnit()
        {
            return Unit.ohm;
        }

        /// <summary>
        /// The enum names "ohm", "kiloohm" and "megaohm" are matched ignoring case. The symbols Ω,
        /// KΩ and MΩ produced by GetUnitDisplayName do not match and give Unit.None.
        /// </summary>
        public override Unit GetCurrentUnit()
        {
            if (this.ValueUnit.Equals(Unit.ohm.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                return Unit.ohm;
            }
            else if (this.ValueUnit.Equals(Unit.kiloohm.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                return Unit.kiloohm;
            }
            else if (this.ValueUnit.Equals(Unit.megaohm.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                return Unit.megaohm;
            }
            else
            {
                return Unit.None;
            }
        }
    }

    public class TDSMeasurementData : MeasurementData
    {
        public string Range;

        public TDSMeasurementData()
        {
            this.mode = MeasurementMode.TDS;
        }

        public override Dictionary<string, int> GetColumns()
        {
            Dictionary<string, int> result = new Dictionary<string, int>();
            result.Add("Date/Time", 140);
            result.Add("Sample Id", 100);
            result.Add("Value", 100);
            result.Add("Unit", 100);
            result.Add("Range", 100);
            result.Add("Temperature", 100);

            return result;
        }

        public override List<string> GetColumnValues()
        {
            List<string> values = new List<string>();
            values.Add(this.DateTime.ToString());
            values.Add(this.SampleId);
            values.Add(this.strValue);
            values.Add(this.ValueUnit);
            values.Add(this.Range);
            values.Add(this.Temperature.ToString() + " " + TemperatureUnit + " (" + this.Status + ")");

            return values;
        }

        /// <summary>
        /// For example, 1.5 ppt becomes 1500 ppm. ppm and any unrecognised unit pass through
        /// unchanged.
        /// </summary>
        public override float GetBaseValue()
        {
            if (this.GetCurrentUnit() == Unit.ppt)
            {
                return UnitConverter.Convert(this.Value, Unit.ppt, Unit.ppm);
            }
            else
            {
                return this.Value;
            }
        }

        public override Unit GetBaseUnit()
        {
            return Unit.ppm;
        }

        public override Unit GetCurrentUnit()
        {
            if (this.ValueUnit.Equals(Unit.ppt.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                return Unit.ppt;
            }
            else if (this.ValueUnit.Equals(Unit.ppm.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                return Unit.ppm;
            }
            else
            {
                return Unit.None;
            }
        }
    }

    /// <summary>
    /// DO percent reading, with the pressure value and its unit shown in separate columns.
    /// </summary>
    public class DOPercentMeasurementData : MeasurementData
    {
        public float PressureValue;
        public string PressureUnit;

        public DOPercentMeasurementData()
        {
            this.mode = MeasurementMode.DOPercent;
        }

        public override Dictionary<string, int> GetColumns()
        {
            Dictionary<string, int> result = new Dictionary<string, int>();
            result.Add("Date/Time", 140);
            result.Add("Sample Id", 100);
            result.Add("Value", 100);
            result.Add("Unit", 100);
            result.Add("Pressure Value", 100);
            result.Add("Pressure Unit", 100);
            result.Add("Temperature", 100);

            return result;
        }

        public override List<string> GetColumnValues()
        {
            List<string> values = new List<string>();
            values.Add(this.DateTime.ToString());
            values.Add(this.SampleId);
            values.Add(this.strValue);
            values.Add(this.ValueUnit);
            values.Add(this.PressureValue.ToString());
            values.Add(this.PressureUnit);
            values.Add(this.Temperature.ToString() + " " + TemperatureUnit + " (" + this.Status + ")");

            return values;
        }
        public override Unit GetBaseUnit()
        {
            return Unit.Percent;
        }

        /// <summary>
        /// Matches the literal texts "mg/L" and "%", because the enum names mgL and Percent are not
        /// their written forms. The base unit is Percent, yet mg/L is still recognised as a current
        /// unit.
        /// </summary>
        public override Unit GetCurrentUnit()
        {
            if (this.ValueUnit.Equals("mg/L", StringComparison.InvariantCultureIgnoreCase))
            {
                return Unit.mgL;
            }
            else if (this.ValueUnit.Equals("%", StringComparison.InvariantCultureIgnoreCase))
            {
                return Unit.Percent;
            }
            else
            {
                return Unit.None;
            }
        }
    }

}
