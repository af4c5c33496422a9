using System;
using System.Collections.Generic;



namespace Common.Services
{
  /// <summary>
  /// Session record shown as one grid row. GetColumns and GetColumnValues must stay in step, one
  /// value per column, in the same order.
  /// </summary>
  public class AppSession
  {
    public DateTime DateTime;
    public int SessionId;
    public string MeasurementMode;
    public string DataFile;
    public bool IsRecording;
    public string SystemMode;

    public string DeviceInfo;

    /// <summary>
    /// SystemMode stays null here, so the Source cell is null until it is assigned.
    /// </summary>
    public AppSession()
    {
      DateTime = DateTime.Now;
      SessionId = 1;
      MeasurementMode = string.Empty;
      DataFile = string.Empty;
      IsRecording = false;
      DeviceInfo = string.Empty;
    }

    public AppSession(DateTime dateTime, int sessionId, string measurementMode, string dataFile,
      string systemMode, string deviceInfo)
    {
      DateTime = dateTime;
      SessionId = sessionId;
      MeasurementMode = measurementMode;
      DataFile = dataFile;
      IsRecording = false;
      SystemMode = systemMode;
      DeviceInfo = deviceInfo;
    }

    /// <summary>
    /// This method return the list of columns representing the measurement data with width of each column.
    /// This information is used for data display in grid views
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, int> GetColumns()
    {
      // Keys are added in the order GetColumnValues returns its values. Widths are in grid units.
      var list = new Dictionary<string, int>();
      list.Add("Session#", 60);
      list.Add("Mode", 48);
      list.Add("Date/Time", 130);
      list.Add("Source", 50);

      return list;
    }

    /// <summary>
    /// This method is returns the values of the measurement data which are to be displayed in grid views
    /// The column values returned follow the sequence of the sequence example if the
    /// column list consists of two columns say test and date then the returned list of
    /// strings shoould have two string the first holding the value of test and the second holding
    /// the value of date
    /// </summary>
    /// <returns></returns>
    public List<string> GetColumnValues()
    {
      var itemsa = new List<string>();
      itemsa.Add(SessionId.ToString());
      // MeasurementMode must hold a MeasurementMode enum name. Enum.Parse throws on an empty or
      // unknown string.
      itemsa.Add(Utility.GetMeasurementModeDisplayName(Utility.GetMeasurementMode(MeasurementMode)));
      itemsa.Add(DateTime.ToString());
      itemsa.Add(SystemMode);

      return itemsa;
    }
  }
}
