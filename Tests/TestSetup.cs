using System;
using System.IO;
using Common.Services;
using Xunit;

// GlobalData is process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App2700.Tests
{
    /// <summary>
    /// Points GlobalData at a fresh data folder, as Program.Main does at start.
    /// </summary>
    public static class TestSetup
    {
        public static string NewDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "app2700-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            GlobalData.SystemDataFolder = folder;
            GlobalData.UserDBFile = Path.Combine(folder, "UserDB.xml");
            GlobalData.ErrorLogFolder = folder;
            GlobalData.SecurityKey = "test-security-key";
            GlobalData.SampleInterval = "1";
            GlobalData.SessionData = null;
            GlobalData.CurrentUser = null;
            return folder;
        }
    }
}
