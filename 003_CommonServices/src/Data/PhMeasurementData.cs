/*
 * Describes a pH reading as a kind of MeasurementData that also carries a millivolt value. It adds
 * an mV column between the pH and Temperature columns.
 */
using System;
using System.Collections.Generic;

namespace Common.Services.Data
{
    public class PhMeasurementData : MeasurementData
    {
        /// <summary>
        /// The millivolt reading paired with the pH value. It is written through float ToString, so
        /// its text follows the current culture.
        /// </summary>
        public float MvValue;
        public string MvUnit;

        public PhMeasurementData() : base()
        {
            this.mode = MeasurementMode.pH;
        }

        /// <summary>
        /// These five headers line up by position with the five strings from GetColumnValues.
        /// </summary>
        public override Dictionary<string, int> GetColumns()
        {
            Dictionary<string, int> result = new Dictionary<string, int>();

            result.Add("Date/Time",      140);
            result.Add("Sample Id",      100);
            result.Add("pH",             100);
            result.Add("mV",             100);
            result.Add("Temperature",    100);
            return result;
        }

        public override List<string> GetColumnValues()
        {
            List<string> columns = new List<string>();

            columns.Add(this.DateTime.ToString());
            columns.Add(this.SampleId);
            columns.Add(this.strValue);
            columns.Add(this.MvValue.ToString());
            columns.Add(this.Temperature + " " + this.TemperatureUnit + " (" + this.Status + ")");

            return columns;
        }

        public override Unit GetBaseUnit()
        {
            return Unit.pH;
        }

        public override Unit GetCurrentUnit()
        {
            // Only "pH", in any case, maps to Unit.pH. Any other text gives Unit.None.
            if (this.ValueUnit.Equals("pH", StringComparison.InvariantCultureIgnoreCase))
	            return Unit.pH;

            return Unit.None;
        }
    }
}
