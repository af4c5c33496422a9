/*
 * Checks the Calibration page and the print and export paths that MainForm offers. Each test logs
 * in with a MeterStandIn on a fresh data folder. PrintToPdf answers the comments and printer
 * dialogs ahead of the click and waits for a new PDF in PdfFolder to stop growing. It then renders
 * the PDF with pdftoppm and reads it with tesseract, so the checks look for text rather than
 * layout. Export sets the export dialog's file, format and comments, and the written file is read
 * back line by line; the calibration tests retrieve a calibration before printing or exporting it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App2700.GUI;
using Common.Services;
using Xunit;
using static App2700.Tests.FormDriver;

namespace App2700.Tests
{
    /// <summary>
    /// The Calibration page, printing to the PDF printer (stubs/pdf-printer) and exporting, through
    /// the pages as MainForm joins them.
    /// </summary>
    public class ReportsTests
    {
        /// <summary>
        /// Folder under the user's home where new PDFs are looked for.
        /// </summary>
        static readonly string PdfFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

        public ReportsTests()
        {
            TestSetup.NewDataFolder();
        }

        /// <summary>
        /// Opens the Calibration page, picks the mode and retrieves that calibration from the
        /// meter.
        /// </summary>
        static void RetrieveCalibration(MainForm form, CalibrationMode mode)
        {
            Click(form, "radioButtonCalibration");
            Find<ComboBox>(form, "comboBoxCalibrationMode").SelectedItem = mode;
            Click(form, "buttonRetrieve");
        }

        /// <summary>
        /// Clicks Print, writes the comments, previews if asked, accepts the printer, and reads back
        /// the PDF's text.
        /// </summary>
        static string PrintToPdf(MainForm form, string comments, bool previewFirst)
        {
            Directory.CreateDirectory(PdfFolder);
            // A snapshot of the PDFs already present, so the new one can be found by difference.
            string[] before = Directory.GetFiles(PdfFolder, "*.pdf");
            // Handlers are queued before the click that opens the dialogs. The first fills in the
            // comments dialog and the second accepts the printer dialog unchanged. With a preview,
            // a handler for the preview window is queued before the Preview button is clicked.
            AnswerDialogs(dialog =>
            {
                Find<TextBox>(dialog, "textBoxComments").Text = comments;
                if (previewFirst)
                {
                    AnswerDialogs(preview => { });
                    Click(dialog, "buttonPreview");
                }
            }, printer => { });
            Click(form, "buttonPrint");

            string pdf = null;
            // Waits up to 30 seconds for a PDF that is not in the snapshot, and keeps its path.
            Assert.True(MeterStandIn.WaitFor(() => (pdf = Directory.GetFiles(PdfFolder, "*.pdf").Except(before).FirstOrDefault()) != null, 30000));
            long size = -1;
            // Starting from -1 forces at least one pass. The loop ends once the size is unchanged
            // across a half-second sleep, so the file is rendered only after it has been written
            // out.
            while (size != new FileInfo(pdf).Length)
            {
                size = new FileInfo(pdf).Length;
                System.Threading.Thread.Sleep(500);
            }
            // Mono prints the page as an image, so its text is read back by OCR.
            string image = Path.Combine(GlobalData.SystemDataFolder, "page");
            // Renders the page at 300 dpi to a single PNG. With -singlefile the tool appends .png
            // to the given name, which the next line relies on.
            Run("pdftoppm", "-r 300 -png -singlefile \"" + pdf + "\" \"" + image + "\"");
            // A dash as the output base sends the recognized text to standard output, which Run
            // returns.
            string text = Run("tesseract", "\"" + image + ".png\" -");
            return text;
        }

        /// <summary>
        /// Reads the program's standard output to the end, then waits for the program to exit and
        /// returns that output.
        /// </summary>
        static string Run(string program, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// Clicks Export, chooses the file, its format (1 Excel, 2 CSV) and the comments, and reads
        /// the file back.
        /// </summary>
        static string[] Export(MainForm form, int filterIndex)
        {
            // Format 1 writes to an .xls name and any other format to a .csv name, both in the
            // system data folder.
            string file = Path.Combine(GlobalData.SystemDataFolder, "export" + filterIndex + (filterIndex == 1 ? ".xls" : ".csv"));
            AnswerDialogs(dialog =>
            {
                // The file dialog is a private field of the export dialog, reached by reflection
                // so its file name and filter index can be set in code.
                SaveFileDialog saveFileDialog = (SaveFileDialog)dialog.GetType()
                    .GetField("saveFileDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                saveFileDialog.FileName = file;
                saveFileDialog.FilterIndex = filterIndex;
                Find<TextBox>(dialog, "textBoxComments").Text = "exported";
            });
            Click(form, "buttonExport");
            // The file is read as soon as the click returns, so the export has to be finished by
            // then.
            return File.ReadAllLines(file);
        }

        [Fact]
        public void CalibrationIsShownForConductivityAndForPH()
        {
            using (MeterStandIn meter = new MeterStandIn())
            using (MainForm form = MainFormTests.LogInWithMeter(meter))
            {
                RetrieveCalibration(form, CalibrationMode.Conductivity);
                // A conductivity calibration shows the cell constant and the standards it used.
                Assert.Equal("1.000", Find<TextBox>(form, "textBoxCellConstant").Text);
                Assert.Equal(new object[] { "R1 :  84 uS", "R2 :  1413 uS" },
                    Find<ListBox>(form, "listBoxCalCondValues").Items.Cast<object>().ToArray());

                RetrieveCalibration(form, CalibrationMode.pH);
                ListView rows = Find<ListView>(form, "listViewCalibration");
                // A pH calibration is shown as parameter rows instead, and the row named Cal Ph
                // Values holds the buffer values.
                ListViewItem phValues = rows.Items.Cast<ListViewItem>().Single(item => item.Text == "Cal Ph Values");
                Assert.Equal("4.01, 7.00, 10.01", phValues.SubItems[1].Text);
                // The conductivity-only text box is gone once the pH calibration is shown.
                Assert.Empty(form.Controls.Find("textBoxCellConstant", true));
                form.Close();
            }
        }

        [Fact]
        public void MeasurementAndCalibrationReportsArePrinted()
        {
            using (MeterStandIn meter = new MeterStandIn())
            using (MainForm form = MainFormTests.LogInWithMeter(meter))
            {
                Choose(form, "comboBoxMode", MeasurementMode.pH);
                Click(form, "buttonStart");
                ListView readings = Find<ListView>(form, "listViewReadings");
                Assert.True(Pump(() => readings.Items.Count >= 2, 5000));
                Click(form, "buttonStop");

                // The measurement report carries the comment, the meter's serial number and the
                // first listed reading.
                string measurement = PrintToPdf(form, "bench one", false);
                Assert.Contains("Measurement Report", measurement);
                Assert.Contains("bench one", measurement);
                Assert.Contains(meter.SerialNo, measurement);
                Assert.Contains(readings.Items[0].SubItems[2].Text, measurement);

                RetrieveCalibration(form, CalibrationMode.Conductivity);
                // A preview first leaves the print going to the printer.
                string calibration = PrintToPdf(form, "bench two", true);
                Assert.Contains("Calibration Report - Conductivity", calibration);
                Assert.Contains("bench two", calibration);
                // The conductivity standards appear together on one line, separated by commas.
                Assert.Contains("84 uS, 1413 uS", calibration);
                form.Close();
            }
        }

        [Fact]
        public void MeasurementsAndCalibrationAreExportedToExcelAndCsv()
        {
            using (MeterStandIn meter = new MeterStandIn())
            using (MainForm form = MainFormTests.LogInWithMeter(meter))
            {
                Click(form, "radioButtonDataLog");
                Choose(form, "comboBoxMode", MeasurementMode.mV);
                Click(form, "buttonRetrieve");

                string[] excel = Export(form, 1);
                // The Excel export is read as tab-separated text lines, with the title first.
                Assert.Equal("Measurement Report", excel[0]);
                Assert.Contains("Comments\texported", excel);
                Assert.Contains("Date/Time\tSample Id\tmV\tTemperature\t", excel);
                // Three data rows follow the column header.
                Assert.Equal(3, excel.SkipWhile(line => !line.StartsWith("Date/Time")).Skip(1).Count());

                string[] csv = Export(form, 2);
                // The CSV holds only the header and the three readings, four lines in all.
                Assert.Equal("Date/Time,Sample Id,mV,Temperature", csv[0]);
                Assert.Equal(4, csv.Length);

                RetrieveCalibration(form, CalibrationMode.DOmgl);
                // The title names the calibration shown, not the mode chosen since.
                Find<ComboBox>(form, "comboBoxCalibrationMode").SelectedItem = CalibrationMode.TDS;
                string[] calibrationExcel = Export(form, 1);
                Assert.Equal("Calibration Report - DO (mg/l)", calibrationExcel[0]);
                // In the Excel form, a tab separates each parameter from its value.
                Assert.Contains("Cal Values\t8.26 mg/L", calibrationExcel);

                string[] calibrationCsv = Export(form, 2);
                // The calibration CSV starts with this header, and its rows are comma-separated.
                Assert.Equal("Parameter, Value", calibrationCsv[0]);
                Assert.Contains("Cal Pressure,760 mmHg", calibrationCsv);

                // A value with commas stays one CSV field.
                RetrieveCalibration(form, CalibrationMode.pH);
                Assert.Contains("Cal Ph Values,\"4.01, 7.00, 10.01\"", Export(form, 2));
                form.Close();
            }
        }
    }
}
