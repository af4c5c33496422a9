// Stand-in for the bench meter: not the meter's firmware, only enough of it for the program to
// run against. It speaks the meter's serial protocol on its standard input and output, which socat
// joins to a pseudo-terminal that the program opens as its serial port.
//
// The commands are those of 001_App2700Commands, each ended by a carriage return; every reply line
// ends with one too, and '>' is the prompt that ends a reply:
//   SYSTEM           model,serial,software revision,NIST,change imminent then the prompt
//   GETMEAS m, s     no prompt; a reading of mode m every s seconds until STOPMEAS:
//                    yyyy-MM-dd, HH:mm:ss,Sn,value,unit,<mode's fields>temperature,C,ATC
//   STOPMEAS         the prompt
//   GETLOG m         the log of mode m, one line a reading:
//                    position,tag,Sn,yyyy-MM-dd, HH:mm:ss,value,unit,<mode's fields>temperatureC
//                    then the prompt
//   GETCAL c         yyyy-MM-dd, HH:mm:ss,<calibration c's fields> then the prompt
// The modes' and calibrations' fields are the tables below, as their ParseResponse reads them.
// socat runs it so:
//
//   socat PTY,link=/tmp/ttyApp2700,raw,echo=0 EXEC:"mono MeterStub.exe PC2700 27001234",pty,raw,echo=0
//
// Arguments: the meter model (a model Utility.GetMeasurementModesSupported knows, PC2700 by
// default; DO2700 for the dissolved-oxygen modes) and the serial number.
namespace MeterStub
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Threading;

    public static class Program
    {
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        static readonly object WriteLock = new object();
        static Stream output;
        static volatile int streamingGeneration;
        static int sampleNumber;

        // Per measurement mode number (1 pH .. 9 DO mg/L): the log's mode tag, the reading's base
        // value and unit, then the fields that sit between the unit and the temperature, live and
        // in the log.
        static readonly string[] Tags = { "", "PH", "MV", "ION", "COND", "TDS", "SAL", "RES", "DO%", "DO" };
        static readonly double[] BaseValues = { 0, 7.0, 120.0, 12.5, 1413, 920, 1.5, 18.2, 95.0, 8.2 };
        static readonly string[] Units = { "", "pH", "mV", "ppm", "uS", "ppm", "ppt", "kiloohm", "%", "mg/L" };
        static readonly string[] LiveMiddle = { "", "-2.5,mV,", "", "80.1,mV,", "R3,", "R3,", "R2,", "R4,", "760,mmHg,", "0.0,ppt," };
        static readonly string[] LogMiddle = { "", "", "", "80.1,", "R3 Auto,", "R3 Auto,", "R2 Auto,", "R4 Auto,", "760,mmHg,", "0.0,ppt," };

        // Per calibration mode number (0 pH .. 8 DO %): the fields after the date and time.
        static readonly string[] Calibrations =
        {
            "USA,0.5,mV,25.0,C,3,4.01,7.00,10.01,98.5,99.1",
            "1.5,mV",
            "1.0,10.0,100.0,58.1,57.9,25.0,C",
            "1.000,2,84,uS,0.98,1,1413,uS,1.01,2",
            "1.000,2,64,ppm,0.65,1,920,ppm,0.66,2",
            "1.000,1,10,ppt,1.02,3",
            "1.000,2,10,kiloohm,0.99,3,1,megaohm,1.01,4",
            "8.26,mg/L,1.02,25.0,C,760,mmHg,0.0,ppt",
            "100.0,25.0,C,760,mmHg,0.1",
        };

        public static int Main(string[] args)
        {
            string model = args.Length > 0 ? args[0] : "PC2700";
            string serial = args.Length > 1 ? args[1] : "27001234";
            Stream input = Console.OpenStandardInput();
            output = Console.OpenStandardOutput();

            StringBuilder command = new StringBuilder();
            int read;
            while ((read = input.ReadByte()) >= 0)
            {
                if (read == '\r' || read == '\n')
                {
                    if (command.Length > 0)
                    {
                        Answer(command.ToString().Trim(), model, serial);
                        command.Length = 0;
                    }
                }
                else
                {
                    command.Append((char)read);
                }
            }
            return 0;
        }

        static void Answer(string command, string model, string serial)
        {
            string[] words = command.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            int mode = words.Length > 1 ? int.Parse(words[1], Invariant) : 0;
            switch (words[0].ToUpperInvariant())
            {
                case "SYSTEM":
                    Write(model + "," + serial + ",1.00,NIST,0\r>");
                    break;
                case "GETMEAS":
                    int interval = words.Length > 2 ? int.Parse(words[2], Invariant) : 1;
                    int generation = ++streamingGeneration;
                    new Thread(() => StreamReadings(generation, mode, Math.Max(1, interval))) { IsBackground = true }.Start();
                    break;
                case "STOPMEAS":
                    streamingGeneration++;
                    Write(">");
                    break;
                case "GETLOG":
                    StringBuilder log = new StringBuilder();
                    for (int position = 1; position <= 3; position++)
                    {
                        log.Append(LogLine(mode, position, DateTime.Now.AddMinutes(position - 4))).Append('\r');
                    }
                    Write(log + ">");
                    break;
                case "GETCAL":
                    Write(DateAndTime(DateTime.Now.AddDays(-1)) + "," + Calibrations[mode] + "\r>");
                    break;
                default:
                    Write(">");
                    break;
            }
        }

        static void StreamReadings(int generation, int mode, int interval)
        {
            while (generation == streamingGeneration)
            {
                lock (WriteLock)
                {
                    if (generation != streamingGeneration)
                    {
                        return;
                    }
                    Write(LiveLine(mode) + "\r");
                }
                Thread.Sleep(interval * 1000);
            }
        }

        static string DateAndTime(DateTime when)
        {
            return when.ToString("yyyy-MM-dd, HH:mm:ss", Invariant);
        }

        static string Value(int mode, int sample)
        {
            // The readings wander around the mode's base value, so the graph has something to draw.
            double value = BaseValues[mode] * (1 + 0.05 * Math.Sin(sample / 3.0));
            return value.ToString(mode == 4 || mode == 5 ? "0" : "0.00", Invariant);
        }

        static string Temperature(int sample)
        {
            return (25.0 + 0.5 * Math.Cos(sample / 4.0)).ToString("0.0", Invariant);
        }

        static string LiveLine(int mode)
        {
            int sample = ++sampleNumber;
            return DateAndTime(DateTime.Now) + ",S" + sample + "," + Value(mode, sample) + "," + Units[mode] + "," +
                LiveMiddle[mode] + Temperature(sample) + ",C,ATC";
        }

        static string LogLine(int mode, int position, DateTime when)
        {
            string value = mode == 1 ? Value(mode, position) + " pH,-2.5 mV" : Value(mode, position) + "," + Units[mode];
            return position + "," + Tags[mode] + ",S" + position + "," + DateAndTime(when) + "," + value + "," +
                LogMiddle[mode] + Temperature(position) + "C" + (mode == 1 ? " (ATC)" : "");
        }

        static void Write(string text)
        {
            lock (WriteLock)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(text);
                output.Write(bytes, 0, bytes.Length);
                output.Flush();
            }
        }
    }
}
