using System;
using System.IO;
using System.Windows.Forms;
using Common.Services;

namespace App2700.GUI
{
    static class Program
    {
        /// <summary>
        /// Reads the settings into GlobalData before anything touches DataManager, whose channel
        /// takes the port when it is made; sets up the data folders; then opens the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            GlobalData.CommPortToUse = App2700Config.CommPort;
            GlobalData.BaudRateToUse = App2700Config.BaudRate;
            GlobalData.SampleInterval = App2700Config.SampleInterval;
            GlobalData.SecurityKey = App2700Config.SecurityKey;
            GlobalData.EnableDataLogging = App2700Config.EnableDataLogging;

            GlobalData.SystemDataFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "App2700");
            GlobalData.UserDBFile = Path.Combine(GlobalData.SystemDataFolder, "UserDB.xml");
            GlobalData.ErrorLogFolder = Path.Combine(GlobalData.SystemDataFolder, "Logs");
            Directory.CreateDirectory(GlobalData.ErrorLogFolder);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
