// The instrument and probe list jobs (DpList, AddNewInstrument, ProbeList, AddNewProbe), driven through the phone from Settings.
using System.IO;
using System.Linq;
using System.Xml;
using Phone;
using Xunit;

namespace DpBoxReader.Tests
{
    public class ListJobs : TempStorage
    {
        /// <summary>
        /// XPaths into DpBoxSetup.xml for the instrument and probe items.
        /// </summary>
        const string Sensors = "/body/DpBoxSettings/Sensors/Item", Probes = "/body/DpBoxSettings/Probes/Item";

        /// <summary>
        /// Joins the inner text of every node matching the XPath with commas; an XPath that matches
        /// nothing gives an empty string.
        /// </summary>
        string Setup(string xpath)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(Dir, "DpBoxFiles/ConfigFile/DpBoxSetup.xml"));
            return string.Join(",", doc.SelectNodes(xpath).Cast<XmlNode>().Select(n => n.InnerText));
        }

        /// <summary>
        /// Runs the commands in order and returns the screen after the last one.
        /// </summary>
        static string Do(PhoneDriver phone, params string[] commands) => commands.Select(phone.Do).ToList().Last();

        /// <summary>
        /// Opens Settings from the start screen, then runs the given command to reach a list.
        /// </summary>
        PhoneDriver Settings(string open)
        {
            var phone = new PhoneDriver(Dir);
            Do(phone, "press Allow", "click ImgBSettings", open);
            return phone;
        }

        /// <summary>
        /// Fills the pressure factors, then the volume factors, and saves. Setup later reads the
        /// volume pair as 2.5,0.3 and the pressure pair as 1.5,0.2.
        /// </summary>
        static string AddTexam(PhoneDriver phone, string sn) => Do(phone, "click DpListAdd", "click TxtLblTexamAnI",
            "type TxySnAnI " + sn, "type VareTxtPressMAnI 1.5", "type VareTxtPressBAnI 0.2", "type VareTxtVolMAnI 2.5", "type VareTxtVolBAnI 0.3", "click TblRowAnI");

        [Fact]
        public void InstrumentListAddsSavesChoosesAndDeletes()
        {
            var phone = Settings("click TblrSelInst");
            AddTexam(phone, "T100");
            Do(phone, "click DpListAdd", "click TxtLblDMPAnI", "type TxySnAnI D200", "type VareTxtPressMAnI 3", "type VareTxtPressBAnI 0.1");
            // Displacement fields are typed 1 to 15 in field order; they are stored in that order
            // under Displacement.
            foreach (var (d, i) in new[] { "D1a", "D1b", "D1c", "D1d", "D1e", "D2a", "D2b", "D2c", "D2d", "D2e", "D3a", "D3b", "D3c", "D3d", "D3e" }.Select((d, i) => (d, i)))
                phone.Do("type Txt" + d + "AnI " + (i + 1));
            var screen = phone.Do("click TblRowAnI");
            Assert.Contains("row 0: [ ]  | TEXAM | T100", screen);
            Assert.Contains("row 1: [ ]  | DMP | D200", screen);

            // Drawer entry 3 followed by OK writes the list to DpBoxSetup.xml.
            Do(phone, "pick DpList 1", "menu action_test", "pick right_drawerDpLIst 3", "press OK");
            Assert.Equal("TEXAM,DMP", Setup(Sensors + "/Type"));
            Assert.Equal("2.5,0.3", Setup(Sensors + "[@SN='T100']/Calibration/Volume/*"));
            Assert.Equal("1.5,0.2", Setup(Sensors + "[@SN='T100']/Calibration/Pressure/*"));
            Assert.Equal("1,2,3,4,5,6,7,8,9,10,11,12,13,14,15", Setup(Sensors + "[@SN='D200']/Calibration/Displacement/*"));
            Assert.Equal("3,0.1", Setup(Sensors + "[@SN='D200']/Calibration/Pressure/*"));

            // The bottom row makes the picked instrument the selected one. Settings then shows its
            // serial and the ISO units it uses.
            screen = phone.Do("click TblRowDplistBottom");
            Assert.StartsWith("== SettingsMain", screen);
            Assert.Contains("TxtSelDpBatVol TextView \"D200\"", screen);
            Assert.Contains("TxtmSetSelMUnits TextView \"ISO\"", screen);
            Assert.Equal("D200", Setup(Sensors + "[@Selected='True']/@SN"));

            Assert.Contains("row 1: [x]  | DMP | D200", phone.Do("click TblrSelInst"));
            // Drawer entry 2 asks to delete the picked instrument; entry 3 then saves the
            // shortened list.
            Do(phone, "pick DpList 0", "menu action_test", "pick right_drawerDpLIst 2");
            Assert.Contains("Delete Instrument T100 ?", phone.Screen());
            Do(phone, "press OK", "pick right_drawerDpLIst 3", "press OK");
            Assert.Equal("D200", Setup(Sensors + "/@SN"));
        }

        [Fact]
        public void GoodmanJackIsAddedWithItsNearAndFarFactorsOnly()
        {
            var phone = Settings("click TblrSelInst");
            // Only the D1 and D2 factor rows are filled, and saving still adds the Goodman Jack.
            Do(phone, "click DpListAdd", "check rdGJ", "type TxySnAnI G300", "type VareTxtPressMAnI 2", "type VareTxtPressBAnI 0");
            foreach (var d in new[] { "D1a", "D1b", "D1c", "D1d", "D1e", "D2a", "D2b", "D2c", "D2d", "D2e" })
                phone.Do("type Txt" + d + "AnI 1");
            Assert.Contains("row 0: [ ]  | GOODMAN JACK | G300", phone.Do("click TblRowAnI"));
        }

        [Fact]
        public void NewInstrumentWithRepeatedSerialOrIncompleteFormIsRefused()
        {
            AddDpBox("TEXAM", "T100", "2.5", "0.3", "1.5", "0.2");
            var phone = Settings("click TblrSelInst");
            var screen = AddTexam(phone, "T100");
            Assert.StartsWith("== AddNewInstrument", screen);
            // A repeated serial keeps the add screen open with a dialog.
            Assert.Contains("Serial Number T100 is already used for another Instrument", screen);

            phone.Do("press ok");
            // A non-numeric factor, and then an empty serial, each bring up the same refusal.
            Assert.Contains("Instrument Not Set Properly", Do(phone, "type TxySnAnI T200", "type VareTxtVolMAnI abc", "click TblRowAnI"));
            Assert.Contains("Instrument Not Set Properly", Do(phone, "press ok", "type VareTxtVolMAnI 2.5", "type TxySnAnI ", "click TblRowAnI"));
            screen = Do(phone, "press ok", "menu home");
            Assert.Contains("row 0: [x]  | TEXAM | T100", screen);
            Assert.DoesNotContain("T200", screen);
            // Choosing TEXAM without typing any factor is refused too.
            Assert.Contains("Instrument Not Set Properly", Do(phone, "click DpListAdd", "type TxySnAnI T300", "click TxtLblTexamAnI", "click TblRowAnI"));
        }

        [Fact]
        public void EditingAnInstrumentOtherThanTheSelectedOneKeepsItsOwnFactors()
        {
            AddDpBox("TEXAM", "T100", "2.5", "0.3", "1.5", "0.2");
            AddDpBox("DMP", "D200", "0", "0", "3", "0.1", "7", "7", "7", "7", "7", "7", "7", "7", "7", "7", "7", "7", "7", "7", "7");
            var phone = Settings("click TblrSelInst");
            // Drawer entry 1 edits the picked TEXAM. The form must show T100's own factors, not
            // those of D200, which is selected.
            Do(phone, "pick DpList 0", "menu action_test", "pick right_drawerDpLIst 1");
            Assert.Equal("2.5", phone.View<Android.Widget.EditText>("VareTxtVolMAnI").Text);
            Assert.Equal("1.5", phone.View<Android.Widget.EditText>("VareTxtPressMAnI").Text);

            // Changing the serial renames the row and keeps the stored factors; the selection
            // stays on D200.
            Assert.Contains("row 0: [ ]  | TEXAM | T101", Do(phone, "type TxySnAnI T101", "click TblRowAnI"));
            Do(phone, "menu action_test", "pick right_drawerDpLIst 3", "press OK");
            Assert.Equal("2.5,0.3,1.5,0.2", Setup(Sensors + "[@SN='T101']/Calibration/*/*"));
            Assert.Equal("D200", Setup(Sensors + "[@Selected='True']/@SN"));
        }

        [Fact]
        public void ProbeListAddsSelectsResetsDeletesAndGoesBack()
        {
            var phone = Settings("pick left_drawer 6");
            // TxtPrb2 and TxtPrb4 choose the probe kinds shown in the rows; new probes start with
            // a use counter of 0.
            Do(phone, "click TblAddaNewItem", "click TxtPrb2", "type ProbeSn P1", "click BottomTableRow");
            var screen = Do(phone, "click TblAddaNewItem", "click TxtPrb4", "type ProbeSn P2", "click BottomTableRow");
            Assert.Contains("row 0: [ ]  | N Vulcolan Rings | P1 | 0", screen);
            Assert.Contains("row 1: [ ]  | A Probe | P2 | 0", screen);

            // Leaving with a changed selection asks to save; OK writes both probes and marks P1
            // selected.
            Assert.Contains("Do you want to save change(s) ?", Do(phone, "pick list 0", "click TblBottom"));
            Assert.StartsWith("== SettingsMain", phone.Do("press OK"));
            Assert.Equal("P1,P2", Setup(Probes + "/@SN"));
            Assert.Equal("P1", Setup(Probes + "[@Selected='True']/@SN"));

            new objXml().IncrementUtilization("P1");
            Assert.Contains("row 0: [x]  | N Vulcolan Rings | P1 | 1", phone.Do("pick left_drawer 6"));
            // Drawer entry 4 resets the picked probe's use counter to 0.
            Assert.Contains("P1 | 0", Do(phone, "menu action_test", "pick right_drawer 4"));
            Do(phone, "pick list 1", "pick right_drawer 2");
            Assert.Contains("Delete Probe P2 ?", phone.Screen());
            Do(phone, "press OK", "pick right_drawer 3", "press OK");
            Assert.Equal("P1", Setup(Probes + "/@SN"));
            Assert.Equal("0", Setup(Probes + "/Utilization"));

            // With nothing changed since the save, the bottom row goes straight back to Settings,
            // keeping P1 selected.
            Assert.StartsWith("== SettingsMain", Do(phone, "pick list 0", "click TblBottom"));
            Assert.Equal("P1", Setup(Probes + "[@Selected='True']/@SN"));
        }

        [Fact]
        public void NewProbeWithRepeatedSerialIsRefused()
        {
            AddProbe("A Probe", "P1");
            var phone = Settings("pick left_drawer 6");
            var screen = Do(phone, "click TblAddaNewItem", "click TxtPrb3", "type ProbeSn P1", "click BottomTableRow");
            Assert.StartsWith("== AddNewProbe", screen);
            Assert.Contains("Serial Number P1 is already used for another Probe", screen);
            // The refused probe is not added to the list.
            Assert.DoesNotContain("N Steel Rings |", Do(phone, "press ok", "menu home"));
        }

        [Fact]
        public void EditingAProbeOtherThanTheSelectedOneKeepsItsOwnCounter()
        {
            AddProbe("A Probe", "P1");
            AddProbe("N Steel Rings", "P2");
            // P2 has been used once; editing P1 must not take over P2's counter.
            new objXml().IncrementUtilization("P2");
            var phone = Settings("pick left_drawer 6");
            Do(phone, "pick list 0", "menu action_test", "pick right_drawer 1");
            Assert.Equal("P1", phone.View<Android.Widget.EditText>("ProbeSn").Text);
            // The edited probe keeps its counter of 0 under the new serial, and P2 keeps its
            // selection and count.
            var screen = Do(phone, "type ProbeSn P3", "click BottomTableRow");
            Assert.Contains("row 0: [ ]  | A Probe | P3 | 0", screen);
            Assert.Contains("row 1: [x]  | N Steel Rings | P2 | 1", screen);
        }
    }
}
