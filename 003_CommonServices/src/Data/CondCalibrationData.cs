/*
 * Holds a conductivity calibration result and turns it into label-to-text pairs for display,
 * joining each value list into one comma-separated string.
 */
using System;
using System.Collections.Generic;

namespace Common.Services.Data
{
  public class CondCalibrationData : CalibrationData
  {
    public string CellConstant;
    public string CalTemperature;
    public int NoOfCalDonePoints;
    public List<string> CalCondValues;
    public List<string> CalRange;
    public List<string> CalFactorValues;

    public override Dictionary<string, string> GetDataValues()
    {
      var dict = new Dictionary<string, string>();
      dict.Add("Cal Date/Time", CalDateTime);
      dict.Add("Cell Constant", CellConstant);
      dict.Add("Cal Temperature", CalTemperature);
      dict.Add("No.Of Cal Done Points", NoOfCalDonePoints.ToString());

      // Each item gets ", " appended and TrimEnd strips the final separator, so ["1.41","12.88"]
      // gives "1.41, 12.88" and an empty list gives "". Null lists make foreach throw.
      string strVal = string.Empty;
      foreach (string s in CalCondValues)
      {
        strVal += s + ", ";
      }
      dict.Add("Cal Conductivity Values", strVal.TrimEnd(new char[] { ',', ' ' }));

      strVal = string.Empty;
      foreach (string s in CalFactorValues)
      {
        strVal += s + ", ";
      }
      dict.Add("Cal Factor Values", strVal.TrimEnd(new char[] { ',', ' ' }));

      return dict;
    }
  }
}
