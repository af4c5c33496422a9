/*
 * The page lists the user names from UserManager each time it is shown, with a checkbox on each.
 * Both buttons collect every checked name and pass them to UserManager in one call. They then
 * report how many names were passed. A UserManager is created and disposed for each load or
 * action, so none is kept between clicks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using App2700.Core;

namespace App2700.GUI.UserControls.Settings
{
    /// <summary>
    /// The administrator's list of users, whose passwords can be reset or who can be deleted. A
    /// reset password is set again by the user's next login.
    /// </summary>
    public class UCManageUsers : App2700UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private CheckedListBox checkedListBoxUsers;
        private Label labelInfo;
        private Panel panelActions;
        private GlassyPushButton buttonResetPassword;
        private GlassyPushButton buttonDelete;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelInfo = new System.Windows.Forms.Label();
            this.checkedListBoxUsers = new System.Windows.Forms.CheckedListBox();
            this.panelActions = new System.Windows.Forms.Panel();
            this.buttonResetPassword = new App2700.GUI.GlassyPushButton();
            this.buttonDelete = new App2700.GUI.GlassyPushButton();
            this.groupBox1.SuspendLayout();
            this.panelActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelInfo);
            this.groupBox1.Controls.Add(this.checkedListBoxUsers);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(531, 485);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Users";
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.ForeColor = System.Drawing.Color.Red;
            this.labelInfo.Location = new System.Drawing.Point(20, 300);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(0, 13);
            this.labelInfo.TabIndex = 1;
            // 
            // checkedListBoxUsers
            // 
            this.checkedListBoxUsers.CheckOnClick = true;
            this.checkedListBoxUsers.Location = new System.Drawing.Point(20, 30);
            this.checkedListBoxUsers.Name = "checkedListBoxUsers";
            this.checkedListBoxUsers.Size = new System.Drawing.Size(300, 259);
            this.checkedListBoxUsers.TabIndex = 0;
            // 
            // panelActions
            // 
            this.panelActions.Controls.Add(this.buttonDelete);
            this.panelActions.Controls.Add(this.buttonResetPassword);
            this.panelActions.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelActions.Location = new System.Drawing.Point(531, 0);
            this.panelActions.Name = "panelActions";
            this.panelActions.Size = new System.Drawing.Size(85, 485);
            this.panelActions.TabIndex = 1;
            // 
            // buttonResetPassword
            // 
            this.buttonResetPassword.BackColor = System.Drawing.Color.Transparent;
            this.buttonResetPassword.Caption = "Reset Password";
            this.buttonResetPassword.CaptionAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonResetPassword.DisabledColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.buttonResetPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonResetPassword.ForeColor = System.Drawing.Color.Navy;
            this.buttonResetPassword.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonResetPassword.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonResetPassword.Image = null;
            this.buttonResetPassword.ImageAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonResetPassword.Location = new System.Drawing.Point(7, 7);
            this.buttonResetPassword.Name = "buttonResetPassword";
            this.buttonResetPassword.Size = new System.Drawing.Size(70, 60);
            this.buttonResetPassword.TabIndex = 0;
            this.buttonResetPassword.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonResetPassword.Click += new System.EventHandler(this.buttonResetPassword_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.BackColor = System.Drawing.Color.Transparent;
            this.buttonDelete.Caption = "Delete";
            this.buttonDelete.CaptionAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonDelete.DisabledColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.buttonDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDelete.ForeColor = System.Drawing.Color.Navy;
            this.buttonDelete.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonDelete.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonDelete.Image = null;
            this.buttonDelete.ImageAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonDelete.Location = new System.Drawing.Point(7, 73);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(70, 60);
            this.buttonDelete.TabIndex = 1;
            this.buttonDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // UCManageUsers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panelActions);
            this.Name = "UCManageUsers";
            this.Size = new System.Drawing.Size(616, 485);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelActions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        public UCManageUsers()
        {
            InitializeComponent();
        }

        public override void OnPageAssociated(MainForm parentForm)
        {
            base.OnPageAssociated(parentForm);
            // Clears the message left from the last visit.
            labelInfo.Text = string.Empty;
            LoadUsers();
        }

        private void LoadUsers()
        {
            // The list is cleared before refilling, so showing the page again does not duplicate
            // names.
            checkedListBoxUsers.Items.Clear();
            using (UserManager userManager = new UserManager())
            {
                foreach (string user in userManager.GetUserList())
                {
                    checkedListBoxUsers.Items.Add(user);
                }
            }
        }

        private IList<string> CheckedUsers()
        {
            List<string> users = new List<string>();
            // Only checked entries count, not the highlighted one; CheckOnClick makes a single
            // click toggle the check.
            foreach (object user in checkedListBoxUsers.CheckedItems)
            {
                users.Add((string)user);
            }
            return users;
        }

        private void buttonResetPassword_Click(object sender, EventArgs e)
        {
            // With nothing checked the list is empty, UserManager is still called, and the label
            // reports 0 user(s).
            IList<string> users = CheckedUsers();
            using (UserManager userManager = new UserManager())
            {
                userManager.ResetUserPassword(users);
            }
            // The count is of checked names passed in, not of accounts UserManager changed.
            labelInfo.Text = string.Format("Password reset for {0} user(s); the next login sets it.", users.Count);
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            IList<string> users = CheckedUsers();
            using (UserManager userManager = new UserManager())
            {
                userManager.DeleteUser(users);
            }
            // Reloading drops the deleted names and clears all checks.
            LoadUsers();
            labelInfo.Text = string.Format("{0} user(s) deleted.", users.Count);
        }
    }
}
