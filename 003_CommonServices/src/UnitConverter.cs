/*
 * Scales values between related units (conductivity, ppm/ppt, resistance and temperature) and
 * gives the display text for each Unit. Convert handles a fixed set of unit pairs. Every other
 * pair, including a unit converted to itself, falls out of the switch and returns the input
 * unchanged, so a caller cannot tell an unsupported pair from a no-op.
 */
using System;

namespace Common.Services
{
    public class UnitConverter
    {
        /// <summary>
        /// The arithmetic is done in float, so large factors lose precision: 18.2 megaohm becomes
        /// about 18,200,000 ohm, accurate to roughly seven significant digits.
        /// </summary>
        public static float Convert(float value, Unit unitFrom, Unit unitTo)
        {
            switch (unitFrom)
            {
                case Unit.mS:
                    {
                        if (unitTo == Unit.uS)
                        {
                            return value * 1000;
                        }
                        // Uses break rather than return, so an unmatched target unit reaches the
                        // final return of the unchanged value.
                        break;
                    }
                case Unit.uS:
                    {
                        if (unitTo == Unit.mS)
                        {
                            return value / 1000;
                        }
                        break;
                    }
                case Unit.ppm:
                    {
                        if (unitTo == Unit.ppt)
                        {
                            return value / 1000;
                        }
                        break;
                    }
                case Unit.ppt:
                    {
                        if (unitTo == Unit.ppm)
                        {
                            return value * 1000;
                        }
                        break;
                    }
                case Unit.ohm:
                    {
                        if (unitTo == Unit.kiloohm)
                        {
                            return value * 0.001f;
                        }
                        else if (unitTo == Unit.megaohm)
                        {
                            return value * 0.000001f;
                        }
                        break;
                    }
                case Unit.kiloohm:
                    {
                        if (unitTo == Unit.ohm)
                        {
                            return value * 1000;
                        }
                        else if (unitTo == Unit.megaohm)
                        {
                            return value * 0.001f;
                        }
                        break;
                    }
                case Unit.megaohm:
                    {
                        if (unitTo == Unit.ohm)
                        {
                            return value * 1000000;
                        }
                        else if (unitTo == Unit.kiloohm)
                        {
                            return value * 1000;
                        }
                        break;
                    }

                case Unit.C:
                    {
                        if (unitTo == Unit.F)    //C -> F :F = (C × 9/5) + 32
                        {
                            // For example, 25 C gives 1.8 × 25 + 32 = 77 F.
                            return (1.8f * value) + 32;
                        }
                        break;
                    }
                case Unit.F:   //F -> C :C = (F - 32) × 5/9 
                    {
                        if (unitTo == Unit.C)
                        {
                            // 0.5555556 is 5/9 in float, so 77 F gives 0.5555556 × 45 ≈ 25 C.
                            return 0.5555556f * (value - 32);
                        }

                        break;
                    }
            }

            return value;
        }

        /// <summary>
        /// Returns a symbol for each unit whose enum name is not its shown form, and "-" for None.
        /// Every other unit uses its enum name, so mS shows as "mS" and C as "C".
        /// </summary>
        public static string GetUnitDisplayName(Unit givenUnit)
        {
            if (givenUnit == Unit.RmV)
            {
                return "R.mV";
            }
            else if (givenUnit == Unit.mgL)
            {
                return "mg/L";
            }

            else if (givenUnit == Unit.Percent)
            {
                return "%";
            }
            else if (givenUnit == Unit.uS)
            {
                return "μS";
            }
            else if (givenUnit == Unit.ohm)
            {
                return "Ω";
            }
            else if (givenUnit == Unit.kiloohm)
            {
                return "KΩ";
            }
            else if (givenUnit == Unit.megaohm)
            {
                return "MΩ";
            }
            else if (givenUnit == Unit.None)
            {
                return "-";
            }

            return givenUnit.ToString();
        }
    }
}
