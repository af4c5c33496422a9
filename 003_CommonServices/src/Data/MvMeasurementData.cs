/*
 * Describes a millivolt reading as a kind of MeasurementData. It gives a table layout and the row
 * text for that layout, which a caller can pair column by column, and it maps the stored unit text
 * to a Unit value.
 */
using System.Collections.Generic;
using System;

namespace Common.Services.Data
{
    public class MvMeasurementData : MeasurementData
    {
        public MvMeasurementData() : base()
        {
            this.mode = MeasurementMode.mV;
        }

        /// <summary>
        /// Each key is a column header and each value is its width. The order here matches the
        /// order of GetColumnValues, so change both together.
        /// </summary>
        public override Dictionary<string, int> GetColumns()
        {
            Dictionary<string, int> result = new Dictionary<string, int>();

            result.Add("Date/Time", 140);
            result.Add("Sample Id", 100);
            result.Add("mV", 100);
            result.Add("Temperature", 100);
            return result;
        }

        public override List<string> GetColumnValues()
        {
            List<string> columns = new List<string>();

            columns.Add(this.DateTime.ToString());
            columns.Add(this.SampleId);
            columns.Add(this.strValue);
            // Temperature, its unit and its status share one cell, e.g. Temperature 25, unit C and
            // status S give "25 C (S)".
            columns.Add(this.Temperature + " " + this.TemperatureUnit + " (" + this.Status + ")");

            return columns;
        }

        public override Unit GetBaseUnit()
        {
            return Unit.mV;
        }

        public override Unit GetCurrentUnit()
        {
            // Case is ignored, so "MV" also gives Unit.mV. Any other text falls through to
            // Unit.None.
            if (this.ValueUnit.Equals("mV", StringComparison.InvariantCultureIgnoreCase))
                return Unit.mV;

            if (this.ValueUnit.Equals("Rel.mV", StringComparison.InvariantCultureIgnoreCase) ||
                this.ValueUnit.Equals("R.mV", StringComparison.InvariantCultureIgnoreCase))
                return Unit.RmV;

            return Unit.None;
        }
    }
}
