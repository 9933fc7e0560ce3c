/*
 * Checks how objXml writes, upgrades and reads back the settings file DpBoxSetup.xml. Tests open
 * the file directly with Load and XPath under S, so they see what was actually saved. Where a
 * value must be read back, a fresh objXml is built first, so the value comes from the file. The
 * upgrade test removes nodes by hand to rebuild an older file, then runs objXml and ObjXmlUpdater.
 */
using System.IO;
using System.Xml;
using Android.App;
using Xunit;

namespace DpBoxReader.Tests
{
    public class RulesSettings : TempStorage
    {
        /// <summary>
        /// Root of every settings path; each XPath below is appended to it.
        /// </summary>
        const string S = "/body/DpBoxSettings/";
        string Config => Path.Combine(Dir, "DpBoxFiles/ConfigFile/DpBoxSetup.xml");

        static XmlDocument Load(string path)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        [Fact]
        public void FirstUseWritesTheSettingsTemplates()
        {
            // Constructing objXml alone is enough to create the three settings files on first use.
            new objXml();

            var doc = Load(Config);
            // Each value is compared together with its path, so a failing assert names the node. A
            // missing node gives null through ?. instead of throwing.
            foreach (var (path, value) in new[] {
                ("Version", "5.3"),
                ("AppMainSettings/Languages/Item[@Selected='True']", "English"),
                ("AppMainSettings/DateAndTime/Default", "True"),
                ("AppMainSettings/CalibrationType", "None"),
                ("AppMainSettings/DMPCalibrationType", "None"),
                ("AppMainSettings/CalTimer", "60"),
                ("AppMainSettings/TestTimer", "60"),
                ("AppMainSettings/DMPTimer/Calibration/ContactTimer", "60"),
                ("AppMainSettings/DMPTimer/Test/Timer", "60"),
                ("AppMainSettings/Burst/Calibration/Level1", "18"),
                ("AppMainSettings/Burst/Test/Level2", "23"),
                ("Sensors", ""),
                ("Probes", ""),
                ("MesurementUnits/ASTM/@Selected", "True"),
                ("MesurementUnits/USCS/Axis", "0"),
                ("MesurementUnits/SI/ProbeDepth", "0"),
                ("MesurementUnits/ISO/Pressure", "0"),
                ("MesurementUnits/GOODMANJACK/Displacement", "0") })
                Assert.Equal((path, value), (path, doc.SelectSingleNode(S + path)?.InnerText));
            // Three languages exist, and exactly one standard, ASTM, starts selected.
            Assert.Equal(3, doc.SelectNodes(S + "AppMainSettings/Languages/Item").Count);
            Assert.Equal(1, doc.SelectNodes(S + "MesurementUnits/*[@Selected='True']").Count);
            Assert.NotNull(Load(Path.Combine(Dir, "DpBoxFiles/ConfigFile/FieldCalId.xml")).SelectSingleNode("/body/FieldCalId"));
            Assert.NotNull(Load(Path.Combine(Dir, "DpBoxFiles/ConfigFile/FieldTestId.xml")).SelectSingleNode("/body/FieldTestId"));
        }

        [Fact]
        public void OlderSettingsFileIsUpgradedKeepingItsValues()
        {
            // A non-default calibration timer is saved first, so the test can show that the
            // upgrade keeps existing values.
            new objXml().SetCalTimerValue("45");
            var doc = Load(Config);     // as written before version 5.2: no Version, no SI probe depth, no Goodman Jack units
            foreach (var path in new[] { "Version", "MesurementUnits/SI/ProbeDepth", "MesurementUnits/GOODMANJACK" })
            {
                var node = doc.SelectSingleNode(S + path);
                node.ParentNode.RemoveChild(node);
            }
            doc.Save(Config);

            new objXml();                               // in MainActivity.MainInit's order
            new ObjXmlUpdater(Application.Context);
            // ObjXmlUpdater brings the file only to 5.2. The next objXml brings it to 5.3 and adds
            // the missing nodes.
            Assert.Equal("5.2", Load(Config).SelectSingleNode(S + "Version").InnerText);
            var xml = new objXml();

            doc = Load(Config);
            Assert.Equal("5.3", doc.SelectSingleNode(S + "Version").InnerText);
            Assert.Equal("0", doc.SelectSingleNode(S + "MesurementUnits/SI/ProbeDepth").InnerText);
            Assert.Equal(1, doc.SelectNodes(S + "MesurementUnits/GOODMANJACK").Count);
            // The added GOODMANJACK standard starts unselected, with all of its options at 0.
            Assert.Equal("False", doc.SelectSingleNode(S + "MesurementUnits/GOODMANJACK/@Selected").Value);
            xml.GetMUnitsDetail("GOODMANJACK");
            Assert.Equal("0 0 0", xml.Axis + " " + xml.Pressure + " " + xml.Displacement);
            Assert.Equal(45, xml.GetCalTimerValue());
        }

        [Fact]
        public void DateTimersAndAlarmsAreReadBack()
        {
            var xml = new objXml();
            xml.SetDateNTimeValues("2021", "3", "9", "14", "5");
            xml.SetDateNTimeDefault(false);
            xml.SetTestTimerValue("30");
            xml.SetCalTimerValue("90");
            // Each flag pair addresses its own timer. Only (false, true) and (true, false) are
            // changed, so the other two keep the template's 60.
            xml.SetDMPTimer(false, true, "15");
            xml.SetDMPTimer(true, false, "120");
            // Only burst level (false, 2) is set; (false, 1) and (true, 2) keep the template's 18
            // and 23.
            xml.SetDMPBurstAlarm(false, 2, "25");
            // The calibration type is stored per instrument type, so TEXAM stays None.
            xml.SetCalibrationType("Displacement Calibration", "DMP");

            xml = new objXml();
            xml.GetDateNTimeValues();
            Assert.Equal("False 2021-3-9 14:5", $"{xml.DateNTimeDefault} {xml.DnTYear}-{xml.DnTMonth}-{xml.DnTDay} {xml.DnTHour}:{xml.DnTMinute}");
            Assert.Equal(new[] { 30, 90, 15, 60, 120, 60 }, new[] { xml.GetTestTimerValue(), xml.GetCalTimerValue(),
                xml.GetDMPTimer(false, true), xml.GetDMPTimer(false, false), xml.GetDMPTimer(true, false), xml.GetDMPTimer(true, true) });
            Assert.Equal(new[] { 25, 18, 23 }, new[] { xml.GetDMPBurstAlarm(false, 2), xml.GetDMPBurstAlarm(false, 1), xml.GetDMPBurstAlarm(true, 2) });
            Assert.Equal("Displacement Calibration None", xml.GetCalibrationType("DMP") + " " + xml.GetCalibrationType("TEXAM"));
        }

        [Fact]
        public void SelectedDpBoxProbeAndUnitsAreReadBack()
        {
            AddDpBox("TEXAM", "T100", "1.5", "0.5", "2", "10");
            // The fourth and fifth of the DMP's extra values, 0.01 and -5, are read back as D1d
            // and D1e.
            AddDpBox("DMP", "D200", "0", "0", "3", "4", "0", "0", "0", "0.01", "-5");
            var xml = new objXml();
            xml.SetSelectedDP("T100");
            AddProbe("G-AX", "P1");
            xml.SetSelectMUnits("SI", "1", "1", "1");

            xml = new objXml();
            // With -1, the list holds both boxes, each as type then serial, in the order they were
            // added.
            Assert.Equal(new[] { "TEXAM T100", "DMP D200" }, xml.GetDpList(-1).ConvertAll(s => string.Join(" ", s)));
            Assert.Equal("T100 TEXAM 1.5 0.5 2 10", string.Join(" ", xml.GetSelectedDP(), xml.GetSelectedDPType(), xml.FieldVolumeM, xml.FieldVolumeB, xml.FieldPressureM, xml.FieldPressureB));
            Assert.Equal("P1 G-AX", xml.GetSelectedProbe() + " " + xml.GetSelectedProbeType());
            Assert.Equal("SI", xml.GetSelectMUnits());
            xml.GetMUnitsDetail("SI");
            Assert.Equal("1 1 1", xml.Axis + " " + xml.Pressure + " " + xml.ProbeDepth);

            xml.SetSelectedDP("D200");                  // a DMP takes no probe and is always in ISO units
            xml.SetSelectMUnits("ASTM", "1", "0", "1");
            xml = new objXml();
            Assert.Equal("D200 DMP 0.01 -5 3 4", string.Join(" ", xml.GetSelectedDP(), xml.GetSelectedDPType(), xml.D1d, xml.D1e, xml.FieldPressureM, xml.FieldPressureB));
            Assert.Equal("None", xml.GetSelectedProbe());
            // The ASTM choice made while the DMP is selected is stored under ISO instead, with its
            // options 1, 0 and 1.
            Assert.Equal("ISO", xml.GetSelectMUnits());
            xml.GetMUnitsDetail("ISO");
            Assert.Equal("1 0 1", xml.Axis + " " + xml.Pressure + " " + xml.ProbeDepth);
            xml.SetSelectedDP("T100");
            // Selecting the TEXAM again brings back its earlier SI choice.
            Assert.Equal("SI", xml.GetSelectMUnits());
        }
    }
}
