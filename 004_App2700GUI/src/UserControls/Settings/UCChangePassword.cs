/*
 * Settings page where the signed-in user changes their password. Save starts disabled, any edit in
 * the three boxes enables it, and a successful change disables it again. On Save, the new password
 * must pass Utility.IsValidPassword and equal the confirmation. Only then is
 * UserManager.ChangeUserPassword called with the current user's name and the old and new
 * passwords. The result or error text goes to labelErrorInfo, and a failure also opens a message
 * box.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using App2700.Core;
using Common.Services;

#endregion

namespace App2700.GUI.UserControls.Settings
{
	/// <summary>
	/// Summary description for UCChangePassword.
	/// </summary>
	public class UCChangePassword : App2700UserControl
	{
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private Label label1;
        private Panel panelActions;
        private Label label3;
        private Label label2;
        /// <summary>
        /// Each password box masks its input and accepts at most 10 characters.
        /// </summary>
        private TextBox textBoxConfirmPassword;
        private TextBox textBoxNewPassword;
        private TextBox textBoxOldPassword;
        private Label labelErrorInfo;
        private GlassyPushButton buttonSave;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        #region Windows Forms Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelErrorInfo = new System.Windows.Forms.Label();
            this.textBoxConfirmPassword = new System.Windows.Forms.TextBox();
            this.textBoxNewPassword = new System.Windows.Forms.TextBox();
            this.textBoxOldPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelActions = new System.Windows.Forms.Panel();
            this.buttonSave = new App2700.GUI.GlassyPushButton();
            this.groupBox1.SuspendLayout();
            this.panelActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelErrorInfo);
            this.groupBox1.Controls.Add(this.textBoxConfirmPassword);
            this.groupBox1.Controls.Add(this.textBoxNewPassword);
            this.groupBox1.Controls.Add(this.textBoxOldPassword);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(531, 485);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // labelErrorInfo
            // 
            this.labelErrorInfo.AutoSize = true;
            this.labelErrorInfo.ForeColor = System.Drawing.Color.Red;
            this.labelErrorInfo.Location = new System.Drawing.Point(20, 154);
            this.labelErrorInfo.Name = "labelErrorInfo";
            this.labelErrorInfo.Size = new System.Drawing.Size(0, 13);
            this.labelErrorInfo.TabIndex = 7;
            // 
            // textBoxConfirmPassword
            // 
            this.textBoxConfirmPassword.Location = new System.Drawing.Point(121, 106);
            this.textBoxConfirmPassword.MaxLength = 10;
            this.textBoxConfirmPassword.Name = "textBoxConfirmPassword";
            this.textBoxConfirmPassword.PasswordChar = '*';
            this.textBoxConfirmPassword.Size = new System.Drawing.Size(169, 20);
            this.textBoxConfirmPassword.TabIndex = 2;
            this.textBoxConfirmPassword.TextChanged += new System.EventHandler(this.textBoxConfirmPassword_TextChanged);
            // 
            // textBoxNewPassword
            // 
            this.textBoxNewPassword.Location = new System.Drawing.Point(121, 67);
            this.textBoxNewPassword.MaxLength = 10;
            this.textBoxNewPassword.Name = "textBoxNewPassword";
            this.textBoxNewPassword.PasswordChar = '*';
            this.textBoxNewPassword.Size = new System.Drawing.Size(169, 20);
            this.textBoxNewPassword.TabIndex = 1;
            this.textBoxNewPassword.TextChanged += new System.EventHandler(this.textBoxNewPassword_TextChanged);
            // 
            // textBoxOldPassword
            // 
            this.textBoxOldPassword.Location = new System.Drawing.Point(121, 30);
            this.textBoxOldPassword.MaxLength = 10;
            this.textBoxOldPassword.Name = "textBoxOldPassword";
            this.textBoxOldPassword.PasswordChar = '*';
            this.textBoxOldPassword.Size = new System.Drawing.Size(169, 20);
            this.textBoxOldPassword.TabIndex = 0;
            this.textBoxOldPassword.TextChanged += new System.EventHandler(this.textBoxOldPassword_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 110);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Confirm Password :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "New Password :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Old Password :";
            // 
            // panelActions
            // 
            this.panelActions.Controls.Add(this.buttonSave);
            this.panelActions.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelActions.Location = new System.Drawing.Point(531, 0);
            this.panelActions.Name = "panelActions";
            this.panelActions.Size = new System.Drawing.Size(85, 485);
            this.panelActions.TabIndex = 1;
            // 
            // buttonSave
            // 
            this.buttonSave.BackColor = System.Drawing.Color.Transparent;
            this.buttonSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonSave.Caption = "Save";
            this.buttonSave.CaptionAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonSave.DisabledColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSave.ForeColor = System.Drawing.Color.Navy;
            this.buttonSave.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonSave.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonSave.Image = global::App2700.GUI.Properties.Resources.Floppy;
            this.buttonSave.ImageAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonSave.Location = new System.Drawing.Point(7, 7);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(70, 60);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // UCChangePassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panelActions);
            this.Name = "UCChangePassword";
            this.Size = new System.Drawing.Size(616, 485);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelActions.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// InitializeComponent must run first because it creates buttonSave, which UpdateSaveStatus
        /// then disables.
        /// </summary>
        public UCChangePassword()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            //Disable Save button
            UpdateSaveStatus(false);
		}

        /// <summary>
        /// Clears any message left from an earlier visit each time the page is associated with the
        /// main form.
        /// </summary>
        public override void OnPageAssociated(App2700.GUI.MainForm parentForm)
        {
            base.OnPageAssociated(parentForm);
            this.labelErrorInfo.Text = string.Empty;
        }

        /// <summary>
        /// The old password is not checked here; it is passed to ChangeUserPassword, and any
        /// failure shows that call's exception text. A new password that fails validation or does
        /// not match the confirmation only sets the label and leaves the boxes as typed.
        /// </summary>
        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            if (Utility.IsValidPassword(textBoxNewPassword.Text) &&
                    textBoxNewPassword.Text.Equals(textBoxConfirmPassword.Text))
            {
                using (UserManager userManager = new UserManager())
                {
                    try
                    {
                        userManager.ChangeUserPassword(GlobalData.CurrentUser.UserName, 
                            textBoxOldPassword.Text, textBoxNewPassword.Text);
                        this.labelErrorInfo.Text = "Password changed successfuly.";
                        // Clearing the boxes fires their TextChanged handlers, which re-enable
                        // Save, so UpdateSaveStatus(false) must come after these lines.
                        this.textBoxNewPassword.Text =  "";
                        this.textBoxConfirmPassword.Text = "";
                        this.textBoxOldPassword.Text = "";
                        this.UpdateSaveStatus(false);
                    }
                    catch (Exception ex)
                    {
                        // The exception text appears both in the label and in a message box, and
                        // the typed passwords are kept so the user can correct them.
                        this.labelErrorInfo.Text = ex.Message;
                        MessageBox.Show(ex.Message, "Change Password Failed", MessageBoxButtons.OK);
                    }  
                }
            }
            else
            {
                this.labelErrorInfo.Text = "Invalid password.";
            }
        }

        private void UpdateSaveStatus(bool status)
        {
            this.buttonSave.Enabled = status;
        }

        /// <summary>
        /// Any edit enables Save, even one that empties the box; validity is checked only on click.
        /// </summary>
        private void textBoxOldPassword_TextChanged(object sender, EventArgs e)
        {
            this.UpdateSaveStatus(true);
        }

        private void textBoxNewPassword_TextChanged(object sender, EventArgs e)
        {
            this.UpdateSaveStatus(true);
        }

        private void textBoxConfirmPassword_TextChanged(object sender, EventArgs e)
        {
            this.UpdateSaveStatus(true); 
        
        }
	}
}
