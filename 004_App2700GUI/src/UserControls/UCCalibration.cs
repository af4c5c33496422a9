/*
 * The user picks a calibration mode, and Retrieve asks DataManager for that mode's record while
 * DeviceManager is stopped, keeping the record and its mode in fields. Print and Export build
 * their report from those fields, so they use the last Retrieve, not whatever mode the combo now
 * shows. The middle panel holds either one of two designer-built display controls or the
 * two-column list, swapped on each Retrieve.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using App2700.Core;
using App2700.GUI.UserControls.CalibrationDataControls;
using Common.Services;

namespace App2700.GUI.UserControls
{
    /// <summary>
    /// The meter's last calibration for a mode: shown in the mode's display control where it has
    /// one, else as the record's rows; it can be printed and exported.
    /// </summary>
    public class UCCalibration : App2700UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Panel panelTop;
        private Label label1;
        private ComboBox comboBoxCalibrationMode;
        private Label labelInfo;
        private Panel panelActions;
        private GlassyPushButton buttonRetrieve;
        private GlassyPushButton buttonPrint;
        private GlassyPushButton buttonExport;
        private Panel panelDisplay;
        private ListView listViewCalibration;
        private ColumnHeader columnHeaderParameter;
        private ColumnHeader columnHeaderValue;
        private UCCondCalibrationData condCalibrationData;
        private UCResistivityCalibrationData resistivityCalibrationData;

        /// <summary>
        /// Null before the first Retrieve and after one that got no CalibrationData; Print and
        /// Export then refuse.
        /// </summary>
        private CalibrationData calibration;
        /// <summary>
        /// Set on every Retrieve, even one that got no record; used only for the report title.
        /// </summary>
        private CalibrationMode calibrationMode;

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
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelInfo = new System.Windows.Forms.Label();
            this.comboBoxCalibrationMode = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelActions = new System.Windows.Forms.Panel();
            this.buttonExport = new App2700.GUI.GlassyPushButton();
            this.buttonPrint = new App2700.GUI.GlassyPushButton();
            this.buttonRetrieve = new App2700.GUI.GlassyPushButton();
            this.panelDisplay = new System.Windows.Forms.Panel();
            this.listViewCalibration = new System.Windows.Forms.ListView();
            this.columnHeaderParameter = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.condCalibrationData = new App2700.GUI.UserControls.CalibrationDataControls.UCCondCalibrationData();
            this.resistivityCalibrationData = new App2700.GUI.UserControls.CalibrationDataControls.UCResistivityCalibrationData();
            this.panelTop.SuspendLayout();
            this.panelActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelInfo);
            this.panelTop.Controls.Add(this.comboBoxCalibrationMode);
            this.panelTop.Controls.Add(this.label1);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(646, 36);
            this.panelTop.TabIndex = 0;
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.ForeColor = System.Drawing.Color.Red;
            this.labelInfo.Location = new System.Drawing.Point(250, 11);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(0, 13);
            this.labelInfo.TabIndex = 2;
            // 
            // comboBoxCalibrationMode
            // 
            this.comboBoxCalibrationMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCalibrationMode.FormattingEnabled = true;
            this.comboBoxCalibrationMode.Items.AddRange(new object[] {
            Common.Services.CalibrationMode.pH,
            Common.Services.CalibrationMode.mV,
            Common.Services.CalibrationMode.Ion,
            Common.Services.CalibrationMode.Conductivity,
            Common.Services.CalibrationMode.TDS,
            Common.Services.CalibrationMode.Salinity,
            Common.Services.CalibrationMode.Resistivity,
            Common.Services.CalibrationMode.DOmgl,
            Common.Services.CalibrationMode.DOPercent});
            this.comboBoxCalibrationMode.Location = new System.Drawing.Point(90, 7);
            this.comboBoxCalibrationMode.Name = "comboBoxCalibrationMode";
            this.comboBoxCalibrationMode.Size = new System.Drawing.Size(140, 21);
            this.comboBoxCalibrationMode.TabIndex = 1;
            this.comboBoxCalibrationMode.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.comboBoxCalibrationMode_Format);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Calibration :";
            // 
            // panelActions
            // 
            this.panelActions.Controls.Add(this.buttonExport);
            this.panelActions.Controls.Add(this.buttonPrint);
            this.panelActions.Controls.Add(this.buttonRetrieve);
            this.panelActions.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelActions.Name = "panelActions";
            this.panelActions.Size = new System.Drawing.Size(85, 560);
            this.panelActions.TabIndex = 1;
            // 
            // buttonRetrieve
            // 
            this.buttonRetrieve.BackColor = System.Drawing.Color.Transparent;
            this.buttonRetrieve.Caption = "Retrieve";
            this.buttonRetrieve.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRetrieve.ForeColor = System.Drawing.Color.Navy;
            this.buttonRetrieve.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonRetrieve.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonRetrieve.Location = new System.Drawing.Point(7, 7);
            this.buttonRetrieve.Name = "buttonRetrieve";
            this.buttonRetrieve.Size = new System.Drawing.Size(70, 60);
            this.buttonRetrieve.TabIndex = 0;
            this.buttonRetrieve.Click += new System.EventHandler(this.buttonRetrieve_Click);
            // 
            // buttonPrint
            // 
            this.buttonPrint.BackColor = System.Drawing.Color.Transparent;
            this.buttonPrint.Caption = "Print";
            this.buttonPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPrint.ForeColor = System.Drawing.Color.Navy;
            this.buttonPrint.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonPrint.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonPrint.Location = new System.Drawing.Point(7, 73);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(70, 60);
            this.buttonPrint.TabIndex = 1;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.BackColor = System.Drawing.Color.Transparent;
            this.buttonExport.Caption = "Export";
            this.buttonExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExport.ForeColor = System.Drawing.Color.Navy;
            this.buttonExport.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonExport.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonExport.Location = new System.Drawing.Point(7, 139);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(70, 60);
            this.buttonExport.TabIndex = 2;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // panelDisplay
            // 
            this.panelDisplay.AutoScroll = true;
            this.panelDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDisplay.Name = "panelDisplay";
            this.panelDisplay.TabIndex = 2;
            // 
            // listViewCalibration
            // 
            this.listViewCalibration.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderParameter,
            this.columnHeaderValue});
            this.listViewCalibration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewCalibration.FullRowSelect = true;
            this.listViewCalibration.GridLines = true;
            this.listViewCalibration.Name = "listViewCalibration";
            this.listViewCalibration.TabIndex = 0;
            this.listViewCalibration.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderParameter
            // 
            this.columnHeaderParameter.Text = "Parameter";
            this.columnHeaderParameter.Width = 180;
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Text = "Value";
            this.columnHeaderValue.Width = 300;
            // 
            // condCalibrationData
            // 
            this.condCalibrationData.Name = "condCalibrationData";
            this.condCalibrationData.TabIndex = 0;
            // 
            // resistivityCalibrationData
            // 
            this.resistivityCalibrationData.Name = "resistivityCalibrationData";
            this.resistivityCalibrationData.TabIndex = 0;
            // 
            // UCCalibration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelDisplay);
            this.Controls.Add(this.panelActions);
            this.Controls.Add(this.panelTop);
            this.Name = "UCCalibration";
            this.Size = new System.Drawing.Size(731, 596);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelActions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        public UCCalibration()
        {
            InitializeComponent();
        }

        private void comboBoxCalibrationMode_Format(object sender, ListControlConvertEventArgs e)
        {
            // The designer adds only CalibrationMode values, so the cast holds for every item.
            e.Value = Utility.GetCalibrationModeDisplayName((CalibrationMode)e.ListItem);
        }

        /// <summary>
        /// DeviceManager's checks would come between the command and its reply, so they stop
        /// meanwhile.
        /// </summary>
        private void buttonRetrieve_Click(object sender, EventArgs e)
        {
            if (comboBoxCalibrationMode.SelectedItem == null)
            {
                labelInfo.Text = "Choose a calibration mode.";
                return;
            }

            CalibrationMode mode = (CalibrationMode)comboBoxCalibrationMode.SelectedItem;
            // Start runs in the finally block, so checks resume even if retrieval throws; the
            // exception still leaves the click handler.
            DeviceManager.CurrentInstance.Stop();
            try
            {
                // The as cast gives null for a reply of another type as well as for no reply, and
                // both lead to the "No calibration" message.
                calibration = DataManager.CurrentInstance.RetrieveCalibrationData(mode) as CalibrationData;
                calibrationMode = mode;
            }
            finally
            {
                DeviceManager.CurrentInstance.Start(false);
            }

            // The panel is cleared before the null check, so a failed Retrieve also removes the
            // previous display.
            panelDisplay.Controls.Clear();
            if (calibration == null)
            {
                labelInfo.Text = "No calibration received from the meter.";
                return;
            }

            labelInfo.Text = string.Empty;
            UCCalibrationDataDisplayControl display = null;
            // Only Conductivity and Resistivity have their own controls; the other seven modes
            // fall back to the list.
            if (mode == CalibrationMode.Conductivity)
            {
                display = condCalibrationData;
            }
            else if (mode == CalibrationMode.Resistivity)
            {
                display = resistivityCalibrationData;
            }

            if (display != null)
            {
                // The same control instance is reused on each Retrieve: it is reset first, then
                // setting CalibrationData calls SetCalibrationData to show the new record.
                display.ResetCalData();
                display.CalibrationData = calibration;
                panelDisplay.Controls.Add(display);
            }
            else
            {
                // The list is reused, so old rows are cleared; the designer's Parameter and Value
                // columns stay.
                listViewCalibration.Items.Clear();
                foreach (KeyValuePair<string, string> row in calibration.GetDataValues())
                {
                    listViewCalibration.Items.Add(new ListViewItem(new string[] { row.Key, row.Value }));
                }
                panelDisplay.Controls.Add(listViewCalibration);
            }
        }

        private PrintManager NewCalibrationReport()
        {
            // The title uses the stored mode, e.g. "Calibration Report - " plus Conductivity's
            // display name.
            PrintManager report = NewReport(ReportType.CalibrationReport, "Calibration Report - " +
                Utility.GetCalibrationModeDisplayName(calibrationMode));
            report.CalibrationDetails = calibration;
            return report;
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            if (calibration == null)
            {
                labelInfo.Text = "Retrieve a calibration first.";
                return;
            }
            PrintReport(NewCalibrationReport());
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            if (calibration == null)
            {
                labelInfo.Text = "Retrieve a calibration first.";
                return;
            }
            // Because the report type is CalibrationReport, ExportReport takes its calibration
            // export path.
            ExportReport(NewCalibrationReport());
        }
    }
}
