/*
 * Dissolved-oxygen measurement record that adds salinity to the shared measurement fields and
 * fixes its mode to DOmgl when constructed. GetColumns and GetColumnValues give grid headers with
 * widths and the matching row cells, while the unit methods map the ValueUnit text to Unit values.
 */
using System;
using System.Collections.Generic;


namespace Common.Services.Data
{
  public class DOMglMeasurementData : MeasurementData
  {
    public float Salinity;
    public string SalinityUnit;

    public DOMglMeasurementData()
    {
      mode = MeasurementMode.DOmgl;
    }

    public override Dictionary<string, int> GetColumns()
    {
      var list = new Dictionary<string, int>();
      list.Add("Date/Time", 140);
      list.Add("Sample Id", 100);
      list.Add("Value", 100);
      list.Add("Unit", 100);
      list.Add("Salinity", 100);
      list.Add("Salinity Unit", 100);
      list.Add("Temperature", 100); 
  
      return list;
    }

    public override List<string> GetColumnValues()
    {
      // Cells must stay in the same order as GetColumns; the last one joins temperature, unit and
      // status, e.g. 25 and C give "25 C (" + Status + ")".
      List<string> items = new List<string>();
      items.Add(DateTime.ToString());
      items.Add(SampleId);
      items.Add(strValue);
      items.Add(ValueUnit);
      items.Add(Salinity.ToString());
      items.Add(SalinityUnit);
      items.Add(Temperature.ToString() + " " + TemperatureUnit + " (" + Status + ")");

      return items;
    }



    public override Unit GetBaseUnit()
    {
      return Unit.mgL;
    }

    public override Unit GetCurrentUnit()
    {
      // Unit text is compared ignoring case, so "MG/L" maps to mgL; any other text gives
      // Unit.None, and a null ValueUnit throws.
      if (ValueUnit.Equals("mg/L", StringComparison.InvariantCultureIgnoreCase))
      {
        return Unit.mgL;
      }
      else if (ValueUnit.Equals("%", StringComparison.InvariantCultureIgnoreCase))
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
