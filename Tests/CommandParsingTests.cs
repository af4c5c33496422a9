/*
 * Each test builds a command through CommandFactory, feeds ParseResponse a line shaped as the
 * meter would send it, and checks the typed object that comes back. Live readings, stored-log
 * lines, calibration records and the system-info reply each have their own line layout, and each
 * layout is covered for every measurement or calibration mode. Lines with the wrong mode tag or
 * the wrong field count yield null from the live and stop parsers, and UnknownData from the
 * others. The tests also pin the exact command strings, each ended by a carriage return.
 */
using System;
using App2700.Commands;
using Common.Services;
using Common.Services.Data;
using Xunit;

namespace App2700.Tests
{
    /// <summary>
    /// Each command's ParseResponse on lines as the meter sends them.
    /// </summary>
    public class CommandParsingTests
    {
        /// <summary>
        /// Date and time as the meter writes them, with a comma and a space between; WhenTime is
        /// the DateTime every parser is expected to produce from it.
        /// </summary>
        const string When = "2026-12-13, 15:30:05";
        static readonly DateTime WhenTime = new DateTime(2026, 12, 13, 15, 30, 5);

        /// <summary>
        /// Each row gives a mode, a live line for it, the data class expected and its main value;
        /// the fields after the sample id differ by mode, but temperature, its unit and the status
        /// always end the line.
        /// </summary>
        [Theory]
        [InlineData(MeasurementMode.pH, When + ",S1,7.01,pH,-2.5,mV,25.0,C,ATC", typeof(PhMeasurementData), 7.01f)]
        [InlineData(MeasurementMode.mV, When + ",S1,120.5,mV,25.0,C,ATC", typeof(MvMeasurementData), 120.5f)]
        [InlineData(MeasurementMode.Ion, When + ",S1,12.5,ppm,80.1,mV,25.0,C,ATC", typeof(IonMeasurementData), 12.5f)]
        [InlineData(MeasurementMode.Conductivity, When + ",S1,1413,uS,R3,25.0,C,ATC", typeof(CondMeasurementData), 1413f)]
        [InlineData(MeasurementMode.TDS, When + ",S1,920,ppm,R3,25.0,C,ATC", typeof(TDSMeasurementData), 920f)]
        [InlineData(MeasurementMode.Salinity, When + ",S1,1.5,ppt,R2,25.0,C,ATC", typeof(SalinityMeasurementData), 1.5f)]
        [InlineData(MeasurementMode.Resistivity, When + ",S1,18.2,kiloohm,R4,25.0,C,ATC", typeof(ResistivityMeasurementData), 18.2f)]
        [InlineData(MeasurementMode.DOmgl, When + ",S1,8.2,mg/L,0.0,ppt,25.0,C,ATC", typeof(DOMglMeasurementData), 8.2f)]
        [InlineData(MeasurementMode.DOPercent, When + ",S1,95.0,%,760,mmHg,25.0,C,ATC", typeof(DOPercentMeasurementData), 95f)]
        public void LiveReadingIsParsedForEveryMode(MeasurementMode mode, string line, Type expected, float value)
        {
            ICommand command = CommandFactory.GetOnlineDataRetrievalCommand(mode);
            // The carriage return is appended because live replies arrive terminated; ReceivedData
            // must keep the whole line, terminator included.
            MeasurementData data = (MeasurementData)command.ParseResponse(line + "\r");

            Assert.IsType(expected, data);
            Assert.Equal(mode, data.Mode);
            Assert.Equal(value, data.Value);
            Assert.Equal(25.0f, data.Temperature);
            Assert.Equal("C", data.TemperatureUnit);
            Assert.Equal("ATC", data.Status);
            Assert.Equal(WhenTime, data.DateTime);
            Assert.Equal(line + "\r", data.ReceivedData);
        }

        /// <summary>
        /// Each mode-specific field is checked once here; the rows above check only the fields
        /// common to all modes.
        /// </summary>
        [Fact]
        public void LiveReadingCarriesTheModesOwnFieldsAndRejectsAnotherFieldCount()
        {
            PhMeasurementData ph = (PhMeasurementData)CommandFactory.GetOnlineDataRetrievalCommand(MeasurementMode.pH)
                .ParseResponse(When + ",S1,7.01,pH,-2.5,mV,25.0,C,ATC");
            Assert.Equal(-2.5f, ph.MvValue);
            Assert.Equal("S1", ph.SampleId);

            DOPercentMeasurementData dop = (DOPercentMeasurementData)CommandFactory.GetOnlineDataRetrievalCommand(MeasurementMode.DOPercent)
                .ParseResponse(When + ",S1,95.0,%,760,mmHg,25.0,C,ATC");
            Assert.Equal(760f, dop.PressureValue);
            Assert.Equal("mmHg", dop.PressureUnit);

            // A time that follows its date's comma with no space is read all the same.
            Assert.Equal(WhenTime, ((MeasurementData)CommandFactory.GetOnlineDataRetrievalCommand(MeasurementMode.mV)
                .ParseResponse("2026-12-13,15:30:05,S1,120.5,mV,25.0,C,ATC")).DateTime);

            // The sample interval is set before the command is built, and the expected GETMEAS
            // string ends with it.
            GlobalData.SampleInterval = "1";
            ICommand mv = CommandFactory.GetOnlineDataRetrievalCommand(MeasurementMode.mV);
            // A pH-shaped line given to the mV command is rejected, and so is an empty reply; the
            // live parser returns null in both cases, not UnknownData.
            Assert.Null(mv.ParseResponse(When + ",S1,7.01,pH,-2.5,mV,25.0,C,ATC"));
            Assert.Null(mv.ParseResponse(""));
            Assert.Equal("GETMEAS 2, 1\r", mv.GetCommandString());
        }

        /// <summary>
        /// Stored-log lines put position, mode tag and sample id before the date and time. Some
        /// modes join value and unit in one field ("7.01 pH"), and the temperature carries its unit
        /// directly ("25.0C").
        /// </summary>
        [Theory]
        [InlineData(MeasurementMode.pH, "1,PH,S1," + When + ",7.01 pH,-2.5 mV,25.0C (ATC)", typeof(PhMeasurementData), 7.01f)]
        [InlineData(MeasurementMode.mV, "1,MV,S1," + When + ",120.5,mV,25.0C", typeof(MvMeasurementData), 120.5f)]
        [InlineData(MeasurementMode.Ion, "1,ION,S1," + When + ",12.5,ppm,80.1,25.0C", typeof(IonMeasurementData), 12.5f)]
        [InlineData(MeasurementMode.Conductivity, "1,COND,S1," + When + ",1413,uS,R3A,25.0C", typeof(CondMeasurementData), 1413f)]
        [InlineData(MeasurementMode.TDS, "1,TDS,S1," + When + ",920,ppm,R3 Auto,25.0C", typeof(TDSMeasurementData), 920f)]
        [InlineData(MeasurementMode.Salinity, "1,SAL,S1," + When + ",1.5,ppt,R2 Auto,25.0C", typeof(SalinityMeasurementData), 1.5f)]
        [InlineData(MeasurementMode.Resistivity, "1,RES,S1," + When + ",18.2,kiloohm,R4 Auto,25.0C", typeof(ResistivityMeasurementData), 18.2f)]
        [InlineData(MeasurementMode.DOmgl, "1,DO,S1," + When + ",8.2,mg/L,0.0,ppt,25.0C", typeof(DOMglMeasurementData), 8.2f)]
        [InlineData(MeasurementMode.DOPercent, "1,DO%,S1," + When + ",95.0,%,760,mmHg,25.0C", typeof(DOPercentMeasurementData), 95f)]
        public void StoredLogLineIsParsedForEveryMode(MeasurementMode mode, string line, Type expected, float value)
        {
            ICommand command = CommandFactory.GetOfflineDataRetrievalCommand(mode);
            MeasurementData data = (MeasurementData)command.ParseResponse(line);

            Assert.IsType(expected, data);
            Assert.Equal(1, data.DataPosition);
            Assert.Equal(value, data.Value);
            Assert.Equal(25.0f, data.Temperature);
            Assert.Equal("C", data.TemperatureUnit);
            Assert.Equal(WhenTime, data.DateTime);
            // The GETLOG argument is the mode's integer value.
            Assert.Equal(string.Format("GETLOG {0}\r", (int)mode), command.GetCommandString());
        }

        [Fact]
        public void StoredLogKeepsTwoRangeCharactersAndTheStatusAndRejectsWrongLines()
        {
            CondMeasurementData cond = (CondMeasurementData)CommandFactory.GetOfflineDataRetrievalCommand(MeasurementMode.Conductivity)
                .ParseResponse("1,COND,S1," + When + ",1413,uS,R3A,25.0C");
            // "R3A" is cut to its first two characters, "R3", so a suffix after the range number
            // is dropped.
            Assert.Equal("R3", cond.Range);

            PhMeasurementData ph = (PhMeasurementData)CommandFactory.GetOfflineDataRetrievalCommand(MeasurementMode.pH)
                .ParseResponse("1,PH,S1," + When + ",7.01 pH,-2.5 mV,25.0C (ATC)");
            // The field "7.01 pH" is split into value and unit, and the "(ATC)" after the
            // temperature becomes the status.
            Assert.Equal("pH", ph.ValueUnit);
            Assert.Equal(-2.5f, ph.MvValue);
            Assert.Equal("ATC", ph.Status);

            // The pH and mV parsers check the mode tag; every parser checks the field count.
            Assert.IsType<UnknownData>(CommandFactory.GetOfflineDataRetrievalCommand(MeasurementMode.pH)
                .ParseResponse("1,MV,S1," + When + ",7.01 pH,-2.5 mV,25.0C"));
            Assert.IsType<UnknownData>(CommandFactory.GetOfflineDataRetrievalCommand(MeasurementMode.mV)
                .ParseResponse("1,PH,S1," + When + ",120.5,mV,25.0C"));
            // This DO line lacks the salinity value and unit that the row above has, so the field
            // count is wrong and the line is rejected.
            Assert.IsType<UnknownData>(CommandFactory.GetOfflineDataRetrievalCommand(MeasurementMode.DOmgl)
                .ParseResponse("1,DO,S1," + When + ",8.2,mg/L,25.0C"));
        }

        /// <summary>
        /// The last two columns name an entry of GetDataValues and its expected text. For
        /// conductivity the point count 2 is followed by groups of value, unit, factor and range:
        /// 84,uS,0.98,1 and then 1413,uS,1.01,2. The value and unit of each group are joined, and
        /// the groups are separated by ", ", which gives "84 uS, 1413 uS".
        /// </summary>
        [Theory]
        [InlineData(CalibrationMode.pH, When + ",USA,0.5,mV,25.0,C,3,4.01,7.00,10.01,98.5,99.1", typeof(PhCalibrationData), "Cal Ph Values", "4.01, 7.00, 10.01")]
        [InlineData(CalibrationMode.mV, When + ",1.5,mV", typeof(MvCalibrationData), "mV Offset", "1.5 mV")]
        [InlineData(CalibrationMode.Ion, When + ",1.0,10.0,100.0,58.1,57.9,25.0,C", typeof(IonCalibrationData), "Cal Slope Values", "58.1, 57.9")]
        [InlineData(CalibrationMode.Conductivity, When + ",1.0,2,84,uS,0.98,1,1413,uS,1.01,2", typeof(CondCalibrationData), "Cal Conductivity Values", "84 uS, 1413 uS")]
        [InlineData(CalibrationMode.TDS, When + ",1.0,1,500,ppm,0.65,3", typeof(TDSCalibrationData), "Cal TDS Values", "500 ppm")]
        [InlineData(CalibrationMode.Salinity, When + ",1.0,1,10,ppt,1.02,4", typeof(SalinityCalibrationData), "Cal Factor Values", "1.02")]
        [InlineData(CalibrationMode.Resistivity, When + ",1.0,2,10,kiloohm,0.99,3,1,megaohm,1.01,4", typeof(ResistivityCalibrationData), "Cal Resistivity Values", "10 kiloohm, 1 megaohm")]
        [InlineData(CalibrationMode.DOmgl, When + ",8.26,mg/L,1.02,25.0,C,760,mmHg,0.0,ppt", typeof(DOMglCalibrationData), "Salinity Values", "0.0 ppt")]
        [InlineData(CalibrationMode.DOPercent, When + ",100.0,25.0,C,760,mmHg,0.1", typeof(DOPercentCalibrationData), "Cal Offset", "0.1")]
        public void CalibrationIsParsedForEveryMode(CalibrationMode mode, string line, Type expected, string key, string value)
        {
            ICommand command = CommandFactory.GetCalibrationDataRetrievalCommand(mode);
            CalibrationData data = (CalibrationData)command.ParseResponse(line);

            Assert.IsType(expected, data);
            // CalDateTime is text, not a DateTime: the comma between date and time is dropped,
            // leaving a single space.
            Assert.Equal("2026-12-13 15:30:05", data.CalDateTime);
            Assert.Equal(value, data.GetDataValues()[key]);
            Assert.Equal(string.Format("GETCAL {0}\r", (int)mode), command.GetCommandString());
        }

        [Fact]
        public void CalibrationReadsRangesAndTheSecondDOValueAndRejectsWrongFieldCounts()
        {
            CondCalibrationData cond = (CondCalibrationData)CommandFactory.GetCalibrationDataRetrievalCommand(CalibrationMode.Conductivity)
                .ParseResponse(When + ",1.0,2,84,uS,0.98,1,1413,uS,1.01,2");
            // Ranges and factors are kept as separate arrays in point order, taken from the fourth
            // and third field of each group.
            Assert.Equal(new[] { "1", "2" }, cond.CalRange);
            Assert.Equal(new[] { "0.98", "1.01" }, cond.CalFactorValues);

            // The DO% row above has one calibration value and this line has two, so both counts
            // are accepted; temperature, pressure and offset are read from the fields that follow
            // the values.
            DOPercentCalibrationData dop = (DOPercentCalibrationData)CommandFactory.GetCalibrationDataRetrievalCommand(CalibrationMode.DOPercent)
                .ParseResponse(When + ",0.0,100.0,25.0,C,760,mmHg,0.1");
            Assert.Equal(new[] { "0.0", "100.0" }, dop.CalValues);
            Assert.Equal("25.0 C", dop.CalTemperature);
            Assert.Equal("760 mmHg", dop.CalPressure);
            Assert.Equal("0.1", dop.CalOffset);

            // Rejections cover one field too many, a pH line that ends right after its point count
            // of 3, and a DO mg/L line without its salinity pair.
            Assert.IsType<UnknownData>(CommandFactory.GetCalibrationDataRetrievalCommand(CalibrationMode.mV)
                .ParseResponse(When + ",1.5,mV,extra"));
            Assert.IsType<UnknownData>(CommandFactory.GetCalibrationDataRetrievalCommand(CalibrationMode.pH)
                .ParseResponse(When + ",USA,0.5,mV,25.0,C,3"));
            Assert.IsType<UnknownData>(CommandFactory.GetCalibrationDataRetrievalCommand(CalibrationMode.DOmgl)
                .ParseResponse(When + ",8.26,mg/L,1.02,25.0,C,760,mmHg"));
        }

        [Fact]
        public void SystemInfoNeedsExactlyFiveFields()
        {
            ICommand command = CommandFactory.GetSystemInfoRetrievalCommand();
            // The system reply ends in a carriage return, which the parser accepts.
            DeviceData meter = (DeviceData)command.ParseResponse("PC2700,12345,1.0,NIST,0\r");

            Assert.Equal("PC2700", meter.MeterModel);
            Assert.Equal("12345", meter.SerialNo);
            Assert.Equal("1.0", meter.SoftwareRevision);
            Assert.IsType<UnknownData>(command.ParseResponse("PC2700,12345,1.0,NIST"));
            // The stop command's prompt reply ">" yields null.
            Assert.Null(CommandFactory.GetStopOnlineDataRetrievalCommand().ParseResponse(">"));
            Assert.Equal("STOPMEAS\r", CommandFactory.GetStopOnlineDataRetrievalCommand().GetCommandString());
        }
    }
}
