/*
 * Polls for a connected meter on a one-shot timer. Each tick asks DataManager for system
 * information, unless a check is already running, and compares a DeviceData reply with the last
 * meter seen. When that changes, it updates GlobalData and raises the detected or disconnected
 * event. The handler restarts the timer itself after each check while checking is enabled. Start
 * can run the first check at once on a background worker. Callers reach the single instance
 * through CurrentInstance.
 */
using System;
using System.Timers;
using System.Threading;
using System.ComponentModel;
using Library.CommunicationChannels;
using Common.Services;

namespace App2700.Core
{
    /// <summary>
    /// Periodically checks for a connected meter and raises detection events.
    /// </summary>
    public class DeviceManager
    {
        #region Local Data

        static DeviceManager singletonObject = null;

        System.Timers.Timer deviceTimer;

        /// <summary>
        /// Last meter seen. Null means none is known, so the next DeviceData reply counts as a new
        /// detection.
        /// </summary>
        DeviceData currentlyConnectedMeter = null;

        /// <summary>
        /// Set under the lock on deviceTimer and cleared after the check, so a tick that arrives
        /// mid-check skips its own check.
        /// </summary>
        bool commandInProgress = false;

        /// <summary>
        /// Read at the end of each handler run to decide whether to restart the timer; Stop clears
        /// it.
        /// </summary>
        volatile bool checkingEnabled = false;

        #endregion

        #region Events

        public event EventHandler MeterDetectedEvent;

        public event EventHandler MeterDisconnectedEvent;

        #endregion

        #region Construction
        
        private DeviceManager()
        {
            deviceTimer = new System.Timers.Timer(5000d);
            // With AutoReset off, the timer fires once per Start. The handler restarts it after a
            // check finishes, so the 5000 ms gap is counted from the end of the previous check.
            deviceTimer.AutoReset = false;
            deviceTimer.Elapsed += new ElapsedEventHandler(DeviceTimer_Handler);
        }

        /// <summary>
        /// Property to retrieve the only instance of the device manager
        /// </summary>
        public static DeviceManager CurrentInstance
        {
            get
            {
                if (singletonObject == null)
                    singletonObject = new DeviceManager();
                return singletonObject;
            }
        }

        #endregion

        #region Properties
        #endregion

        #region Private Methods

        private void OnMeterDetectedEvent()
        {
            if (MeterDetectedEvent != null)
                MeterDetectedEvent(this, EventArgs.Empty);
        }

        private void OnMeterDisconnectedEvent()
        {
            if (MeterDisconnectedEvent != null)
                MeterDisconnectedEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs the first check on the worker thread, so Start(true) returns without waiting for
        /// the meter's reply.
        /// </summary>
        private void StartDeviceTimer(object sender, DoWorkEventArgs e)
        {
            DeviceTimer_Handler(null, null);
        }

        private void DeviceTimer_Handler(Object sender, ElapsedEventArgs arg)
        {
            // The check and the set are one step, so two handlers never check at once.
            bool checkNow = false;
            lock (deviceTimer)
            {
                if (commandInProgress == false)
                {
                    commandInProgress = true;
                    checkNow = true;
                }
            }
            if (checkNow)
            {
                DeviceResponse retData = null;
                try
                {
                    // Any exception is treated like no reply and leads to the else branch below.
                    retData = DataManager.CurrentInstance.RetrieveSystemInformation();
                }
                catch (Exception) {}

                DeviceData deviceData = retData as DeviceData;
                if (deviceData != null)
                {
                    // A reply from a different meter raises a new detection with no disconnected
                    // event in between.
                    if (currentlyConnectedMeter == null || !currentlyConnectedMeter.IsSameDevice(deviceData))
                    {
                        if (GlobalData.SessionData != null)
                            GlobalData.SessionData.DeviceInfo = deviceData.ReceivedData;

                        GlobalData.MeterInfo = deviceData;
                        currentlyConnectedMeter = deviceData;
                        OnMeterDetectedEvent();
                    }
                }
                else
                {
                    // Only a change from connected to not connected raises the event; repeated
                    // failed polls while disconnected do nothing.
                    if (currentlyConnectedMeter != null)
                    {
                        currentlyConnectedMeter = null;

                        if (GlobalData.SessionData != null)
                            GlobalData.SessionData.DeviceInfo = string.Empty;

                        GlobalData.MeterInfo = null;
                        OnMeterDisconnectedEvent();
                    }
                }

                commandInProgress = false;
            }

            // A check that was under way when Stop was called does not start the timer again.
            if (checkingEnabled)
                deviceTimer.Start();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Start checking for a connected meter, either immediately or after the timer interval.
        /// </summary>
        public void Start(bool immediate)
        {
            checkingEnabled = true;
            if (immediate)
            {
                BackgroundWorker deviceThread = new BackgroundWorker();
                deviceThread.DoWork += new DoWorkEventHandler(StartDeviceTimer);
                // The timer is not started here; the handler starts it once this first check ends.
                deviceThread.RunWorkerAsync();
            }
            else
                deviceTimer.Start();
        }

        /// <summary>
        /// Stop checking for a connected meter.
        /// </summary>
        public void Stop()
        {
            checkingEnabled = false;
            deviceTimer.Stop();
        }

        #endregion
    }
}
