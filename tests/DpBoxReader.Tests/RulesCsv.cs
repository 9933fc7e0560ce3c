/*
 * Checks that a field readout written through one ObjCsv can be read back by a second one, as the
 * review screens do. A DpBox, a probe and a fixed date are stored first, so the field test ID and
 * the file name are predictable. The writer then adds a header pair and two readings. The reader's
 * listing, details, rows, test date and next free index are compared with what was written.
 */
using System.Linq;
using Xunit;

namespace DpBoxReader.Tests
{
    public class RulesCsv : TempStorage
    {
        [Fact]
        public void FieldReadoutIsReadBackByTheReviewReaders()
        {
            AddDpBox("TEXAM", "T100", "1.5", "0.5", "2", "10");
            AddProbe("G-AX", "P1");
            var xml = new objXml();
            xml.SetDateNTimeValues("2021", "3", "9", "14", "5");
            // With the default date switched off, the fixed 2021-3-9 14:05 is used, which gives
            // the file name ending "2021-3-9 1405".
            xml.SetDateNTimeDefault(false);
            xml.CreateFieldTestID("T100", "P1", "Site7", "Dam", "North", "2021-3-9", "TEXAM", "G-AX", "20", "3.5", "0.8", "Water", "60", "ASTM", "Op", "n");
            string id = xml.GetFieldTestIDName("T100", "P1", true);

            var csv = new ObjCsv();                     // as FieldTest writes a readout
            csv.OpenFile("Field", id, "DPBOX1234");
            csv.WriteLine("Field", id, "Timestamp;Volume;Pressure;CR300 Temperature");
            csv.WriteLine("Field", id, "YYYY-MM-DD HH:MM:SS;(cm³);(kPa);Celcius");
            csv.WriteLine("Field", id, "2021-3-9 14:05:10;19.01;210;21.4");
            csv.WriteLine("Field", id, "2021-3-9 14:06:10;25.5;420;21.5");

            var review = new ObjCsv();                  // as Data_Files and ReviewChart read it
            string file = Assert.Single(review.GetFieldTestFileListing());
            // The first test of the ID Site7 gets index 001.
            Assert.Equal("Site7_001_2021-3-9 1405.csv", file);
            Assert.Equal("TEXAM", review.FileType(file, "FieldTest"));
            Assert.Equal(new[] { "Site7", "Dam", "North", "2021-3-9 14:05", "TEXAM S/N:T100", "G-AX S/N: P1", "20 (m)", "3.5 (ft)", "0.8 (m)",
                "Water", "60 Sec.", "ASTM", "Op", "n", "(cm³)", "(kPa)", "DPBOX1234" }, review.GetFieldTestDetails(file));
            Assert.Equal("(cm³) (kPa)", review.Volume + " " + review.Pressure);
            Assert.Equal(new[] { "2021-3-9 14:05:10;19.01;210;21.4", "2021-3-9 14:06:10;25.5;420;21.5" },
                review.ReviewFieldTestData(file).Select(row => string.Join(";", row)));
            // This form drops the date from each timestamp and keeps only the time next to the
            // values.
            Assert.Equal(new[] { "14:05:10", "19.01", "210", "21.4", "14:06:10", "25.5", "420", "21.5" }, review.ReviewFieldTestDataStrArr(file));
            Assert.Equal("2021-3-9", review.TestDate);
            Assert.Equal("2", review.IdExist("Site7", "FieldTest"));   // the next test of this ID gets index 2
        }
    }
}
