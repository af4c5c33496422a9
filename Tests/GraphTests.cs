/*
 * Checks GraphUtil's axis definitions and a GraphControl's time axis and zoom, driving the control
 * directly without a form. A value axis is requested by mode and reading, and the result fixes its
 * range, unit and number format. The time axis is set once from GetXAxisDefinition(0), and
 * AddPoint then stretches it as readings arrive. GraphOverTenMinutes builds the shared starting
 * state, a pH graph whose readings span 590 seconds. The zoom checks press the control's own
 * tool-strip buttons, so EnableZoom is set before any click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common.Services;
using Library.Graph;
using Xunit;

namespace App2700.Tests
{
    /// <summary>
    /// The graph rules the live page rests on: the value axis per mode and value, the growing time
    /// axis, and the limits of zooming.
    /// </summary>
    public class GraphTests
    {
        [Fact]
        public void ValueAxisFollowsModeAndValue()
        {
            // The pH axis is fixed at -2 to 14 whatever the reading, so a reading of 12 still fits
            // inside it.
            AxisDefinition ph = GraphUtil.GetYAxisDefinition(MeasurementMode.pH, 12);
            Assert.Equal(-2, ph.StartValue);
            Assert.Equal(14, ph.EndValue);
            Assert.Equal(Unit.pH, ph.MeasurementUnit);

            AxisDefinition mv = GraphUtil.GetYAxisDefinition(MeasurementMode.mV, 5);
            Assert.Equal(-2000, mv.StartValue);
            Assert.Equal(2000, mv.EndValue);

            // Conductivity is given in uS and drawn in mS above 2000 uS.
            AxisDefinition conductivity = GraphUtil.GetYAxisDefinition(MeasurementMode.Conductivity, 15000);
            // 15000 uS is above 2000 uS, so the axis switches to mS and ends at 20, and the
            // reading converts to 15 on it.
            Assert.Equal(Unit.mS, conductivity.MeasurementUnit);
            Assert.Equal(20, conductivity.EndValue);
            Assert.Equal(15f, UnitConverter.Convert(15000, Unit.uS, conductivity.MeasurementUnit));

            // A resistivity of 250000 is drawn in kiloohm, on an axis that ends at 500.
            AxisDefinition resistivity = GraphUtil.GetYAxisDefinition(MeasurementMode.Resistivity, 250000);
            Assert.Equal(Unit.kiloohm, resistivity.MeasurementUnit);
            Assert.Equal(500, resistivity.EndValue);

            Assert.Equal(Unit.mgL, GraphUtil.GetYAxisDefinition(MeasurementMode.DOmgl, 8).MeasurementUnit);
            // Wrapping the format in a composite format string checks that pH scale labels carry
            // three decimals.
            Assert.Equal("{0:0.000}", "{0:" + ph.ScaleNumberFormat + "}");
            // DOPercent has no value axis at all; the Live Data page answers this by hiding the
            // graph.
            Assert.Null(GraphUtil.GetYAxisDefinition(MeasurementMode.DOPercent, 95));
        }

        /// <summary>
        /// Builds a pH graph with a temperature axis. The first reading gives a 120-second time
        /// axis, and a second reading 590 seconds later stretches it.
        /// </summary>
        static GraphControl GraphOverTenMinutes()
        {
            GraphControl graph = new GraphControl();
            graph.GraphDefinition = GraphUtil.GetGraphDefinition(MeasurementMode.pH);
            graph.XAxisDefiniton = GraphUtil.GetXAxisDefinition(0);
            graph.YAxis1Definiton = GraphUtil.GetYAxisDefinition(MeasurementMode.pH, 7);
            graph.YAxis2Definiton = GraphUtil.GetYAxisDefinitionForTemperature();
            DateTime start = new DateTime(2026, 12, 13, 15, 0, 0);
            graph.AddPoint(start, 7, Unit.pH, 25, Unit.C, false);
            Assert.Equal(120, graph.XAxisDefiniton.EndValue);
            graph.AddPoint(start.AddSeconds(590), 7.1f, Unit.pH, 25, Unit.C, false);
            return graph;
        }

        [Fact]
        public void TimeAxisGrowsInTwoMinuteSteps()
        {
            using (GraphControl graph = GraphOverTenMinutes())
            {
                Assert.Equal(0, graph.XAxisDefiniton.StartValue);
                Assert.Equal(600, graph.XAxisDefiniton.EndValue);
                // A 600-second range offers these tick intervals, from 30 seconds up to the whole
                // range.
                Assert.Equal(new float[] { 30, 60, 120, 150, 300, 600 }, GraphUtil.GetIntervals(0, 600));

                // A reading that comes while zoomed in brings back the whole range, and no more.
                graph.EnableZoom = true;
                ((ToolStrip)graph.Controls["toolStrip1"]).Items["toolStripButtonZoomIn"].PerformClick();
                // This reading is 595 seconds after the first, still within 600, so the span
                // reopened after zooming stays at 600.
                graph.AddPoint(new DateTime(2026, 12, 13, 15, 9, 55), 7.2f, Unit.pH, 25, Unit.C, false);
                Assert.Equal(600, graph.XAxisDefiniton.EndValue);
            }
        }

        [Fact]
        public void ValueAxisFollowsTheLargestReadingSinceTheGraphWasCleared()
        {
            using (GraphControl graph = new GraphControl())
            {
                DateTime start = new DateTime(2026, 12, 13, 15, 0, 0);
                graph.GraphDefinition = GraphUtil.GetGraphDefinition(MeasurementMode.Conductivity);
                graph.XAxisDefiniton = GraphUtil.GetXAxisDefinition(0);
                graph.YAxis1Definiton = GraphUtil.GetYAxisDefinition(MeasurementMode.Conductivity, 1413);
                graph.AddPoint(start, 1413, Unit.uS, 25, Unit.C, false);

                // A new start in pH clears the graph and sets its axes again.
                graph.ClearGrpah();
                graph.XAxisDefiniton = GraphUtil.GetXAxisDefinition(0);
                graph.YAxis1Definiton = GraphUtil.GetYAxisDefinition(MeasurementMode.pH, 7);
                graph.AddPoint(start.AddSeconds(10), 12, Unit.pH, 25, Unit.C, false);
                graph.AddPoint(start.AddSeconds(15), 9, Unit.pH, 25, Unit.C, false);
                // The pH axis still ends at 14 after a reading of 12, and the 1413 uS reading from
                // before ClearGrpah does not widen it.
                Assert.Equal(14, graph.YAxis1Definiton.EndValue);
            }
        }

        [Fact]
        public void GraphIsDrawnBeforeItsAxesAndWithoutTheTemperatureAxis()
        {
            // No assertion is made, so the test checks only that neither drawing throws; the
            // bitmap is just a target for DrawToBitmap.
            using (GraphControl graph = new GraphControl())
            using (Bitmap bitmap = new Bitmap(graph.Width, graph.Height))
            {
                // Painted before any axis is set, as after ClearGrpah, it draws nothing.
                graph.DrawToBitmap(bitmap, new Rectangle(Point.Empty, graph.Size));

                // With no temperature axis, the readings alone are drawn.
                graph.GraphDefinition = GraphUtil.GetGraphDefinition(MeasurementMode.pH);
                graph.XAxisDefiniton = GraphUtil.GetXAxisDefinition(0);
                graph.YAxis1Definiton = GraphUtil.GetYAxisDefinition(MeasurementMode.pH, 7);
                graph.AddPoint(new DateTime(2026, 12, 13, 15, 0, 0), 7, Unit.pH, 25, Unit.C, false);
                // Only the image's creation matters, so it is disposed at once; YAxis2Definiton is
                // never set in this test.
                graph.GetAsImage().Dispose();
            }
        }

        [Fact]
        public void ZoomStopsAtTwoMinutesAndAtTheWholeRange()
        {
            using (GraphControl graph = GraphOverTenMinutes())
            {
                ToolStrip toolStrip = (ToolStrip)graph.Controls["toolStrip1"];
                graph.EnableZoom = true;
                // Starting from 600, each press in narrows the end to 300, 180 and then 120, and a
                // fourth press leaves it at 120.
                foreach (float end in new float[] { 300, 180, 120, 120 })
                {
                    toolStrip.Items["toolStripButtonZoomIn"].PerformClick();
                    Assert.Equal(end, graph.XAxisDefiniton.EndValue);
                }
                // Each press out doubles the span from 120 to 240 and then 480, then stops at the
                // whole 600-second range, with the start held at 0.
                foreach (float end in new float[] { 240, 480, 600, 600 })
                {
                    toolStrip.Items["toolStripButtonZoomOut"].PerformClick();
                    Assert.Equal(0, graph.XAxisDefiniton.StartValue);
                    Assert.Equal(end, graph.XAxisDefiniton.EndValue);
                }
            }
        }
    }
}
