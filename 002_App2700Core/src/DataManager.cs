using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Library.CommunicationChannels;
using App2700.Commands;
using Common.Services;
using Common.Services.Schemas;
using System.IO;

namespace App2700.Core
{
    /// <summary>
    /// Sends commands to the meter and collects the responses.
    /// </summary>
    public class DataManager : IDisposable
    {
        #region Local Data

        /// <summary>
        /// Created on the first read of CurrentInstance and kept for the life of the process.
        /// </summary>
        static DataManager singletonInstance = null;

        ICommunicationChannel communicationChannel;

        /// <summary>
        /// Decides how DataReceived routes each reply. While it is null, incoming replies are
        /// ignored.
        /// </summary>
        ICommand lastCommand = null;

        AutoResetEvent liveDataReceivedEvent;

        AutoResetEvent offlineDataReceivedEvent;

        AutoResetEvent calibrationDataReceivedEvent;

        AutoResetEvent sysInfoReceivedEvent;

        /// <summary>
        /// A list exists only while an offline retrieval is being collected. Otherwise the field is
        /// null.
        /// </summary>
        IList<DeviceResponse> offlineDataLog;

        DeviceResponse sysInfo;

        DeviceResponse calibrationData;

        /// <summary>
        /// Written by SetRecordingMode and read in the data-received handler, which may run on
        /// another thread.
        /// </summary>
        volatile bool recordingEnabled = false;

        #endregion

        #region Events

        public event OnlineDataReceivedHandler OnlineDataReceived = null;

        #endregion

        #region Construction
        
        /// <summary>
        /// Singleton data manager. Construction is private.
        /// </summary>
        private DataManager()
        {
            // RecreateCommnicationChannel repeats this setup, so the two must be kept in step.
            communicationChannel = ChannelFactory.GetCommunicationChannel(Protocol.RS232);
            communicationChannel.Prompt = ">";
            communicationChannel.DataReceived += new DataReceivedEventHandler(CommunicationChannel_DataReceived);
            communicationChannel.ReadyForNextCommandEvent += new EventHandler(CommunicationChannel_ReadyForNextCommand);

            liveDataReceivedEvent = new AutoResetEvent(false);
            offlineDataReceivedEvent = new AutoResetEvent(false);
            calibrationDataReceivedEvent = new AutoResetEvent(false);            
            sysInfoReceivedEvent = new AutoResetEvent(false);
        }

        /// <summary>
        /// Property to retrieve the only instance of the data manager
        /// </summary>
        public static DataManager CurrentInstance
        {
            get
            {
                if (singletonInstance == null)
                    singletonInstance = new DataManager();

                return singletonInstance;
            }
        }

        #endregion

        #region Protocol events

        /// <summary>
        /// Handler to data received event from the communication channel.
        /// </summary>
        /// <param name="e">Data received event parameters</param>
        private void CommunicationChannel_DataReceived(DataReceivedEventArgs e)
        {
            // Replies that arrive with no pending command are dropped.
            if (lastCommand != null)
            {
                if (lastCommand is IOnlineRetrievalCommand)
                {
                    // A live record is logged only when OnlineDataReceived has a subscriber. With
                    // no subscriber, nothing is written even if recording is enabled.
                    MeasurementData onlineData = lastCommand.ParseResponse(e.ReceivedData) as MeasurementData;
                    if (onlineData != null && OnlineDataReceived != null)
                    {
                        OnlineDataReceived(new OnlineDataReceivedArg(onlineData));
                        if (recordingEnabled)
                            LogOnlineData(onlineData);
                    }
                }
                else if (lastCommand is IOfflineRetrievalCommand)
                {
                    // An offline log arrives as many replies. Each one is added here, lines that
                    // parse to UnknownData are skipped, and the end of the log is signalled by
                    // ReadyForNextCommand.
                    DeviceResponse data = lastCommand.ParseResponse(e.ReceivedData);
                    if (!(data is UnknownData))
                        offlineDataLog.Add(data);
                }
                else if (lastCommand is ICalibrationRetrievalCommand)
                {
                    // Calibration is a single reply, so the waiter is released as soon as it is
                    // parsed.
                    calibrationData = lastCommand.ParseResponse(e.ReceivedData);
                    calibrationDataReceivedEvent.Set();
                }
                else if (lastCommand is ISystemInfoRetrievalCommand)
                {
                    // The waiter is not released here but by the ready event that follows.
                    sysInfo = lastCommand.ParseResponse(e.ReceivedData);
                }
            }
        }

        /// <summary>
        /// Handler to the ready event to accept new commands from the communication channel.
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        private void CommunicationChannel_ReadyForNextCommand(object sender, EventArgs e)
        {
            // Offline and system-info retrievals finish on the ready event. Calibration finishes
            // on its data, and live reading never signals a waiter.
            if (lastCommand != null)
            {
                if (lastCommand is IOfflineRetrievalCommand)
                    offlineDataReceivedEvent.Set();
                else if (lastCommand is ISystemInfoRetrievalCommand)
                    sysInfoReceivedEvent.Set();
            }
        }

        #endregion
    
        #region Private Methods

        /// <summary>
        /// Clear the data retrieved by the previous command.
        /// </summary>
        private void ClearDataMembers()
        {
            // Clearing first means a retrieval that times out returns null, never a result left
            // over from the previous command.
            offlineDataLog = null;
            sysInfo = null;
            calibrationData = null;
        }

        /// <summary>
        /// Log measurement data from the online data reading.
        /// </summary>
        /// <param name="dataRecord">Data record retrieved from online data reading.</param>
        private void LogOnlineData(DeviceResponse dataRecord)
        {
            // The session is registered only when its data file does not exist yet, so the first
            // record creates one registry row.
            string filePath = Path.Combine(GlobalData.UserDataFolder, GlobalData.SessionData.DataFile);
            if (!File.Exists(filePath))
            {
                using (UserManager userManager = new UserManager())
                {
                    userManager.AddSessionToDataRegistry(GlobalData.SessionData);
                }
            }

            // Opened in append mode and closed on each call, so every record adds exactly one
            // line.
            FileStream strm = File.Open(filePath, FileMode.Append);
            StreamWriter writer = new StreamWriter(strm);            
            writer.WriteLine(dataRecord.ReceivedData);
            writer.Close();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Close the communication channel and open a new one.
        /// </summary>
        public void RecreateCommnicationChannel()
        {
            // The old channel is closed before the new one is created. Handlers are attached again
            // to the new channel.
            communicationChannel.CloseChannel();
            communicationChannel = ChannelFactory.GetCommunicationChannel(Protocol.RS232);
            communicationChannel.Prompt = ">";
            communicationChannel.DataReceived += new DataReceivedEventHandler(CommunicationChannel_DataReceived);
            communicationChannel.ReadyForNextCommandEvent += new EventHandler(CommunicationChannel_ReadyForNextCommand);
        }

        /// <summary>
        /// Enable or disable recording online data to the log file.
        /// </summary>
        /// <param name="enable">true to enable recording, false to disable</param>
        public void SetRecordingMode(bool enable)
        {
            recordingEnabled = enable;
        }

        /// <summary>
        /// Start reading online data for the given measurement mode.
        /// </summary>
        /// <param name="mode">Measurement mode to read.</param>
        public void BeginOnlineDataReading(MeasurementMode mode)
        {
            ClearDataMembers();
            ICommand cmd = CommandFactory.GetOnlineDataRetrievalCommand(mode);
            lastCommand = cmd;
            // Returns without waiting. Records arrive later through OnlineDataReceived.
            communicationChannel.SendMessage(cmd.GetCommandString());
        }

        /// <summary>
        /// Stop reading online data.
        /// </summary>
        public void StopOnlineDataReading()
        {
            ClearDataMembers();
            ICommand cmd = CommandFactory.GetStopOnlineDataRetrievalCommand();
            // lastCommand is set only for the send and cleared straight after, so any reply to the
            // stop command or late live data is ignored.
            lastCommand = cmd;
            communicationChannel.SendMessage(cmd.GetCommandString());
            lastCommand = null;
        }

        /// <summary>
        /// Retrieve the offline data log for the given measurement mode.
        /// </summary>
        /// <param name="mode">Measurement mode to retrieve the data log. Valid values are THC and Temperature.</param>
        /// <returns>Returns the data log list.</returns>
        public IList<DeviceResponse> RetrieveOfflineDataLog(MeasurementMode mode)
        {
            ClearDataMembers();
            // The list must exist before the send, because the handler adds replies to it.
            offlineDataLog = new List<DeviceResponse>();
            ICommand cmd = CommandFactory.GetOfflineDataRetrievalCommand(mode);
            lastCommand = cmd;
            communicationChannel.SendMessage(cmd.GetCommandString());            
            // Waits in 5 s slices until a slice ends with no new record. If all records and the
            // ready signal arrive during the first wait, the count has changed, so a second wait
            // runs to its 5 s timeout before the loop ends. With no replies at all, an empty list
            // is returned after 5 s.
            int count = 0;
            do
            {
                count = offlineDataLog.Count;
                WaitHandle.WaitAny(new AutoResetEvent[] { offlineDataReceivedEvent }, 5000, true);
            } while (count != offlineDataLog.Count);            
            // Clearing this stops later stray replies from being added to the list that is
            // returned.
            lastCommand = null;
            return offlineDataLog;
        }

        /// <summary>
        /// Retrieve the calibration data for the given calibration mode.
        /// </summary>
        /// <param name="mode">Calibration mode to retrieve the data for.</param>
        /// <returns>Returns the calibration data.</returns>
        public DeviceResponse RetrieveCalibrationData(CalibrationMode mode)
        {
            ClearDataMembers();
            ICommand cmd = CommandFactory.GetCalibrationDataRetrievalCommand(mode);
            lastCommand = cmd;
            communicationChannel.SendMessage(cmd.GetCommandString());
            // Waits at most 5 s. On timeout the cleared field gives null.
            WaitHandle.WaitAny(new AutoResetEvent[] { calibrationDataReceivedEvent }, 5000, true);
            lastCommand = null;
            return calibrationData;
        }

        /// <summary>
        /// Retrieve system information from the meter
        /// </summary>
        /// <returns>Returns system information about the device.</returns>
        public DeviceResponse RetrieveSystemInformation()
        {
            ClearDataMembers();
            ICommand cmd = CommandFactory.GetSystemInfoRetrievalCommand();
            lastCommand = cmd;
            communicationChannel.SendMessage(cmd.GetCommandString());
            // Waits at most 5 s. On timeout the result is null.
            WaitHandle.WaitAny(new AutoResetEvent[] { sysInfoReceivedEvent }, 5000, true);
            lastCommand = null;
            return sysInfo;
        }

        /// <summary>
        /// Export offline data as the data log to a file.
        /// </summary>
        /// <param name="dataList">List of records to export</param>
        public void SaveOfflineDataLog(IList<DeviceResponse> dataList)
        {
            string filePath = Path.Combine(GlobalData.UserDataFolder, GlobalData.SessionData.DataFile);
            if (!File.Exists(filePath))
            {
                using (UserManager userManager = new UserManager())
                {
                    userManager.AddSessionToDataRegistry(GlobalData.SessionData);
                }
            }

            // FileMode.Create replaces any existing contents with this list. The registry row is
            // added only when the file did not exist.
            FileStream strm = File.Open(filePath, FileMode.Create);
            StreamWriter writer = new StreamWriter(strm);

            foreach (DeviceResponse data in dataList)
            {
                writer.WriteLine(data.ReceivedData);
            }

            writer.Close();
        }

        /// <summary>
        /// Rebuilds the records of a stored session by parsing each line of its data file with the
        /// command that matches the session's modes. A missing file gives an empty list.
        /// </summary>
        public IList<DeviceResponse> RetrieveDataLogHistory(AppSession session)
        {
            IList<DeviceResponse> dataList = new List<DeviceResponse>();

            string filePath = Path.Combine(GlobalData.UserDataFolder, session.DataFile);
            if (File.Exists(filePath))
            {
                FileStream strm = File.Open(filePath, FileMode.Open);
                StreamReader reader = new StreamReader(strm);

                MeasurementMode mode = Utility.GetMeasurementMode(session.MeasurementMode);

                ICommand cmd;
                // Only the exact name of SystemMode.Live selects the live parser. Any other value
                // is parsed as offline data.
                if (session.SystemMode == SystemMode.Live.ToString())
                    cmd = CommandFactory.GetOnlineDataRetrievalCommand(mode);
                else
                    cmd = CommandFactory.GetOfflineDataRetrievalCommand(mode);

                while (!reader.EndOfStream)
                {
                    string data = reader.ReadLine();
                    DeviceResponse record = cmd.ParseResponse(data);
                    // Lines that parse to null are skipped.
                    if (record != null)
                        dataList.Add(record);
                }

            reader.Close();
            }

            return dataList;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases nothing. The channel and wait handles stay as they are.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
