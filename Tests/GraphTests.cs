using System;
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
            AxisDefinition ph = GraphUtil.GetYAxisDefinition(MeasurementMode.pH, 12);
            Assert.Equal(-2, ph.StartValue);
            Assert.Equal(14, ph.EndValue);
            Assert.Equal(Unit.pH, ph.MeasurementUnit);

            AxisDefinition mv = GraphUtil.GetYAxisDefinition(MeasurementMode.mV, 5);
            Assert.Equal(-2000, mv.StartValue);
            Assert.Equal(2000, mv.EndValue);

            // Conductivity is given in uS and drawn in mS above 2000 uS.
            AxisDefinition conductivity = GraphUtil.GetYAxisDefinition(MeasurementMode.Conductivity, 15000);
            Assert.Equal(Unit.mS, conductivity.MeasurementUnit);
            Assert.Equal(20, conductivity.EndValue);
            Assert.Equal(15f, UnitConverter.Convert(15000, Unit.uS, conductivity.MeasurementUnit));

            AxisDefinition resistivity = GraphUtil.GetYAxisDefinition(MeasurementMode.Resistivity, 250000);
            Assert.Equal(Unit.kiloohm, resistivity.MeasurementUnit);
            Assert.Equal(500, resistivity.EndValue);

            Assert.Equal(Unit.mgL, GraphUtil.GetYAxisDefinition(MeasurementMode.DOmgl, 8).MeasurementUnit);
            Assert.Equal("{0:0.000}", "{0:" + ph.ScaleNumberFormat + "}");
            Assert.Null(GraphUtil.GetYAxisDefinition(MeasurementMode.DOPercent, 95));
        }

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
                Assert.Equal(new float[] { 30, 60, 120, 150, 300, 600 }, GraphUtil.GetIntervals(0, 600));
            }
        }

        [Fact]
        public void ZoomStopsAtTwoMinutesAndAtTheWholeRange()
        {
            using (GraphControl graph = GraphOverTenMinutes())
            {
                ToolStrip toolStrip = (ToolStrip)graph.Controls["toolStrip1"];
                graph.EnableZoom = true;
                foreach (float end in new float[] { 300, 180, 120, 120 })
                {
                    toolStrip.Items["toolStripButtonZoomIn"].PerformClick();
                    Assert.Equal(end, graph.XAxisDefiniton.EndValue);
                }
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
