using System;
using System.Collections.Generic;

namespace Common.Services
{
  /// <summary>
  /// Holds the raw string received from the device.
  /// </summary>
  public abstract class DeviceResponse
  {
    protected string receivedData;
    public string ReceivedData
    {
      get { return receivedData; }
      set { receivedData = value; }
    }
  }

  /// <summary>
  /// Base reading. Subclasses set mode in their constructor and override the column, value and unit
  /// methods.
  /// </summary>
  public class MeasurementData : DeviceResponse
  {
    public int DataPosition;
    public string SampleId;
    public DateTime DateTime;
    public float Value;
    public string strValue;
    public string ValueUnit;
    public string Status;
    public float Temperature;
    public string TemperatureUnit;

    /// <summary>
    /// This keeps the enum default unless a subclass constructor assigns it.
    /// </summary>
    protected MeasurementMode mode;
    public MeasurementMode Mode
    {
      get { return mode; }
    }

    /// <summary>
    /// This method return the list of columns representing the measurement data with width of each column.
    /// This information is used for data display in grid views
    /// </summary>
    /// <returns></returns>
    public virtual Dictionary<string, int> GetColumns()
    {
      return new Dictionary<string, int>();
    }

    /// <summary>
    /// This method is returns the values of the measurement data which are to be displayed in grid views
    /// The column values returned follow the sequence of the sequence example if the
    /// column list consists of two columns say test and date then the returned list of
    /// strings shoould have two string the first holding the value of test and the second holding
    /// the value of date
    /// </summary>
    /// <returns></returns>
    public virtual List<string> GetColumnValues()
    {
      return new List<string>();
    }

    /// <summary>
    /// This method returns the value after converting into its base SI units
    /// </summary>
    /// <returns></returns>
    public virtual float GetBaseValue()
    {
      return Value;
    }

    /// <summary>
    /// This method returns the base unit of the measuremebt value
    /// </summary>
    /// <returns></returns>
    public virtual Unit GetBaseUnit()
    {
      return Unit.None;
    }

    /// <summary>
    /// This method returns the current unit of the current measurement value
    /// </summary>
    /// <returns></returns>
    public virtual Unit GetCurrentUnit()
    {
      return Unit.None;
    }

    /// <summary>
    /// This method returns the temperaer unit of the measurement
    /// </summary>
    /// <returns></returns>
    public virtual Unit GetTemperatureUnit()
    {
      // Only "F", in any case, maps to Fahrenheit. Any other text, including "", gives Celsius,
      // and null throws.
      return TemperatureUnit.Equals("F", StringComparison.InvariantCultureIgnoreCase)
        ? Unit.F : Unit.C;
    }
  }
}
