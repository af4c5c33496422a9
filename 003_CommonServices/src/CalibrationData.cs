/*
 * Base calibration record whose empty GetDataValues map subclasses override with labelled values.
 */
using System.Collections.Generic;	

namespace Common.Services
{
  public class CalibrationData : DeviceResponse
  {
    public string CalDateTime;

    public virtual Dictionary<string, string> GetDataValues()
    {
      return new Dictionary<string, string>();
    }
  }
}
