/*
 * Stores a DpBox and measurement units, then checks the unit names and converted values that
 * ObjRounding gives. Apply runs a conversion on each raw value of a "raw=expected" list and
 * rebuilds the list in the same form, so a whole row of cases is compared in one assert.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace DpBoxReader.Tests
{
    public class RulesRounding : TempStorage
    {
        // "raw=expected ..." -> the same with each raw value converted
        static string Apply(Func<float, float> convert, string cases) =>
            string.Join(" ", cases.Split(' ').Select(c => c.Split('=')[0])
                .Select(raw => raw + "=" + convert(float.Parse(raw, CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture)));

        [Theory]
        [InlineData("ASTM", "1", "bar", "100=2.1 12.34=0.35")]
        [InlineData("SI", "0", "kPa", "100=210 12.34=35")]
        [InlineData("USCS", "0", "psi", "100=30.5 12.34=5")]
        public void PressureIsConvertedToTheSelectedUnit(string standard, string pressureOption, string unit, string cases)
        {
            AddDpBox("TEXAM", "T1", "1.5", "0.5", "2", "10");      // p = 2 x + 10 kPa
            new objXml().SetSelectMUnits(standard, "0", pressureOption);

            var round = new ObjRounding("");
            Assert.Equal(unit, round.PressureUnit);
            // Raw 100 gives 210 kPa and 12.34 gives 34.68 kPa. As bar these are 2.1 and 0.35, as
            // psi 30.5 and 5, and in kPa 210 and 35.
            Assert.Equal(cases, Apply(round.Pressure, cases));
        }

        [Fact]
        public void UncalibratedChannelsStayInRawUnits()
        {
            AddDpBox("TEXAM", "T1", "1", "0", "1", "0");
            var round = new ObjRounding("");
            Assert.Equal("mA Volt", round.PressureUnit + " " + round.VolumeUnit);
            // With slope 1 and offset 0 no calibrated unit applies. The pressure is only rounded,
            // while the volume is shown divided by 1000.
            Assert.Equal("4.123456=4.12346", Apply(round.Pressure, "4.123456=4.12346"));
            Assert.Equal("1234.5678=1.234568", Apply(round.Volume, "1234.5678=1.234568"));

            AddDpBox("DMP", "D1", "0", "0", "2", "10");             // no displacement factors: Hz, a missing arm left out of the average
            round = new ObjRounding("");
            round.Displacement(1234.4f, 2001.6f, float.NaN);
            // The average 1618 is (1234.4 + 2001.6) / 2, taken over the two arms that have a
            // value.
            Assert.Equal("Hz 1234 2002 NaN 1618", FormattableString.Invariant($"{round.DisplacementUnit} {round.D1} {round.D2} {round.D3} {round.DAvg}"));
        }
    }
}
