/*
 * Sets up readout files and drives the data-files screen through the phone driver, checking which
 * review screen each file opens and what that screen shows. WriteFiles pins the clock and
 * registers instruments and a probe. It then creates field-test and calibration IDs and writes
 * each CSV through ObjCsv, so every test sees the same five files. Start and Open then navigate
 * the list, matching rows by file name. Points flattens a chart series into "x,y" pairs rounded to
 * two places. Each test rebuilds the files in its own TempStorage directory, so no state is shared
 * between tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Views;
using Android.Widget;
using Com.Syncfusion.Charts;
using Phone;
using Xunit;

namespace DpBoxReader.Tests
{
    // the data-file jobs: the readout files are written by ObjCsv's own writers, as the calibration and test screens call them
    public class DataFileJobs : TempStorage
    {
        /// <summary>
        /// Writes TEXAM, DMP and Goodman Jack files into one storage directory. Setting the date
        /// and time values and turning the default clock off pins the stamp in the names, so each
        /// file name ends in _001 plus that stamp, as the tests expect.
        /// </summary>
        static void WriteFiles()
        {
            // The same objXml instance carries the pinned clock and the calibration type into the
            // Create calls that follow.
            var xml = new objXml();
            xml.SetDateNTimeValues("2021", "3", "9", "14", "5");
            xml.SetDateNTimeDefault(false);
            AddProbe("G-AX", "P1");

            AddDpBox("TEXAM", "T100", "1.5", "0.5", "2", "10");                    // FieldTest and Calibration
            xml.CreateFieldTestID("T100", "P1", "Site7", "Dam", "North", "2021-3-9", "TEXAM", "G-AX", "20", "3.5", "0.8", "Water", "60", "ASTM", "Op", "n");
            // The first two lines after the ID are the column header and the units row; the rest
            // are readings with a full timestamp.
            Write("Field", xml.GetFieldTestIDName("T100", "P1", true), "Timestamp;Volume;Pressure;CR300 Temperature", "YYYY-MM-DD HH:MM:SS;(cm³);(kPa);Celcius",
                "2021-3-9 14:05:10;19.01;210;21.4", "2021-3-9 14:06:10;25.5;420;21.5", "2021-3-9 14:07:10;40.25;630;21.6");
            // The calibration type is set before CreateFieldCalID, which records it; the review
            // shows it as TxtCalType.
            xml.SetCalibrationType("Volume Losses Calibration");
            xml.CreateFieldCalID("T100", "P1", "CalA", "74", "76", "1.5", "Op", "1", "c");
            Write("Calibration", xml.GetFieldCalIDName("T100", "P1", true), "Timestamp;Volume;Pressure;CR300 Temperature", "YYYY-MM-DD HH:MM:SS;(cm³);(kPa);Celcius",
                "2021-3-9 14:05:10;5;100;20", "2021-3-9 14:06:10;10;200;20");

            AddDpBox("DMP", "D200", "0", "0", "2", "10");                          // FieldTestDMP and CalibrationDMP
            xml.CreateFieldTestID("D200", "None", "Dil3", "Quay", "South", "2021-3-9", "DMP", "None", "0", "4", "0.5", "None", "30", "ISO", "Op2", "m", "15");
            // The DMP first column is a row marker: "C" for contact, blank, and "*" for a level.
            // The review's average chart plots only the C and * rows, so it gives 0.6,0.1 and
            // 1.3,0.3.
            Write("Field", xml.GetFieldTestIDName("D200", "None", true), ";Pressure;D1;D2;D3;D Average;Timestamp;CR300 Temperature", "L;(MPa);(mm);(mm);(mm);(mm);HH:MM:SS;Celcius",
                "C;0.1;0.5;0.6;0.7;0.6;14:05:10;20", " ;0.2;0.9;1;1.1;1;14:05:40;20", "*;0.3;1.2;1.3;1.4;1.3;14:06:10;20");
            // DMP calibrations pass the instrument type as a second argument; the review later
            // reads back "Pressure Calibration".
            xml.SetCalibrationType("Pressure Calibration", "DMP");
            xml.CreateFieldCalID("D200", "None", "CalD", "70", "72", "1", "Op2", "1", "d");
            Write("Calibration", xml.GetFieldCalIDName("D200", "None", true), ";Pressure;D1;D2;D3;D Average;Timestamp;CR300 Temperature", "L;(MPa);(mm);(mm);(mm);(mm);HH:MM:SS;Celcius",
                "*;0.1;0.2;0.3;0.4;0.3;14:05:10;20", "*;0.2;0.4;0.5;0.6;0.5;14:05:40;20");

            AddDpBox("GOODMAN JACK", "G300", "0", "0", "2", "10");                 // FieldTestGoodManJack
            xml.CreateFieldTestID("G300", "None", "Jack1", "Mine", "East", "2021-3-9", "GOODMAN JACK", "G-AX", "12", "6", "0", "None", "60", "GOODMANJACK", "Op3", "j");
            // Goodman Jack files use lower-case date format codes and in/psi units, unlike the
            // TEXAM header.
            Write("Field", xml.GetFieldTestIDName("G300", "None", true), "Timestamp;Displacement Near;Displacement Far;Pressure", "yyyy-MM-dd HH:mm:ss;in;in;psi",
                "2021-03-09 14:05:10;0.1;0.2;100", "2021-03-09 14:05:20;0.3;0.5;200");
        }

        /// <summary>
        /// Field files open with OpenFile and the folder name; anything else goes through
        /// OpenCalFile. Both carry the serial DPBOX1234, which the DMP review shows as the DP BOX.
        /// </summary>
        static void Write(string folder, string id, params string[] lines)
        {
            var csv = new ObjCsv();
            if (folder == "Field") csv.OpenFile(folder, id, "DPBOX1234"); else csv.OpenCalFile(id, "DPBOX1234");
            foreach (var line in lines) csv.WriteLine(folder, id, line);
        }

        /// <summary>
        /// Answers the permission prompt first; each later Do acts on the data-files screen.
        /// </summary>
        PhoneDriver Start()
        {
            var phone = new PhoneDriver(Dir);
            phone.Do("press Allow");
            phone.Do("click ImgBDataFiles");
            return phone;
        }

        // picks the file in the list the icon shows (rows come in folder order) and opens it with the bottom icon
        static string Open(PhoneDriver phone, string listIcon, string file)
        {
            // The icon's screen dump lists rows as "row N: name". The file name is regex-escaped
            // because it contains dots, spaces and underscores.
            var screen = phone.Do("click " + listIcon);
            phone.Do("pick lstDataFiles " + Regex.Match(screen, @"row (\d+): " + Regex.Escape(file)).Groups[1].Value);
            return phone.Do("click imgDataFilesBottom");
        }

        /// <summary>
        /// Coordinates are rounded to two places so float noise in the plotted values does not
        /// break string equality.
        /// </summary>
        static string Points(PhoneDriver phone, string chart, int series) =>
            string.Join(" ", phone.View<SfChart>(chart).Series[series].Points().Select(p => Math.Round(p.X, 2) + "," + Math.Round(p.Y, 2)));

        [Fact]
        public void DataFilesSwitchesListsSelectsAFileAndOpensItsReviewScreen()
        {
            // Pressing the bottom icon with nothing picked must raise a dialog and not navigate.
            WriteFiles();
            var phone = Start();
            var screen = phone.Do("click imgDataFilesBottom");
            Assert.Contains("[dialog] No file selected", screen);
            Assert.Contains("Please select a file first", screen);
            screen = phone.Do("press OK");
            // After the dialog closes, the calibration list is showing, and field files are absent
            // from it.
            Assert.Contains("CalA_001_2021-3-9 1405.csv", screen);                       // calibration list first
            Assert.Contains("CalD_001_2021-3-9 1405.csv", screen);
            Assert.DoesNotContain("Site7", screen);
            // A left fling switches to the field list, whose rows carry an unticked box.
            screen = phone.Do("fling left");
            foreach (var file in new[] { "Site7", "Dil3", "Jack1" }) Assert.Contains(file + "_001_2021-3-9 1405.csv | [ ]", screen);
            Assert.DoesNotContain("CalA", screen);
            Assert.Contains("CalA", phone.Do("fling right"));
            screen = phone.Do("click imgField");
            Assert.DoesNotContain("CalA", screen);
            // Picking a row ticks it and turns the bottom icon into the goto icon.
            screen = phone.Do("pick lstDataFiles " + Regex.Match(screen, @"row (\d+): Jack1").Groups[1].Value);
            Assert.Contains("Jack1_001_2021-3-9 1405.csv | [x]", screen);
            Assert.Contains("imgDataFilesBottom ImageView icon=goto_icon\n", screen);
            screen = phone.Do("click imgDataFilesBottom");
            // Opening a Goodman Jack field file leads to ReviewGMJ. The choice is handed over in
            // the global store as ReviewFile and FileType.
            Assert.StartsWith("== ReviewGMJ", screen);
            var global = new ObjXmlGlobal();
            Assert.Equal("Jack1_001_2021-3-9 1405.csv", global.GetValue("ReviewFile"));
            Assert.Equal("FieldTest", global.GetValue("FileType"));
            // Back lands on the list again, with no loading message left on screen.
            screen = phone.Do("back");
            Assert.StartsWith("== DataFiles", screen);
            Assert.DoesNotContain("Loading file...", screen);
        }

        [Fact]
        public void ReviewChartShowsTexamFieldTestAndCalibrationFiles()
        {
            WriteFiles();
            var phone = Start();
            var screen = Open(phone, "imgField", "Site7_001_2021-3-9 1405.csv");
            Assert.StartsWith("== ReviewChart", screen);
            // Pairs each expected text with its view id in order; the instrument line joins type
            // and serial as "TEXAM S/N:T100".
            Assert.Equal(new[] { "Site7", "Dam", "North", "2021-3-9 14:05", "TEXAM S/N:T100", "ASTM" },
                new[] { "eTxtRvwIdName", "eTxtRvwIdpName", "eTxtRvwIdLoc", "eTxtRvwIdTd", "eTxtRvwIdInst", "eTxtRvwIdMu" }.Select(id => Text(phone, id)));
            // The grid shows only the time part of each timestamp, and the chart plots volume as x
            // against pressure as y.
            Assert.Contains("grid row 0: 14:05:10 | 19.01 | 210 | 21.4", screen);
            Assert.Contains("grid row 2: 14:07:10 | 40.25 | 630 | 21.6", screen);
            Assert.Equal("19.01,210 25.5,420 40.25,630", Points(phone, "sfChart1", 0));
            // ImgCChrt brings up the chart pane and hides the ID pane; a left fling then moves to
            // the data pane.
            phone.Do("click ImgCChrt");
            Assert.True(Shown(phone, "LLRvChrt1") && !Shown(phone, "LLCalID"));
            phone.Do("fling left");
            Assert.True(Shown(phone, "LLRvwData1") && !Shown(phone, "LLRvChrt1"));

            Assert.StartsWith("== DataFiles", phone.Do("menu home"));
            screen = Open(phone, "imgCal", "CalA_001_2021-3-9 1405.csv");
            // Calibration review shows its ID name, the type set before CreateFieldCalID, and a
            // length field with its unit.
            Assert.Equal("CalA Volume Losses Calibration 1.5 m", Text(phone, "eTxtRvwCalIdName") + " " + Text(phone, "TxtCalType") + " " + Text(phone, "eTxtRvwIdTl"));
            Assert.Contains("grid row 1: 14:06:10 | 10 | 200 | 20", screen);
            Assert.Equal("5,100 10,200", Points(phone, "sfChart1", 0));
        }

        [Fact]
        public void ReviewDmpShowsIdChartsAndGrids()
        {
            WriteFiles();
            var phone = Start();
            var screen = Open(phone, "imgField", "Dil3_001_2021-3-9 1405.csv");
            Assert.StartsWith("== ReviewDMP", screen);
            // The DP BOX field shows the serial given to ObjCsv in Write, not the instrument
            // serial D200.
            Assert.Equal("Dil3 Quay South DPBOX1234 4 (m)", string.Join(" ", new[] { "eTxtFldTstIdName", "TxtFldTstIProjectName", "eTxtFldTstIDLoc", "TxtFldTstIDPBox", "eTxtRvwIdTdp" }.Select(id => Text(phone, id))));
            phone.Do("click ImgDmpAvg");
            Assert.Equal("0.6,0.1 1.3,0.3", Points(phone, "sfChart1", 0));              // contact and level readings only
            phone.Do("click ImgDmpAll");
            // With all diameters shown, series 2 is D3: its values 0.7 and 1.4 come from the C and
            // * rows.
            Assert.Equal("0.7,0.1 1.4,0.3", Points(phone, "sfChart1", 2));
            phone.Do("click ImgDmpD1");
            Assert.Equal("0.5,0.1 1.2,0.3", Points(phone, "sfChart1", 0));
            // The level grid lists only C and * rows, so row 1 is the * row at 14:06:10.
            screen = phone.Do("click ImgDmpGrid");
            Assert.True(Shown(phone, "LLRvwCalDmpGrid"));
            Assert.Contains("grid row 1: 0.3 | 1.2 | 1.3 | 1.4 | 1.3 | 14:06:10 | 20", screen);
            screen = phone.Do("fling left");
            Assert.True(Shown(phone, "LLRvwCalDmpGridAll") && !Shown(phone, "LLRvwCalDmpGrid"));
            // The next pane's grid keeps every row, including the blank-marker row, which shows as
            // a space.
            Assert.Contains("grid row 1:   | 0.2 | 0.9 | 1 | 1.1 | 1 | 14:05:40 | 20", screen);
            phone.Do("fling left");
            Assert.True(Shown(phone, "LLReviewFieldTestID"));

            Assert.StartsWith("== DataFiles", phone.Do("menu home"));
            Assert.StartsWith("== ReviewDMP", Open(phone, "imgCal", "CalD_001_2021-3-9 1405.csv"));
            Assert.Equal("Pressure Calibration DMP S/N:D200 Op2", Text(phone, "TxtCalType") + " " + Text(phone, "TxtInstrument") + " " + Text(phone, "eTxtCalIdDmpOp"));
        }

        [Fact]
        public void ReviewGoodmanJackShowsIdChartAndGrid()
        {
            WriteFiles();
            var phone = Start();
            Assert.StartsWith("== ReviewGMJ", Open(phone, "imgField", "Jack1_001_2021-3-9 1405.csv"));
            // Series 0 plots near displacement and series 1 far displacement, each against
            // pressure.
            Assert.Equal("0.1,100 0.3,200", Points(phone, "chart", 0));                  // near
            Assert.Equal("0.2,100 0.5,200", Points(phone, "chart", 1));                  // far
            phone.Do("click ImgId");
            Assert.True(Shown(phone, "GMJLLCalID") && !Shown(phone, "GMJLLChart"));
            Assert.Equal("Jack1 Mine East 12 (ft) Op3", string.Join(" ", new[] { "eTxtFldTstIdName", "TxtFldTstIProjectName", "eTxtFldTstIDLoc", "eTxtTubeLenght", "eTxtRvwIdCoOp" }.Select(id => Text(phone, id))));
            var screen = phone.Do("fling right");
            Assert.True(Shown(phone, "GMJLLSFGrid"));
            // The grid's first row is a header built by the review, with its own unit labels.
            Assert.Contains("grid row 0: Timestamp | Near (Hz) | Far (Hz) | Pressure (psi)", screen);
            Assert.Contains("grid row 1: 2021-03-09 14:05:20 | 0.3 | 0.5 | 200", screen);
            Assert.StartsWith("== DataFiles", phone.Do("menu home"));
        }

        [Fact]
        public void FileOfNoKnownInstrumentStaysOnTheList()
        {
            // Writes a calibration file by hand whose instrument line names no type the reviews
            // handle.
            Directory.CreateDirectory(Path.Combine(Dir, "DpBoxFiles", "ReadOut", "Calibration"));
            File.WriteAllText(Path.Combine(Dir, "DpBoxFiles", "ReadOut", "Calibration", "Old.csv"), "DP BOX:;X\nInstrument:;DP500 S/N:1\n");
            var phone = Start();
            // It is the only file, and the calibration list shows first, so it is row 0.
            phone.Do("pick lstDataFiles 0");
            var screen = phone.Do("click imgDataFilesBottom");
            // Opening it leaves the list showing with no dialog.
            Assert.StartsWith("== DataFiles", screen);
            Assert.DoesNotContain("[dialog]", screen);
        }
    }
}
