/*
 * Each time the page is shown it fills the port, baud rate and interval fields from GlobalData,
 * and Save writes them to App2700Config before DataManager rebuilds its channel. Any exception
 * from these Save steps is shown in the red info label and logged, so it is not thrown out of the
 * click handler.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using App2700.Core;
using Common.Services;

namespace App2700.GUI.UserControls.Settings
{
    /// <summary>
    /// The serial port, baud rate and sample interval. Saving them makes DataManager open the port
    /// anew, so the next command uses them.
    /// </summary>
    public class UCCommunicationSettings : App2700UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private ComboBox comboBoxPort;
        private ComboBox comboBoxBaudRate;
        private NumericUpDown numericUpDownSampleInterval;
        private Label labelInfo;
        private Panel panelActions;
        private GlassyPushButton buttonSave;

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
            this.numericUpDownSampleInterval = new System.Windows.Forms.NumericUpDown();
            this.comboBoxBaudRate = new System.Windows.Forms.ComboBox();
            this.comboBoxPort = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelActions = new System.Windows.Forms.Panel();
            this.buttonSave = new App2700.GUI.GlassyPushButton();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSampleInterval)).BeginInit();
            this.panelActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelInfo);
            this.groupBox1.Controls.Add(this.numericUpDownSampleInterval);
            this.groupBox1.Controls.Add(this.comboBoxBaudRate);
            this.groupBox1.Controls.Add(this.comboBoxPort);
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
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.ForeColor = System.Drawing.Color.Red;
            this.labelInfo.Location = new System.Drawing.Point(20, 154);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(0, 13);
            this.labelInfo.TabIndex = 6;
            // 
            // numericUpDownSampleInterval
            // 
            this.numericUpDownSampleInterval.Location = new System.Drawing.Point(151, 106);
            this.numericUpDownSampleInterval.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.numericUpDownSampleInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownSampleInterval.Name = "numericUpDownSampleInterval";
            this.numericUpDownSampleInterval.Size = new System.Drawing.Size(169, 20);
            this.numericUpDownSampleInterval.TabIndex = 2;
            this.numericUpDownSampleInterval.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // comboBoxBaudRate
            // 
            this.comboBoxBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBaudRate.Items.AddRange(new object[] { "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200" });
            this.comboBoxBaudRate.Location = new System.Drawing.Point(151, 67);
            this.comboBoxBaudRate.Name = "comboBoxBaudRate";
            this.comboBoxBaudRate.Size = new System.Drawing.Size(169, 21);
            this.comboBoxBaudRate.TabIndex = 1;
            // 
            // comboBoxPort
            // 
            this.comboBoxPort.Location = new System.Drawing.Point(151, 30);
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.Size = new System.Drawing.Size(169, 21);
            this.comboBoxPort.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 110);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Sample Interval (sec) :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Baud Rate :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Port :";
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
            // UCCommunicationSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panelActions);
            this.Name = "UCCommunicationSettings";
            this.Size = new System.Drawing.Size(616, 485);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSampleInterval)).EndInit();
            this.panelActions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        public UCCommunicationSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the settings in force, with the serial ports this machine offers to choose from.
        /// </summary>
        public override void OnPageAssociated(MainForm parentForm)
        {
            base.OnPageAssociated(parentForm);

            comboBoxPort.Items.Clear();
            // The port list is rebuilt from the ports present now, so a port added since the last
            // visit appears.
            comboBoxPort.Items.AddRange(SerialPort.GetPortNames());
            // The port box is editable, so setting Text shows the stored port even when it is not
            // among the listed ones.
            comboBoxPort.Text = GlobalData.CommPortToUse;
            // A baud rate is selected only if the stored value equals one of the eight listed
            // strings.
            comboBoxBaudRate.SelectedItem = GlobalData.BaudRateToUse;
            // NumericUpDown rejects a Value outside Minimum..Maximum, so the stored interval is
            // clamped to 1..3600; a stored 0 shows as 1, and 7200 shows as 3600.
            numericUpDownSampleInterval.Value = Math.Max(numericUpDownSampleInterval.Minimum,
                Math.Min(numericUpDownSampleInterval.Maximum, Utility.GetIntValue(GlobalData.SampleInterval)));
            labelInfo.Text = string.Empty;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                App2700Config.CommPort = comboBoxPort.Text.Trim();
                App2700Config.BaudRate = (string)comboBoxBaudRate.SelectedItem;
                App2700Config.SampleInterval = numericUpDownSampleInterval.Value.ToString();
                // All three values are already written when this runs, so if it throws they stay
                // saved and the label shows the error instead of "Settings saved.".
                DataManager.CurrentInstance.RecreateCommnicationChannel();
                labelInfo.Text = "Settings saved.";
            }
            catch (Exception ex)
            {
                labelInfo.Text = ex.Message;
                ErrorLogHelper.WriteException(ex);
            }
        }
    }
}
