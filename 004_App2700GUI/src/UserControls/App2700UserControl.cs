using System.Windows.Forms;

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
    }
}
