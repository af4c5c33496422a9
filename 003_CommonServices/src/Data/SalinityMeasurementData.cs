/*
 * Salinity measurement record that adds a range field and fixes its mode to Salinity when
 * constructed. It supplies grid headers with widths and row cells in the same order, and reports
 * values in ppm as its base unit.
 */
using System;
using System.Collections.Generic;

namespace Common.Services.Data
{
  public class SalinityMeasurementData : MeasurementData
  {
    public string Range;

    public SalinityMeasurementData()
    {
      mode = MeasurementMode.Salinity;
    }

    public override Dictionary<string, int> GetColumns()
    {
      var list = new Dictionary<string, int>();

      list.Add("Date/Time", 140);
      list.Add("Sample Id", 100);
      list.Add("Value", 100);
      list.Add("Unit", 100);
      list.Add("Range", 100);
      list.Add("Temperature", 100);

      return list;
    }

    public override List<string> GetColumnValues()
    {
      var items = new List<string>();
      items.Add(DateTime.ToString());
      items.Add(SampleId);
      items.Add(strValue);
      items.Add(ValueUnit);
      items.Add(Range);
      // Temperature uses the default float formatting, so 25.5 with unit C gives "25.5 C (" +
      // Status + ")".
      items.Add(Temperature + " " + TemperatureUnit + " (" + Status + ")");

      return items;
    }

    public override float GetBaseValue()
    {
      // Only readings whose unit resolves to ppt are converted to ppm through UnitConverter; ppm
      // readings and any unrecognised unit return Value unchanged.
      return GetCurrentUnit() == Unit.ppt ? UnitConverter.Convert(Value, Unit.ppt, Unit.ppm) : Value;
    }

    public override Unit GetBaseUnit()
    {
      return Unit.ppm;
    }

    public override Unit GetCurrentUnit()
    {
      // Matching ignores case, so "PPT" counts as ppt; other text gives Unit.None, and a null
      // ValueUnit throws.
      if (ValueUnit.Equals("ppt", StringComparison.InvariantCultureIgnoreCase))
      {
        return Unit.ppt;
      }
      else if (ValueUnit.Equals("ppm", StringComparison.InvariantCultureIgnoreCase))
      {
        return Unit.ppm;
      }
      else
      {
        return Unit.None;
      }
    }
  }
}
