// The field-test jobs (TestMain, FieldTestID, FieldTest, FieldTestDMP, FieldTestGoodManJack) on the phone, with a DpBox
// answering from a readings file; the expected values are the readings through the stored factors and units.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Android.Views;
using Android.Widget;
using Phone;
using Xunit;

namespace DpBoxReader.Tests
{
    /// <summary>
    /// Each test seeds setup files through TempStorage helpers before Start launches the phone. The
    /// readings the simulated DpBox serves are consumed in order by line.
    /// </summary>
    public class FieldTestJobs : TempStorage
    {
        /// <summary>
        /// Where finished field-test CSVs land; the tests count and read files here.
        /// </summary>
        string Field => Path.Combine(Dir, "DpBoxFiles", "ReadOut", "Field");

        /// <summary>
        /// Each call overwrites readings.csv and launches a fresh phone on the same storage. A test
        /// can change the setup, call it again and see the new state.
        /// </summary>
        PhoneDriver Start(params string[] readings)
        {
            File.WriteAllLines(Path.Combine(Dir, "readings.csv"), readings);
            Environment.SetEnvironmentVariable("DPBOX_READINGS", Path.Combine(Dir, "readings.csv"));
            // The GPS pair set here is what the saved CSV note carries in brackets.
            Environment.SetEnvironmentVariable("DPBOX_GPS", "45.5,-73.6");
            var phone = new PhoneDriver(Dir);
            phone.Do("press Allow");
            phone.Do("click ImgBTest");
            return phone;
        }


        string[] Csv() => File.ReadAllLines(Directory.GetFiles(Field).Max());     // the test's file (the one opened on connecting stays when the minute changed)
        /// <summary>
        /// Reads the stored Index of a field-test ID; it goes up by one when a test with kept
        /// readings ends.
        /// </summary>
        string TestIndex(string id) => Load("FieldTestId.xml").SelectSingleNode("/body/FieldTestId/Item[@Id='" + id + "']/Index").InnerText;

        /// <summary>
        /// Loads from disk on every call, so it sees what the app has just written.
        /// </summary>
        XmlDocument Load(string name)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(Dir, "DpBoxFiles", "ConfigFile", name));
            return doc;
        }

        // the points of one chart series as "x;y", in the floats the app plotted
        static List<string> Points(PhoneDriver phone, string chart, int series) =>
            phone.View<Com.Syncfusion.Charts.SfChart>(chart).Series[series].Points().Select(p => F((float)p.X) + ";" + F((float)p.Y)).ToList();

        // the UI thread busy for a second, so a timer tick is already queued when the button's press runs; the screen after the tick
        static string PressWithTickQueued(PhoneDriver phone, string button)
        {
            // 1100 ms is longer than the one-second tick, so the tick is waiting when the dialog
            // press runs.
            System.Threading.Thread.Sleep(1100);
            phone.Dialog.Press(button);
            return phone.Do("screen");
        }

        /// <summary>
        /// The invariant culture keeps "." as the decimal mark in both directions, matching the
        /// app's text.
        /// </summary>
        static string F(float value) => value.ToString(CultureInfo.InvariantCulture);
        static float P(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        [Fact]
        public void TestMainRowsLeadToTheirScreensAndTheBottomIconToTheTestOfTheType()
        {
            AddDpBox("TEXAM", "T100", "1.5", "0.5", "2", "10");
            AddProbe("G-AM", "P1");
            var phone = Start();
            // With a TEXAM selected, the probe row shows the selected probe's serial, and the
            // DMP-only row is hidden.
            Assert.Equal("SN: P1", Text(phone, "TxtmTestCntrInfo"));
            Assert.False(Shown(phone, "TblmTestS3"));
            Assert.Equal("Set Field Test ID", Text(phone, "TxtTestBottom"));
            // No field-test ID exists yet, so the bottom icon only asks for one.
            Assert.Contains("Please Set Field Test ID first", phone.Do("click ImgTestBottom"));
            phone.Do("press OK");

            phone.Do("click TblmTestS2");
            // Spinner entry 4 is the five-second interval, stored as timer value 5.
            phone.Do("pick SprmTest 4");
            Assert.Equal("5 Sec", Text(phone, "TxtmTestSpInfo"));
            Assert.Equal(5, new objXml().GetTestTimerValue());
            Assert.StartsWith("== ProbeList", phone.Do("click TblmTestS1"));
            // Opening the probe list from here records FieldTest as where the probe screen returns
            // to.
            Assert.Equal("FieldTest", new ObjXmlGlobal().GetValue("PrbBack"));
            Assert.StartsWith("== TestMain", phone.Do("menu home"));
            Assert.StartsWith("== FieldTestID", phone.Do("click TblmTestS0"));
            Assert.StartsWith("== TestMain", phone.Do("menu home"));

            AddDpBox("DMP", "D100", "0", "0", "2", "10");
            // A DMP field-test ID with index 1 makes the bottom label "Begin Test: D1_001" after
            // the restart.
            new objXml().CreateFieldTestID("D100", "None", "D1", "Proj", "Site", "2021-3-9", "DMP S/N: D100", "DMP Probe", "0", "3", "1", "None", "60 Sec.", "ISO", "Op", "", "60 Sec.");
            phone = Start();
            Assert.False(Shown(phone, "TblmTestS1"));
            Assert.Equal("Set", Text(phone, "TxtmTestSpInfo"));
            // For DMP the interval row opens the DMP timer screen titled "Timer", and the global
            // store marks it as opened for the test timer.
            Assert.Contains("TxtDmpTmr TextView \"Timer\"", phone.Do("click TblmTestS2"));
            Assert.Equal("Test Timer", new ObjXmlGlobal().GetValue("DmpTmrBck") + " " + new ObjXmlGlobal().GetValue("DmpTmrUse"));
            Assert.StartsWith("== TestMain", phone.Do("menu home"));
            // The third row opens the same screen as the burst alarm.
            Assert.Contains("TxtDmpTmr TextView \"Burst Alarm\"", phone.Do("click TblmTestS3"));
            Assert.StartsWith("== TestMain", phone.Do("menu home"));
            Assert.Equal("Begin Test: D1_001", Text(phone, "TxtTestBottom"));
            Assert.StartsWith("== FieldTestDMP", phone.Do("click ImgTestBottom"));
        }

        [Fact]
        public void FieldTestIdFormIsSavedWithTheNextFreeIndex()
        {
            var xml = new objXml();
            // Pins the clock so the form's date is fixed and matches the stored TestDate.
            xml.SetDateNTimeValues("2021", "3", "9", "14", "5");
            xml.SetDateNTimeDefault(false);
            AddDpBox("TEXAM", "T100", "1.5", "0.5", "2", "10");
            AddProbe("G-AM", "P1");
            Directory.CreateDirectory(Field);
            // An existing file with index 002 for ID T1 makes 003 the next free index, so the
            // saved ID shows T1_003.
            File.WriteAllText(Path.Combine(Field, "T1_002_2021-3-9 1405.csv"), "");
            var phone = Start();

            phone.Do("click TblmTestS0");
            // Default fields come from the selected instrument and probe and the ASTM units.
            // Pairing id with text makes a failure name the field.
            foreach (var (id, text) in new[] { ("TxtFldTstIDTstDt", "2021-3-9 14:05"), ("TxtFldTstIDInstr", "TEXAM S/N: T100"), ("TxtFldTstIDPrbTyp", "G-AM S/N P1"),
                ("TxtFldTstIDMU", "ASTM"), ("TxtFtIDTdpU", "(ft)"), ("TxtFtIDHaGU", "(m)"), ("TxtFtIDTlU", "(m)"), ("TxtFldTstIDTmInt", "60 Sec.") })
                Assert.Equal((id, text), (id, Text(phone, id)));
            Assert.False(Shown(phone, "TblrFtID52"));
            foreach (var line in new[] { "TxtFldTstIDFTID T1", "TxtFldTstIDPrjNm Dam", "TxtFldTstIDTDpth 3.5", "TxtFldTstIDHaG 0.8", "TxtFldTstIDTL 20", "TxtFldTstIDFld Water", "TxtFldTstIDCmpNOP Op" })
                phone.Do("type " + line);
            // Every typed field is filled except location, so saving is refused with a dialog.
            Assert.Contains("Field Test Id Form is not filled correctly", phone.Do("click STableView"));   // no location
            phone.Do("press OK");
            phone.Do("type TxtFldTstIDLoc North");
            Assert.StartsWith("== TestMain", phone.Do("click STableView"));

            Assert.Equal("T1_003", Text(phone, "TxtmTestIdInfo"));
            var item = Load("FieldTestId.xml").SelectSingleNode("/body/FieldTestId/Item[@Id='T1']");
            Assert.Equal("T100 P1 North 2021-3-9 14:05 3.5 ASTM 3", string.Join(" ", new[] { "Sensor", "Probe", "Location", "TestDate", "TestDepth", "MesureUNit", "Index" }.Select(n => item[n].InnerText)));
            phone.Do("click TblmTestS0");
            Assert.Equal("T1 3.5", Text(phone, "TxtFldTstIDFTID") + " " + Text(phone, "TxtFldTstIDTDpth"));
        }

        [Fact]
        public void TexamFieldTestTakesLevelReadingsAndKeepsThemWithTheGpsPosition()
        {
            // Worked first reading "12.6,21.0,100,20000": volume 1.5·20000/1000 + 0.5 = 30.5 cm³,
            // pressure (2·100 + 10)/100 = 2.1 bar, temperature 21, giving "30.5;2.1;21".
            AddDpBox("TEXAM", "T100", "1.5", "0.5", "2", "10");     // V = 1.5 v/1000 + 0.5 cm³, P = (2 p + 10) / 100 bar
            AddProbe("G-AM", "P1");
            var xml = new objXml();
            xml.SetSelectMUnits("ASTM", "0", "1");
            // A two-second interval; the countdown later checked as "2" comes from this value.
            xml.SetTestTimerValue("2");
            xml.CreateFieldTestID("T100", "P1", "T1", "Dam", "North", "2021-3-9", "TEXAM S/N: T100", "G-AM S/N P1", "20", "3.5", "0.8", "Water", "2 Sec.", "ASTM", "Op", "n");
            var phone = Start("12.6,21.0,100,20000", "12.6,21.1,150,26000", "12.5,21.2,200,31000", "12.5,21.3,250,35000", "12.5,21.4,300,38000",
                "12.4,21.5,350,40000", "12.4,21.6,400,42000", "12.4,21.7,450,44000", "12.4,21.8,500,46000", "12.4,21.9,550,48000");
            var expected = new[] { "30.5;2.1;21", "39.5;3.1;21.1", "47;4.1;21.2", "53;5.1;21.3", "57.5;6.1;21.4", "60.5;7.1;21.5", "63.5;8.1;21.6", "66.5;9.1;21.7", "69.5;10.1;21.8", "72.5;11.1;21.9" };

            phone.Do("click ImgTestBottom");
            Until(phone, s => phone.Dialog?.Message == "Save Current Readings as Initial Values?");
            // Saving initial values puts a single row in the grid. The timestamp is split off and
            // the rest must match one expected reading; which one depends on timing.
            Assert.Contains("Pressure (bar)", phone.Do("press Save"));
            Assert.Contains(Rows(phone.Do("screen"), "LLSFGrid").Single().Split(';', 2)[1], expected);

            phone.Do("click StopFieldTest");
            Assert.Equal("Stop Field Test", Text(phone, "TxtStopFieldTLbl"));
            Until(phone, s => phone.Dialog?.Message == "Save Current Readings as Initial Values?");
            phone.Do("press Do Not Save");
            // Each TimerButton press starts a countdown that ends in a level, L1 then L2, and a
            // tone sounds.
            phone.Do("click TimerButton");
            Until(phone, s => Text(phone, "TxtLevel1") == "L1");
            phone.Do("click TimerButton");
            var screen = Until(phone, s => Text(phone, "TxtLevel1") == "L2");
            Assert.Contains("tone CdmaAlertCallGuard", screen);

            var rows = Rows(screen, "LLSFGrid").Select(r => r.Split(';')).ToList();
            Assert.Equal(2, rows.Count);
            // Rows are matched against the whole expected list because the reading reached depends
            // on timing.
            Assert.All(rows, r => Assert.Contains(r[1] + ";" + r[2] + ";" + r[3], expected));
            float v1 = P(rows[0][1]), p1 = P(rows[0][2]), v2 = P(rows[1][1]), p2 = P(rows[1][2]);
            Assert.True(p2 > p1);
            // The level-2 panel shows the previous level and its absolute values. The level-1
            // deltas are the differences rounded to 2 places for pressure and 1 for volume.
            Assert.Equal("L1 " + F(p1) + " " + F(v1), Text(phone, "TxtLevel2") + " " + Text(phone, "TxtDeltaP2") + " " + Text(phone, "TxtDeltaV2"));
            Assert.Equal(F((float)Math.Round(p2 - p1, 2)) + " " + F((float)Math.Round(v2 - v1, 1)), Text(phone, "TxtDeltaP1") + " " + Text(phone, "TxtDeltaV1"));
            Assert.Contains(F(v2) + ";" + F(p2), Points(phone, "chart", 0));     // volume, pressure

            phone.Do("fling left");
            Assert.True(Shown(phone, "LLSFGrid") && !Shown(phone, "chart"));
            phone.Do("click StopFieldTest");
            phone.Do("press End Field Test");
            var csv = Csv();
            // The note typed in the ID gets the DPBOX_GPS position appended.
            Assert.Contains("Note:;n [GPS: 45.5,-73.6]", csv);
            Assert.Contains("YYYY-MM-DD HH:MM:SS;cm³;bar;Celcius", csv);
            // The last two CSV lines are the level rows, with the timestamp column dropped before
            // comparing.
            Assert.Equal(rows.Select(r => r[1] + ";" + r[2] + ";" + r[3]), csv.Skip(csv.Length - 2).Select(l => l.Split(';', 2)[1]));
            Assert.Equal("2", TestIndex("T1"));
            Assert.Equal("2", Load("DpBoxSetup.xml").SelectSingleNode("//Probes/Item[@SN='P1']/Utilization").InnerText);     // one use on connecting, one on starting

            phone.Do("click StopFieldTest");     // a test stopped mid countdown leaves the next one its whole countdown
            Until(phone, s => phone.Dialog?.Message == "Save Current Readings as Initial Values?");
            phone.Do("press Do Not Save");
            phone.Do("click TimerButton");
            phone.Do("click StopFieldTest");
            phone.Do("press End Field Test");
            phone.Do("click StopFieldTest");
            Until(phone, s => phone.Dialog?.Message == "Save Current Readings as Initial Values?");
            phone.Do("press Do Not Save");
            phone.Do("click TimerButton");
            Until(phone, s => Text(phone, "TxtLevel1") == "L1");
            // Right after L1 the countdown shows 2 again, the full interval.
            Assert.Equal("2", Text(phone, "TxtTimer"));

            phone.Do("menu home");
            // Leaves through home and ends the test with a tick queued; the screen must show no
            // exception.
            Assert.DoesNotContain("exception", PressWithTickQueued(phone, "End Field Test"));
            Assert.StartsWith("== TestMain", phone.Do("press OK"));
            Assert.Equal("T1_003", Text(phone, "TxtmTestIdInfo"));
        }

        [Fact]
        public void FieldTestLeftWithoutReadingKeepsNoFileAndNoDpBoxIsSaid()
        {
            // PROBEX has no probe, so the ID is created with an empty probe field.
            AddDpBox("PROBEX", "X100", "1.5", "0.5", "2", "10");
            new objXml().CreateFieldTestID("X100", "None", "X1", "Dam", "North", "2021-3-9", "PROBEX S/N: X100", "", "20", "3.5", "", "N/A", "60 Sec.", "SI", "Op", "");
            var phone = Start("12.6,21.0,100,20000");
            phone.Do("click ImgTestBottom");
            Until(phone, s => phone.Dialog?.Message == "Save Current Readings as Initial Values?");
            phone.Do("press Do Not Save");
            // One file exists from connecting; after leaving without a reading it is removed and
            // the index stays 1.
            Assert.Single(Directory.GetFiles(Field));
            Assert.Contains("Field test saved.", phone.Do("menu home"));
            Assert.StartsWith("== TestMain", phone.Do("press OK"));
            Assert.Empty(Directory.GetFiles(Field));
            Assert.Equal("1", TestIndex("X1"));

            // An empty DpBox name makes the connection fail, so starting raises "No DP BOX found".
            // The button label then stays "Start Field Test".
            Environment.SetEnvironmentVariable("DPBOX_NAME", "");
            phone.Do("click ImgTestBottom");
            Until(phone, s => phone.Dialog?.Message == "No DP BOX found");
            phone.Do("press Ok");
            phone.Do("click StopFieldTest");
            Assert.Equal("Start Field Test", Text(phone, "TxtStopFieldTLbl"));
        }

        [Fact]
        public void DmpFieldTestRecordsLevelsContactAndBurstAlarm()
        {
            // D1, D2, D3 = Hz / 1000 mm (D3 + 0.5), P = (2 p + 10) / 1000 MPa; line i: p = 100 + 50 i, D1 = 4 + 3 i
            AddDpBox("DMP", "D100", "0", "0", "2", "10", "0", "0", "0", "0.001", "0", "0", "0", "0", "0.001", "0", "0", "0", "0", "0.001", "0.5");
            var xml = new objXml();
            // Both DMP timers are set to two seconds, matching the two-second interval in the ID.
            xml.SetDMPTimer(false, true, "2");
            xml.SetDMPTimer(false, false, "2");
            xml.CreateFieldTestID("D100", "None", "D1", "Quay", "South", "2021-3-9", "DMP S/N: D100", "DMP Probe", "0", "4", "0.5", "None", "2 Sec.", "ISO", "Op", "m", "2 Sec.");
            // Worked first line: the expected row is P = 0.21 MPa, D1 4, D2 5, D3 6 + 0.5 = 6.5,
            // and average (4 + 5 + 6.5)/3 ≈ 5.167.
            var readings = Enumerable.Range(0, 10).Select(i => FormattableString.Invariant($"12.6,{21 + i / 10.0:0.0},{100 + 50 * i},60000,{5000 + 3000 * i},{6000 + 3000 * i},{4000 + 3000 * i}")).ToArray();
            var expected = new[] { "0.21;4;5;6.5;5.167", "0.31;7;8;9.5;8.167", "0.41;10;11;12.5;11.167", "0.51;13;14;15.5;14.167", "0.61;16;17;18.5;17.167",
                "0.71;19;20;21.5;20.167", "0.81;22;23;24.5;23.167", "0.91;25;26;27.5;26.167", "1.01;28;29;30.5;29.167", "1.11;31;32;33.5;32.167" };
            var phone = Start(readings);

            phone.Do("click ImgTestBottom");
            Until(phone, s => phone.Dialog?.Message == "Save Current Readings as Initial Values?");
            // The initial-values row carries the "I" marker in the all-readings grid.
            Assert.StartsWith("I;", Rows(phone.Do("press Save"), "LLSFGridAll").Single());
            phone.Do("click imageViewBFieldDmp");
            phone.Do("click TimerClick");
            Assert.Equal("Stop", Text(phone, "TxtProbFieldB"));
            // Waits for three rows in the all grid: the initial row plus two timed readings.
            Until(phone, s => Rows(s, "LLSFGridAll").Count == 3);
            phone.Do("wait 1.5");     // the live reading moves on from the last level's
            // The switch marks the last row as contact. The level grid then holds that row without
            // its "C;" marker, and the contact field shows its average.
            var screen = phone.Do("click imageViewFieldSwitch");
            var all = Rows(screen, "LLSFGridAll");
            Assert.StartsWith("C;", all.Last());
            var level = Rows(screen, "LLSFGrid").Single().Split(';');
            Assert.Equal(all.Last().Substring(2), string.Join(";", level));
            Assert.Contains(string.Join(";", level.Take(5)), expected);
            Assert.Equal(level[4], Text(phone, "eTxtContactVal"));
            Assert.Contains("L | (MPa) | (mm) | (mm) | (mm) | (mm)", screen);
            // The main chart plots the average against pressure; the extension chart has one
            // series per diameter.
            Assert.Equal(new[] { level[4] + ";" + level[0] }, Points(phone, "fieldtestschart", 0));
            for (int d = 0; d < 3; d++)
                Assert.Equal(new[] { level[d + 1] + ";" + level[0] }, Points(phone, "fieldtestschartExt", d));

            var first = all[0].Split(';');
            // Row fields are marker, P, D1, D2, D3, average, so index 5 is the first row's
            // average. Entering it as the contact moves the C marker to row 0.
            phone.Do("type eTxtContactVal " + first[5]);
            Assert.StartsWith("C;", Rows(phone.Do("done eTxtContactVal"), "LLSFGridAll")[0]);
            Until(phone, s => Shown(phone, "Lay01CI02"));
            Assert.False(Shown(phone, "Lay01CI01"));
            foreach (var (fling, shown) in new[] { ("fling left", "LLFieldDmpChartExt"), ("fling left", "LLSFGrid"), ("fling left", "LLSFGridAll") })
            {
                phone.Do(fling);
                Assert.True(Shown(phone, shown), shown);
            }
            // Rows are captured before ending so the CSV tail can be compared with them. Leading
            // spaces are trimmed because blank markers are written as a space.
            all = Rows(phone.Do("menu home"), "LLSFGridAll");
            Assert.DoesNotContain("exception", PressWithTickQueued(phone, "End FieldTest"));
            Assert.StartsWith("== TestMain", phone.Do("press OK"));

            var csv = Csv();
            // The contact line keeps the typed value with a mm unit.
            Assert.Contains("Contact:;" + first[5] + " mm", csv);
            Assert.Contains("Note:;m [GPS: 45.5,-73.6]", csv);
            Assert.Equal(all, csv.Skip(csv.Length - all.Count).Select(l => l.TrimStart()));
            Assert.All(all, r => Assert.Contains(string.Join(";", r.Split(';').Skip(1).Take(5)), expected));
            Assert.Equal("2", TestIndex("D1"));
        }

        [Fact]
        public void GoodmanJackFieldTestSavesTappedReadingsInItsUnits()
        {
            // Near, Far = Hz / 10000 mm shown in inches, P = (2 p + 10) kPa shown in psi; alarm above 0.098 in
            AddDpBox("GOODMAN JACK", "G100", "0", "0", "2", "10", "0", "0", "0", "0.0001", "0", "0", "0", "0", "0.0001", "0");
            var phone = Start("12.6,21,100,0,12000,0,10000", "12.6,21,200,0,18000,0,15000", "12.5,21,300,0,24000,0,20000", "12.5,21,400,0,33000,0,30000", "12.4,21,500,0,42000,0,40000");
            var expected = new[] { "0.039;0.047;30.5", "0.059;0.071;59.5", "0.079;0.094;88.5", "0.118;0.13;117.5", "0.157;0.165;146.5" };

            phone.Do("click TblmTestS0");
            // For a Goodman Jack the depth and tube-length units are feet, and two rows of the
            // form are hidden.
            Assert.Equal("(ft) (ft)", Text(phone, "TxtFtIDTdpU") + " " + Text(phone, "TxtFtIDTlU"));
            Assert.False(Shown(phone, "TblrFtID32") || Shown(phone, "TblFtID4b"));
            foreach (var line in new[] { "TxtFldTstIDFTID G1", "TxtFldTstIDPrjNm Mine", "TxtFldTstIDLoc East", "TxtFldTstIDTDpth 3", "TxtFldTstIDTL 2", "TxtFldTstIDFld Oil", "TxtFldTstIDCmpNOP Op" })
                phone.Do("type " + line);
            phone.Do("click STableView");

            phone.Do("click ImgTestBottom");
            // Waits until the actual pressure leaves its placeholder, meaning a reading has
            // arrived; the initial values match the first reading.
            Until(phone, s => Text(phone, "TxtFieldPreActual") != "00.000");
            Assert.Equal("0.039 0.047 30.5", Text(phone, "TxtFieldNearInitial") + " " + Text(phone, "TxtFieldFarInitial") + " " + Text(phone, "TxtFieldPreInitial"));
            phone.Do("click ImgBFieldDmp");
            Until(phone, s => phone.Dialog == null);
            // Two taps 1.5 s apart each save the current reading as a row, so the grid holds two
            // rows.
            phone.Do("click LLFieldDmp4");
            phone.Do("wait 1.5");
            var screen = phone.Do("click LLFieldDmp4");
            var rows = Rows(screen, "LLSFGrid").Select(r => r.Split(';', 2)[1]).ToList();
            Assert.Equal(2, rows.Count);
            Assert.All(rows, r => Assert.Contains(r, expected));
            // Series 0 plots near against pressure and series 1 far against pressure, in the
            // stored row order.
            Assert.Equal(rows.Select(r => r.Split(';')).Select(r => r[0] + ";" + r[2]), Points(phone, "TestChart", 0));
            Assert.Equal(rows.Select(r => r.Split(';')).Select(r => r[1] + ";" + r[2]), Points(phone, "TestChart", 1));
            Until(phone, s => Shown(phone, "Lay01CI02"));

            phone.Do("menu home");
            Assert.DoesNotContain("exception", PressWithTickQueued(phone, "End FieldTest"));
            Assert.StartsWith("== TestMain", phone.Do("press OK"));
            var csv = Csv();
            // The CSV keeps the typed depth and tube length with the feet unit.
            Assert.Contains("Tube Lenght:;2 (ft)", csv);
            Assert.Contains("Test Depth:;3 (ft)", csv);
            Assert.Equal(rows, csv.Skip(csv.Length - 2).Select(l => l.Split(';', 2)[1]));
            Assert.Equal("2", TestIndex("G1"));
        }
    }
}
