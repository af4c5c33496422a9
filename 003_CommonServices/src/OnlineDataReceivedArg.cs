/*
 * Event argument carrying one MeasurementData record, set only by the constructor and exposed
 * read-only to handlers.
 */
using System;

namespace Common.Services
{
  public class OnlineDataReceivedArg : EventArgs
  {
    private MeasurementData measurementData;

    public OnlineDataReceivedArg(MeasurementData data)
    {
      measurementData = data;
    }

    public MeasurementData MeasurementData
    {
      get
      {
        return measurementData;
      }
    }
  }
}
