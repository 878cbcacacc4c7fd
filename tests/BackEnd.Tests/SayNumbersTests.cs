/*
 * Tests the number-to-speech plug-in by calling it directly, with the test class as its host so
 * that its trace messages land in a list. Each case compares the comma-joined wav list for a value
 * and a format name. Other cases check the unknown-format fallback and its trace, and deserialize
 * the XML list of formats to check their names and order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using vgServicesInterfaces;
using Xunit;

namespace BackEnd.Tests
{
    // vgEngine, joined as the engine joins it: a host handed in through Host.
    public class SayNumbersTests : IvgLibSayNumbers_Host
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so traces and the plug-in start empty in every
        /// case.
        /// </summary>
        private readonly List<string> traces = new List<string>();
        private readonly vgEngine.vgLib_SayNumbers sayNumbers = new vgEngine.vgLib_SayNumbers();

        void IvgLibSayNumbers_Host.trace_vgLib_SayNumbers(string sMessage)
        {
            traces.Add(sMessage);
        }

        public SayNumbersTests()
        {
            // Set in the constructor so the plug-in's trace calls reach traces.
            sayNumbers.Host = this;
        }

        [Fact]
        public void SpeaksNumbersAmountsDatesAndTimes()
        {
            // 1234 is said by place value: 1, thousand, 2, hundred, then 34 as 30 and 4. The time
            // 1430 becomes 2, 30, pm in twelve-hour form.
            Assert.Equal("1.wav,thousand.wav,2.wav,hundred.wav,30.wav,4.wav", sayNumbers.Number_To_WavList("1234", "Number"));
            Assert.Equal("12.wav,dollars.wav,and.wav,50.wav,cents.wav", sayNumbers.Number_To_WavList("12.50", "Amount - Dollars And Cents"));
            Assert.Equal("month12.wav,place25.wav", sayNumbers.Number_To_WavList("12/25", "Date - MMDD"));
            Assert.Equal("2.wav,30.wav,pm.wav", sayNumbers.Number_To_WavList("1430", "Time am/pm - HHNN"));
        }

        [Fact]
        public void UnknownFormatFallsBackToDigits()
        {
            // A format name that matches nothing is spoken digit by digit, with '-' spoken as
            // minus, and the miss is traced.
            Assert.Equal("4.wav,minus.wav,2.wav", sayNumbers.Number_To_WavList("4-2", "Number in Klingon"));
            Assert.Contains(traces, t => t.Contains("no function matched: [Number in Klingon]"));
        }

        [Fact]
        public void OptionsSupportedListsEveryFormat()
        {
            // A leading byte-order mark is dropped so that the serializer reads the XML from its
            // first tag.
            string sXml = sayNumbers.OptionsSupportedGet().TrimStart('\uFEFF');
            SayNumber_WavGenerateFn_Details[] options = (SayNumber_WavGenerateFn_Details[])new XmlSerializer(typeof(SayNumber_WavGenerateFn_Details[])).Deserialize(new StringReader(sXml));

            string[] names = {
                "Digits", "Number", "Place", "Number - comma as decimal", "Amount - Dollars", "Amount - Dollars And Cents", "Amount - Cents",
                "Date - MMDD", "Date - MMDD - DM", "Date - DDMM", "Date - DDMM - MD", "Date - MMDDYYYY", "Date - MMDDYYYY - DMY",
                "Date - DDMMYYYY", "Date - DDMMYYYY - MDY", "Time am/pm - HHNN", "Time 24 hour - HHNN", "Date & Time - MMDDHHNN",
                "Date & Time - DDMMHHNN", "Date & Time - MSSQL format", "Date & Time - international format (ISO 8601)",
                "Date & Time - SQL Long Date & Time", "mmmddyyyy from M/D/YYYY TTTT", "ddmmmyyyy from D/M/YYYY TTTT",
                "mmmdd from M/D/YYYY TTTT", "ddmmm from D/M/YYYY TTTT", "hhnn AM/PM from DDDD hh:mm[ss:mmm]AMPM",
                "hhnn 24hour from DDDD hh:mm[ss:mmm] (24h)", "Date & Time - Mid Date, Long Time", "Date & Time - Long Time",
                "Time - HH:NN:SS AM/PM" };
            // Compares in order, so a reordered, missing or added format fails the test.
            Assert.Equal(names, options.Select(o => o.sName));
            Assert.Equal("Amount in cents", options.Single(o => o.sName == "Amount - Cents").sInput);
        }

        [Fact]
        public void CommaAsDecimalKeepsALeadingShortGroup()
        {
            // With a comma as the decimal mark, dots are group separators: 1.234,5 is 1234 point
            // 5, and 12,5 is not taken as a thousands group.
            Assert.Equal("12.wav,point.wav,5.wav", sayNumbers.Number_To_WavList("12,5", "Number - comma as decimal"));
            Assert.Equal("1.wav,thousand.wav,2.wav,hundred.wav,30.wav,4.wav,point.wav,5.wav", sayNumbers.Number_To_WavList("1.234,5", "Number - comma as decimal"));
        }

        // Each mended format, on input of the shape that its own sInput text gives.
        [Theory]
        [InlineData("Number", "2500", "2.wav,thousand.wav,5.wav,hundred.wav")]
        [InlineData("Number - comma as decimal", "0,5", "0.wav,point.wav,5.wav")]
        [InlineData("Date & Time - MSSQL format", "2026-1-5 09:05:00", "month01.wav,place05.wav,9.wav,0.wav,5.wav,am.wav")]
        [InlineData("Date & Time - SQL Long Date & Time", "11/15/2024 9:45:00 AM", "month11.wav,place15.wav,9.wav,40.wav,5.wav,am.wav")]
        [InlineData("Date & Time - Long Time", "10:30:00 AM", "10.wav,30.wav,am.wav")]
        [InlineData("Time - HH:NN:SS AM/PM", "05:45:10 PM", "5.wav,40.wav,5.wav,pm.wav")]
        [InlineData("Number", ".5", "0.wav,point.wav,5.wav")]
        [InlineData("Number - comma as decimal", ",5", "0.wav,point.wav,5.wav")]
        [InlineData("Date & Time - SQL Long Date & Time", "1/5/2024 12:30:00 AM", "month01.wav,place05.wav,12.wav,30.wav,am.wav")]
        [InlineData("Date & Time - Mid Date, Long Time", "5-Jan-24 12:30:00 AM", "month01.wav,place05.wav,12.wav,30.wav,am.wav")]
        [InlineData("Date & Time - Long Time", "12:30:00 AM", "12.wav,30.wav,am.wav")]
        public void SpeaksEachFormatOfItsDocumentedShape(string sFormat, string sValue, string sWavList)
        {
            // The cases cover input that starts with its separator (.5 and ,5 both say 0 point 5),
            // minutes spoken in parts (05 as 0, 5 and 45 as 40, 5), and 12:30 AM spoken as 12, not
            // 0.
            Assert.Equal(sWavList, sayNumbers.Number_To_WavList(sValue, sFormat));
        }

        [Fact]
        public void RefusedInputGivesNoSoundFiles()
        {
            // Input too short for its format yields an empty string rather than part of a list.
            Assert.Equal("", sayNumbers.Number_To_WavList("12", "Date - MMDD"));
        }
    }
}
