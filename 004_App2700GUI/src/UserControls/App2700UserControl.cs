using System.Collections.Generic;
using System.Windows.Forms;
using App2700.Core;
using Common.Services;
using Library.Graph;

namespace App2700.GUI.UserControls
{
    /// <summary>
    /// Base of the pages that MainForm shows. A page learns its window when it is shown.
    /// </summary>
    public class App2700UserControl : UserControl
    {
        /// <summary>
        /// The window the page was last shown in; pages hand it on to pages of their own.
        /// </summary>
        public MainForm ApplicationWindow { get; private set; }

        public virtual void OnPageAssociated(MainForm parentForm)
        {
            ApplicationWindow = parentForm;
        }

        /// <summary>
        /// Shows the page in the panel, as the window's or a page's own page.
        /// </summary>
        public static void ShowPage(Panel panelContent, App2700UserControl dialog, MainForm window)
        {
            // Re-selecting the shown page does nothing, so OnPageAssociated runs once per switch
            // and keeps that page's state.
            if (!panelContent.Controls.Contains(dialog))
            {
                // Clearing only detaches the previous page; it stays in its field for reuse,
                // undisposed.
                panelContent.Controls.Clear();
                panelContent.Controls.Add(dialog);
                dialog.Dock = DockStyle.Fill;
                dialog.OnPageAssociated(window);
            }
        }

        /// <summary>
        /// Lists the measurements, with the columns of the first; other records are left out.
        /// </summary>
        protected static void ShowMeasurements(ListView listView, IEnumerable<DeviceResponse> records)
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            listView.Columns.Clear();
            foreach (DeviceResponse record in records)
            {
                AddMeasurement(listView, record as MeasurementData);
            }
            listView.EndUpdate();
        }

        protected static void AddMeasurement(ListView listView, MeasurementData data)
        {
            if (data == null)
            {
                return;
            }
            if (listView.Columns.Count == 0)
            {
                foreach (KeyValuePair<string, int> column in data.GetColumns())
                {
                    listView.Columns.Add(column.Key, column.Value);
                }
            }
            listView.Items.Add(new ListViewItem(data.GetColumnValues().ToArray()));
        }

        /// <summary>
        /// The modes the connected meter offers, shown by their display names.
        /// </summary>
        protected static void ShowMeasurementModes(ComboBox comboBox)
        {
            object selected = comboBox.SelectedItem;
            comboBox.Items.Clear();
            if (GlobalData.MeterInfo != null)
            {
                foreach (MeasurementMode mode in Utility.GetMeasurementModesSupported(GlobalData.MeterInfo.MeterModel))
                {
                    comboBox.Items.Add(mode);
                }
            }
            comboBox.SelectedItem = selected;
        }

        /// <summary>
        /// Makes today's next session of the given kind the one that data is saved in.
        /// </summary>
        protected static void StartNewSession(MeasurementMode mode, SystemMode systemMode)
        {
            using (UserManager userManager = new UserManager())
            {
                AppSession session = userManager.RetrieveNextSessionInfoToday();
                session.MeasurementMode = mode.ToString();
                session.SystemMode = systemMode.ToString();
                session.DataFile = string.Format("{0:yyyyMMdd}_{1}_{2}.txt", session.DateTime, session.SessionId, session.SystemMode);
                session.DeviceInfo = GlobalData.MeterInfo != null ? GlobalData.MeterInfo.ReceivedData : string.Empty;
                GlobalData.SessionData = session;
            }
        }

        /// <summary>
        /// A report of the given kind with the connected meter's details.
        /// </summary>
        protected static PrintManager NewReport(ReportType reportType, string title)
        {
            PrintManager report = new PrintManager();
            report.ReportTypeToPrint = reportType;
            report.Title = title;
            report.DeviceDetails = GlobalData.MeterInfo;
            return report;
        }

        /// <summary>
        /// Prints or exports the listed readings, with the graph where one is shown; with no
        /// readings listed it says so instead.
        /// </summary>
        protected static void ReportMeasurements(ListView listView, GraphControl graph, Label labelInfo, bool export)
        {
            if (listView.Items.Count == 0)
            {
                labelInfo.Text = "No readings listed.";
                return;
            }

            PrintManager report = NewReport(ReportType.MeasurementReport, "Measurement Report");
            report.ListViewToPrint = listView;
            if (graph != null && graph.Visible)
            {
                report.Graph = graph.GetAsImage();
            }
            if (export)
            {
                ExportReport(report);
            }
            else
            {
                PrintReport(report);
            }
        }

        /// <summary>
        /// The print dialog, whose Setup and Preview work on the report; OK prints it with the
        /// dialog's comments.
        /// </summary>
        protected static void PrintReport(PrintManager report)
        {
            using (PrintData printDialog = new PrintData())
            {
                printDialog.PrintManager = report;
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    report.UserComments = printDialog.UserComments;
                    report.Print();
                }
            }
        }

        /// <summary>
        /// The export dialog; OK writes the report to the chosen file in the chosen format.
        /// </summary>
        protected static void ExportReport(PrintManager report)
        {
            using (ExportData exportDialog = new ExportData())
            {
                if (exportDialog.ShowDialog() == DialogResult.OK)
                {
                    report.UserComments = exportDialog.UserComments;
                    if (report.ReportTypeToPrint == ReportType.CalibrationReport)
                    {
                        report.ExportCalibrationData(exportDialog.ExportFormat, exportDialog.ExportToFile);
                    }
                    else
                    {
                        report.ExportMeasurementData(exportDialog.ExportFormat, exportDialog.ExportToFile);
                    }
                }
            }
        }

        protected static void comboBoxMode_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = Utility.GetMeasurementModeDisplayName((MeasurementMode)e.ListItem);
        }
    }
}
