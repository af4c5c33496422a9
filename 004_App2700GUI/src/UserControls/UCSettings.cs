/*
 * Shows one of three settings sub-pages in the content panel, switching between them when the side
 * buttons are clicked and returning to communication settings each time the page is associated
 * with the main form.
 */
using System;
using System.Windows.Forms;
using App2700.GUI.UserControls.Settings;
using Common.Services;

namespace App2700.GUI.UserControls
{
    public partial class UCSettings : App2700UserControl
    {
        /// <summary>
        /// Each sub-page is created once with this control, and the same instance is shown again on
        /// every switch.
        /// </summary>
        private UCChangePassword changePasswordControl = new UCChangePassword();
        private UCManageUsers manageUsersControl = new UCManageUsers();
        private UCCommunicationSettings communicationSettingsControl = new UCCommunicationSettings();

        public UCSettings()
        {
            InitializeComponent();
        }

        public override void OnPageAssociated(MainForm parentForm)
        {
            base.OnPageAssociated(parentForm);

            // The current user's rights are read again on every association, so which buttons are
            // enabled follows the user at that moment.
            radioButtonChangePassword.Enabled = !GlobalData.CurrentUser.IsAnonymousUser;
            radioButtonManageUsers.Enabled = GlobalData.CurrentUser.IsAdminUser;

            radioButtonCommSettings.Checked = true;
            ShowDialog(communicationSettingsControl);
        }

        private void ShowDialog(App2700UserControl dialog)
        {
            ShowPage(panelContent, dialog, ApplicationWindow);
        }

        /// <summary>
        /// The designer wires these handlers to the buttons' Click events, not to a checked-change
        /// event.
        /// </summary>
        private void radioButtonCommSettings_CheckedChanged(object sender, EventArgs e)
        {
            ShowDialog(communicationSettingsControl);
        }

        private void radioButtonChangePassword_CheckedChanged(object sender, EventArgs e)
        {
            ShowDialog(changePasswordControl);
        }

        private void radioButtonManageUsers_CheckedChanged(object sender, EventArgs e)
        {
            ShowDialog(manageUsersControl);
        }


    }
}
