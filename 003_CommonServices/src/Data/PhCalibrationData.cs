/*
 * Holds a pH calibration result and turns it into label-to-text pairs for display, joining the pH
 * and slope lists into comma-separated strings.
 */
using System;
using System.Collections.Generic;

namespace Common.Services.Data
{
  public class PhCalibrationData : CalibrationData
  {
    public string BufferGroup;
    public string Offset;
    public string CalTemperature;
    public int NoOfCalDonePoints;
    public List<string> CalPhValues;
    public List<string> CalSlopeValues;

    public override Dictionary<string, string> GetDataValues()
    {
      var dict = new Dictionary<string, string>();
      dict.Add("Cal Date/Time", CalDateTime);
      dict.Add("Buffer  Group", BufferGroup);
      dict.Add("Offset", Offset);
      dict.Add("Cal Temperature", CalTemperature);
      dict.Add("No.Of Cal Done Points", NoOfCalDonePoints.ToString());

      // Each value gets ", " appended and TrimEnd strips the final separator: ["4.01","7.00"]
      // gives "4.01, 7.00", an empty list gives "", and a null list throws.
      var strVal = string.Empty;
      foreach (var s in CalPhValues)
      {
        strVal += s + ", ";
      }
      dict.Add("Cal Ph Values", strVal.TrimEnd(new char[] { ',', ' ' }));

      strVal = string.Empty;
      foreach (var s in CalSlopeValues)
      {
        strVal += s + ", ";
      }
      dict.Add("Cal Slope Values in %", strVal.TrimEnd(new char[] { ',', ' ' }));

      return dict;
    }
  }
}
