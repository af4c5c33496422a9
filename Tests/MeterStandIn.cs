using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using App2700.Core;
using Common.Services;

namespace App2700.Tests
{
    /// <summary>
    /// Starts the meter stand-in from stubs/ on a socat pseudo-terminal and points the program's
    /// port at it through GlobalData, as the communication settings do.
    /// </summary>
    public sealed class MeterStandIn : IDisposable
    {
        static readonly string Root = FindRoot();
        readonly Process socat;

        public MeterStandIn(string model = "PC2700")
        {
            // A serial number of its own, so that DeviceManager sees a new meter each time.
            SerialNo = new Random().Next(10000000, 99999999).ToString();
            PortPath = Path.Combine(Path.GetTempPath(), "ttyApp2700-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string stub = Path.Combine(Root, "stubs", "MeterStub", "bin", "Debug", "net48", "MeterStub.exe");
            ProcessStartInfo start = new ProcessStartInfo("socat",
                string.Format("PTY,link={0},raw,echo=0 EXEC:\"mono {1} {2} {3}\",pty,raw,echo=0", PortPath, stub, model, SerialNo));
            start.UseShellExecute = false;
            socat = Process.Start(start);
            for (int wait = 0; wait < 50 && !File.Exists(PortPath); wait++)
            {
                Thread.Sleep(100);
            }
            // Give the stand-in time to start reading.
            Thread.Sleep(1500);

            GlobalData.CommPortToUse = PortPath;
            GlobalData.BaudRateToUse = "9600";
            DataManager.CurrentInstance.RecreateCommnicationChannel();
        }

        public string PortPath { get; private set; }

        public string SerialNo { get; private set; }

        public static string RootFolder
        {
            get { return Root; }
        }

        static string FindRoot()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "App2700.slnx")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            }
            return folder;
        }

        /// <summary>
        /// Waits until the condition holds or the time is up.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                Thread.Sleep(50);
            }
            return condition();
        }

        public void Dispose()
        {
            if (!socat.HasExited)
            {
                socat.Kill();
                socat.WaitForExit();
            }
        }
    }
}
