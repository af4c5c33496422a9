namespace App2700.GUI.UserControls
{
    partial class UCSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCSettings));
            this.panelSubCategories = new System.Windows.Forms.Panel();
            this.radioButtonManageUsers = new GlassyOptionButton();
            this.radioButtonChangePassword = new GlassyOptionButton();
            this.radioButtonCommSettings = new GlassyOptionButton();
            this.panelContent = new System.Windows.Forms.Panel();
            this.panelSubCategories.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSubCategories
            // 
            this.panelSubCategories.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panelSubCategories.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelSubCategories.BackgroundImage")));
            this.panelSubCategories.Controls.Add(this.radioButtonManageUsers);
            this.panelSubCategories.Controls.Add(this.radioButtonChangePassword);
            this.panelSubCategories.Controls.Add(this.radioButtonCommSettings);
            this.panelSubCategories.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSubCategories.Location = new System.Drawing.Point(0, 0);
            this.panelSubCategories.Name = "panelSubCategories";
            this.panelSubCategories.Size = new System.Drawing.Size(178, 517);
            this.panelSubCategories.TabIndex = 0;
            // 
            // radioButtonManageUsers
            // 
            this.radioButtonManageUsers.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonManageUsers.Caption = "Manage Users";
            this.radioButtonManageUsers.CaptionAligment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonManageUsers.Checked = false;
            this.radioButtonManageUsers.DisabledColor = System.Drawing.Color.Gray;
            this.radioButtonManageUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonManageUsers.ForeColor = System.Drawing.Color.MediumBlue;
            this.radioButtonManageUsers.HighlightCaptionColor = System.Drawing.Color.White;
            this.radioButtonManageUsers.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.radioButtonManageUsers.Image = null;
            this.radioButtonManageUsers.ImageAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonManageUsers.Location = new System.Drawing.Point(7, 75);
            this.radioButtonManageUsers.Name = "radioButtonManageUsers";
            this.radioButtonManageUsers.Size = new System.Drawing.Size(164, 28);
            this.radioButtonManageUsers.TabIndex = 20;
            this.radioButtonManageUsers.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radioButtonManageUsers.Click += new System.EventHandler(this.radioButtonManageUsers_CheckedChanged);
            // 
            // radioButtonChangePassword
            // 
            this.radioButtonChangePassword.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonChangePassword.Caption = "Change Password";
            this.radioButtonChangePassword.CaptionAligment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonChangePassword.Checked = false;
            this.radioButtonChangePassword.DisabledColor = System.Drawing.Color.Gray;
            this.radioButtonChangePassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonChangePassword.ForeColor = System.Drawing.Color.MediumBlue;
            this.radioButtonChangePassword.HighlightCaptionColor = System.Drawing.Color.White;
            this.radioButtonChangePassword.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.radioButtonChangePassword.Image = null;
            this.radioButtonChangePassword.ImageAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonChangePassword.Location = new System.Drawing.Point(7, 41);
            this.radioButtonChangePassword.Name = "radioButtonChangePassword";
            this.radioButtonChangePassword.Size = new System.Drawing.Size(164, 28);
            this.radioButtonChangePassword.TabIndex = 19;
            this.radioButtonChangePassword.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radioButtonChangePassword.Click += new System.EventHandler(this.radioButtonChangePassword_CheckedChanged);
            // 
            // radioButtonCommSettings
            // 
            this.radioButtonCommSettings.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonCommSettings.Caption = "Communication Settings";
            this.radioButtonCommSettings.CaptionAligment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonCommSettings.Checked = true;
            this.radioButtonCommSettings.DisabledColor = System.Drawing.Color.Gray;
            this.radioButtonCommSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonCommSettings.ForeColor = System.Drawing.Color.MediumBlue;
            this.radioButtonCommSettings.HighlightCaptionColor = System.Drawing.Color.White;
            this.radioButtonCommSettings.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.radioButtonCommSettings.Image = null;
            this.radioButtonCommSettings.ImageAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonCommSettings.Location = new System.Drawing.Point(7, 7);
            this.radioButtonCommSettings.Name = "radioButtonCommSettings";
            this.radioButtonCommSettings.Size = new System.Drawing.Size(164, 28);
            this.radioButtonCommSettings.TabIndex = 18;
            this.radioButtonCommSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radioButtonCommSettings.Click += new System.EventHandler(this.radioButtonCommSettings_CheckedChanged);
            // 
            // panelContent
            // 
            this.panelContent.BackColor = System.Drawing.Color.Transparent;
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(178, 0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Padding = new System.Windows.Forms.Padding(5, 0, 0, 5);
            this.panelContent.Size = new System.Drawing.Size(541, 517);
            this.panelContent.TabIndex = 1;
            // 
            // UCSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelSubCategories);
            this.Name = "UCSettings";
            this.Size = new System.Drawing.Size(719, 517);
            this.panelSubCategories.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelSubCategories;
        private System.Windows.Forms.Panel panelContent;
        private GlassyOptionButton radioButtonManageUsers;
        private GlassyOptionButton radioButtonChangePassword;
        private GlassyOptionButton radioButtonCommSettings;
    }
}
