/*
 * Dialog that collects user comments and a target file for export. The OK button closes it with
 * DialogResult.OK, after which the caller reads UserComments, ExportToFile and ExportFormat.
 */
using System;
using System.Windows.Forms;
using Common.Services;
namespace App2700.GUI
{
    public partial class ExportData : Form
    {
        #region Properties
        public ExportFormat ExportFormat
        {
            get
            {
                // FilterIndex is 1-based over the filter set in the constructor, so 1 is the .xls
                // entry and any other index falls back to CSV.
                int iIndex = saveFileDialog.FilterIndex;
                if (iIndex == 1)
                    return ExportFormat.Excel;

                return ExportFormat.CSV;
            }
        }
        public string UserComments
        {
            get
            {
                return textBoxComments.Text;
            }
        }

        public string ExportToFile
        {
            get
            {
                return saveFileDialog.FileName;
            }
        }
        #endregion

        #region Methods
        public ExportData()
        {
            InitializeComponent();
            saveFileDialog.Filter = "Microsoft Excel (*.xls)|*.xls|Comma-Seperated Values (*.csv)|*.csv";
            // OK stays disabled until Browse returns a non-empty file name.
            buttonExport.Enabled = false;
        }
        #endregion

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            DialogResult dlgResult = saveFileDialog.ShowDialog();
            if (dlgResult == DialogResult.OK)
            {
                // Shown only for display, since the text box is read-only and ExportToFile reads
                // the dialog itself.
                textBoxFileName.Text = saveFileDialog.FileName;
                buttonExport.Enabled = !string.IsNullOrEmpty(saveFileDialog.FileName);
            }
        }
    }
}
