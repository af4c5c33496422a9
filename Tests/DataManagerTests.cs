/*
 * These tests drive DataManager and DeviceManager through their shared CurrentInstance against a
 * MeterStandIn, which is disposed to end each exchange. They cover meter detection and loss, live
 * readings recorded into a session, a stored log saved as a session, and the last calibration for
 * each mode. Recorded and saved sessions are then read back through UserManager and
 * DataManager.RetrieveDataLogHistory and compared with what arrived. Results are compared field by
 * field.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using App2700.Core;
using Common.Services;
using Common.Services.Data;
using Xunit;

namespace App2700.Tests
{
    /// <summary>
    /// DataManager and DeviceManager against the meter stand-in on a pseudo-terminal.
    /// </summary>
    public class DataManagerTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with an empty data folder
        /// and a signed-in user. This is why the history checks below can expect exactly one
        /// session.
        /// </summary>
        public DataManagerTests()
        {
            TestSetup.NewDataFolder();
            using (UserManager userManager = new UserManager())
            {
                GlobalData.CurrentUser = userManager.AuthenticateUser("chemist1", "secret1");
            }
        }

        /// <summary>
        /// Fills in the next session of the day for the given modes; the data file name joins id
        /// and modes, for example "&lt;id&gt;_pH_Live.txt".
        /// </summary>
        static AppSession NewSession(MeasurementMode mode, SystemMode systemMode)
        {
            using (UserManager userManager = new UserManager())
            {
                AppSession session = userManager.RetrieveNextSessionInfoToday();
                session.MeasurementMode = mode.ToString();
                session.SystemMode = systemMode.ToString();
                session.DataFile = string.Format("{0}_{1}_{2}.txt", session.SessionId, mode, systemMode);
                return session;
            }
        }

        [Fact]
        public void MeterIsDetectedThenSeenToGo()
        {
            int detected = 0, disconnected = 0;
            // The managers are shared instances, so handlers are removed and the device manager is
            // stopped in finally; otherwise later tests would still be counted or the meter would
            // keep being watched.
            DeviceManager deviceManager = DeviceManager.CurrentInstance;
            // The counters use Interlocked so that an increment is not lost whichever thread
            // raises the event.
            System.EventHandler onDetected = (s, e) => Interlocked.Increment(ref detected);
            System.EventHandler onDisconnected = (s, e) => Interlocked.Increment(ref disconnected);
            deviceManager.MeterDetectedEvent += onDetected;
            deviceManager.MeterDisconnectedEvent += onDisconnected;
            try
            {
                using (MeterStandIn meter = new MeterStandIn("DO2700"))
                {
                    deviceManager.Start(true);
                    Assert.True(MeterStandIn.WaitFor(() => detected == 1, 5000));
                    Assert.Equal("DO2700", GlobalData.MeterInfo.MeterModel);
                    Assert.Equal(meter.SerialNo, GlobalData.MeterInfo.SerialNo);
                }

                // Disposing the meter must raise exactly one disconnect within 15 seconds and
                // clear MeterInfo.
                Assert.True(MeterStandIn.WaitFor(() => disconnected == 1, 15000));
                Assert.Null(GlobalData.MeterInfo);
            }
            finally
            {
                deviceManager.Stop();
                deviceManager.MeterDetectedEvent -= onDetected;
                deviceManager.MeterDisconnectedEvent -= onDisconnected;
            }
        }

        [Fact]
        public void LiveReadingsArriveUntilStoppedAndAreRecordedAsASession()
        {
            List<MeasurementData> readings = new List<MeasurementData>();
            // The list is locked when each reading is added, because readings arrive through the
            // event while the test thread polls the count.
            OnlineDataReceivedHandler onReading = arg => { lock (readings) readings.Add(arg.MeasurementData); };
            DataManager dataManager = DataManager.CurrentInstance;
            dataManager.OnlineDataReceived += onReading;
            try
            {
                using (new MeterStandIn())
                {
                    GlobalData.SessionData = NewSession(MeasurementMode.pH, SystemMode.Live);
                    // Recording is switched on before reading starts and off only after reading
                    // stops, so every reading the handler sees should also be written to the
                    // session. The pause lets the work that follows the stop finish before the
                    // meter is disposed.
                    dataManager.SetRecordingMode(true);
                    dataManager.BeginOnlineDataReading(MeasurementMode.pH);
                    Assert.True(MeterStandIn.WaitFor(() => readings.Count >= 2, 5000));
                    dataManager.StopOnlineDataReading();
                    dataManager.SetRecordingMode(false);
                    Thread.Sleep(1500);
                }
            }
            finally
            {
                dataManager.OnlineDataReceived -= onReading;
            }

            // The count is taken after the handler is removed, so it cannot change before it is
            // compared with the stored history.
            int count = readings.Count;
            Assert.All(readings, r => Assert.IsType<PhMeasurementData>(r));
            // Two successive readings carry different sample ids.
            Assert.NotEqual(readings[0].SampleId, readings[1].SampleId);

            using (UserManager userManager = new UserManager())
            {
                AppSession recorded = userManager.RetrieveDataLogHistory().Single();
                Assert.Equal("pH", recorded.MeasurementMode);
                Assert.Equal("Live", recorded.SystemMode);

                IList<DeviceResponse> history = dataManager.RetrieveDataLogHistory(recorded);
                Assert.Equal(count, history.Count);
                // Readings are compared by their value text, in arrival order.
                Assert.Equal(readings.Select(r => r.strValue), history.Cast<MeasurementData>().Select(r => r.strValue));
            }
        }

        [Fact]
        public void StoredLogIsRetrievedAndSavedAsASession()
        {
            IList<DeviceResponse> log;
            using (new MeterStandIn())
            {
                log = DataManager.CurrentInstance.RetrieveOfflineDataLog(MeasurementMode.Conductivity);
            }

            // The conductivity log holds three entries, at positions 1 to 3, each with range R3.
            Assert.Equal(3, log.Count);
            Assert.All(log, r => Assert.Equal("R3", ((CondMeasurementData)r).Range));
            Assert.Equal(new[] { 1, 2, 3 }, log.Cast<MeasurementData>().Select(r => r.DataPosition));

            // SaveOfflineDataLog works with the current session, so the session is set first; its
            // data file must then exist under UserDataFolder.
            GlobalData.SessionData = NewSession(MeasurementMode.Conductivity, SystemMode.Saved);
            DataManager.CurrentInstance.SaveOfflineDataLog(log);

            using (UserManager userManager = new UserManager())
            {
                AppSession saved = userManager.RetrieveDataLogHistory().Single();
                Assert.Equal("Saved", saved.SystemMode);
                Assert.True(File.Exists(Path.Combine(GlobalData.UserDataFolder, saved.DataFile)));
                IList<DeviceResponse> history = DataManager.CurrentInstance.RetrieveDataLogHistory(saved);
                // Saved entries must read back with the same raw text, in the same order.
                Assert.Equal(log.Select(r => r.ReceivedData), history.Select(r => r.ReceivedData));
                Assert.All(history, r => Assert.IsType<CondMeasurementData>(r));
            }
        }

        [Fact]
        public void LastCalibrationIsRetrievedForEveryMode()
        {
            Dictionary<CalibrationMode, DeviceResponse> calibrations = new Dictionary<CalibrationMode, DeviceResponse>();
            using (new MeterStandIn())
            {
                foreach (CalibrationMode mode in new[] { CalibrationMode.pH, CalibrationMode.mV, CalibrationMode.Ion,
                    CalibrationMode.Conductivity, CalibrationMode.TDS, CalibrationMode.Salinity,
                    CalibrationMode.Resistivity, CalibrationMode.DOmgl, CalibrationMode.DOPercent })
                {
                    // All nine modes are read during one meter's lifetime.
                    calibrations[mode] = DataManager.CurrentInstance.RetrieveCalibrationData(mode);
                }
            }

            Assert.All(calibrations.Values, c => Assert.IsAssignableFrom<CalibrationData>(c));
            CondCalibrationData cond = (CondCalibrationData)calibrations[CalibrationMode.Conductivity];
            // Two conductivity points have been calibrated, and each is shown as value plus unit.
            Assert.Equal(2, cond.NoOfCalDonePoints);
            Assert.Equal(new[] { "84 uS", "1413 uS" }, cond.CalCondValues);
            DOMglCalibrationData dissolvedOxygen = (DOMglCalibrationData)calibrations[CalibrationMode.DOmgl];
            Assert.Equal("8.26 mg/L", dissolvedOxygen.CalValues);
            Assert.Equal("760 mmHg", dissolvedOxygen.CalPressure);
            Assert.IsType<DOPercentCalibrationData>(calibrations[CalibrationMode.DOPercent]);
        }
    }
}
