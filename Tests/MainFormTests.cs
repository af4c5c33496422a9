/*
 * Drives MainForm the way a user would, through FormDriver's SetText, Click, Find and Pump against
 * named controls, on a fresh data folder for each test. LogIn shows a new form and submits the
 * login panel. LogInWithMeter adds a wait until GlobalData.MeterInfo carries the serial number of
 * the MeterStandIn in use, and the other test classes reuse both helpers. Results are read back
 * from labels, lists and enabled states. Where the form changes stored data, a separate
 * UserManager, GlobalData or the application configuration confirms what was written.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using App2700.Core;
using App2700.GUI;
using Common.Services;
using Xunit;
using static App2700.Tests.FormDriver;

namespace App2700.Tests
{
    /// <summary>
    /// The program's window as a person uses it: log in, see the meter, and the Settings pages.
    /// </summary>
    public class MainFormTests
    {
        public MainFormTests()
        {
            // xUnit builds a new instance for each test, so each test starts with its own user
            // database and with no current user or session.
            TestSetup.NewDataFolder();
        }

        internal static MainForm LogIn(string user, string password)
        {
            MainForm form = new MainForm();
            form.Show();
            SetText(form, "textBoxUserName", user);
            SetText(form, "textBoxPassword", password);
            Click(form, "buttonLogin");
            return form;
        }

        internal static MainForm LogInWithMeter(MeterStandIn meter)
        {
            MainForm form = LogIn("Admin", "admin");
            // MeterStandIn picks a random serial number, so only this meter's info ends the wait
            // of up to 5 seconds, not info left by an earlier meter.
            Assert.True(Pump(() => GlobalData.MeterInfo != null && GlobalData.MeterInfo.SerialNo == meter.SerialNo, 5000));
            return form;
        }

        /// <summary>
        /// Authenticating an unknown name creates that user with the given password, which is how
        /// users are added here without the form.
        /// </summary>
        static void AddUser(string user, string password)
        {
            using (UserManager userManager = new UserManager())
            {
                userManager.AuthenticateUser(user, password);
            }
        }

        [Fact]
        public void LogInAsKnownNewAndAnonymousUserAndRefuseAWrongPassword()
        {
            using (MainForm form = LogIn("Admin", "admin"))
            {
                // The default Admin account exists in a fresh data folder and is allowed to manage
                // users.
                Assert.True(GlobalData.CurrentUser.IsAdminUser);
                Click(form, "radioButtonSettings");
                Assert.False(Find<Panel>(form, "panelLogin").Visible);
                Assert.True(Find<GlassyOptionButton>(form, "radioButtonManageUsers").Enabled);
                form.Close();
            }

            using (MainForm form = LogIn("chemist1", "secret1"))
            {
                // An unknown name logs in as a new user, and the user label says so.
                Assert.Equal("chemist1 (new user)", Find<Label>(form, "labelUser").Text);
                Click(form, "radioButtonSettings");
                Assert.False(Find<GlassyOptionButton>(form, "radioButtonManageUsers").Enabled);
                form.Close();
            }

            // chemist1 exists from the login above, so a different password is refused and the
            // login panel stays visible.
            using (MainForm form = LogIn("chemist1", "wrong1"))
            {
                Assert.Equal("Invalid user password.", Find<Label>(form, "labelLoginError").Text);
                Assert.True(Find<Panel>(form, "panelLogin").Visible);

                // A name containing a space gets the other message, which mentions the user name
                // as well.
                SetText(form, "textBoxUserName", "bad name");
                Click(form, "buttonLogin");
                Assert.Equal("Invalid user name or password.", Find<Label>(form, "labelLoginError").Text);

                // The anonymous user logs in without credentials, and for that user the Change
                // Password option is disabled.
                Click(form, "buttonAnonymous");
                Assert.True(GlobalData.CurrentUser.IsAnonymousUser);
                Click(form, "radioButtonSettings");
                Assert.False(Find<GlassyOptionButton>(form, "radioButtonChangePassword").Enabled);
                form.Close();
            }
        }

        [Fact]
        public void MeterIsShownAndCleared()
        {
            // The form is declared outside the using block so that it outlives the meter and can
            // show its status clearing.
            MainForm form;
            using (MeterStandIn meter = new MeterStandIn())
            {
                form = LogIn("Admin", "admin");
                Label status = Find<Label>(form, "labelMeterStatus");
                Assert.True(Pump(() => status.Text.Contains(meter.SerialNo), 5000), status.Text);
                // The status shows the meter's model along with its serial number.
                Assert.Contains("PC2700", status.Text);
            }

            Label cleared = Find<Label>(form, "labelMeterStatus");
            // Disposing the meter stops its process, and the status falls back to this text within
            // 15 seconds.
            Assert.True(Pump(() => cleared.Text == "No meter connected", 15000), cleared.Text);
            form.Close();
            // The form is not in a using block, so it is closed and disposed here.
            form.Dispose();
        }

        [Fact]
        public void ChangeOnesPassword()
        {
            AddUser("chemist1", "secret1");
            using (MainForm form = LogIn("chemist1", "secret1"))
            {
                Click(form, "radioButtonSettings");
                Click(form, "radioButtonChangePassword");
                SetText(form, "textBoxOldPassword", "secret1");
                SetText(form, "textBoxNewPassword", "better1");
                SetText(form, "textBoxConfirmPassword", "better1");
                Click(form, "buttonSave");
                Assert.Equal("Password changed successfuly.", Find<Label>(form, "labelErrorInfo").Text);
                form.Close();
            }

            using (UserManager userManager = new UserManager())
            {
                // A separate UserManager accepts the new password, so the change was stored and
                // not only shown on the form.
                Assert.Equal("chemist1", userManager.AuthenticateUser("chemist1", "better1").UserName);
            }
        }

        [Fact]
        public void AdminResetsAndDeletesUsers()
        {
            AddUser("chemist1", "secret1");
            AddUser("chemist2", "secret2");
            using (MainForm form = LogIn("Admin", "admin"))
            {
                Click(form, "radioButtonSettings");
                Click(form, "radioButtonManageUsers");
                CheckedListBox users = Find<CheckedListBox>(form, "checkedListBoxUsers");
                // Only the two added users are listed, in this order, and Admin does not appear.
                Assert.Equal(new object[] { "chemist1", "chemist2" }, new System.Collections.ArrayList(users.Items).ToArray());

                // The buttons act on the checked items, so chemist1 is checked alone for the reset
                // and chemist2 alone for the delete.
                users.SetItemChecked(0, true);
                Click(form, "buttonResetPassword");
                users.SetItemChecked(0, false);
                users.SetItemChecked(1, true);
                Click(form, "buttonDelete");
                Assert.Equal(new object[] { "chemist1" }, new System.Collections.ArrayList(users.Items).ToArray());
                form.Close();
            }

            using (UserManager userManager = new UserManager())
            {
                Assert.Equal(new[] { "chemist1" }, userManager.GetUserList());
                // The reset password is set by the next login.
                Assert.False(userManager.AuthenticateUser("chemist1", "another1").IsNewUser);
            }
        }

        [Fact]
        public void CommunicationSettingsTakeEffectOnTheNextCommand()
        {
            using (new MeterStandIn("PC2700"))
            using (MeterStandIn other = new MeterStandIn("DO2700"))
            using (MainForm form = LogIn("Admin", "admin"))
            {
                DeviceManager.CurrentInstance.Stop();
                Click(form, "radioButtonSettings");
                // The port is typed into the combo box's text rather than chosen from its list.
                Find<ComboBox>(form, "comboBoxPort").Text = other.PortPath;
                Find<ComboBox>(form, "comboBoxBaudRate").SelectedItem = "19200";
                Find<NumericUpDown>(form, "numericUpDownSampleInterval").Value = 2;
                Click(form, "buttonSave");
                // Saving copies the values into GlobalData, where they are kept as strings.
                Assert.Equal("Settings saved.", Find<Label>(form, "labelInfo").Text);

                Assert.Equal(other.PortPath, GlobalData.CommPortToUse);
                Assert.Equal("19200", GlobalData.BaudRateToUse);
                Assert.Equal("2", GlobalData.SampleInterval);
                // Saved for the next start as well.
                Assert.Equal(other.PortPath, ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)
                    .AppSettings.Settings["CommPort"].Value);
                // This retrieval is the first command after saving, and the model that answers it
                // shows which port was used.
                DeviceData meter = (DeviceData)DataManager.CurrentInstance.RetrieveSystemInformation();
                Assert.Equal("DO2700", meter.MeterModel);
                form.Close();
            }
        }
    }
}
