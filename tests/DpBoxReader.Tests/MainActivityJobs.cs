// The main menu's jobs, driven through the phone as a user runs them.
using System.IO;
using System.Xml;
using Phone;
using Xunit;

namespace DpBoxReader.Tests
{
    public class MainActivityJobs : TempStorage
    {
        /// <summary>
        /// Builds the path of a settings file inside the temporary storage folder, where the app
        /// keeps DpBoxSetup.xml and the two ID files.
        /// </summary>
        string Config(string name) => Path.Combine(Dir, "DpBoxFiles", "ConfigFile", name);

        [Fact]
        public void FirstStartAsksPermissionsThenShowsMenuAndCreatesSettingsFiles()
        {
            var phone = new PhoneDriver(Dir);
            Assert.Contains("[Allow] [Deny]", phone.Screen());
            // No settings file exists before a permission is granted; the three files appear only
            // once Allow is pressed.
            Assert.False(File.Exists(Config("DpBoxSetup.xml")));

            var screen = phone.Do("press Allow");
            foreach (var text in new[] { "\"Settings\"", "\"Calibration\"", "\"Test\"", "\"Data Files\"", "\"Version 5.3.5\"" })
                Assert.Contains(text, screen);
            Assert.True(File.Exists(Config("DpBoxSetup.xml")));
            Assert.True(File.Exists(Config("FieldCalId.xml")));
            Assert.True(File.Exists(Config("FieldTestId.xml")));
        }

        [Fact]
        public void DeniedPermissionsLockTheMenuUntilReviewed()
        {
            var phone = new PhoneDriver(Dir);
            Assert.Contains("Not all Android permission(s) have been granted", phone.Do("press Deny"));
            // Answering No leaves the menu shown but locked. Clicking Calibration brings the same
            // warning and keeps MainActivity on top, and Yes asks for the permissions again.
            phone.Do("press No");
            Assert.Contains("Not all Android permission(s) have been granted", phone.Do("click ImgBCalibration"));
            Assert.Equal("MainActivity", phone.Top.GetType().Name);
            Assert.Contains("[Allow] [Deny]", phone.Do("press Yes"));
        }

        [Theory]
        [InlineData("ImgBSettings", "SettingsMain")]
        [InlineData("ImgBCalibration", "CalibrationMain")]
        [InlineData("ImgBTest", "TestMain")]
        [InlineData("ImgBDataFiles", "DataFiles")]
        public void MenuButtonsOpenTheirScreensAndBackReturns(string button, string screen)
        {
            var phone = new PhoneDriver(Dir);
            phone.Do("press Allow");
            // Each menu screen is reached from a fresh phone with permissions granted, and back
            // always returns to MainActivity.
            Assert.StartsWith("== " + screen, phone.Do("click " + button));
            Assert.StartsWith("== MainActivity", phone.Do("back"));
        }

        [Fact]
        public void LanguageOfTheSettingsFileTranslatesTheMenu()
        {
            new PhoneDriver(Dir).Do("press Allow");
            var doc = new XmlDocument();
            doc.Load(Config("DpBoxSetup.xml"));
            // Marks only the language with id 1 as selected, so the next start should show the
            // menu in French.
            foreach (XmlNode language in doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/Languages").ChildNodes)
                language.Attributes["Selected"].Value = language.Attributes["id"].Value == "1" ? "True" : "False";
            doc.Save(Config("DpBoxSetup.xml"));

            // A new phone starts the app again, so the edited file is read at start-up.
            var screen = new PhoneDriver(Dir).Do("press Allow");
            Assert.Contains("\"Paramètres\"", screen);
            Assert.Contains("\"Étalonnage\"", screen);
        }
    }
}
