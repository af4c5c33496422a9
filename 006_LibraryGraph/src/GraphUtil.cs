/*
 * Builds axis definitions for graphs. The X axis runs from 0 to a limit held in a static field
 * shared by every call; the limit grows in steps of 120 to cover the latest value and resets on
 * zero, and its tick candidates come from GetIntervals as multiples of 30 that divide the span. Y
 * axes come from fixed tables: GetYAxisDefinition switches on the measurement mode, and six of its
 * modes pick range, unit and number format from the size of the value passed in. Modes outside the
 * switch yield null.
 */
namespace Library.Graph
{
    using Common.Services;
    using System.Collections.Generic;

    public class GraphUtil
    {
        /// <summary>
        /// Upper end of the X axis, kept between calls and shared by all callers; it starts at 0,
        /// so the first nonzero value grows it from 0 in steps of 120.
        /// </summary>
        private static int nextXLimit;

        /// <summary>
        /// Returns a fresh definition carrying the default colors and sizes from the
        /// GraphDefinition constructor; the same values come back whatever the mode.
        /// </summary>
        public static GraphDefinition GetGraphDefinition(MeasurementMode mode)
        {
            GraphDefinition def = new GraphDefinition();
            return def;
        }

        /// <summary>
        /// Adjusts the shared limit to the value, then builds a 0-to-limit axis. Example with the
        /// limit at 0: a value of 250 steps it to 120, 240, then 360, giving a 0–360 axis. The loop
        /// body runs at least once, so zero resets the limit even when it already covers zero. A
        /// negative value changes nothing, so on a first call it yields a 0–0 axis with no
        /// intervals.
        /// </summary>
        public static AxisDefinition GetXAxisDefinition(float xValue)
        {

            // A zero value resets the limit to 120; any other value moves it only as far as it
            // must to cover the value, so with the limit at 240 a value of 100 leaves it at 240.
            do
            {
                if (xValue == 0)
                {
                    nextXLimit = 120;
                }
                else if (nextXLimit < xValue)
                {
                    // Since the limit only ever becomes 120 or grows by 120, it stays a multiple
                    // of 120, so once nonzero GetIntervals always returns at least 30, 60 and 120.
                    nextXLimit += 120;
                }
            }
            while (nextXLimit < xValue);


            // The X axis carries no unit, format or mode; for a 0–360 axis GetIntervals yields 30,
            // 60, 90, 120, 180 and 360.
            AxisDefinition xDef = new AxisDefinition(0,
                nextXLimit,
                GetIntervals(0, nextXLimit),
                Unit.None,
                string.Empty,
                MeasurementMode.None);

            return xDef;
        }

        public static AxisDefinition GetYAxisDefinition(MeasurementMode mode, float value)
        {
            string str = Utility.GetMeasurementModeDisplayName(mode);

            // pH, Ion, Conductivity, TDS, Salinity and Resistivity choose their range from the
            // value; mV, DOmgl and Temperature return fixed axes and do not look at it.
            switch (mode)
            {
                case MeasurementMode.pH:
                    return GetYAxisDefinitionForPH(value);

                case MeasurementMode.mV:
                    {
                        // A symmetric -2000 to 2000 axis for any value; the largest interval,
                        // 4000, equals the whole span.
                        float[] intervals = { 200.0F, 250.0F, 500.0F, 1000.0F, 2000.0F, 4000.0F };
                        return new AxisDefinition(-2000, 2000, intervals,
                                                    Unit.mV,
                                                    Constants.P3,
                                                    mode);

                    }

                case MeasurementMode.Ion:
                    return GetYAxisDefinitionForIon(value);


                case MeasurementMode.Conductivity:
                    return GetYAxisDefinitionForConductivity(value);

                case MeasurementMode.TDS:
                    return GetYAxisDefinitionForTDS(value);

                case MeasurementMode.Salinity:
                    return GetYAxisDefinitionForSalinity(value);

                case MeasurementMode.Resistivity:
                    return GetYAxisDefinitionForResistivity(value);

                case MeasurementMode.DOmgl:
                    {
                        // A fixed 0–50 axis in Unit.mgL with Constants.P3, whose largest interval
                        // is the whole span.
                        float[] intervals = { 1, 2, 5, 10, 25, 50 };

                        return new AxisDefinition(0, 50, intervals,
                                                    Unit.mgL,
                                                    Constants.P3,
                                                    mode);
                    }

                case MeasurementMode.Temperature:
                    {
                        // This case uses Unit.C, Constants.P2 and intervals down to 1;
                        // GetYAxisDefinitionForTemperature is a separate 0–100 axis and is not
                        // called from here.
                        float[] intervals = { 1, 2, 5, 10, 25, 50, 100 };

                        return new AxisDefinition(0, 100, intervals,
                                                    Unit.C,
                                                    Constants.P2,
                                                    mode);
                    }
                // Any mode not listed above, None included, returns null instead of an axis.
                default:
                    {
                        return null;
                    }


            }
        }

        /// <summary>
        /// Collects each multiple of 30, up to the span maxLimit - minLimit, that divides the span
        /// exactly. The float quotient is compared with an integer division of the truncated span
        /// by the truncated step; the two match only when no remainder is left.
        /// </summary>
        public static float[] GetIntervals(float minLimit, float maxLimit)
        {
            List<float> numbers = new List<float>();

            // A span under 30, zero or negative included, never enters the loop and yields an
            // empty array.
            for (float i = 30F; i <= maxLimit - minLimit; i += 30F)
            {

                // Example with span 360: i = 150 gives 2.4 on the left and 2 on the right, so it
                // is skipped; i = 180 gives 2 on both sides and is kept.
                if ((maxLimit - minLimit) / i == (int)((maxLimit - minLimit)) / ((int)i))
                {

                    numbers.Add(i);
                }
            }

            return numbers.ToArray();
        }

        /// <summary>
        /// Builds a 0–100 axis with no unit or mode, Constants.P1 and intervals from 5 upward;
        /// nothing in this class calls it.
        /// </summary>
        public static AxisDefinition GetYAxisDefinitionForTemperature()
        {
            float[] intervals = { 5.0F, 10.0F, 25.0F, 50.0F, 100.0F };

            return new AxisDefinition(0, 100, intervals,
                                    Unit.None,
                                    Constants.P1,
                                    MeasurementMode.None);
        }

        /// <summary>
        /// Every pH axis starts at -2 and only the top moves: values of 10 or less, negatives
        /// included, get -2 to 10, values up to 14 get -2 to 14, and anything higher gets -2 to 22.
        /// A reading of 12 therefore lands on a 16-unit span.
        /// </summary>
        private static AxisDefinition GetYAxisDefinitionForPH(float value)
        {
            float[] intervals;

            if (value <= 10)
            {
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10 };

                return new AxisDefinition(-2,
                                       10,
                                       intervals,
                                       Unit.pH,
                                       Constants.P3,
                                       MeasurementMode.pH);
            }
            else if (value <= 14)
            {
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10.0F };

                return new AxisDefinition(-2,
                                       14,
                                       intervals,
                                       Unit.pH,
                                       Constants.P3,
                                       MeasurementMode.pH);
            }
            else
            {
                // 4 divides the 24-unit span of this widest range evenly and is offered only here.
                intervals = new float[] { 1.0F, 2.0F, 4.0F, 5, 10.0F };

                return new AxisDefinition(-2.0F,
                                       22.0F,
                                       intervals,
                                       Unit.pH,
                                       Constants.P3,
                                       MeasurementMode.pH);
            }
        }

        /// <summary>
        /// In each of the first six branches the top is the smallest of 10, 100, 500, 1000, 5000
        /// and 10000 that is at least the value, all in ppm with Constants.P3; a value of 750 gives
        /// 0–1000. Above 10000 the axis stops at 20000 however large the value is.
        /// </summary>
        private static AxisDefinition GetYAxisDefinitionForIon(float value)
        {
            float[] intervals;
            if (value <= 10)
            {
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10 };

                return new AxisDefinition(0, 10, intervals,
                                        Unit.ppm,
                                       Constants.P3,
                                       MeasurementMode.Ion);
            }
            else if (value <= 100)
            {
                intervals = new float[] { 5.0F, 10.0F, 25.0F, 50.0F, 100.0F };

                return new AxisDefinition(0, 100, intervals,
                                        Unit.ppm,
                                        Constants.P3,
                                        MeasurementMode.Ion);
            }
            else if (value <= 500)
            {
                intervals = new float[] { 10, 25, 50, 100, 250, 500 };
                return new AxisDefinition(0, 500,
                                        intervals,
                                        Unit.ppm,
                                        Constants.P3,
                                        MeasurementMode.Ion);
            }
            else if (value <= 1000)
            {
                intervals = new float[] { 50.0F, 100.0F, 250.0F, 500.0F, 1000.0F };

                return new AxisDefinition(0, 1000, intervals,
                                        Unit.ppm,
                                       Constants.P3,
                                       MeasurementMode.Ion);
            }
            else if (value <= 5000)
            {
                intervals = new float[] { 100.0F, 250.0F, 500.0F, 1000.0F, 2000, 2500, 5000 };

                return new AxisDefinition(0, 5000, intervals,
                                        Unit.ppm,
                                        Constants.P3,
                                        MeasurementMode.Ion);
            }
            else if (value <= 10000)
            {
                intervals = new float[] { 100.0F, 250.0F, 500.0F, 1000.0F, 2000, 2500, 5000, 10000 };

                return new AxisDefinition(0, 10000, intervals,
                                        Unit.ppm,
                                         Constants.P3,
                                         MeasurementMode.Ion);
            }
            else
            {
                intervals = new float[] { 100, 250.0F, 500.0F, 1000.0F, 2000, 2500, 5000, 10000, 20000 };

                return new AxisDefinition(0, 20000, intervals,
                                        Unit.ppm,
                                         Constants.P3,
                                         MeasurementMode.Ion);
            }
        }

        /// <summary>
        /// Tops of 20, 200 and 2000 are in Unit.uS; past 2000 the unit becomes Unit.mS and each top
        /// is the branch's threshold divided by 1000, so 15000 gives 0–20 mS. Values over 200000
        /// all get 0–500 mS. The two 0–20 ranges use Constants.P3 and the others P2.
        /// </summary>
        private static AxisDefinition GetYAxisDefinitionForConductivity(float value)
        {

            float[] intervals;

            if (value <= 20)
            {
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10.0F, 20.0F };

                return new AxisDefinition(0,
                                        20,
                                        intervals,
                                        Unit.uS,
                                        Constants.P3,
                                        MeasurementMode.Conductivity);
            }
            else if (value <= 200)
            {
                intervals = new float[] { 10.0F, 20.0F, 25.0F, 50.0F, 100.0F, 200.0F };

                return new AxisDefinition(0,
                                        200,
                                        intervals,
                                        Unit.uS,
                                         Constants.P2,
                                         MeasurementMode.Conductivity);
            }
            else if (value <= 2000)
            {
                intervals = new float[] { 100.0F, 200.0F, 250.0F, 500.0F, 1000.0F, 2000 };
                return new AxisDefinition(0,
                                        2000,
                                        intervals,
                                        Unit.uS,
                                         Constants.P2,
                                         MeasurementMode.Conductivity);
            }
            else if (value <= 20000)
            {
                // The interval table repeats the 0–20 uS one; only the unit differs.
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10.0F, 20.0F };
                return new AxisDefinition(0,
                                        20,
                                        intervals,
                                        Unit.mS,
                                         Constants.P3,
                                         MeasurementMode.Conductivity);
            }
            else if (value <= 200000)
            {
                intervals = new float[] { 10.0F, 20.0F, 25.0F, 50.0F, 100.0F, 200.0F };
                return new AxisDefinition(0,
                                        200,
                                        intervals,
                                        Unit.mS,
                                        Constants.P2,
                                        MeasurementMode.Conductivity);
            }
            else
            {
                intervals = new float[] { 10.0F, 25.0F, 50.0F, 100.0F, 250.0F, 500.0F };
                return new AxisDefinition(0,
                                        500,
                                        intervals,
                                        Unit.mS,
                                        Constants.P2,
                                        MeasurementMode.Conductivity);
            }
        }

        /// <summary>
        /// Runs 0–10, 0–100 and 0–1000 in ppm, then 0–10 ppt up to 10000 and 0–100 ppt up to
        /// 100000, where each ppt top is the threshold divided by 1000; anything larger gets 0–500
        /// ppt. Only the two 0–10 ranges use Constants.P3.
        /// </summary>
        private static AxisDefinition GetYAxisDefinitionForTDS(float value)
        {
            float[] intervals;
            if (value <= 10)
            {
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10.0F };

                return new AxisDefinition(0,
                                       10,
                                       intervals,
                                       Unit.ppm,
                                        Constants.P3,
                                        MeasurementMode.TDS);
            }
            else if (value <= 100)
            {
                intervals = new float[] { 5.0F, 10.0F, 20.0F, 25.0F, 50.0F, 100.0F };
                return new AxisDefinition(0,
                                        100,
                                        intervals,
                                        Unit.ppm,
                                        Constants.P2,
                                        MeasurementMode.TDS);
            }
            else if (value <= 1000)
            {
                intervals = new float[] { 50.0F, 100.0F, 200.0F, 250.0F, 500.0F, 1000.0F };
                return new AxisDefinition(0,
                                        1000,
                                        intervals,
                                        Unit.ppm,
                                        Constants.P2,
                                        MeasurementMode.TDS);
            }
            else if (value <= 10000)
            {
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10.0F };
                return new AxisDefinition(0,
                                        10,
                                        intervals,
                                        Unit.ppt,
                                        Constants.P3,
                                        MeasurementMode.TDS);
            }
            else if (value <= 100000)
            {
                intervals = new float[] { 5.0F, 10.0F, 20.0F, 25.0F, 50.0F, 100.0F };
                return new AxisDefinition(0,
                                        100,
                                        intervals,
                                        Unit.ppt,
                                        Constants.P2,
                                        MeasurementMode.TDS);
            }
            else
            {
                intervals = new float[] { 10.0F, 50.0F, 100.0F, 250.0F, 500.0F };
                return new AxisDefinition(0,
                                        500,
                                        intervals,
                                        Unit.ppt,
                                        Constants.P2,
                                        MeasurementMode.TDS);
            }
        }

        /// <summary>
        /// Runs 0–10, 0–100 and 0–1000 in ppm, then 0–10 ppt up to 10000; every larger value,
        /// 250000 for one, maps to 0–100 ppt, since no wider range follows. Only the two 0–10
        /// ranges use Constants.P3.
        /// </summary>
        private static AxisDefinition GetYAxisDefinitionForSalinity(float value)
        {
            float[] intervals;

            if (value <= 10)
            {
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10.0F };

                return new AxisDefinition(0, 10, intervals,
                                        Unit.ppm,
                                       Constants.P3,
                                       MeasurementMode.Salinity);
            }
            else if (value <= 100)
            {
                intervals = new float[] { 5.0F, 10.0F, 20.0F, 25.0F, 50.0F, 100.0F };
                return new AxisDefinition(0, 100, intervals,
                                        Unit.ppm,
                                        Constants.P2,
                                        MeasurementMode.Salinity);
            }
            else if (value <= 1000)
            {
                intervals = new float[] { 50.0F, 100.0F, 200.0F, 250.0F, 500.0F, 1000.0F };
                return new AxisDefinition(0, 1000, intervals,
                                        Unit.ppm,
                                        Constants.P2,
                                        MeasurementMode.Salinity);
            }
            else if (value <= 10000)
            {
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10.0F };
                return new AxisDefinition(0, 10, intervals,
                                        Unit.ppt,
                                        Constants.P3,
                                        MeasurementMode.Salinity);
            }
            else
            {
                intervals = new float[] { 5.0F, 10.0F, 20.0F, 25.0F, 50.0F, 100.0F };
                return new AxisDefinition(0, 100,
                                        intervals,
                                        Unit.ppt,
                                        Constants.P2,
                                        MeasurementMode.Salinity);
            }
        }

        /// <summary>
        /// Climbs through ohm (tops 10, 100, 500, 1000), kiloohm (10, 100, 500, 1000 for values up
        /// to 10000, 100000, 500000 and 1000000) and megaohm (10 up to 10000000, then 20). Scaled
        /// tops equal the threshold divided by 1000 or 1000000, so 300000 gives 0–500 kiloohm. Only
        /// the first range uses Constants.P3.
        /// </summary>
        private static AxisDefinition GetYAxisDefinitionForResistivity(float value)
        {

            float[] intervals;

            if (value <= 10)
            {
                intervals = new float[] { 1.0F, 2.0F, 4.0F, 5.0F, 10.0F };
                return new AxisDefinition(0, 10,
                                        intervals,
                                        Unit.ohm,
                                        Constants.P3,
                                        MeasurementMode.Resistivity);
            }
            else if (value <= 100)
            {
                intervals = new float[] { 5.0F, 10.0F, 20.0F, 25.0F, 50.0F, 100.0F };
                return new AxisDefinition(0, 100, intervals,
                                        Unit.ohm,
                                        Constants.P2,
                                        MeasurementMode.Resistivity);
            }
            else if (value <= 500)
            {
                intervals = new float[] { 5.0F, 10.0F, 20.0F, 25.0F, 50.0F, 100.0F, 250.0F, 500.0F };
                return new AxisDefinition(0, 500,
                                        intervals,
                                        Unit.ohm,
                                        Constants.P2,
                                        MeasurementMode.Resistivity);
            }
            else if (value <= 1000)
            {
                intervals = new float[] { 10.0F, 20.0F, 25.0F, 50.0F, 100.0F, 250.0F, 500.0F, 1000 };

                return new AxisDefinition(0, 1000, intervals,
                                        Unit.ohm,
                                        Constants.P2,
                                        MeasurementMode.Resistivity);
            }
            else if (value <= 10000)
            {
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10.0F };
                return new AxisDefinition(0, 10, intervals,
                                        Unit.kiloohm,
                                        Constants.P2,
                                        MeasurementMode.Resistivity);
            }
            else if (value <= 100000)
            {
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10.0F, 20.0F, 25.0F, 50.0F, 100.0F };
                return new AxisDefinition(0, 100,
                                        intervals,
                                        Unit.kiloohm,
                                        Constants.P2,
                                        MeasurementMode.Resistivity);
            }
            else if (value <= 500000)
            {
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10.0F, 20.0F, 25.0F, 50.0F, 100.0F, 250, 500 };
                return new AxisDefinition(0, 500, intervals,
                                        Unit.kiloohm,
                                        Constants.P2,
                                        MeasurementMode.Resistivity);
            }
            else if (value <= 1000000)
            {
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10.0F, 20.0F, 25.0F, 50.0F, 100.0F, 250, 500, 1000 };
                return new AxisDefinition(0, 1000, intervals,
                                        Unit.kiloohm,
                                        Constants.P2,
                                        MeasurementMode.Resistivity);
            }
            else if (value <= 10000000)
            {
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10.0F };
                return new AxisDefinition(0, 10, intervals,
                                        Unit.megaohm,
                                        Constants.P2,
                                        MeasurementMode.Resistivity);
            }
            else
            {
                // Any value over 10000000, however large, gets this 0–20 megaohm axis.
                intervals = new float[] { 1.0F, 2.0F, 5.0F, 10.0F, 20.0F };
                return new AxisDefinition(0, 20, intervals,
                                        Unit.megaohm,
                                        Constants.P2,
                                        MeasurementMode.Resistivity);
            }
        }
    }
}
