/*
 * Appends the current time and the exception's full ToString text to a file named after today's
 * date as day-month-year; the folder must already exist.
 */
using System;
using System.IO;
using Common.Services;

namespace App2700.GUI
{
    /// <summary>
    /// Writes errors into a daily file in GlobalData.ErrorLogFolder.
    /// </summary>
    public static class ErrorLogHelper
    {
        public static void WriteException(Exception exception)
        {
            string fileName = Path.Combine(GlobalData.ErrorLogFolder, "ErrorLog" + DateTime.Now.ToString("dd-MM-yyyy") + ".txt");
            File.AppendAllText(fileName, string.Format("{0} : {1}{2}", DateTime.Now, exception, Environment.NewLine));
        }
    }
}
