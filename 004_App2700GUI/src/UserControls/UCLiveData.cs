/*
 * Streams readings from the meter in the chosen mode. Start stops DeviceManager, starts a Live
 * session if Record is ticked, sets the recording mode, subscribes to DataManager's
 * OnlineDataReceived and begins reading. Stop reverses each step and restarts DeviceManager, and
 * the page's removal from its parent calls Stop too. Each reading arrives through the event, is
 * passed to the UI thread, added to the list, and the first reading of a run decides whether the
 * graph is set up and shown. Start and Stop enable each other in turn, locking the mode and Record
 * controls for the whole run.
 */
using System;
using System.Windows.Forms;
using App2700.Core;
using Common.Services;
using Library.Graph;

namespace App2700.GUI.UserControls
{
    /// <summary>
    /// Reads the meter live in one of its modes: each reading is listed and graphed, and recorded
    /// as a session when Record is ticked.
    /// </summary>
    public class UCLiveData : App2700UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Panel panelTop;
        private Label label1;
        private ComboBox comboBoxMode;
        /// <summary>
        /// Read only when Start is pressed; disabled during a run, so ticking it mid-run has no
        /// effect.
        /// </summary>
        private CheckBox checkBoxRecord;
        private Label labelInfo;
        private Panel panelActions;
        private GlassyPushButton buttonStart;
        /// <summary>
        /// Its Enabled state doubles as the "reading is running" flag that OnParentChanged checks.
        /// </summary>
        private GlassyPushButton buttonStop;
        private GlassyPushButton buttonPrint;
        private GlassyPushButton buttonExport;
        private ListView listViewReadings;
        /// <summary>
        /// Hidden until a first reading whose mode has a value axis.
        /// </summary>
        private GraphControl graphControl;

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
            this.checkBoxRecord = new System.Windows.Forms.CheckBox();
            this.comboBoxMode = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelActions = new System.Windows.Forms.Panel();
            this.buttonExport = new App2700.GUI.GlassyPushButton();
            this.buttonPrint = new App2700.GUI.GlassyPushButton();
            this.buttonStop = new App2700.GUI.GlassyPushButton();
            this.buttonStart = new App2700.GUI.GlassyPushButton();
            this.listViewReadings = new System.Windows.Forms.ListView();
            this.graphControl = new Library.Graph.GraphControl();
            this.panelTop.SuspendLayout();
            this.panelActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelInfo);
            this.panelTop.Controls.Add(this.checkBoxRecord);
            this.panelTop.Controls.Add(this.comboBoxMode);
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
            this.labelInfo.Location = new System.Drawing.Point(300, 11);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(0, 13);
            this.labelInfo.TabIndex = 3;
            // 
            // checkBoxRecord
            // 
            this.checkBoxRecord.AutoSize = true;
            this.checkBoxRecord.Location = new System.Drawing.Point(220, 9);
            this.checkBoxRecord.Name = "checkBoxRecord";
            this.checkBoxRecord.Size = new System.Drawing.Size(61, 17);
            this.checkBoxRecord.TabIndex = 2;
            this.checkBoxRecord.Text = "Record";
            // 
            // comboBoxMode
            // 
            this.comboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMode.FormattingEnabled = true;
            this.comboBoxMode.Location = new System.Drawing.Point(60, 7);
            this.comboBoxMode.Name = "comboBoxMode";
            this.comboBoxMode.Size = new System.Drawing.Size(140, 21);
            this.comboBoxMode.TabIndex = 1;
            this.comboBoxMode.Format += new System.Windows.Forms.ListControlConvertEventHandler(App2700UserControl.comboBoxMode_Format);
            this.comboBoxMode.DropDown += new System.EventHandler(this.comboBoxMode_DropDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Mode :";
            // 
            // panelActions
            // 
            this.panelActions.Controls.Add(this.buttonExport);
            this.panelActions.Controls.Add(this.buttonPrint);
            this.panelActions.Controls.Add(this.buttonStop);
            this.panelActions.Controls.Add(this.buttonStart);
            this.panelActions.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelActions.Name = "panelActions";
            this.panelActions.Size = new System.Drawing.Size(85, 560);
            this.panelActions.TabIndex = 1;
            // 
            // buttonStart
            // 
            this.buttonStart.BackColor = System.Drawing.Color.Transparent;
            this.buttonStart.Caption = "Start";
            this.buttonStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStart.ForeColor = System.Drawing.Color.Navy;
            this.buttonStart.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonStart.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonStart.Location = new System.Drawing.Point(7, 7);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(70, 60);
            this.buttonStart.TabIndex = 0;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.BackColor = System.Drawing.Color.Transparent;
            this.buttonStop.Caption = "Stop";
            this.buttonStop.Enabled = false;
            this.buttonStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStop.ForeColor = System.Drawing.Color.Navy;
            this.buttonStop.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonStop.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonStop.Location = new System.Drawing.Point(7, 73);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(70, 60);
            this.buttonStop.TabIndex = 1;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonPrint
            // 
            this.buttonPrint.BackColor = System.Drawing.Color.Transparent;
            this.buttonPrint.Caption = "Print";
            this.buttonPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPrint.ForeColor = System.Drawing.Color.Navy;
            this.buttonPrint.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonPrint.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonPrint.Location = new System.Drawing.Point(7, 139);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(70, 60);
            this.buttonPrint.TabIndex = 10;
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
            this.buttonExport.Location = new System.Drawing.Point(7, 205);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(70, 60);
            this.buttonExport.TabIndex = 11;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // listViewReadings
            // 
            this.listViewReadings.Dock = System.Windows.Forms.DockStyle.Top;
            this.listViewReadings.FullRowSelect = true;
            this.listViewReadings.GridLines = true;
            this.listViewReadings.Name = "listViewReadings";
            this.listViewReadings.Size = new System.Drawing.Size(561, 170);
            this.listViewReadings.TabIndex = 2;
            this.listViewReadings.View = System.Windows.Forms.View.Details;
            // 
            // graphControl
            // 
            this.graphControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphControl.Name = "graphControl";
            this.graphControl.TabIndex = 3;
            this.graphControl.Visible = false;
            // 
            // UCLiveData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.graphControl);
            this.Controls.Add(this.listViewReadings);
            this.Controls.Add(this.panelActions);
            this.Controls.Add(this.panelTop);
            this.Name = "UCLiveData";
            this.Size = new System.Drawing.Size(731, 596);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelActions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        public UCLiveData()
        {
            InitializeComponent();
        }

        public override void OnPageAssociated(MainForm parentForm)
        {
            base.OnPageAssociated(parentForm);
            ShowMeasurementModes(comboBoxMode);
        }

        /// <summary>
        /// Readings left streaming would hold the meter from the other pages, so leaving the page
        /// stops them.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Parent is null once the page is taken off, and Stop is enabled only between a Start
            // and a Stop.
            if (Parent == null && buttonStop.Enabled)
            {
                buttonStop_Click(this, EventArgs.Empty);
            }
        }

        private void comboBoxMode_DropDown(object sender, EventArgs e)
        {
            ShowMeasurementModes(comboBoxMode);
        }

        /// <summary>
        /// DeviceManager's checks would come between the readings, so they stop while the meter
        /// streams.
        /// </summary>
        private void buttonStart_Click(object sender, EventArgs e)
        {
            if (comboBoxMode.SelectedItem == null)
            {
                labelInfo.Text = "Choose a measurement mode.";
                return;
            }

            MeasurementMode mode = (MeasurementMode)comboBoxMode.SelectedItem;
            // The list, columns and graph are emptied so that ShowReading's first-reading test
            // (one item in the list) holds for this run.
            labelInfo.Text = string.Empty;
            listViewReadings.Items.Clear();
            listViewReadings.Columns.Clear();
            graphControl.ClearGrpah();
            graphControl.Visible = false;

            DeviceManager.CurrentInstance.Stop();
            if (checkBoxRecord.Checked)
            {
                // A new Live session is started only when Record is ticked; the recording flag
                // below follows the same box.
                StartNewSession(mode, SystemMode.Live);
            }
            DataManager.CurrentInstance.SetRecordingMode(checkBoxRecord.Checked);
            // Subscribed before reading begins so the first reading is not missed; Stop removes
            // this same handler.
            DataManager.CurrentInstance.OnlineDataReceived += DataManager_OnlineDataReceived;
            DataManager.CurrentInstance.BeginOnlineDataReading(mode);

            // Disabling Start prevents a second click from subscribing the handler twice while
            // this run is still going.
            buttonStart.Enabled = comboBoxMode.Enabled = checkBoxRecord.Enabled = false;
            buttonStop.Enabled = true;
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            // Undoes Start in reverse: reading stops, recording is turned off, the handler is
            // removed, and only then does DeviceManager resume.
            DataManager.CurrentInstance.StopOnlineDataReading();
            DataManager.CurrentInstance.SetRecordingMode(false);
            DataManager.CurrentInstance.OnlineDataReceived -= DataManager_OnlineDataReceived;
            DeviceManager.CurrentInstance.Start(false);

            buttonStart.Enabled = comboBoxMode.Enabled = checkBoxRecord.Enabled = true;
            buttonStop.Enabled = false;
        }

        /// <summary>
        /// Readings come on the port's thread, so they are shown on the page's.
        /// </summary>
        private void DataManager_OnlineDataReceived(OnlineDataReceivedArg data)
        {
            // BeginInvoke needs a window handle, so readings that arrive when the page has none
            // are dropped rather than shown.
            if (IsHandleCreated)
            {
                BeginInvoke(new Action<MeasurementData>(ShowReading), data.MeasurementData);
            }
        }

        /// <summary>
        /// The first reading sets the graph's axes; a mode with no value axis is not graphed.
        /// </summary>
        private void ShowReading(MeasurementData data)
        {
            AddMeasurement(listViewReadings, data);
            listViewReadings.EnsureVisible(listViewReadings.Items.Count - 1);

            // The count is checked after adding, so 1 means the first reading since Start; for
            // example, the third reading skips axis setup and is only plotted if the first one
            // made the graph visible.
            if (listViewReadings.Items.Count == 1)
            {
                AxisDefinition valueAxis = GraphUtil.GetYAxisDefinition(data.Mode, data.GetBaseValue());
                if (valueAxis != null)
                {
                    graphControl.GraphDefinition = GraphUtil.GetGraphDefinition(data.Mode);
                    graphControl.XAxisDefiniton = GraphUtil.GetXAxisDefinition(0);
                    graphControl.YAxis1Definiton = valueAxis;
                    graphControl.YAxis2Definiton = GraphUtil.GetYAxisDefinitionForTemperature();
                    graphControl.Visible = true;
                }
            }
            if (graphControl.Visible)
            {
                // The base value goes on the first Y axis and the temperature on the second, each
                // with its unit.
                graphControl.AddPoint(data.DateTime, data.GetBaseValue(), data.GetBaseUnit(),
                    data.Temperature, data.GetTemperatureUnit(), true);
            }
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            // Print includes the graph, while Export passes null and so works from the list alone.
            ReportMeasurements(listViewReadings, graphControl, labelInfo, false);
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            ReportMeasurements(listViewReadings, null, labelInfo, true);
        }
    }
}
