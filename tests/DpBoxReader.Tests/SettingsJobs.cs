// The settings jobs (summary, units, date and time, language, battery, quick reading), driven through the phone as a user runs them.
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Android.Views;
using Phone;
using Xunit;

namespace DpBoxReader.Tests
{
    public class SettingsJobs : TempStorage
    {
        /// <summary>
        /// Each line is one frame: battery volts, temperature, raw pressure and raw volume. The
        /// three frames give 210, 311 and 410.5 kPa and 0, 3 and 6.75 cm³.
        /// </summary>
        const string Texam = "12.6,21.5,100,2000\n12.1,21.6,150.5,4000\n11.2,21.7,200.25,6500\n";   // p = 2 x + 10 kPa, v = 1.5 x / 1000 - 3 cm³

        /// <summary>
        /// Starts the app with permissions granted and opens SettingsMain. When readings are given,
        /// they are written to a file whose path goes into DPBOX_READINGS, and the DpBox then
        /// reports those lines.
        /// </summary>
        PhoneDriver Settings(string readings = null)
        {
            if (readings != null)
            {
                File.WriteAllText(Path.Combine(Dir, "readings.csv"), readings);
                Environment.SetEnvironmentVariable("DPBOX_READINGS", Path.Combine(Dir, "readings.csv"));
            }
            var phone = new PhoneDriver(Dir);
            phone.Do("press Allow");
            phone.Do("click ImgBSettings");
            return phone;
        }

        /// <summary>
        /// Waits until the screen contains the text, then returns that screen.
        /// </summary>
        static string Until(PhoneDriver phone, string text) => Until(phone, s => s.Contains(text), 50);

        /// <summary>
        /// Reads one saved setting directly from DpBoxSetup.xml, so asserts check what was written
        /// to the file.
        /// </summary>
        string Setting(string path)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(Dir, "DpBoxFiles/ConfigFile/DpBoxSetup.xml"));
            return doc.SelectSingleNode("/body/DpBoxSettings/" + path).InnerText;
        }

        [Fact]
        public void SummaryShowsSelectionFoundDpBoxAndOpensBluetoothAndDrawerScreens()
        {
            AddDpBox("TEXAM", "T100", "1.5", "-3", "2", "10");
            var phone = Settings();
            // The serial turns green only once the DpBox is found, so the summary is awaited
            // instead of read at once.
            var screen = Until(phone, "TxtBt TextView \"DPBOX1234\" color=#FF8BC34A");
            // The socket is taken through reflection so the test can check later that it was
            // closed.
            var socket = (Android.Bluetooth.BluetoothSocket)typeof(SettingsMain).GetField("btSocket", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(phone.Top);
            phone.Do("click TblrDnT");
            phone.Do("back");                                                   // Settings resumes and connects again: the earlier socket is closed
            Until(phone, "TxtBt TextView \"DPBOX1234\" color=#FF8BC34A");
            Assert.False(socket.IsConnected);
            // These are checked on the screen captured before leaving for the date screen.
            foreach (var text in new[] { "TxtSelDpBatVol TextView \"T100\"", "TxtmSetSelMUnits TextView \"ASTM\"", "TxtmSetSelDnT TextView \"Default\"",
                "TxtSelLang TextView \"English\"", "ImgBtm ImageView icon=GreenCircle", "TxtDataFilesBottom TextView \"SN: T100 Selected\" color=#FF008000" })
                Assert.Contains(text, screen);
            // The Bluetooth row opens the system Bluetooth settings, and SettingsMain stays on
            // top.
            Assert.Contains("system: android.settings.BLUETOOTH_SETTINGS", phone.Do("click TblrBT"));
            Assert.Equal("SettingsMain", phone.Top.GetType().Name);

            // Each drawer row is tried from a freshly started SettingsMain; row 1 is not in the
            // list.
            foreach (var (row, target) in new[] { (0, "MainActivity"), (2, "CalibrationMain"), (3, "TestMain"), (4, "DataFiles"), (5, "DpList"), (6, "ProbeList"), (7, "QkRead") })
            {
                phone.Do("start SettingsMain");
                Assert.StartsWith("== " + target, phone.Do("pick left_drawer " + row));
            }
        }

        [Fact]
        public void WithoutInstrumentOrDpBoxSummaryIsRedAndRowsAskForAnInstrument()
        {
            // An empty DPBOX_NAME leaves no DpBox to find, and no DpBox is stored in the settings
            // either.
            Environment.SetEnvironmentVariable("DPBOX_NAME", "");
            var phone = Settings();
            var screen = Until(phone, "TxtBt TextView \"No Device Found\" color=#FFFF0000");
            Assert.Contains("TxtSelDpBatVol TextView \"None Selected\"", screen);
            Assert.Contains("TxtDataFilesBottom TextView \"No Instrument Selected\" color=#FFFF0000", screen);
            // Each of these rows needs an instrument, so each shows the alert, and OK leaves
            // SettingsMain on top.
            foreach (var row in new[] { "TblrUnits", "TblRowQckRd1", "TblBatt" })
            {
                Assert.Contains("No instrument selected, please select an instrument first.", phone.Do("click " + row));
                phone.Do("press OK");
                Assert.Equal("SettingsMain", phone.Top.GetType().Name);
            }
        }

        [Fact]
        public void TexamUnitsAreChosenThroughMesurUnitMainAstmOrSi()
        {
            AddDpBox("TEXAM", "T100", "1.5", "-3", "2", "10");
            var phone = Settings();
            var screen = phone.Do("click TblrUnits");
            // The template selects ASTM, so it starts checked.
            Assert.Contains("row 0: ASTM | [x]", screen);
            Assert.Contains("row 1: SI | [ ]", screen);
            phone.Do("pick LstMesurUMain 0");
            Assert.StartsWith("== Astm", phone.Do("click TblRowMesurUMain"));
            phone.Do("check rg12");
            Assert.Contains("TxtmSetSelMUnits TextView \"ASTM\"", phone.Do("click BottomTableRow"));
            Assert.Equal("True 1", Setting("MesurementUnits/ASTM/@Selected") + " " + Setting("MesurementUnits/ASTM/Pressure"));

            phone.Do("click TblrUnits");
            // Picking row 1 moves the check mark to SI at once, before anything is saved.
            Assert.Contains("row 1: SI | [x]", phone.Do("pick LstMesurUMain 1"));
            Assert.StartsWith("== Si", phone.Do("click TblRowMesurUMain"));
            phone.Do("check optSiPdepth2");
            Assert.Contains("TxtmSetSelMUnits TextView \"SI\"", phone.Do("click TblRowB"));
            // Saving SI deselects ASTM, so only one standard stays selected.
            Assert.Equal("True False 1", Setting("MesurementUnits/SI/@Selected") + " " + Setting("MesurementUnits/ASTM/@Selected") + " " + Setting("MesurementUnits/SI/ProbeDepth"));
        }

        [Fact]
        public void OtherInstrumentsOpenTheirOwnUnitScreens()
        {
            AddDpBox("PROBEX", "P400", "1.5", "-3", "2", "10");
            AddDpBox("GOODMAN JACK", "G300", "0", "0", "2", "10");
            AddDpBox("DMP", "D200", "0", "0", "2", "10");
            // Each tuple gives the DpBox serial, the unit screen it opens, the option to check,
            // the save control, the standard shown afterwards and the node that must then hold
            // "1".
            foreach (var (sn, screen, option, save, standard, node) in new[] {
                ("D200", "ISO", "RdBIso13", "ImgBIso", "ISO", "ISO/Pressure"),
                ("G300", "GoodmanJackUnits", "Rd3mmButton", "ImgBIso", "GOODMANJACK", "GOODMANJACK/Displacement"),
                ("P400", "Si", "optSiPress2", "TblRowB", "SI", "SI/Pressure") })
            {
                // The DpBox is selected in the file before the phone starts, so SettingsMain reads
                // it when it opens.
                new objXml().SetSelectedDP(sn);
                var phone = Settings();
                Assert.StartsWith("== " + screen, phone.Do("click TblrUnits"));
                phone.Do("check " + option);
                Assert.Contains("TxtmSetSelMUnits TextView \"" + standard + "\"", phone.Do("click " + save));
                Assert.Equal("1", Setting("MesurementUnits/" + node));
            }
        }

        [Fact]
        public void ManualDateAndTimeIsSavedAndNamesNewCsvFiles()
        {
            AddDpBox("TEXAM", "T100", "1.5", "-3", "2", "10");
            var phone = Settings();
            phone.Do("click TblrDnT");
            // Choosing manual shows Save at the bottom, but nothing is stored until that is
            // pressed.
            Assert.Contains("TxtBottom TextView \"Save\"", phone.Do("click ManRow"));
            Assert.Contains("TxtmSetSelDnT TextView \"Default\"", phone.Do("menu home"));     // left unsaved: still the tablet's date

            phone.Do("click TblrDnT");
            phone.Do("click ManRow");
            phone.Do("type DpkDt 2021-03-07");
            phone.Do("type TpkTime 09:05");
            Assert.Contains("TxtmSetSelDnT TextView \"Custom\"", phone.Do("click RowBottom"));
            // Month, day and hour are stored without leading zeros.
            Assert.Equal("False 2021 3 7 9 5", string.Join(" ", new[] { "Default", "Year", "Month", "Day", "Hour", "Minute" }.Select(n => Setting("AppMainSettings/DateAndTime/" + n))));

            // The custom date names the new file: 9:05 becomes "905" after the date. The header
            // carries the date and the pressure unit.
            new ObjCsv().OpenFile("Field", "T1", "DPBOX1234");
            var header = File.ReadAllLines(Path.Combine(Dir, "DpBoxFiles/ReadOut/Field/T1_2021-3-7 905.csv"));
            Assert.Contains("Date:;2021-3-7 9:05", header);
            Assert.Contains("Pressure:;(kPa)", header);
        }

        [Fact]
        public void LanguageChoiceIsSavedAndTranslatesTheMenus()
        {
            var phone = Settings();
            // The language row only shows "Coming soon", so the Languages screen is started
            // directly.
            Assert.Contains("Coming soon", phone.Do("click TblrLang"));
            phone.Do("press OK");
            var screen = phone.Do("start Languages");
            Assert.Contains("row 2: Spanish", screen);
            phone.Do("pick LstLng 2");
            screen = phone.Do("click ImgBLng");
            // Saving the choice translates SettingsMain at once, and drawer row 0 then opens
            // MainActivity already in Spanish.
            Assert.Contains("TxtmSetUnits TextView \"Unidades de medida\"", screen);
            Assert.Contains("TxtSelLang TextView \"Español\"", screen);
            Assert.Equal("Español", Setting("AppMainSettings/Languages/Item[@Selected='True']"));
            Assert.Contains("TxtBSettings TextView \"Configuración\"", phone.Do("pick left_drawer 0"));
        }

        [Fact]
        public void BatteryShowsVoltsBandAndFlashingLowBattery()
        {
            AddDpBox("TEXAM", "T100", "1.5", "-3", "2", "10");
            var phone = Settings(Texam);
            phone.Do("click TblBatt");
            Until(phone, "TxDpBox TextView \"DP BOX SN: DPBOX1234\"");
            // 12.6 V shows the full icon and 12.1 V switches to battery500. 11.2 V falls in the
            // low band and is shown in red.
            Assert.Contains("imgBatt ImageView icon=full_battery24", Until(phone, "txtBVolt TextView \"12.6 Volt\""));
            Assert.Contains("imgBatt ImageView icon=battery500", Until(phone, "txtBVolt TextView \"12.1 Volt\""));
            Until(phone, "txtBVolt TextView \"LOW BATT: 11.2 Volt CHARGE UNIT BEFORE USING\" color=#FFFF0000");
            var volts = phone.View<Android.Widget.TextView>("txtBVolt");     // flashes each poll
            var shown = volts.Visibility;
            // Waits up to eight quarter-second polls for the low-battery text to change
            // visibility.
            for (int i = 0; i < 8 && volts.Visibility == shown; i++) phone.Do("wait 0.25");
            Assert.NotEqual(shown, volts.Visibility);

            // Leaving asks before disconnecting, and OK returns to SettingsMain.
            Assert.Contains("Disconnect from the DpBox?", phone.Do("menu home"));
            Assert.StartsWith("== SettingsMain", phone.Do("press OK"));
        }

        [Fact]
        public void WithoutDpBoxBatteryAndQuickReadingOfferTryAgain()
        {
            Environment.SetEnvironmentVariable("DPBOX_NAME", "");
            AddDpBox("TEXAM", "T100", "1.5", "-3", "2", "10");
            var phone = Settings(Texam);
            // Both screens show the same not-found dialog. Try Again reconnects and fails again,
            // and Ok dismisses the dialog.
            foreach (var (row, screen) in new[] { ("TblBatt", "Battery"), ("TblRowQckRd1", "QkRead") })
            {
                phone.Do("start SettingsMain");
                Assert.StartsWith("== " + screen, phone.Do("click " + row));
                Until(phone, "No DP BOX found");
                Assert.Contains("Connecting to DP BOX", phone.Do("press Try Again"));
                Assert.Contains("[Ok] [Try Again]", Until(phone, "No DP BOX found"));
                phone.Do("press Ok");
            }
            // On QkRead, the last screen opened, asking for a reading still finds no DpBox.
            Assert.Contains("No DP BOX found", phone.Do("click btn_qkr_ask"));
        }

        [Fact]
        public void QuickReadingShowsTexamReadingsInTheChosenUnits()
        {
            AddDpBox("TEXAM", "T100", "1.5", "-3", "2", "10");
            var phone = Settings(Texam);
            // SI with bar is saved first, so the quick reading converts kPa to bar.
            phone.Do("click TblrUnits");
            phone.Do("pick LstMesurUMain 1");
            phone.Do("click TblRowMesurUMain");
            phone.Do("check optSiPress2");                                  // SI in bar
            phone.Do("click TblRowB");
            Assert.StartsWith("== QkRead", phone.Do("click TblRowQckRd1"));
            // Waits for the connection message before asking for readings.
            Until(phone, "tv_qkr_ConMsg TextView \"00:12:6F:44:50:42\"");
            // Before the first reading, the battery menu item only says "Battery".
            Assert.Contains("menu 0 \"Battery\"", phone.Do("click btn_qkr_ask"));
            // Raw 100 gives 210 kPa, shown as 2.1 bar, and raw 2000 gives 1.5 × 2 − 3 = 0 cm³. The
            // next frames give 3.11 bar with 3 cm³ and 4.11 bar with 6.75 cm³.
            var screen = Until(phone, "tv_qkr_rdg_pressure TextView \"2.1 bar\"");
            Assert.Contains("tv_qkr_rdg_volume TextView \"0 cm³\"", screen);
            Assert.Contains("menu 0 \"12.6 Volt\" icon=full_battery24", screen);
            Assert.Contains("tv_qkr_rdg_volume TextView \"3 cm³\"", Until(phone, "tv_qkr_rdg_pressure TextView \"3.11 bar\""));
            screen = Until(phone, "tv_qkr_rdg_pressure TextView \"4.11 bar\"");
            Assert.Contains("tv_qkr_rdg_volume TextView \"6.75 cm³\"", screen);
            Assert.Contains("menu 0 \"LOW BATT: 11.2 Volt\" icon=batteryempty24", screen);

            phone.Do("click btn_qkr_stop");
            string elapsed = phone.View<Android.Widget.TextView>("tv_qkr_timer").Text;
            // Stopping freezes the timer, so the same text is still shown 1.5 seconds later.
            Assert.Matches("^00 Min 0[3-9] Sec$", elapsed);
            Assert.Contains("tv_qkr_timer TextView \"" + elapsed + "\"", phone.Do("wait 1.5"));
            phone.Do("click btn_qkr_ask");                                  // Read again: still one battery item
            Until(phone, s => !s.Contains("menu 0 \"Battery\""));            // the new item has its first reading
            Assert.Single(phone.Top.OptionsMenu.Items);
            Assert.Contains("menu 0 \"LOW BATT: 11.2 Volt\" icon=batteryempty24", phone.Do("click btn_qkr_stop"));
            // Leaving with home warns that the DpBox will be disconnected, and OK returns to
            // SettingsMain.
            Assert.Contains("Quick reading stopped, the DpBox will be disconnected.", phone.Do("menu home"));
            Assert.StartsWith("== SettingsMain", phone.Do("press OK"));
        }

        [Fact]
        public void QuickReadingDmpShowsDisplacementsAndTheBurstAlarm()
        {
            // The DMP is stored with p = 2 x + 5 kPa and three displacement factor sets, each 0.01
            // mm per raw unit.
            AddDpBox("DMP", "D200", "0", "0", "2", "5", "0", "0", "0", "0.01", "0", "0", "0", "0", "0.01", "0", "0", "0", "0", "0.01", "0");
            var phone = Settings("12.6,20,1000,1000,500,600,700\n12.6,20,2000,1001,1000,1200,2500\n");
            phone.Do("click TblRowQckRd1");
            Until(phone, "tv_qkr_ConMsg TextView \"00:12:6F:44:50:42\"");
            phone.Do("click btn_qkr_ask");
            // Raw 1000 gives 2 × 1000 + 5 = 2005 kPa, shown as 2.005 MPa.
            var screen = Until(phone, "tv_qkr_rdg_pressure TextView \"2.005 MPa\"");
            // Raw 500, 600 and 700 at 0.01 mm give 5, 6 and 7 mm, shown as D2, D3 and D1. The
            // burst alarm layout stays hidden.
            foreach (var text in new[] { "tv_qkr_rdg_dref TextView \"1000 Hz\"", "\"D1: 7 mm\"", "\"D2: 5 mm\"", "\"D3: 6 mm\"", "Lay01BI02 LinearLayout (hidden)" })
                Assert.Contains(text, screen);
            // In the second frame, 2500 gives D1 = 25 mm, and raw pressure 2000 gives 4005 kPa.
            screen = Until(phone, "tv_qkr_rdg_d1 TextView \"D1: 25 mm\"");        // over burst level 2 (23 mm)
            Assert.Contains("tv_qkr_rdg_pressure TextView \"4.005 MPa\"", screen);
            // The alarm layout is shown once D1 passes the level.
            Assert.Equal(ViewStates.Visible, phone.View<Android.Widget.LinearLayout>("Lay01BI02").Visibility);
        }

        [Fact]
        public void QuickReadingGoodmanJackShowsNearAndFarInInches()
        {
            // Holds two sets of five displacement factors, each 0.01 mm per raw unit.
            AddDpBox("GOODMAN JACK", "G300", "0", "0", "2", "5", "0", "0", "0", "0.01", "0", "0", "0", "0", "0.01", "0");
            var phone = Settings("12.6,20,1000,0,500,0,700\n");
            phone.Do("click TblRowQckRd1");
            Until(phone, "tv_qkr_ConMsg TextView \"00:12:6F:44:50:42\"");
            phone.Do("click btn_qkr_ask");
            // 2 × 1000 + 5 = 2005 kPa, divided by about 6.895, is 290.8 psi.
            var screen = Until(phone, "tv_qkr_rdg_pressure TextView \"290.8 psi\"");   // 2005 kPa
            // Near comes from raw 700 and Far from raw 500, each converted to mm and divided by
            // 25.4 to give inches.
            Assert.Contains("tv_qkr_rdg_d1 TextView \"Near: 0.276 in\"", screen);       // 7 mm
            Assert.Contains("tv_qkr_rdg_d2 TextView \"Far: 0.197 in\"", screen);        // 5 mm
            // The third displacement row is hidden for a Goodman Jack.
            Assert.Contains("tbl_qkr_d3 TableRow (hidden)", screen);
        }
    }
}
