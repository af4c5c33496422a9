namespace App2700.GUI
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panelHeader = new System.Windows.Forms.Panel();
            this.labelMeterStatus = new System.Windows.Forms.Label();
            this.labelUser = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panelLogin = new System.Windows.Forms.Panel();
            this.labelLoginError = new System.Windows.Forms.Label();
            this.buttonAnonymous = new App2700.GUI.GlassyPushButton();
            this.buttonLogin = new App2700.GUI.GlassyPushButton();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelUserName = new System.Windows.Forms.Label();
            this.panelPages = new System.Windows.Forms.Panel();
            this.radioButtonLive = new App2700.GUI.GlassyOptionButton();
            this.radioButtonDataLog = new App2700.GUI.GlassyOptionButton();
            this.radioButtonCalibration = new App2700.GUI.GlassyOptionButton();
            this.radioButtonSettings = new App2700.GUI.GlassyOptionButton();
            this.panelContent = new System.Windows.Forms.Panel();
            this.panelHeader.SuspendLayout();
            this.panelLogin.SuspendLayout();
            this.panelPages.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panelHeader.Controls.Add(this.labelMeterStatus);
            this.panelHeader.Controls.Add(this.labelUser);
            this.panelHeader.Controls.Add(this.labelTitle);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(900, 48);
            this.panelHeader.TabIndex = 0;
            // 
            // labelMeterStatus
            // 
            this.labelMeterStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMeterStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMeterStatus.ForeColor = System.Drawing.Color.MediumBlue;
            this.labelMeterStatus.Location = new System.Drawing.Point(520, 6);
            this.labelMeterStatus.Name = "labelMeterStatus";
            this.labelMeterStatus.Size = new System.Drawing.Size(370, 18);
            this.labelMeterStatus.TabIndex = 2;
            this.labelMeterStatus.Text = "No meter connected";
            this.labelMeterStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelUser
            // 
            this.labelUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelUser.ForeColor = System.Drawing.Color.Navy;
            this.labelUser.Location = new System.Drawing.Point(520, 26);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(370, 16);
            this.labelUser.TabIndex = 1;
            this.labelUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.ForeColor = System.Drawing.Color.MediumBlue;
            this.labelTitle.Location = new System.Drawing.Point(10, 10);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(90, 25);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "App2700";
            // 
            // panelLogin
            // 
            this.panelLogin.Controls.Add(this.labelLoginError);
            this.panelLogin.Controls.Add(this.buttonAnonymous);
            this.panelLogin.Controls.Add(this.buttonLogin);
            this.panelLogin.Controls.Add(this.textBoxPassword);
            this.panelLogin.Controls.Add(this.textBoxUserName);
            this.panelLogin.Controls.Add(this.labelPassword);
            this.panelLogin.Controls.Add(this.labelUserName);
            this.panelLogin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLogin.Location = new System.Drawing.Point(0, 48);
            this.panelLogin.Name = "panelLogin";
            this.panelLogin.Size = new System.Drawing.Size(900, 592);
            this.panelLogin.TabIndex = 1;
            // 
            // labelLoginError
            // 
            this.labelLoginError.AutoSize = true;
            this.labelLoginError.ForeColor = System.Drawing.Color.Red;
            this.labelLoginError.Location = new System.Drawing.Point(300, 250);
            this.labelLoginError.Name = "labelLoginError";
            this.labelLoginError.Size = new System.Drawing.Size(0, 13);
            this.labelLoginError.TabIndex = 6;
            // 
            // buttonAnonymous
            // 
            this.buttonAnonymous.BackColor = System.Drawing.Color.Transparent;
            this.buttonAnonymous.Caption = "Anonymous";
            this.buttonAnonymous.CaptionAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonAnonymous.DisabledColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.buttonAnonymous.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAnonymous.ForeColor = System.Drawing.Color.Navy;
            this.buttonAnonymous.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonAnonymous.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonAnonymous.Image = null;
            this.buttonAnonymous.ImageAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonAnonymous.Location = new System.Drawing.Point(460, 206);
            this.buttonAnonymous.Name = "buttonAnonymous";
            this.buttonAnonymous.Size = new System.Drawing.Size(140, 30);
            this.buttonAnonymous.TabIndex = 5;
            this.buttonAnonymous.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.buttonAnonymous.Click += new System.EventHandler(this.buttonAnonymous_Click);
            // 
            // buttonLogin
            // 
            this.buttonLogin.BackColor = System.Drawing.Color.Transparent;
            this.buttonLogin.Caption = "Log In";
            this.buttonLogin.CaptionAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonLogin.DisabledColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.buttonLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonLogin.ForeColor = System.Drawing.Color.Navy;
            this.buttonLogin.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonLogin.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonLogin.Image = null;
            this.buttonLogin.ImageAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonLogin.Location = new System.Drawing.Point(300, 206);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(140, 30);
            this.buttonLogin.TabIndex = 4;
            this.buttonLogin.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(400, 160);
            this.textBoxPassword.MaxLength = 10;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(200, 20);
            this.textBoxPassword.TabIndex = 3;
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(400, 120);
            this.textBoxUserName.MaxLength = 20;
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(200, 20);
            this.textBoxUserName.TabIndex = 1;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(300, 163);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(59, 13);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Password :";
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.Location = new System.Drawing.Point(300, 123);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(66, 13);
            this.labelUserName.TabIndex = 0;
            this.labelUserName.Text = "User Name :";
            // 
            // panelPages
            // 
            this.panelPages.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panelPages.Controls.Add(this.radioButtonSettings);
            this.panelPages.Controls.Add(this.radioButtonCalibration);
            this.panelPages.Controls.Add(this.radioButtonDataLog);
            this.panelPages.Controls.Add(this.radioButtonLive);
            this.panelPages.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPages.Location = new System.Drawing.Point(0, 48);
            this.panelPages.Name = "panelPages";
            this.panelPages.Size = new System.Drawing.Size(160, 592);
            this.panelPages.TabIndex = 2;
            this.panelPages.Visible = false;
            // 
            // radioButtonLive
            // 
            this.radioButtonLive.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonLive.Caption = "Live Data";
            this.radioButtonLive.CaptionAligment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonLive.Checked = false;
            this.radioButtonLive.DisabledColor = System.Drawing.Color.Gray;
            this.radioButtonLive.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonLive.ForeColor = System.Drawing.Color.MediumBlue;
            this.radioButtonLive.HighlightCaptionColor = System.Drawing.Color.White;
            this.radioButtonLive.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.radioButtonLive.Image = null;
            this.radioButtonLive.ImageAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonLive.Location = new System.Drawing.Point(7, 7);
            this.radioButtonLive.Name = "radioButtonLive";
            this.radioButtonLive.Size = new System.Drawing.Size(146, 28);
            this.radioButtonLive.TabIndex = 1;
            this.radioButtonLive.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radioButtonLive.Click += new System.EventHandler(this.radioButtonLive_Click);
            // 
            // radioButtonDataLog
            // 
            this.radioButtonDataLog.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonDataLog.Caption = "Data Log";
            this.radioButtonDataLog.CaptionAligment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonDataLog.Checked = false;
            this.radioButtonDataLog.DisabledColor = System.Drawing.Color.Gray;
            this.radioButtonDataLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonDataLog.ForeColor = System.Drawing.Color.MediumBlue;
            this.radioButtonDataLog.HighlightCaptionColor = System.Drawing.Color.White;
            this.radioButtonDataLog.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.radioButtonDataLog.Image = null;
            this.radioButtonDataLog.ImageAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonDataLog.Location = new System.Drawing.Point(7, 41);
            this.radioButtonDataLog.Name = "radioButtonDataLog";
            this.radioButtonDataLog.Size = new System.Drawing.Size(146, 28);
            this.radioButtonDataLog.TabIndex = 2;
            this.radioButtonDataLog.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radioButtonDataLog.Click += new System.EventHandler(this.radioButtonDataLog_Click);
            // 
            // radioButtonCalibration
            // 
            this.radioButtonCalibration.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonCalibration.Caption = "Calibration";
            this.radioButtonCalibration.CaptionAligment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonCalibration.Checked = false;
            this.radioButtonCalibration.DisabledColor = System.Drawing.Color.Gray;
            this.radioButtonCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonCalibration.ForeColor = System.Drawing.Color.MediumBlue;
            this.radioButtonCalibration.HighlightCaptionColor = System.Drawing.Color.White;
            this.radioButtonCalibration.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.radioButtonCalibration.Image = null;
            this.radioButtonCalibration.ImageAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonCalibration.Location = new System.Drawing.Point(7, 75);
            this.radioButtonCalibration.Name = "radioButtonCalibration";
            this.radioButtonCalibration.Size = new System.Drawing.Size(146, 28);
            this.radioButtonCalibration.TabIndex = 3;
            this.radioButtonCalibration.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radioButtonCalibration.Click += new System.EventHandler(this.radioButtonCalibration_Click);
            // 
            // radioButtonSettings
            // 
            this.radioButtonSettings.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonSettings.Caption = "Settings";
            this.radioButtonSettings.CaptionAligment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonSettings.Checked = false;
            this.radioButtonSettings.DisabledColor = System.Drawing.Color.Gray;
            this.radioButtonSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonSettings.ForeColor = System.Drawing.Color.MediumBlue;
            this.radioButtonSettings.HighlightCaptionColor = System.Drawing.Color.White;
            this.radioButtonSettings.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.radioButtonSettings.Image = null;
            this.radioButtonSettings.ImageAligment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonSettings.Location = new System.Drawing.Point(7, 109);
            this.radioButtonSettings.Name = "radioButtonSettings";
            this.radioButtonSettings.Size = new System.Drawing.Size(146, 28);
            this.radioButtonSettings.TabIndex = 4;
            this.radioButtonSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radioButtonSettings.Click += new System.EventHandler(this.radioButtonSettings_Click);
            // 
            // panelContent
            // 
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(160, 48);
            this.panelContent.Name = "panelContent";
            this.panelContent.Padding = new System.Windows.Forms.Padding(5);
            this.panelContent.Size = new System.Drawing.Size(740, 592);
            this.panelContent.TabIndex = 3;
            this.panelContent.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelPages);
            this.Controls.Add(this.panelLogin);
            this.Controls.Add(this.panelHeader);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "App2700";
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelLogin.ResumeLayout(false);
            this.panelLogin.PerformLayout();
            this.panelPages.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.Label labelMeterStatus;
        private System.Windows.Forms.Panel panelLogin;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.TextBox textBoxPassword;
        private GlassyPushButton buttonLogin;
        private GlassyPushButton buttonAnonymous;
        private System.Windows.Forms.Label labelLoginError;
        private System.Windows.Forms.Panel panelPages;
        private GlassyOptionButton radioButtonLive;
        private GlassyOptionButton radioButtonDataLog;
        private GlassyOptionButton radioButtonCalibration;
        private GlassyOptionButton radioButtonSettings;
        private System.Windows.Forms.Panel panelContent;
    }
}
