/*
 * Runs the login panel first. A valid login, or the anonymous button, goes through LogIn, which
 * stores the user, swaps panels, starts DeviceManager and opens the live page. The page buttons
 * all go through ShowPage to App2700UserControl.ShowPage with the content panel. Meter events are
 * forwarded to the UI thread and rebuild the status label from GlobalData.MeterInfo. On close the
 * form stops DeviceManager and drops both subscriptions.
 */
using System;
using System.Windows.Forms;
using App2700.Core;
using App2700.GUI.UserControls;
using Common.Services;
using Common.Services.Exceptions;

namespace App2700.GUI
{
    /// <summary>
    /// The main window: the login first, then the meter's status and the pages picked on the left.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Each page is created once with the form, so ShowPage receives the same instance on every
        /// switch.
        /// </summary>
        private UCLiveData liveDataPage = new UCLiveData();
        private UCDataLog dataLogPage = new UCDataLog();
        private UCCalibration calibrationPage = new UCCalibration();
        private UCSettings settingsPage = new UCSettings();

        public MainForm()
        {
            InitializeComponent();

            // Both events share one handler because the label is rebuilt from GlobalData.MeterInfo
            // either way.
            DeviceManager.CurrentInstance.MeterDetectedEvent += DeviceManager_MeterChanged;
            DeviceManager.CurrentInstance.MeterDisconnectedEvent += DeviceManager_MeterChanged;
        }

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            // The format checks run before UserManager is opened; failing input gets one generic
            // message and no lookup.
            if (!Utility.IsValidUserName(textBoxUserName.Text) || !Utility.IsValidPassword(textBoxPassword.Text))
            {
                labelLoginError.Text = "Invalid user name or password.";
                return;
            }

            try
            {
                // The using block disposes UserManager whether AuthenticateUser returns or throws
                // LoginException.
                using (UserManager userManager = new UserManager())
                {
                    LogIn(userManager.AuthenticateUser(textBoxUserName.Text, textBoxPassword.Text));
                }
            }
            catch (LoginException ex)
            {
                labelLoginError.Text = ex.Message;
            }
        }

        private void buttonAnonymous_Click(object sender, EventArgs e)
        {
            LogIn(UserInfo.AnonymousUser);
        }

        /// <summary>
        /// CurrentUser is set before DeviceManager starts and before any page is shown.
        /// </summary>
        private void LogIn(UserInfo user)
        {
            GlobalData.CurrentUser = user;
            labelUser.Text = user.IsNewUser ? user.UserName + " (new user)" : user.UserName;
            panelLogin.Visible = false;
            panelPages.Visible = true;
            panelContent.Visible = true;

            DeviceManager.CurrentInstance.Start(true);

            // Setting Checked in code raises no Click, so the live page is shown explicitly on the
            // next line.
            radioButtonLive.Checked = true;
            ShowPage(liveDataPage);
        }

        private void ShowPage(App2700UserControl page)
        {
            App2700UserControl.ShowPage(panelContent, page, this);
        }

        private void radioButtonLive_Click(object sender, EventArgs e)
        {
            ShowPage(liveDataPage);
        }

        private void radioButtonDataLog_Click(object sender, EventArgs e)
        {
            ShowPage(dataLogPage);
        }

        private void radioButtonCalibration_Click(object sender, EventArgs e)
        {
            ShowPage(calibrationPage);
        }

        private void radioButtonSettings_Click(object sender, EventArgs e)
        {
            ShowPage(settingsPage);
        }

        /// <summary>
        /// DeviceManager raises its events on a timer thread, so the status is shown on the window's.
        /// </summary>
        private void DeviceManager_MeterChanged(object sender, EventArgs e)
        {
            // BeginInvoke needs a window handle, so events raised before the handle exists are
            // dropped.
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(ShowMeterStatus));
            }
        }

        private void ShowMeterStatus()
        {
            DeviceData meter = GlobalData.MeterInfo;
            // A null MeterInfo restores the designer's default text.
            labelMeterStatus.Text = meter == null ? "No meter connected" :
                string.Format("Meter: {0}   Serial No: {1}", meter.MeterModel, meter.SerialNo);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // DeviceManager is stopped before the handlers are removed.
            DeviceManager.CurrentInstance.Stop();
            DeviceManager.CurrentInstance.MeterDetectedEvent -= DeviceManager_MeterChanged;
            DeviceManager.CurrentInstance.MeterDisconnectedEvent -= DeviceManager_MeterChanged;
            base.OnFormClosed(e);
        }
    }
}
