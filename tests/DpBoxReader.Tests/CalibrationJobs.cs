// The calibration jobs (CalibrationMain, CalibrationType, Calib1-3, CaLid, DmpTimer, Calibration, CalibrationDMP) on the
// phone as a user runs them; runs read a DpBox readings file and the expected values are those readings through the
// stored factors and units.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Android.Views;
using Android.Widget;
using Phone;
using Xunit;

namespace DpBoxReader.Tests
{
    /// <summary>
    /// Each test first writes instrument, probe and calibration settings into the config files,
    /// then starts the phone on the temporary folder and drives it by commands; the checks read the
    /// printed screen or the XML and CSV files left under Dir.
    /// </summary>
    public class CalibrationJobs : TempStorage
    {
        /// <summary>
        /// Text of the dialog a run shows before it records; the run tests wait for it and answer
        /// with Save or Do Not Save.
        /// </summary>
        const string InitialPrompt = "Save Current Readings as Initial Values?";
        /// <summary>
        /// Fifteen coefficients, five per D: three zeros, then the d and e terms, so D2d is 0.002
        /// and D2e is -100. A raw 52000 through D2 gives 0.002·52000 − 100 = 4.
        /// </summary>
        static readonly string[] DmpFactors = { "0", "0", "0", "0.001", "-50", "0", "0", "0", "0.002", "-100", "0", "0", "0", "0.001", "-40" };
        /// <summary>
        /// Passed to every wait made through Until. Screen prints each queued message, tones
        /// included, once and then clears it, so the tone checks read this record and not just the
        /// last screen.
        /// </summary>
        readonly StringBuilder seen = new StringBuilder();

        /// <summary>
        /// Folder the run files land in; the tests take the newest file by write time, or check
        /// that the folder is empty.
        /// </summary>
        string CalFolder => Path.Combine(Dir, "DpBoxFiles", "ReadOut", "Calibration");

        /// <summary>
        /// Writes the readings one per line to readings.csv and names that file in DPBOX_READINGS
        /// before the phone is built; with no readings the file is empty. Allow answers the first
        /// dialog, and ImgBCalibration opens the calibration screen, where every test starts.
        /// </summary>
        PhoneDriver Start(params string[] readings)
        {
            File.WriteAllLines(Path.Combine(Dir, "readings.csv"), readings);
            Environment.SetEnvironmentVariable("DPBOX_READINGS", Path.Combine(Dir, "readings.csv"));
            var phone = new PhoneDriver(Dir);
            phone.Do("press Allow");
            phone.Do("click ImgBCalibration");
            return phone;
        }

        string Until(PhoneDriver phone, Func<string, bool> done) => Until(phone, done, 50, seen);


        /// <summary>
        /// The path is a config file name followed by an XPath: "DpBoxSetup.xml/body/X" loads
        /// DpBoxSetup.xml from DpBoxFiles/ConfigFile under the storage path and selects /body/X. A
        /// path that matches no node throws on InnerText rather than giving null.
        /// </summary>
        static string Setting(string path)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(Android.Stubs.Platform.StoragePath, "DpBoxFiles", "ConfigFile", path.Split('/')[0]));
            return doc.SelectSingleNode(path.Substring(path.IndexOf('/'))).InnerText;
        }

        /// <summary>
        /// Rounds to three decimals and prints with the invariant culture, the form the expected
        /// cells are compared in: 8/3 becomes "2.667" and 110.0 becomes "110".
        /// </summary>
        static string N(double value) => Math.Round(value, 3).ToString(CultureInfo.InvariantCulture);

        // the points of the chart's first series, as the app's floats print
        static List<string> Points(string screen) => Regex.Matches(screen.Split('\n').First(l => l.Contains("series 0 ")), @"\(([^,]+), ([^)]+)\)")
            .Select(m => (float)double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) + ";" + (float)double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)).ToList();

        // TEXAM T100 (volume m 1.5 b 0.5, pressure m 2 b 10) with probe P77, volume losses, ID "Cal A", timer 2 s
        static void ReadyTexam()
        {
            AddDpBox("TEXAM", "T100", "1.5", "0.5", "2", "10");
            AddProbe("Standard", "P77");
            var xml = new objXml();
            xml.SetCalibrationType("Volume Losses Calibration");
            xml.CreateFieldCalID("T100", "P77", "Cal A", "60", "70", "1.2", "Bob", "1", "n");
            xml.SetCalTimerValue("2");
        }

        // DMP D200 (pressure m 2 b 5, D = 0.001 f - 50, 0.002 f - 100, 0.001 f - 40), ID "Dd", contact 2 s, reading 1 s
        static void ReadyDmp(string calibrationType)
        {
            AddDpBox("DMP", "D200", "0", "0", "2", "5", DmpFactors);
            var xml = new objXml();
            xml.SetCalibrationType(calibrationType, "DMP");
            xml.CreateFieldCalID("D200", "None", "Dd", "60", "70", "1", "Al", "1", "n");
            xml.SetDMPTimer(true, true, "2");
            xml.SetDMPTimer(true, false, "1");
        }

        /// <summary>
        /// Each tap on the bottom icon names the first missing setting, in the order instrument,
        /// calibration type, probe, ID. Between tries CalibrationMain is started again, so the
        /// screen is built anew from the files just written. DPBOX_NAME is empty, so the run that
        /// finally opens finds no DpBox.
        /// </summary>
        [Fact]
        public void BottomIconNamesTheMissingStepThenOpensTheRun()
        {
            Environment.SetEnvironmentVariable("DPBOX_NAME", "");
            var phone = Start();
            Assert.Contains("Please Select Instrument first", phone.Do("click img_CalInfo"));
            string Next()
            {
                phone.Do("start CalibrationMain");
                return phone.Do("click img_CalInfo");
            }
            AddDpBox("TEXAM", "T100", "1.5", "0.5", "2", "10");
            Assert.Contains("Please Set Calibration first", Next());
            new objXml().SetCalibrationType("Volume Losses Calibration");
            Assert.Contains("Please Select Probe first", Next());
            AddProbe("Standard", "P77");
            Assert.Contains("Please Set Calibration ID first", Next());
            Assert.True(Shown(phone, "cal_probe_ll"));
            Assert.Equal("SN: P77", Text(phone, "TxtCalProbeData"));

            new objXml().CreateFieldCalID("T100", "P77", "Cal A", "60", "70", "1.2", "Bob", "1");
            phone.Do("start CalibrationMain");
            Assert.Equal("Volume Losses", Text(phone, "txt_ConfCalType"));
            // The ID's stored index 1 is shown as three digits after the name.
            Assert.Equal("Cal A_001", Text(phone, "txt_ConfCalID"));
            Assert.Equal("Begin Calibration", Text(phone, "txt_ConfConfirmDone"));
            phone.Do("click img_CalInfo");
            Assert.Equal("Calibration", phone.Top.GetType().Name);
            Until(phone, s => s.Contains("No DP BOX found"));
        }

        [Fact]
        public void RowsAndTimerFollowTheInstrumentType()
        {
            AddDpBox("PROBEX", "X1", "1.5", "0.5", "2", "10");
            var phone = Start();
            Assert.False(Shown(phone, "cal_probe_ll"));
            Assert.False(Shown(phone, "cal_burst_ll"));
            phone.Do("click TblRowCalTimer");
            Assert.True(Shown(phone, "spinner_CalSeconds"));
            // Spinner position 4 is 5 seconds: both the shown label and the saved CalTimer read 5.
            phone.Do("pick spinner_CalSeconds 4");
            Assert.Equal("5 Sec", Text(phone, "TxtCalTimeValue"));
            Assert.Equal("5", Setting("DpBoxSetup.xml/body/DpBoxSettings/AppMainSettings/CalTimer"));

            AddDpBox("DMP", "D1", "0", "0", "2", "5", DmpFactors);
            new objXml().SetCalibrationType("Pressure Calibration", "DMP");
            phone.Do("start CalibrationMain");
            Assert.False(Shown(phone, "cal_probe_ll"));
            Assert.True(Shown(phone, "cal_burst_ll"));
            // A DMP shows "Set" here instead of a seconds value. Its burst row is shown only for
            // Pressure Calibration and hidden again for Displacement.
            Assert.Equal("Set", Text(phone, "TxtCalTimeValue"));
            new objXml().SetCalibrationType("Displacement Calibration", "DMP");
            phone.Do("start CalibrationMain");
            Assert.False(Shown(phone, "cal_burst_ll"));

            AddDpBox("GOODMAN JACK", "G1", "0", "0", "2", "5");
            Assert.Contains("Coming soon", phone.Do("start CalibrationMain"));
            Assert.StartsWith("== MainActivity", phone.Do("press OK"));
        }

        [Fact]
        public void DmpTimerSetsTheCalibrationTimersAndBurstLevels()
        {
            AddDpBox("DMP", "D1", "0", "0", "2", "5", DmpFactors);
            new objXml().SetCalibrationType("Pressure Calibration", "DMP");
            var phone = Start();
            phone.Do("click TblRowCalTimer");
            Assert.Equal("Contact Timer", Text(phone, "TxtDmpTmr1"));
            Assert.Equal("60", phone.View<Spinner>("SprDmpTmr1").SelectedItem.ToString());
            phone.Do("pick SprDmpTmr1 9");
            phone.Do("pick SprDmpTmr2 4");
            Assert.StartsWith("== CalibrationMain", phone.Do("click ImgDmpTmr"));
            phone.Do("click tr_CalBurstAlarm");
            Assert.Equal("Level 1", Text(phone, "TxtDmpTmr1"));
            Assert.False(Shown(phone, "TxtDmpTmrSec1"));
            phone.Do("pick SprDmpTmr1 11");
            phone.Do("pick SprDmpTmr2 19");
            Assert.StartsWith("== CalibrationMain", phone.Do("click ImgDmpTmr"));

            const string s = "DpBoxSetup.xml/body/DpBoxSettings/AppMainSettings/";
            Assert.Equal("10", Setting(s + "DMPTimer/Calibration/ContactTimer"));
            Assert.Equal("5", Setting(s + "DMPTimer/Calibration/Timer"));
            Assert.Equal("12", Setting(s + "Burst/Calibration/Level1"));
            Assert.Equal("20", Setting(s + "Burst/Calibration/Level2"));
            // The Test section keeps its own values, untouched by the calibration settings:
            // contact timer 60 and level 1 at 18.
            Assert.Equal("60", Setting(s + "DMPTimer/Test/ContactTimer"));
            Assert.Equal("18", Setting(s + "Burst/Test/Level1"));
        }

        /// <summary>
        /// TEXAM and DMP keep their chosen types under separate keys, CalibrationType and
        /// DMPCalibrationType. The Configure button refuses to leave while no type is chosen.
        /// </summary>
        [Fact]
        public void CalibrationTypeIsSavedPerInstrument()
        {
            AddDpBox("TEXAM", "T100", "1.5", "0.5", "2", "10");
            var phone = Start();
            phone.Do("click tr_CalPreRow");
            Assert.Contains("Please Select a Calibration Type", phone.Do("click btm_Configure_MainRow"));
            phone.Do("press OK");
            phone.Do("click calT_1");
            Assert.StartsWith("== CalibrationMain", phone.Do("click btm_Configure_MainRow"));
            Assert.Equal("Pressure Losses Calibration", Text(phone, "TxtCalTypeData"));
            Assert.Equal("Pressure Losses Calibration", Setting("DpBoxSetup.xml/body/DpBoxSettings/AppMainSettings/CalibrationType"));

            AddDpBox("DMP", "D1", "0", "0", "2", "5", DmpFactors);
            phone.Do("start CalibrationType");
            Assert.False(Shown(phone, "calT_1"));
            phone.Do("click CTT_DMP_2");
            phone.Do("click btm_Configure_MainRow");
            Assert.Equal("Displacement Calibration", Setting("DpBoxSetup.xml/body/DpBoxSettings/AppMainSettings/DMPCalibrationType"));
            phone.Do("click tr_CalPreRow");
            // Back on the type screen, the saved Displacement choice is the checked radio, and
            // reviewing from there opens Calib1.
            Assert.True(phone.View<RadioButton>("radioSDCalCheck").Checked);
            Assert.StartsWith("== Calib1", phone.Do("click CTT_TblRowConfReview"));
        }

        /// <summary>
        /// A value that does not parse, such as 2.5x, brings the verify dialog and keeps the user
        /// on Calib3. Once the values parse, only the edited fields change: pressure m becomes 2.5
        /// and volume b becomes -0.25, while pressure b stays 10.
        /// </summary>
        [Fact]
        public void FactoryFactorsAreReviewedThenRewrittenWhenNumeric()
        {
            AddDpBox("TEXAM", "T100", "1.5", "0.5", "2", "10");
            var phone = Start();
            phone.Do("click tr_CalPreRow");
            phone.Do("click CTT_TblRowConfReview");
            // The order shown is serial, pressure m and b, then volume m and b, which are the 2,
            // 10 and 1.5, 0.5 that AddDpBox wrote.
            Assert.Equal(new[] { "T100", "2", "10", "1.5", "0.5" }, new[] { "txt_sn", "txt_pm", "txt_pb", "txt_vm", "txt_vb" }.Select(id => Text(phone, id)));
            Assert.StartsWith("== Calib2", phone.Do("click tbrl_calip2"));
            Assert.StartsWith("== Calib3", phone.Do("click rdoCalYes"));
            phone.Do("type TxtFieldPressM 2.5x");
            phone.Do("click RdoCal3Yes");
            Assert.Contains("Please verify calibration values", phone.Do("click BtnRowBottom"));
            phone.Do("press OK");
            phone.Do("type TxtFieldPressM 2.5");
            phone.Do("type TxtFieldVolB -0.25");
            Assert.StartsWith("== CalibrationType", phone.Do("click BtnRowBottom"));

            const string c = "DpBoxSetup.xml/body/DpBoxSettings/Sensors/Item[@SN='T100']/Calibration/";
            Assert.Equal("2.5", Setting(c + "Pressure/m"));
            Assert.Equal("10", Setting(c + "Pressure/b"));
            Assert.Equal("-0.25", Setting(c + "Volume/b"));
        }

        [Fact]
        public void DmpFactoryFactorsAreTheDPolynomials()
        {
            AddDpBox("DMP", "D200", "0", "0", "2", "5", DmpFactors);
            var phone = Start();
            phone.Do("start Calib1");
            Assert.Equal("0.002", Text(phone, "txt_d2d"));
            Assert.False(Shown(phone, "linearLayoutTexamFact1"));
            phone.Do("click tbrl_calip2");
            phone.Do("click rdoCalYes");
            phone.Do("type TxtD2d 0.003");
            phone.Do("click RdoCal3Yes");
            phone.Do("click BtnRowBottom");
            const string c = "DpBoxSetup.xml/body/DpBoxSettings/Sensors/Item[@SN='D200']/Calibration/";
            Assert.Equal("0.003", Setting(c + "Displacement/D2d"));
            Assert.Equal("-100", Setting(c + "Displacement/D2e"));
            Assert.Equal("2", Setting(c + "Pressure/m"));
        }

        [Fact]
        public void CalibrationIdIsSavedForTheInstrumentAndProbe()
        {
            AddDpBox("TEXAM", "T100", "1.5", "0.5", "2", "10");
            AddProbe("Standard", "P77");
            new objXml().SetCalibrationType("Volume Losses Calibration");
            var phone = Start();
            phone.Do("click RowCalID");
            Assert.True(Shown(phone, "LlCalTubeId"));
            phone.Do("type CalCreateEtxtName Cal_A");
            phone.Do("type CalCreateEtxtCalCreateID 60");
            phone.Do("type CalCreateEtxtCalCreateOD 7o");
            phone.Do("type CalCreateEtxtCalCreateTubeLength 1.2");
            phone.Do("type CalCreateEtxtCalCreateOperator Bob");
            Assert.Contains("Calibration Id Form not filled in properly", phone.Do("click BottomCheckBtn"));
            phone.Do("press OK");
            phone.Do("type CalCreateEtxtCalCreateOD 70");
            phone.Do("type CalCreateEtxtCalCreateNote hi");
            Assert.StartsWith("== CalibrationMain", phone.Do("click BottomCheckBtn"));
            Assert.Equal("Cal A_001", Text(phone, "TxtCalIDData"));

            const string i = "FieldCalId.xml/body/FieldCalId/Item[@Id='Cal A']/";
            // The saved item joins the tube sizes, operator, note, instrument, probe and index 1.
            Assert.Equal("60;70;1.2;Bob;hi;T100;P77;1", string.Join(";", new[] { "ID", "OD", "TL", "Operator", "Note", "Sensor", "Probe", "Index" }.Select(n => Setting(i + n))));
        }

        [Fact]
        public void RepeatedCalibrationIdMovesToTheInstrumentAndFollowsItsFiles()
        {
            AddDpBox("TEXAM", "T100", "1.5", "0.5", "2", "10");
            new objXml().CreateFieldCalID("T100", "None", "Cal A", "60", "70", "1.2", "Bob", "1");
            Directory.CreateDirectory(CalFolder);
            File.WriteAllText(Path.Combine(CalFolder, "Cal A_003_2026-1-1 1200.csv"), "");
            AddDpBox("PROBEX", "X1", "1.5", "0.5", "2", "10");
            new objXml().SetCalibrationType("Pressure Losses Calibration");
            var phone = Start();
            phone.Do("click RowCalID");
            Assert.False(Shown(phone, "LlCalTubeId"));
            Assert.Equal("0", Text(phone, "CalCreateEtxtCalCreateID"));
            phone.Do("type CalCreateEtxtName Cal A");
            phone.Do("type CalCreateEtxtCalCreateTubeLength 1");
            phone.Do("type CalCreateEtxtCalCreateOperator Al");
            phone.Do("click BottomCheckBtn");
            Assert.Equal("Cal A_004", Text(phone, "TxtCalIDData"));

            var doc = new XmlDocument();
            doc.Load(Path.Combine(Dir, "DpBoxFiles", "ConfigFile", "FieldCalId.xml"));
            var item = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='Cal A']");
            Assert.Single(doc.SelectNodes("/body/FieldCalId/Item"));
            Assert.Equal("X1", item["Sensor"].InnerText);
            Assert.Equal("0", item["OD"].InnerText);
        }

        [Fact]
        public void TexamRunRecordsTheReadingsThroughTheFactors()
        {
            ReadyTexam();
            var phone = Start(Enumerable.Range(0, 40).Select(i => $"12.6,{20 + i},{50 + 5 * i},{2000 + 1000 * i}").ToArray());
            phone.Do("click img_CalInfo");
            Until(phone, s => s.Contains(InitialPrompt));
            phone.Do("press Do Not Save");
            phone.Do("click imgBtStopCalibration");     // a calibration stopped mid countdown leaves the next one its whole countdown
            Until(phone, s => s.Contains(InitialPrompt));
            phone.Do("press Do Not Save");
            phone.Do("click TimerClick");
            phone.Do("click imgBtStopCalibration");
            phone.Do("press End Calibration");
            phone.Do("click imgBtStopCalibration");
            // The progress equals the 2 s timer set by ReadyTexam, after the stop and the restart.
            Assert.Equal(2, phone.View<ProgressBar>("PrgbCal").Progress);
            Assert.Equal("Stop Calibration", Text(phone, "TxtCalLabel"));
            Until(phone, s => s.Contains(InitialPrompt));
            phone.Do("press Save");
            phone.Do("click TimerClick");
            Until(phone, s => Rows(s, "LLSFGrid").Count == 2);
            Assert.Contains("tone CdmaAlertCallGuard", seen.ToString());
            phone.Do("fling left");
            Assert.False(Shown(phone, "chart"));
            Assert.True(Shown(phone, "LLSFGrid"));
            phone.Do("click imgBtStopCalibration");
            var screen = phone.Do("press End Calibration");
            Assert.Equal("Start Calibration", Text(phone, "TxtCalLabel"));

            // The rows come from the screen after End Calibration. The file's data lines must
            // equal them once the date before the first space is cut off.
            var rows = Rows(screen, "LLSFGrid");
            var file = Directory.GetFiles(CalFolder).OrderBy(File.GetLastWriteTimeUtc).Last();
            Assert.StartsWith(Path.Combine(CalFolder, "Cal A_001_"), file);
            // Lines before the column header are skipped: csv[0] is the header, csv[1] the units,
            // and the rest are data.
            var csv = File.ReadAllLines(file).SkipWhile(l => !l.StartsWith("Timestamp;Volume;Pressure;CR300 Temperature")).ToList();
            Assert.Equal("YYYY-MM-DD HH:MM:SS;cm³;kPa;Celcius", csv[1]);
            Assert.Equal(rows, csv.Skip(2).Select(l => l.Substring(l.IndexOf(' ') + 1)));
            foreach (var cells in rows.Select(r => r.Split(';')))
            {
                int i = int.Parse(cells[3]) - 20;
                // Worked row: temperature 21 gives i = 1, volume 3.5 + 1.5 = 5 and pressure 110 +
                // 10 = 120. The pressure equals 2·(50 + 5) + 10 from the reading's third field
                // with m 2 and b 10.
                Assert.Equal(new[] { N(3.5 + 1.5 * i), N(110 + 10 * i) }, cells.Skip(1).Take(2));
            }
            var last = rows[1].Split(';');
            // The chart's first series holds one point, volume against pressure of the last row,
            // compared as float strings, the form Points gives.
            Assert.Equal(new[] { last[1] + ";" + last[2] }, Points(screen));
            Assert.DoesNotContain("series 2", screen);
            // The run used index 1 (file Cal A_001_), and the stored index moves on to 2, shown as
            // Cal A_002 after leaving.
            Assert.Equal("2", Setting("FieldCalId.xml/body/FieldCalId/Item[@Id='Cal A']/Index"));
            Assert.Equal("3", Setting("DpBoxSetup.xml/body/DpBoxSettings/Probes/Item[@SN='P77']/Utilization"));

            Assert.Contains("Calibration ended, the DpBox will be disconnected.", phone.Do("menu home"));
            phone.Do("press OK");
            Assert.Equal("Cal A_002", Text(phone, "TxtCalIDData"));
        }

        [Fact]
        public void TexamRunWithoutDpBoxOffersRetryAndKeepsNoFileWithoutReadings()
        {
            ReadyTexam();
            Environment.SetEnvironmentVariable("DPBOX_NAME", "");
            var phone = Start("12.6,20,50,2000");
            phone.Do("click img_CalInfo");
            Until(phone, s => s.Contains("No DP BOX found"));
            Environment.SetEnvironmentVariable("DPBOX_NAME", null);
            phone.Do("press Try Again");
            Until(phone, s => s.Contains(InitialPrompt));
            Assert.Single(Directory.GetFiles(CalFolder));
            phone.Do("press Do Not Save");
            phone.Do("menu home");
            Assert.StartsWith("== CalibrationMain", phone.Do("press OK"));
            Assert.Empty(Directory.GetFiles(CalFolder));
            Assert.Equal("Cal A_001", Text(phone, "TxtCalIDData"));
        }

        [Fact]
        public void DmpDisplacementRunRecordsContactAndRewritesTheFile()
        {
            ReadyDmp("Displacement Calibration");
            var phone = Start(Enumerable.Range(0, 40).Select(i => $"12.5,{i},{1000 + 100 * i},60000,{52000 + 100 * i},{43000 + 100 * i},{51000 + 100 * i}").ToArray());
            phone.Do("click img_CalInfo");
            Until(phone, s => s.Contains(InitialPrompt));
            phone.Do("back");
            phone.Do("click ImgBCalDmp");
            Until(phone, s => s.Contains(InitialPrompt));
            phone.Do("press Save");
            phone.Do("click TimerClick");
            Until(phone, s => Rows(s, "LLSFGridAll").Count == 4);
            var screen = phone.Do("click imgCalSwitch");
            var c = Rows(screen, "LLSFGridAll").Last(r => r.StartsWith("C;"));
            Assert.Equal(c.Split(';')[5], Text(phone, "eTxtContactVal"));
            // LLSFGrid shows only the contact row without its "C;" mark, and the chart point is
            // that row's mean against its pressure.
            Assert.Equal(c.Substring(2), Rows(screen, "LLSFGrid").Single());
            Assert.Equal(new[] { c.Split(';')[5] + ";" + c.Split(';')[1] }, Points(screen));
            Assert.Equal("1", Text(phone, "TxtProbCal"));
            phone.Do("click TimerClick");
            phone.Do("wait 1.5");
            phone.Do("click TimerClick");
            var rows = Rows(phone.Do("screen"), "LLSFGridAll");
            var contact = rows[2].Split(';')[5];
            // Typing the third row's mean and confirming with Done makes that row the contact. It
            // takes the C mark, and the former contact row stays with * in place of C.
            phone.Do("type eTxtContactVal " + contact);
            rows = Rows(phone.Do("done eTxtContactVal"), "LLSFGridAll");
            Assert.StartsWith("C;", rows[2]);
            Assert.Contains("*" + c.Substring(1), rows);
            phone.Do("click ImgBCalDmp");
            phone.Do("press End Calibration");

            var csv = File.ReadAllLines(Directory.GetFiles(CalFolder).OrderBy(File.GetLastWriteTimeUtc).Last());
            Assert.Contains("Contact:;" + contact + " mm", csv);
            Assert.Contains("Contact Timer Interval:;2 Sec.", csv);
            // Data lines follow the "L;MPa;(mm)" header; each cell is trimmed of spaces before the
            // rows are compared with the screen's.
            var data = csv.SkipWhile(l => !l.StartsWith("L;MPa;(mm)")).Skip(1).Select(l => string.Join(";", l.Split(';').Select(x => x.Trim()))).ToList();
            Assert.Equal(rows, data);
            foreach (var cells in rows.Select(r => r.Split(';')))
            {
                int i = int.Parse(cells[7]);
                double d1 = 1 + 0.1 * i, d2 = 4 + 0.2 * i, d3 = 3 + 0.1 * i;
                // Worked row i = 0: pressure (2·1000 + 5)/1000 = 2.005 MPa with m 2 and b 5; D1 =
                // 0.001·51000 − 50 = 1, D2 = 0.002·52000 − 100 = 4, D3 = 0.001·43000 − 40 = 3, and
                // the mean 8/3 prints as 2.667.
                Assert.Equal(new[] { 2.005 + 0.2 * i, d1, d2, d3, (d1 + d2 + d3) / 3 }.Select(N), cells.Skip(1).Take(5));
            }
            // The stored index moves from 1 to 2 after the run.
            Assert.Equal("2", Setting("FieldCalId.xml/body/FieldCalId/Item[@Id='Dd']/Index"));
        }

        [Fact]
        public void DmpPressureRunRaisesTheBurstAlarmAndKeepsNoFileWithoutReadings()
        {
            ReadyDmp("Pressure Calibration");
            var xml = new objXml();
            xml.SetDMPBurstAlarm(true, 1, "12");
            xml.SetDMPBurstAlarm(true, 2, "20");
            var phone = Start("12.5,20,1000,60000,57000,43000,51000", "12.5,20,1000,60000,57000,43000,51000", "12.5,20,1000,60000,57000,43000,51000", "12.5,20,1000,60000,60500,43000,51000");
            phone.Do("click img_CalInfo");
            Assert.False(Shown(phone, "imgCalSwitch"));
            Assert.Equal("Membrane Stiffness", Text(phone, "txtTitle"));
            Until(phone, s => s.Contains("icon=Alarm_v") && !s.Contains("icon=Alarm_v3"));
            Assert.False(Shown(phone, "Lay01BC01"));
            Assert.Equal("14", Text(phone, "TxtD2b"));
            Until(phone, s => s.Contains("icon=Alarm_v3"));
            Assert.Contains("tone CdmaEmergencyRingback", seen.ToString());
            Assert.Contains("tone CdmaHighPbxSX4", seen.ToString());

            phone.Do("back");
            Assert.Contains("Calibration saved.", phone.Do("menu home"));
            Assert.StartsWith("== CalibrationMain", phone.Do("press OK"));
            // Although the app reports the calibration as saved, the folder ends empty because the
            // run recorded no readings.
            Assert.Empty(Directory.GetFiles(CalFolder));
        }
    }
}
