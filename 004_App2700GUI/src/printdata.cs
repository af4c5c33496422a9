/*
 * Dialog that gathers comments before printing and hands page setup and preview to a PrintManager
 * supplied by the caller. With no manager assigned, the Setup and Preview buttons do nothing, and
 * OK and Cancel close the dialog with their DialogResult.
 */
using System;
using System.Windows.Forms;

namespace App2700.GUI
{
    public partial class PrintData : Form
    {
        #region Variables
        PrintManager printManager;
        #endregion
        #region Properties
        public string UserComments
        {
            get
            {
                return textBoxComments.Text;
            }
        }
        #endregion
        #region Methods
        public PrintData()
        {
            InitializeComponent();

        }

        #endregion
        #region Events 
        private void buttonSetup_Click(object sender, EventArgs e)
        {
            if(printManager != null)
            {
                try
                {
                printManager.PageSetup();
                }
                catch(Exception ee)
                {
                    // Failures are shown to the user first and then logged, and the dialog stays
                    // open.
                    MessageBox.Show(ee.Message,"Error" ,MessageBoxButtons.OK,MessageBoxIcon.Error);
                    ErrorLogHelper.WriteException(ee);
                }
            }
          
        }

        private void buttonPreview_Click(object sender, EventArgs e)
        {
           
            if (printManager != null)
            {
                try { 
                // Comments are copied first so the preview shows the text as it is typed now.
                printManager.UserComments = UserComments; 
                printManager.PrintPreview();
                }
                catch(Exception ee)
                {
                    MessageBox.Show(ee.Message,"Error" ,MessageBoxButtons.OK,MessageBoxIcon.Error);
                    ErrorLogHelper.WriteException(ee);
                }

            }
        }
        #endregion
        #region  Properties 
        /// <summary>
        /// Write-only, and it must be assigned before Page Setup or Preview have any effect.
        /// </summary>
        public PrintManager PrintManager
        {
            set { printManager = value; }
        }
        #endregion
    }
}
