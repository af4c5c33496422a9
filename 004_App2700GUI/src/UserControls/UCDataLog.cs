/*
 * Fills two lists on one page. The first holds the user's saved sessions, taken from UserManager.
 * The second holds readings, taken either from the meter's stored log for the chosen mode or from
 * a selected session. Retrieve keeps the log and its mode in two fields until Save turns them into
 * a new Saved session and clears the log, so Save only works after a Retrieve. Open (also fired by
 * double-clicking a session) and Remove act on the selected session, and Print and Export pass the
 * readings list to the shared report routine.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using App2700.Core;
using Common.Services;

namespace App2700.GUI.UserControls
{
    /// <summary>
    /// The meter's stored log, pulled for a mode and saved as a session, and the user's saved
    /// sessions, opened into the same list or removed.
    /// </summary>
    public class UCDataLog : App2700UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Panel panelTop;
        private Label label1;
        private ComboBox comboBoxMode;
        private Label labelInfo;
        private Panel panelActions;
        private GlassyPushButton buttonRetrieve;
        private GlassyPushButton buttonSave;
        private GlassyPushButton buttonOpen;
        private GlassyPushButton buttonRemove;
        private GlassyPushButton buttonPrint;
        private GlassyPushButton buttonExport;
        private ListView listViewSessions;
        private ListView listViewReadings;

        /// <summary>
        /// Log read by the last Retrieve; null before any Retrieve and after a Save, which is how
        /// Save knows whether there is anything to store.
        /// </summary>
        private IList<DeviceResponse> retrievedLog;
        /// <summary>
        /// Mode the log was read in, kept apart from the combo box so that changing the selection
        /// before Save does not change the mode the session is started with.
        /// </summary>
        private MeasurementMode retrievedMode;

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
            this.comboBoxMode = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelActions = new System.Windows.Forms.Panel();
            this.buttonExport = new App2700.GUI.GlassyPushButton();
            this.buttonPrint = new App2700.GUI.GlassyPushButton();
            this.buttonRemove = new App2700.GUI.GlassyPushButton();
            this.buttonOpen = new App2700.GUI.GlassyPushButton();
            this.buttonSave = new App2700.GUI.GlassyPushButton();
            this.buttonRetrieve = new App2700.GUI.GlassyPushButton();
            this.listViewSessions = new System.Windows.Forms.ListView();
            this.listViewReadings = new System.Windows.Forms.ListView();
            this.panelTop.SuspendLayout();
            this.panelActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelInfo);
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
            this.labelInfo.Location = new System.Drawing.Point(220, 11);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(0, 13);
            this.labelInfo.TabIndex = 2;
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
            this.panelActions.Controls.Add(this.buttonRemove);
            this.panelActions.Controls.Add(this.buttonOpen);
            this.panelActions.Controls.Add(this.buttonSave);
            this.panelActions.Controls.Add(this.buttonRetrieve);
            this.panelActions.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelActions.Name = "panelActions";
            this.panelActions.Size = new System.Drawing.Size(85, 560);
            this.panelActions.TabIndex = 1;
            // 
            // buttonRetrieve
            // 
            this.buttonRetrieve.BackColor = System.Drawing.Color.Transparent;
            this.buttonRetrieve.Caption = "Retrieve Log";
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
            // buttonSave
            // 
            this.buttonSave.BackColor = System.Drawing.Color.Transparent;
            this.buttonSave.Caption = "Save Log";
            this.buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSave.ForeColor = System.Drawing.Color.Navy;
            this.buttonSave.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonSave.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonSave.Image = global::App2700.GUI.Properties.Resources.Floppy;
            this.buttonSave.Location = new System.Drawing.Point(7, 73);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(70, 60);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonOpen
            // 
            this.buttonOpen.BackColor = System.Drawing.Color.Transparent;
            this.buttonOpen.Caption = "Open Session";
            this.buttonOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOpen.ForeColor = System.Drawing.Color.Navy;
            this.buttonOpen.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonOpen.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonOpen.Location = new System.Drawing.Point(7, 139);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(70, 60);
            this.buttonOpen.TabIndex = 2;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.BackColor = System.Drawing.Color.Transparent;
            this.buttonRemove.Caption = "Remove Session";
            this.buttonRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRemove.ForeColor = System.Drawing.Color.Navy;
            this.buttonRemove.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonRemove.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonRemove.Location = new System.Drawing.Point(7, 205);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(70, 60);
            this.buttonRemove.TabIndex = 3;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonPrint
            // 
            this.buttonPrint.BackColor = System.Drawing.Color.Transparent;
            this.buttonPrint.Caption = "Print";
            this.buttonPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPrint.ForeColor = System.Drawing.Color.Navy;
            this.buttonPrint.HighlightCaptionColor = System.Drawing.Color.Blue;
            this.buttonPrint.HighlightColor = System.Drawing.Color.DeepSkyBlue;
            this.buttonPrint.Location = new System.Drawing.Point(7, 271);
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
            this.buttonExport.Location = new System.Drawing.Point(7, 337);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(70, 60);
            this.buttonExport.TabIndex = 11;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // listViewSessions
            // 
            this.listViewSessions.Dock = System.Windows.Forms.DockStyle.Top;
            this.listViewSessions.FullRowSelect = true;
            this.listViewSessions.GridLines = true;
            this.listViewSessions.HideSelection = false;
            this.listViewSessions.MultiSelect = false;
            this.listViewSessions.Name = "listViewSessions";
            this.listViewSessions.Size = new System.Drawing.Size(561, 170);
            this.listViewSessions.TabIndex = 2;
            this.listViewSessions.View = System.Windows.Forms.View.Details;
            this.listViewSessions.DoubleClick += new System.EventHandler(this.buttonOpen_Click);
            // 
            // listViewReadings
            // 
            this.listViewReadings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewReadings.FullRowSelect = true;
            this.listViewReadings.GridLines = true;
            this.listViewReadings.Name = "listViewReadings";
            this.listViewReadings.TabIndex = 3;
            this.listViewReadings.View = System.Windows.Forms.View.Details;
            // 
            // UCDataLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewReadings);
            this.Controls.Add(this.listViewSessions);
            this.Controls.Add(this.panelActions);
            this.Controls.Add(this.panelTop);
            this.Name = "UCDataLog";
            this.Size = new System.Drawing.Size(731, 596);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelActions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        public UCDataLog()
        {
            InitializeComponent();
        }

        public override void OnPageAssociated(MainForm parentForm)
        {
            base.OnPageAssociated(parentForm);
            // Modes and sessions are first filled once the page has its parent form; the mode list
            // is refilled on every drop-down as well.
            ShowMeasurementModes(comboBoxMode);
            ShowSessions();
        }

        private void comboBoxMode_DropDown(object sender, EventArgs e)
        {
            ShowMeasurementModes(comboBoxMode);
        }

        /// <summary>
        /// Rebuilds the sessions list from scratch; columns come only from the first session's
        /// GetColumns, so with no saved sessions the list has no columns at all, and each row's Tag
        /// holds its AppSession for SelectedSession to return.
        /// </summary>
        private void ShowSessions()
        {
            listViewSessions.BeginUpdate();
            listViewSessions.Items.Clear();
            listViewSessions.Columns.Clear();
            using (UserManager userManager = new UserManager())
            {
                foreach (AppSession session in userManager.RetrieveDataLogHistory())
                {
                    if (listViewSessions.Columns.Count == 0)
                    {
                        foreach (KeyValuePair<string, int> column in session.GetColumns())
                        {
                            listViewSessions.Columns.Add(column.Key, column.Value);
                        }
                    }
                    ListViewItem item = new ListViewItem(session.GetColumnValues().ToArray());
                    item.Tag = session;
                    listViewSessions.Items.Add(item);
                }
            }
            listViewSessions.EndUpdate();
        }

        /// <summary>
        /// Returns the one selected session (MultiSelect is off), or null after writing a prompt in
        /// the label; callers simply do nothing on null.
        /// </summary>
        private AppSession SelectedSession()
        {
            if (listViewSessions.SelectedItems.Count == 0)
            {
                labelInfo.Text = "Choose a session.";
                return null;
            }
            return (AppSession)listViewSessions.SelectedItems[0].Tag;
        }

        /// <summary>
        /// DeviceManager's checks would come between the log's lines, so they stop meanwhile.
        /// </summary>
        private void buttonRetrieve_Click(object sender, EventArgs e)
        {
            if (comboBoxMode.SelectedItem == null)
            {
                labelInfo.Text = "Choose a measurement mode.";
                return;
            }

            retrievedMode = (MeasurementMode)comboBoxMode.SelectedItem;
            Cursor = Cursors.WaitCursor;
            DeviceManager.CurrentInstance.Stop();
            // The finally restarts DeviceManager and resets the cursor even if reading the log
            // throws, in which case the list and label below are left unchanged.
            try
            {
                retrievedLog = DataManager.CurrentInstance.RetrieveOfflineDataLog(retrievedMode);
            }
            finally
            {
                DeviceManager.CurrentInstance.Start(false);
                Cursor = Cursors.Default;
            }
            ShowMeasurements(listViewReadings, retrievedLog);
            // For example, a log of 25 entries shows "25 readings retrieved."; an empty log still
            // shows 0, but Save will then refuse it.
            labelInfo.Text = string.Format("{0} readings retrieved.", retrievedLog.Count);
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (retrievedLog == null || retrievedLog.Count == 0)
            {
                labelInfo.Text = "Retrieve a log first.";
                return;
            }

            // The Saved session is started with the retrieved mode before the log is handed to
            // SaveOfflineDataLog.
            StartNewSession(retrievedMode, SystemMode.Saved);
            DataManager.CurrentInstance.SaveOfflineDataLog(retrievedLog);
            // Clearing the log makes a second Save ask for a new Retrieve rather than store the
            // same readings again.
            retrievedLog = null;
            ShowSessions();
            labelInfo.Text = "Log saved as a session.";
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            AppSession session = SelectedSession();
            if (session != null)
            {
                ShowMeasurements(listViewReadings, DataManager.CurrentInstance.RetrieveDataLogHistory(session));
                labelInfo.Text = string.Empty;
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            AppSession session = SelectedSession();
            if (session != null)
            {
                using (UserManager userManager = new UserManager())
                {
                    userManager.RemoveSession(session);
                }
                // Cleared because the readings list may be showing the session just removed.
                listViewReadings.Items.Clear();
                ShowSessions();
                labelInfo.Text = "Session removed.";
            }
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            // No graph is passed since this page has none; the last argument chooses print (false)
            // or export (true).
            ReportMeasurements(listViewReadings, null, labelInfo, false);
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            ReportMeasurements(listViewReadings, null, labelInfo, true);
        }
    }
}
