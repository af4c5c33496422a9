/*
 * Runs the Live Data and Data Log pages end to end against a MeterStandIn. After LogInWithMeter,
 * each test picks a mode, starts or retrieves readings, and reads the list views, graph and
 * session list that MainForm fills. A recorded live run creates a session that the Data Log page
 * then lists and opens. A retrieved log can be saved as a session, and its data file is removed
 * along with that session. Each test begins on a fresh data folder, so the session list starts
 * empty.
 */
using System.IO;
using System.Windows.Forms;
using App2700.GUI;
using Common.Services;
using Library.Graph;
using Xunit;
using static App2700.Tests.FormDriver;

namespace App2700.Tests
{
    /// <summary>
    /// The Live Data and Data Log pages against the meter stand-in, as MainForm joins them.
    /// </summary>
    public class MeasurementPagesTests
    {
        public MeasurementPagesTests()
        {
            TestSetup.NewDataFolder();
        }

        [Fact]
        public void LiveReadingsAreListedGraphedRecordedThenFoundInTheDataLog()
        {
            using (MeterStandIn meter = new MeterStandIn())
            using (MainForm form = MainFormTests.LogInWithMeter(meter))
            {
                Choose(form, "comboBoxMode", MeasurementMode.pH);
                Find<CheckBox>(form, "checkBoxRecord").Checked = true;
                Click(form, "buttonStart");
                ListView readings = Find<ListView>(form, "listViewReadings");
                // Allows up to 8 seconds for at least three readings to arrive.
                Assert.True(Pump(() => readings.Items.Count >= 3, 8000));
                Click(form, "buttonStop");
                // The condition never holds, so this pumps for the full 1.5 seconds, letting
                // readings already under way arrive before the count is taken.
                Pump(() => false, 1500);
                int count = readings.Items.Count;
                // For this mode, the third column is headed pH.
                Assert.Equal("pH", readings.Columns[2].Text);

                GraphControl graph = Find<GraphControl>(form, "graphControl");
                Assert.True(graph.Visible);
                Assert.Equal(MeasurementMode.pH, graph.YAxis1Definiton.Mode);
                // A run of a few seconds stays inside the first 120-second span of the time axis.
                Assert.Equal(120, graph.XAxisDefiniton.EndValue);

                Click(form, "radioButtonDataLog");
                ListView sessions = Find<ListView>(form, "listViewSessions");
                Assert.Single(sessions.Items);
                // The one recorded run is listed as a Live session, shown in the fourth column.
                Assert.Equal("Live", sessions.Items[0].SubItems[3].Text);
                sessions.Items[0].Selected = true;
                Click(form, "buttonOpen");
                ListView opened = Find<ListView>(form, "listViewReadings");
                Assert.Equal(count, opened.Items.Count);
                // Opening the session shows the same number of rows and the same first value as
                // the live list.
                Assert.Equal(readings.Items[0].SubItems[2].Text, opened.Items[0].SubItems[2].Text);
                form.Close();
            }
        }

        [Fact]
        public void ModeWithNoValueAxisIsListedButNotGraphed()
        {
            using (MeterStandIn meter = new MeterStandIn("DO2700"))
            using (MainForm form = MainFormTests.LogInWithMeter(meter))
            {
                // DOPercent has no value axis, so readings still fill the list while the graph
                // stays hidden.
                Choose(form, "comboBoxMode", MeasurementMode.DOPercent);
                Click(form, "buttonStart");
                ListView readings = Find<ListView>(form, "listViewReadings");
                Assert.True(Pump(() => readings.Items.Count >= 1, 5000));
                Click(form, "buttonStop");
                Assert.False(Find<GraphControl>(form, "graphControl").Visible);
                form.Close();
            }
        }

        [Fact]
        public void LeavingLiveReadingsStopsThemSoTheLogIsRetrieved()
        {
            using (MeterStandIn meter = new MeterStandIn("DO2700"))
            using (MainForm form = MainFormTests.LogInWithMeter(meter))
            {
                Choose(form, "comboBoxMode", MeasurementMode.DOmgl);
                Click(form, "buttonStart");
                Assert.True(Pump(() => Find<ListView>(form, "listViewReadings").Items.Count >= 1, 5000));
                Control stop = Find<Control>(form, "buttonStop");

                Click(form, "radioButtonDataLog");
                // Readings still streaming would keep the log's retrieval waiting for ever.
                Assert.False(stop.Enabled);
                // The mode is chosen again on the Data Log page before retrieving.
                Choose(form, "comboBoxMode", MeasurementMode.DOmgl);
                Click(form, "buttonRetrieve");
                // The retrieval returns the meter's three logged readings.
                Assert.Equal(3, Find<ListView>(form, "listViewReadings").Items.Count);
                form.Close();
            }
        }

        [Fact]
        public void MetersLogIsRetrievedSavedAndTheSessionRemoved()
        {
            using (MeterStandIn meter = new MeterStandIn())
            using (MainForm form = MainFormTests.LogInWithMeter(meter))
            {
                Click(form, "radioButtonDataLog");
                Choose(form, "comboBoxMode", MeasurementMode.Conductivity);
                Click(form, "buttonRetrieve");
                Assert.Equal(3, Find<ListView>(form, "listViewReadings").Items.Count);
                // The first row's fifth column holds sample id R3.
                Assert.Equal("R3", Find<ListView>(form, "listViewReadings").Items[0].SubItems[4].Text);

                Click(form, "buttonSave");
                ListView sessions = Find<ListView>(form, "listViewSessions");
                // Saving adds the retrieved log as a session marked Saved, under its mode.
                Assert.Equal("Saved", sessions.Items[0].SubItems[3].Text);
                Assert.Equal("Conductivity", sessions.Items[0].SubItems[1].Text);
                string dataFile = Path.Combine(GlobalData.UserDataFolder, ((AppSession)sessions.Items[0].Tag).DataFile);
                // The data file sits in the user's data folder and holds one line per reading.
                Assert.Equal(3, File.ReadAllLines(dataFile).Length);

                sessions.Items[0].Selected = true;
                Click(form, "buttonRemove");
                // Removing the session also deletes its data file.
                Assert.Empty(sessions.Items);
                Assert.False(File.Exists(dataFile));
                form.Close();
            }
        }
    }
}
