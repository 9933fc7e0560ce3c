/*
 * Keeps an Android app's settings and records in five XML files under the app's external files
 * folder: a main setup document, working copies of the sensor and probe lists, and two record
 * files for field calibration IDs and field test IDs. The constructor creates missing folders and
 * files, upgrades an older main document, and loads the working copies' status into fields. Most
 * methods then load the one file they need into a fresh XmlDocument, find nodes by XPath, and save
 * at once, so no document is held between calls. Sensor and probe edits go to the working copies
 * and reach the main document only when SaveDpSensors or SaveProbes rebuild its list from them.
 * GetDpList and GetProbeList decide whether a working copy is kept or rebuilt from the main
 * document. Several getters also fill cached fields as a side effect, so the public properties
 * show whatever the last loader read.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using static DpBoxReader.Global;
using System.IO;
using Android.App;

namespace DpBoxReader
{
    /// <summary>
    /// Each instance caches its own copy of flags, coefficients, units and date values, but every
    /// instance works on the same files, so one instance sees another's saves only when it next
    /// loads the file. The cached values are never used as input to a save: every write goes
    /// through a document loaded fresh inside the method, with values taken from the arguments or
    /// from another file.
    /// </summary>
    class objXml
    {
        #region "Declaration"
        /// <summary>
        /// Full path of the main setup document. It keeps "None" only when the constructor throws
        /// before assigning it, and later loads would then use that literal text as the path.
        /// </summary>
        private string Configuration = "None";
        /// <summary>
        /// Paths of the two record files for field calibration IDs and field test IDs; the
        /// constructor creates each with an empty root element when it is missing, independently of
        /// the main document.
        /// </summary>
        private string FileFieldCalId = "None";
        private string FileFieldTestId = "None";
        /// <summary>
        /// Working copy of the sensor list, rebuilt from the main document by CreateSensorsTemp and
        /// copied back into it by SaveDpSensors. Its Status block holds the Modified, Added and
        /// NeedSave flags and the sensor being edited.
        /// </summary>
        private string SensorsTempFilePath = "None";
        /// <summary>
        /// Working copy of the probe list, handled the same way through CreateProbeTemp and
        /// SaveProbes.
        /// </summary>
        private string ProbeTempFilePath = "None";

        /// <summary>
        /// Mirror of the sensor working copy's Status flags. GetTempData loads them, and each
        /// setter writes the file first and the field after a successful save, so field and file
        /// agree unless another instance writes the same file.
        /// </summary>
        private bool _SensorAdded = false;
        private bool _SensorModified = false;
        private bool _DPListNeedSave = false;

        /// <summary>
        /// Same mirror for the probe working copy's Status flags, loaded by GetProbeTempData.
        /// </summary>
        private bool _ProbeAdded = false;
        private bool _ProbeModified = false;
        private bool _ProbeNeedSave = false;

        /// <summary>
        /// Probe type and serial stored in the probe working copy's Status/Probe element; SetProbe
        /// keeps these fields in step with the file, while ReplaceProbe changes only the file.
        /// </summary>
        private string _ProbeType = "None";
        private string _ProbeSN = "None";

        /// <summary>
        /// Sensor type and serial stored in Status/Sensor; a serial of "None" tells GetTempData
        /// that no sensor is being edited, so no coefficients are loaded.
        /// </summary>
        private string _SensorType = "None";
        private string _SensorSN = "None";
        /// <summary>
        /// Unit options of one measurement standard, filled by GetMUnitsDetail. A standard without
        /// a given option leaves that field holding the value of an earlier standard.
        /// </summary>
        private string _MuAxis = "None";
        private string _MuPressure = "None";
        private string _MuProbeDepth = "None";
        private string _MuDisplacement = "None";

        /// <summary>
        /// Line coefficients m and b for pressure and volume, kept as text and defaulting to "1"
        /// until GetTempData or GetSelectedDP reads a sensor's Calibration block.
        /// </summary>
        private string _FieldPressureM = "1";
        private string _FieldPressureB = "1";
        private string _FieldVolumeM = "1";
        private string _FieldVolumeB = "1";
        /// <summary>
        /// Fifteen displacement coefficients D1a to D3e, read only for DMP and GOODMAN JACK
        /// sensors; for every other sensor type they keep whatever was loaded before.
        /// </summary>
        private string _D1a = "1";
        private string _D2a = "1";
        private string _D3a = "1";
        private string _D1b = "1";
        private string _D2b = "1";
        private string _D3b = "1";
        private string _D1c = "1";
        private string _D2c = "1";
        private string _D3c = "1";
        private string _D1d = "1";
        private string _D2d = "1";
        private string _D3d = "1";
        private string _D1e = "1";
        private string _D2e = "1";
        private string _D3e = "1";

        /// <summary>
        /// Date and time settings cached by GetDateNTimeValues. The two-digit defaults here differ
        /// from the stored text, since CreateTemplateSettingFile writes month, day, hour and minute
        /// without leading zeros.
        /// </summary>
        private bool _DateNTimeDefault = true;
        private string _DnTYear = "1999";
        private string _DnTMonth = "01";
        private string _DnTDay = "01";
        private string _DnTHour = "00";
        private string _DnTMinute = "00";
        #endregion

        #region "Get Immediat Properties"
        /// <summary>
        /// Every getter in this region only returns a cached field and never reads a file, so a
        /// caller must first run the matching loader, for example GetDateNTimeValues before reading
        /// the date values.
        /// </summary>
        public bool DateNTimeDefault { get => _DateNTimeDefault; }
        public string DnTYear { get => _DnTYear; }
        public string DnTMonth { get => _DnTMonth; }
        public string DnTDay { get => _DnTDay; }
        public string DnTHour { get => _DnTHour; }
        public string DnTMinute { get => _DnTMinute; }

        /// <summary>
        /// Sensor status values show the last GetTempData run or the last setter call made on this
        /// instance.
        /// </summary>
        public bool SensorAdded { get => _SensorAdded; }
        public bool SensorModified { get => _SensorModified; }
        public bool DPListNeedSave { get => _DPListNeedSave; }
        public string SensorType { get => _SensorType; }
        public string SensorSN { get => _SensorSN; }

        public bool ProbeAdded { get => _ProbeAdded; }
        public bool ProbeModified { get => _ProbeModified; }
        public bool ProbeNeedSave { get => _ProbeNeedSave; }
        public string ProbeType { get => _ProbeType; }
        public string ProbeSN { get => _ProbeSN; }

        /// <summary>
        /// Coefficient getters show whichever of GetTempData or GetSelectedDP ran last.
        /// GetSelectedDPType, and each method that calls it, runs GetSelectedDP and therefore
        /// refreshes these values as a side effect.
        /// </summary>
        public string FieldPressureM { get => _FieldPressureM; }
        public string FieldPressureB { get => _FieldPressureB; }
        public string FieldVolumeM { get => _FieldVolumeM; }
        public string FieldVolumeB { get => _FieldVolumeB; }
        public string D1a { get => _D1a; }
        public string D1b { get => _D1b; }
        public string D1c { get => _D1c; }
        public string D1d { get => _D1d; }
        public string D1e { get => _D1e; }
        public string D2a { get => _D2a; }
        public string D2b { get => _D2b; }
        public string D2c { get => _D2c; }
        public string D2d { get => _D2d; }
        public string D2e { get => _D2e; }
        public string D3a { get => _D3a; }
        public string D3b { get => _D3b; }
        public string D3c { get => _D3c; }
        public string D3d { get => _D3d; }
        public string D3e { get => _D3e; }
        /// <summary>
        /// Unit getters return what GetMUnitsDetail loaded for the last standard it was given.
        /// </summary>
        public string Axis { get => _MuAxis; }
        public string Pressure { get => _MuPressure; }
        public string Displacement { get => _MuDisplacement; }
        public string ProbeDepth { get => _MuProbeDepth; }
        #endregion
        /// <summary>
        /// The order of steps matters: folders exist before any file is touched, the main document
        /// is created or upgraded before anything reads it, and the working copies are only loaded
        /// here, never created, so a missing copy simply leaves the status fields at their reset
        /// values.
        /// </summary>
        public objXml()
        {
            // A failure in any step below, such as a missing element or flag text that
            // Convert.ToBoolean cannot parse, is logged through ObjError and not rethrown; fields
            // not yet assigned keep their declared defaults.
            try
            {
                //Get FilesPath
                string folderPath = Application.Context.GetExternalFilesDir("").AbsolutePath;
                // CreateDirectory creates each missing folder on the path and does nothing when
                // the folder already exists, so both calls also succeed on every later start.
                Directory.CreateDirectory(folderPath + "/DpBoxFiles");
                Directory.CreateDirectory(folderPath + "/DpBoxFiles/ConfigFile");
                // create an instance of the File class to be the handle on the data we want stored on the SD card
                Configuration = folderPath + "/DpBoxFiles/ConfigFile/DpBoxSetup.xml";
                SensorsTempFilePath = folderPath + "/DpBoxFiles/ConfigFile/SensorsTemp.xml";
                ProbeTempFilePath = folderPath + "/DpBoxFiles/ConfigFile/ProbeTemp.xml";
                FileFieldCalId = folderPath + "/DpBoxFiles/ConfigFile/FieldCalId.xml";
                FileFieldTestId = folderPath + "/DpBoxFiles/ConfigFile/FieldTestId.xml";

                // A missing main document is written from the built-in template; an existing one
                // is only checked and brought up to the current layout.
                if (!File.Exists(Configuration))
                {
                    CreateTemplateSettingFile(Configuration);
                }
                else
                {
                    //Verify Configuration file version.
                    VerifyConfigFileVersion();
                }

                //Set up FieldCalIDand FieldTestID path
                if (!File.Exists(FileFieldCalId))
                {
                    // The ID record files are checked one by one, so deleting one of them resets
                    // only its own records and leaves the other and the main document intact.
                    CreateTemplateFieldCalNtestId(FileFieldCalId, "FieldCalId");
                }

                if (!File.Exists(FileFieldTestId))
                {
                    CreateTemplateFieldCalNtestId(FileFieldTestId, "FieldTestId");
                }

                //Set up SensorsTemp paths
                if (File.Exists(SensorsTempFilePath))
                {
                    // A working copy left from an earlier session restores its status flags and,
                    // when a sensor is being edited, that sensor's coefficients.
                    GetTempData();
                }
                else
                {
                    // Without a working copy no sensor edit is pending, so the status fields are
                    // set to their neutral values explicitly.
                    _SensorModified = false;
                    _SensorAdded = false;
                    _DPListNeedSave = false;
                    _SensorType = "None";
                    _SensorSN = "None";
                }

                //Set up ProbeTemp paths
                if (File.Exists(ProbeTempFilePath))
                {
                    // Same restore or reset for the probe working copy.
                    GetProbeTempData();
                }
                else
                {
                    _ProbeModified = false;
                    _ProbeAdded = false;
                    _ProbeNeedSave = false;
                    _ProbeType = "None";
                    _ProbeSN = "None";
                }
            }
            catch (Exception ex)
            {
                // ObjError receives the class name, the method name, and the exception's message
                // and source.
                ObjError err = new ObjError();
                err.NewEntry("ObjXML", "Constructor", ex.Message, ex.Source);
            }
        }

        #region "Initialization"
        /// <summary>
        /// Upgrades an existing main document in place. Only when the stored Version is below 5.3
        /// does it add a GOODMANJACK units block, if absent, stamp the version as 5.3 and save. A
        /// document without a Version element makes SelectSingleNode return null, so the InnerText
        /// access throws and the constructor logs the failure.
        /// </summary>
        private void VerifyConfigFileVersion()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            double version = CString2Float(doc.SelectSingleNode("/body/DpBoxSettings/Version").InnerText);
            // 5.3 is also the version CreateTemplateSettingFile writes, and freshly created files
            // already contain the GOODMANJACK block this branch adds.
            if (version < 5.3f)
            {
                // The existence check prevents a second GOODMANJACK element, because AddElement
                // appends without looking for an existing one.
                if (GoodManJackUnitExist(doc) == false)
                {
                    // Builds the block with the same helper calls CreateTemplateSettingFile uses,
                    // so upgraded and new files share one shape: a Selected attribute of False and
                    // Axis, Displacement and Pressure children set to 0.
                    AddElement(doc, "/body/DpBoxSettings/MesurementUnits", "GOODMANJACK", "");
                    SetAttribute(doc, "/body/DpBoxSettings/MesurementUnits/GOODMANJACK", "Selected", "False");
                    AddElement(doc, "/body/DpBoxSettings/MesurementUnits/GOODMANJACK", "Axis", "0");
                    AddElement(doc, "/body/DpBoxSettings/MesurementUnits/GOODMANJACK", "Displacement", "0");
                    AddElement(doc, "/body/DpBoxSettings/MesurementUnits/GOODMANJACK", "Pressure", "0");
                }
                //Set Version.
                doc.SelectSingleNode("/body/DpBoxSettings/Version").InnerText = "5.3";
                // Saved only inside this branch, so opening a file that is already current leaves
                // it untouched on disk.
                doc.Save(Configuration);
            }
        }

        /// <summary>
        /// Uses the exception as the test. A missing GOODMANJACK element makes SelectSingleNode
        /// return null, and a missing Selected attribute makes the attribute indexer return null;
        /// either way the .Value access throws and the method returns false.
        /// </summary>
        private bool GoodManJackUnitExist(XmlDocument doc)
        {
            try
            {
                // The value itself is not used; reading it only proves the element and its
                // attribute are present.
                string test = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/GOODMANJACK").Attributes["Selected"].Value;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Restores state from the sensor working copy: the three flags, the edited sensor's type
        /// and serial, and, when a serial is set, that sensor's coefficients. Each element read
        /// must exist, because a missing one throws a NullReferenceException that ends in the
        /// constructor's catch.
        /// </summary>
        private void GetTempData()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(SensorsTempFilePath);

            XmlNode currentNode = doc.SelectSingleNode("/body/Status/Modified");
            // Convert.ToBoolean accepts True or False in any letter case and throws
            // FormatException for other text, which the constructor then logs.
            _SensorModified = Convert.ToBoolean(currentNode.InnerText);

            currentNode = doc.SelectSingleNode("/body/Status/Added");
            _SensorAdded = Convert.ToBoolean(currentNode.InnerText);

            currentNode = doc.SelectSingleNode("/body/Status/NeedSave");
            _DPListNeedSave = Convert.ToBoolean(currentNode.InnerText);

            // Status/Sensor keeps the sensor type as its text and the serial in its SN attribute;
            // CreateSensorsTemp writes "None" for both.
            currentNode = doc.SelectSingleNode("/body/Status/Sensor");
            _SensorType = currentNode.InnerText;
            _SensorSN = currentNode.Attributes["SN"].Value;

            // A serial of "None" means no sensor is being edited, so no coefficients are read and
            // the cached values stay as they were.
            if (_SensorSN != "None")
            {
                // DMP and GOODMAN JACK sensors store fifteen displacement coefficients instead of
                // a volume pair; every other type is treated as volume-based.
                if ((_SensorType == "DMP") || (_SensorType == "GOODMAN JACK"))
                {
                    //Get Displacement calibration coefficent from temp
                    XmlNode nodeD1a = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D1a");
                    XmlNode nodeD1b = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D1b");
                    XmlNode nodeD1c = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D1c");
                    XmlNode nodeD1d = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D1d");
                    XmlNode nodeD1e = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D1e");
                    XmlNode nodeD2a = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D2a");
                    XmlNode nodeD2b = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D2b");
                    XmlNode nodeD2c = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D2c");
                    XmlNode nodeD2d = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D2d");
                    XmlNode nodeD2e = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D2e");
                    XmlNode nodeD3a = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D3a");
                    XmlNode nodeD3b = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D3b");
                    XmlNode nodeD3c = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D3c");
                    XmlNode nodeD3d = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D3d");
                    XmlNode nodeD3e = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Displacement/D3e");

                    // Trim removes surrounding whitespace from each stored value. The Item is
                    // found by its SN attribute, so if two items share a serial, the first one in
                    // document order supplies all values.
                    _D1a = nodeD1a.InnerText.Trim();
                    _D1b = nodeD1b.InnerText.Trim();
                    _D1c = nodeD1c.InnerText.Trim();
                    _D1d = nodeD1d.InnerText.Trim();
                    _D1e = nodeD1e.InnerText.Trim();
                    _D2a = nodeD2a.InnerText.Trim();
                    _D2b = nodeD2b.InnerText.Trim();
                    _D2c = nodeD2c.InnerText.Trim();
                    _D2d = nodeD2d.InnerText.Trim();
                    _D2e = nodeD2e.InnerText.Trim();
                    _D3a = nodeD3a.InnerText.Trim();
                    _D3b = nodeD3b.InnerText.Trim();
                    _D3c = nodeD3c.InnerText.Trim();
                    _D3d = nodeD3d.InnerText.Trim();
                    _D3e = nodeD3e.InnerText.Trim();
                }
                else
                {
                    //get volume calibration coefficients from temp
                    XmlNode nodeMv = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Volume/m");
                    XmlNode nodeBv = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Volume/b");
                    // The volume pair is read only for non-displacement types; the D fields then
                    // keep whatever values they had before.
                    _FieldVolumeM = nodeMv.InnerText.Trim();
                    _FieldVolumeB = nodeBv.InnerText.Trim();
                }
                //Get Calibration pressure coefficient from temp
                XmlNode nodeMp = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Pressure/m");
                XmlNode nodeBp = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + _SensorSN + "']/Calibration/Pressure/b");
                // Every sensor type carries a Pressure pair, so it is read after either branch.
                _FieldPressureM = nodeMp.InnerText.Trim();
                _FieldPressureB = nodeBp.InnerText.Trim();
            }
        }

        /// <summary>
        /// Builds the default main document in memory and saves it to the given path. The layout
        /// created here is the one every XPath in the class expects: body, then DpBoxSettings
        /// holding Version, AppMainSettings, Sensors, Probes and MesurementUnits in that order.
        /// </summary>
        private void CreateTemplateSettingFile(string myflderPath)
        {
            XmlDocument doc = new XmlDocument();
            // The current local time seeds the DateAndTime values once, when the file is created;
            // nothing later refreshes them automatically.
            DateTime time = DateTime.Now;

            // Create the required node: create the XML declaration (first line that defines XML version and encoding) and append it to XML document
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            // On a new XmlDocument DocumentElement is null, and InsertBefore with a null reference
            // appends the node, so the declaration becomes the first node before body is added.
            XmlElement root = doc.DocumentElement;
            doc.InsertBefore(xmldecl, root);
            //Create main node
            XmlElement body = doc.CreateElement(string.Empty, "body", string.Empty);
            doc.AppendChild(body);
            //Create DpBoxSettings child node
            XmlElement DpBoxSettings = doc.CreateElement(string.Empty, "DpBoxSettings", string.Empty);
            body.AppendChild(DpBoxSettings);

            XmlElement Version = doc.CreateElement(string.Empty, "Version", string.Empty);
            XmlText version = doc.CreateTextNode("5.3");
            Version.AppendChild(version);
            // DpBoxSettingsNode found here is the same node as the DpBoxSettings element created
            // above, so Version becomes its first child.
            XmlNode DpBoxSettingsNode = doc.SelectSingleNode("/body/DpBoxSettings");
            DpBoxSettingsNode.AppendChild(Version);

            //--------------------- set AppMainSettings-----------------------
            XmlElement AppMainSettings = doc.CreateElement(string.Empty, "AppMainSettings", string.Empty);
            DpBoxSettings.AppendChild(AppMainSettings);
            //set AppMainSettings --> Languages
            XmlElement Languages = doc.CreateElement(string.Empty, "Languages", string.Empty);

            // Each language Item holds its display name as text, a Selected flag and an id. The
            // ids 0, 1 and 2 equal the child positions, which SetLanguageId relies on when it
            // renames the items by position.
            XmlElement item1 = doc.CreateElement(string.Empty, "Item", string.Empty);
            XmlText txt1 = doc.CreateTextNode("English");
            item1.AppendChild(txt1);
            item1.SetAttribute("Selected", "True");
            item1.SetAttribute("id", "0");
            Languages.AppendChild(item1);

            XmlElement item2 = doc.CreateElement(string.Empty, "Item", string.Empty);
            XmlText txt2 = doc.CreateTextNode("French");
            item2.AppendChild(txt2);
            item2.SetAttribute("Selected", "False");
            item2.SetAttribute("id", "1");
            Languages.AppendChild(item2);

            XmlElement item3 = doc.CreateElement(string.Empty, "Item", string.Empty);
            XmlText txt3 = doc.CreateTextNode("Spanish");
            item3.AppendChild(txt3);
            item3.SetAttribute("Selected", "False");
            item3.SetAttribute("id", "2");
            Languages.AppendChild(item3);

            AppMainSettings.AppendChild(Languages);
            //--------------------set AppMainSettings --> DateAndTime---------------------
            XmlElement DateNTime = doc.CreateElement(string.Empty, "DateAndTime", string.Empty);

            // Default starts as True; GetDateNTimeValues treats only the exact text True as true.
            XmlElement Default = doc.CreateElement(string.Empty, "Default", string.Empty);
            XmlText defaulttime = doc.CreateTextNode("True");
            Default.AppendChild(defaulttime);
            DateNTime.AppendChild(Default);

            XmlElement Year = doc.CreateElement(string.Empty, "Year", string.Empty);
            XmlText year = doc.CreateTextNode(time.Year.ToString());
            Year.AppendChild(year);
            DateNTime.AppendChild(Year);

            XmlElement Month = doc.CreateElement(string.Empty, "Month", string.Empty);
            // Values are written without padding, so for example 9:05 on 3 March gives Month 3,
            // Day 3, Hour 9 and Minute 5.
            XmlText month = doc.CreateTextNode(time.Month.ToString());
            Month.AppendChild(month);
            DateNTime.AppendChild(Month);

            XmlElement Day = doc.CreateElement(string.Empty, "Day", string.Empty);
            XmlText day = doc.CreateTextNode(time.Day.ToString());
            Day.AppendChild(day);
            DateNTime.AppendChild(Day);

            XmlElement Hour = doc.CreateElement(string.Empty, "Hour", string.Empty);
            XmlText hour = doc.CreateTextNode(time.Hour.ToString());
            Hour.AppendChild(hour);
            DateNTime.AppendChild(Hour);

            XmlElement Minute = doc.CreateElement(string.Empty, "Minute", string.Empty);
            XmlText minute = doc.CreateTextNode(time.Minute.ToString());
            Minute.AppendChild(minute);
            DateNTime.AppendChild(Minute);


            AppMainSettings.AppendChild(DateNTime);
            //end for Date and time

            //set AppMainSettings --> CalibrationType
            XmlElement CalTemplate = doc.CreateElement(string.Empty, "CalibrationType", string.Empty);
            // Both calibration type entries start as None; GetCalibrationType reads the DMP entry
            // for DMP and this general entry for every other instrument.
            XmlText calTemplate = doc.CreateTextNode("None");
            CalTemplate.AppendChild(calTemplate);
            AppMainSettings.AppendChild(CalTemplate);

            XmlElement CalTemplateDMP = doc.CreateElement(string.Empty, "DMPCalibrationType", string.Empty);
            XmlText calTempDMP = doc.CreateTextNode("None");
            CalTemplateDMP.AppendChild(calTempDMP);
            AppMainSettings.AppendChild(CalTemplateDMP);

            //set AppMainSettings --> CalTimer
            XmlElement CalTimer = doc.CreateElement(string.Empty, "CalTimer", string.Empty);
            // Timer values are stored as text and read back with int.Parse, so they must stay
            // plain integers.
            XmlText Caltimer = doc.CreateTextNode("60");
            CalTimer.AppendChild(Caltimer);
            AppMainSettings.AppendChild(CalTimer);

            //set AppMainSettings --> TestTimer
            XmlElement TestTimer = doc.CreateElement(string.Empty, "TestTimer", string.Empty);
            XmlText Testtimer = doc.CreateTextNode("60");
            TestTimer.AppendChild(Testtimer);
            AppMainSettings.AppendChild(TestTimer);

            // DMPTimer holds a Calibration and a Test group, each with ContactTimer and Timer, all
            // starting at 60; SetDMPXmlPath builds the relative path to one of these four
            // elements.
            XmlElement DMPTimerAlarm = doc.CreateElement(string.Empty, "DMPTimer", string.Empty);

            XmlElement CalTimerDMP = doc.CreateElement(string.Empty, "Calibration", string.Empty);
            XmlElement ConTimerDMP = doc.CreateElement(string.Empty, "Test", string.Empty);

            XmlElement ConTimerDMPCal = doc.CreateElement(string.Empty, "ContactTimer", string.Empty);
            XmlText ConTimerDMPCalT = doc.CreateTextNode("60");
            ConTimerDMPCal.AppendChild(ConTimerDMPCalT);
            CalTimerDMP.AppendChild(ConTimerDMPCal);

            XmlElement TimerDMPCal = doc.CreateElement(string.Empty, "Timer", string.Empty);
            XmlText TimerDMPCalT = doc.CreateTextNode("60");
            TimerDMPCal.AppendChild(TimerDMPCalT);
            CalTimerDMP.AppendChild(TimerDMPCal);

            DMPTimerAlarm.AppendChild(CalTimerDMP);

            XmlElement ConTimerDMPTest = doc.CreateElement(string.Empty, "ContactTimer", string.Empty);
            XmlText ConTimerDMPTestT = doc.CreateTextNode("60");
            ConTimerDMPTest.AppendChild(ConTimerDMPTestT);
            ConTimerDMP.AppendChild(ConTimerDMPTest);

            XmlElement TimerDMPTest = doc.CreateElement(string.Empty, "Timer", string.Empty);
            XmlText TimerDMPTestT = doc.CreateTextNode("60");
            TimerDMPTest.AppendChild(TimerDMPTestT);
            ConTimerDMP.AppendChild(TimerDMPTest);

            DMPTimerAlarm.AppendChild(ConTimerDMP);

            AppMainSettings.AppendChild(DMPTimerAlarm);

            //Burst alarm for DMP timer

            XmlElement BurstAlarm = doc.CreateElement(string.Empty, "Burst", string.Empty);

            // Burst repeats the Calibration and Test split, each with Level1 at 18 and Level2 at
            // 23; SetDMPBurstXmlPath picks one of these four elements.
            XmlElement CalTimerBurst = doc.CreateElement(string.Empty, "Calibration", string.Empty);
            XmlElement ConTimerBurst = doc.CreateElement(string.Empty, "Test", string.Empty);

            XmlElement Level1BurstCal = doc.CreateElement(string.Empty, "Level1", string.Empty);
            XmlText Level1BurstCalT = doc.CreateTextNode("18");
            Level1BurstCal.AppendChild(Level1BurstCalT);
            CalTimerBurst.AppendChild(Level1BurstCal);

            XmlElement Lebel2BurstCal = doc.CreateElement(string.Empty, "Level2", string.Empty);
            XmlText Lebel2BurstCalT = doc.CreateTextNode("23");
            Lebel2BurstCal.AppendChild(Lebel2BurstCalT);
            CalTimerBurst.AppendChild(Lebel2BurstCal);

            BurstAlarm.AppendChild(CalTimerBurst);


            XmlElement Level1BurstTest = doc.CreateElement(string.Empty, "Level1", string.Empty);
            XmlText Level1BurstTestT = doc.CreateTextNode("18");
            Level1BurstTest.AppendChild(Level1BurstTestT);
            ConTimerBurst.AppendChild(Level1BurstTest);

            XmlElement Lebel2BurstTest = doc.CreateElement(string.Empty, "Level2", string.Empty);
            XmlText Lebel2BurstTestT = doc.CreateTextNode("23");
            Lebel2BurstTest.AppendChild(Lebel2BurstTestT);
            ConTimerBurst.AppendChild(Lebel2BurstTest);

            BurstAlarm.AppendChild(ConTimerBurst);

            AppMainSettings.AppendChild(BurstAlarm);

            //-------------------- end set AppMainSettings-----------------------


            //begin create Sensors node
            XmlElement Sensors = doc.CreateElement(string.Empty, "Sensors", string.Empty);
            // Sensors and Probes start empty and are filled only when SaveDpSensors or SaveProbes
            // copy a working list into them.
            DpBoxSettings.AppendChild(Sensors);
            
            //------------------- set Probes-----------------------
            XmlElement Probes = doc.CreateElement(string.Empty, "Probes", string.Empty);
            DpBoxSettings.AppendChild(Probes);

            //------------------- set MesurementUnits-----------------------
            XmlElement MesurementUnits = doc.CreateElement(string.Empty, "MesurementUnits", string.Empty);
            DpBoxSettings.AppendChild(MesurementUnits);

            // The standards carry different children: USCS only Axis, ASTM Axis and Pressure, SI
            // and ISO Axis, Pressure and ProbeDepth, and GOODMANJACK Axis, Displacement and
            // Pressure. GetMUnitsDetail and SetSelectMUnits branch on exactly these shapes.
            XmlElement USCS = doc.CreateElement(string.Empty, "USCS", string.Empty);
            USCS.SetAttribute("Selected", "False");
            XmlElement USCS_axis = doc.CreateElement(string.Empty, "Axis", string.Empty);
            XmlText USCS_opt_axis = doc.CreateTextNode("0");
            USCS_axis.AppendChild(USCS_opt_axis);
            USCS.AppendChild(USCS_axis);
            MesurementUnits.AppendChild(USCS);

            XmlElement OER = doc.CreateElement(string.Empty, "SI", string.Empty);
            OER.SetAttribute("Selected", "False");
            XmlElement OER_axis = doc.CreateElement(string.Empty, "Axis", string.Empty);
            XmlText OER_opt_axis = doc.CreateTextNode("0");
            OER_axis.AppendChild(OER_opt_axis);
            OER.AppendChild(OER_axis);
            XmlElement OER_press = doc.CreateElement(string.Empty, "Pressure", string.Empty);
            XmlText OER_opt_press = doc.CreateTextNode("0");
            OER_press.AppendChild(OER_opt_press);
            OER.AppendChild(OER_press);
            XmlElement OER_probeDepth = doc.CreateElement(string.Empty, "ProbeDepth", string.Empty);
            XmlText OER_opt_probeDepth = doc.CreateTextNode("0");
            OER_probeDepth.AppendChild(OER_opt_probeDepth);
            OER.AppendChild(OER_probeDepth);
            MesurementUnits.AppendChild(OER);

            // ASTM is the only standard selected in the template, so GetSelectMUnits returns ASTM
            // for sensor types it does not map directly until SetSelectMUnits selects another.
            XmlElement AST = doc.CreateElement(string.Empty, "ASTM", string.Empty);
            AST.SetAttribute("Selected", "True");
            XmlElement AST_axis = doc.CreateElement(string.Empty, "Axis", string.Empty);
            XmlText AST_opt_axis = doc.CreateTextNode("0");
            AST_axis.AppendChild(AST_opt_axis);
            AST.AppendChild(AST_axis);
            XmlElement AST_press = doc.CreateElement(string.Empty, "Pressure", string.Empty);
            XmlText AST_opt_press = doc.CreateTextNode("0");
            AST_press.AppendChild(AST_opt_press);
            AST.AppendChild(AST_press);
            MesurementUnits.AppendChild(AST);

            XmlElement ISO = doc.CreateElement(string.Empty, "ISO", string.Empty);
            ISO.SetAttribute("Selected", "False");
            XmlElement ISO_axis = doc.CreateElement(string.Empty, "Axis", string.Empty);
            XmlText ISO_opt_axis = doc.CreateTextNode("0");
            ISO_axis.AppendChild(ISO_opt_axis);
            ISO.AppendChild(ISO_axis);
            XmlElement ISO_press = doc.CreateElement(string.Empty, "Pressure", string.Empty);
            XmlText ISO_opt_press = doc.CreateTextNode("0");
            ISO_press.AppendChild(ISO_opt_press);
            ISO.AppendChild(ISO_press);
            XmlElement ISO_probeDepth = doc.CreateElement(string.Empty, "ProbeDepth", string.Empty);
            XmlText ISO_opt_probeDepth = doc.CreateTextNode("0");
            ISO_probeDepth.AppendChild(ISO_opt_probeDepth);
            ISO.AppendChild(ISO_probeDepth);
            MesurementUnits.AppendChild(ISO);

            //set GOODMANJACK
            AddElement(doc, "/body/DpBoxSettings/MesurementUnits", "GOODMANJACK", "");
            // GOODMANJACK is built through the helpers, matching the block VerifyConfigFileVersion
            // adds, so both paths produce the same element and children.
            SetAttribute(doc, "/body/DpBoxSettings/MesurementUnits/GOODMANJACK", "Selected", "False");
            AddElement(doc, "/body/DpBoxSettings/MesurementUnits/GOODMANJACK", "Axis", "0");
            AddElement(doc, "/body/DpBoxSettings/MesurementUnits/GOODMANJACK", "Displacement", "0");
            AddElement(doc, "/body/DpBoxSettings/MesurementUnits/GOODMANJACK", "Pressure", "0");
            //------------------- End set MesurementUnits-----------------------
            try
            {
                // A failed save is logged and swallowed, so the constructor continues, and later
                // methods that load the main document throw because the file does not exist.
                doc.Save(myflderPath);
            }

            catch (Exception ex) //if the write fails, then we should know about it
            {
                ObjError err = new ObjError();
                err.NewEntry("ObjXML", "CreateTemplateSettingFile", ex.Message, ex.Source);
            }
        }
        #endregion
        #region  "DP Sensor"
        /// <summary>
        /// Replaces the main document's sensor list with the working copy's items, marking only the
        /// item whose serial equals CurrentSNSelected as Selected; with the default "None" no
        /// sensor is selected unless one carries that serial. The working copy and its Status flags
        /// are not changed.
        /// </summary>
        public void SaveDpSensors(string CurrentSNSelected = "None")
        {
            bool saveProbe = false;
            // The list is cleared and saved first, and the main document is loaded only
            // afterwards, so the rebuilt items replace the old ones instead of being appended
            // after them.
            DeleteAllDpSensors();
            XmlDocument docX = new XmlDocument();
            XmlDocument docT = new XmlDocument();
            int tempIndex = 0;
            string tempSN;
            string Selected = "False";


            docX.Load(Configuration);
            // The working copy must exist; its presence is not checked here, so a missing file
            // throws from Load after the list has already been cleared.
            docT.Load(SensorsTempFilePath);

            XmlNode sensors = docT.SelectSingleNode("/body/Sensors");
            XmlNode sensors2 = docX.SelectSingleNode("/body/DpBoxSettings/Sensors");

            for (tempIndex = 0; tempIndex < sensors.ChildNodes.Count; tempIndex++)
            {
                // Each child is taken to be an Item with an SN attribute. Its details are then
                // looked up by that serial, so with duplicate serials every copy receives the
                // first item's values.
                tempSN = sensors.ChildNodes[tempIndex].Attributes["SN"].Value;

                XmlNode currentNode = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Type");
                XmlNode MPressure = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Pressure/m");
                XmlNode BPressure = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Pressure/b");

                ////create Items
                XmlElement Item1 = docX.CreateElement(string.Empty, "Item", string.Empty);
                Item1.SetAttribute("SN", tempSN);

                // Example: with CurrentSNSelected A1 and items A1 and B2, A1 is written with
                // Selected True and B2 with Selected False.
                if (CurrentSNSelected == tempSN)
                {
                    Selected = "True";
                }
                else
                {
                    Selected = "False";
                }
                Item1.SetAttribute("Selected", Selected);

                XmlElement Type1 = docX.CreateElement(string.Empty, "Type", string.Empty);
                XmlText ttype1 = docX.CreateTextNode(currentNode.InnerText);
                Type1.AppendChild(ttype1);
                Item1.AppendChild(Type1);

                XmlElement Calibration1 = docX.CreateElement(string.Empty, "Calibration", string.Empty);
                // A selected DMP or PROBEX sensor sets saveProbe, which clears every probe's
                // selection after the save; only these two types trigger it in this method.
                if (((Selected == "True") && (currentNode.InnerText == "DMP")) || ((Selected == "True") && (currentNode.InnerText == "PROBEX")))
                {
                    saveProbe = true;
                }

                XmlElement volume1;
                XmlElement m1;
                XmlElement b1;
                XmlText Mvol1;
                XmlText Bvol1;
                // Calibration children follow the type: displacement types get the fifteen D
                // values, all others the volume pair, and Pressure follows in both cases, the same
                // order AddSenorToTempList writes.
                if ((currentNode.InnerText == "DMP") || (currentNode.InnerText == "GOODMAN JACK"))
                {
                    XmlElement Displacement1 = docX.CreateElement(string.Empty, "Displacement", string.Empty);
                    XmlElement D1a = docX.CreateElement(string.Empty, "D1a", string.Empty);
                    XmlElement D1b = docX.CreateElement(string.Empty, "D1b", string.Empty);
                    XmlElement D1c = docX.CreateElement(string.Empty, "D1c", string.Empty);
                    XmlElement D1d = docX.CreateElement(string.Empty, "D1d", string.Empty);
                    XmlElement D1e = docX.CreateElement(string.Empty, "D1e", string.Empty);
                    XmlElement D2a = docX.CreateElement(string.Empty, "D2a", string.Empty);
                    XmlElement D2b = docX.CreateElement(string.Empty, "D2b", string.Empty);
                    XmlElement D2c = docX.CreateElement(string.Empty, "D2c", string.Empty);
                    XmlElement D2d = docX.CreateElement(string.Empty, "D2d", string.Empty);
                    XmlElement D2e = docX.CreateElement(string.Empty, "D2e", string.Empty);
                    XmlElement D3a = docX.CreateElement(string.Empty, "D3a", string.Empty);
                    XmlElement D3b = docX.CreateElement(string.Empty, "D3b", string.Empty);
                    XmlElement D3c = docX.CreateElement(string.Empty, "D3c", string.Empty);
                    XmlElement D3d = docX.CreateElement(string.Empty, "D3d", string.Empty);
                    XmlElement D3e = docX.CreateElement(string.Empty, "D3e", string.Empty);

                    XmlNode nodeD1a = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D1a");
                    XmlNode nodeD1b = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D1b");
                    XmlNode nodeD1c = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D1c");
                    XmlNode nodeD1d = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D1d");
                    XmlNode nodeD1e = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D1e");
                    XmlNode nodeD2a = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D2a");
                    XmlNode nodeD2b = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D2b");
                    XmlNode nodeD2c = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D2c");
                    XmlNode nodeD2d = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D2d");
                    XmlNode nodeD2e = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D2e");
                    XmlNode nodeD3a = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D3a");
                    XmlNode nodeD3b = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D3b");
                    XmlNode nodeD3c = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D3c");
                    XmlNode nodeD3d = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D3d");
                    XmlNode nodeD3e = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D3e");

                    // Texts are copied as stored, without Trim, so any whitespace in the working
                    // copy passes into the main document unchanged.
                    XmlText MD1a = docX.CreateTextNode(nodeD1a.InnerText);
                    XmlText MD1b = docX.CreateTextNode(nodeD1b.InnerText);
                    XmlText MD1c = docX.CreateTextNode(nodeD1c.InnerText);
                    XmlText MD1d = docX.CreateTextNode(nodeD1d.InnerText);
                    XmlText MD1e = docX.CreateTextNode(nodeD1e.InnerText);
                    XmlText MD2a = docX.CreateTextNode(nodeD2a.InnerText);
                    XmlText MD2b = docX.CreateTextNode(nodeD2b.InnerText);
                    XmlText MD2c = docX.CreateTextNode(nodeD2c.InnerText);
                    XmlText MD2d = docX.CreateTextNode(nodeD2d.InnerText);
                    XmlText MD2e = docX.CreateTextNode(nodeD2e.InnerText);
                    XmlText MD3a = docX.CreateTextNode(nodeD3a.InnerText);
                    XmlText MD3b = docX.CreateTextNode(nodeD3b.InnerText);
                    XmlText MD3c = docX.CreateTextNode(nodeD3c.InnerText);
                    XmlText MD3d = docX.CreateTextNode(nodeD3d.InnerText);
                    XmlText MD3e = docX.CreateTextNode(nodeD3e.InnerText);

                    D1a.AppendChild(MD1a);
                    D1b.AppendChild(MD1b);
                    D1c.AppendChild(MD1c);
                    D1d.AppendChild(MD1d);
                    D1e.AppendChild(MD1e);
                    D2a.AppendChild(MD2a);
                    D2b.AppendChild(MD2b);
                    D2c.AppendChild(MD2c);
                    D2d.AppendChild(MD2d);
                    D2e.AppendChild(MD2e);
                    D3a.AppendChild(MD3a);
                    D3b.AppendChild(MD3b);
                    D3c.AppendChild(MD3c);
                    D3d.AppendChild(MD3d);
                    D3e.AppendChild(MD3e);

                    Displacement1.AppendChild(D1a);
                    Displacement1.AppendChild(D1b);
                    Displacement1.AppendChild(D1c);
                    Displacement1.AppendChild(D1d);
                    Displacement1.AppendChild(D1e);
                    Displacement1.AppendChild(D2a);
                    Displacement1.AppendChild(D2b);
                    Displacement1.AppendChild(D2c);
                    Displacement1.AppendChild(D2d);
                    Displacement1.AppendChild(D2e);
                    Displacement1.AppendChild(D3a);
                    Displacement1.AppendChild(D3b);
                    Displacement1.AppendChild(D3c);
                    Displacement1.AppendChild(D3d);
                    Displacement1.AppendChild(D3e);

                    Calibration1.AppendChild(Displacement1);
                }
                else
                {
                    volume1 = docX.CreateElement(string.Empty, "Volume", string.Empty);
                    m1 = docX.CreateElement(string.Empty, "m", string.Empty);
                    b1 = docX.CreateElement(string.Empty, "b", string.Empty);
                    // The working copy item must have Volume/m and Volume/b; a missing node throws
                    // on InnerText, ending the method with the emptied list that
                    // DeleteAllDpSensors already saved.
                    XmlNode nodeMv = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Volume/m");
                    XmlNode nodeBv = docT.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Calibration/Volume/b");
                    Mvol1 = docX.CreateTextNode(nodeMv.InnerText);
                    Bvol1 = docX.CreateTextNode(nodeBv.InnerText);
                    m1.AppendChild(Mvol1);
                    b1.AppendChild(Bvol1);
                    volume1.AppendChild(m1);
                    volume1.AppendChild(b1);
                    Calibration1.AppendChild(volume1);
                }

                // Pressure m and b were looked up at the top of the loop, before the type branch,
                // and are written last so Pressure follows the kind block.
                XmlElement Pressure1 = docX.CreateElement(string.Empty, "Pressure", string.Empty);
                XmlElement m_1 = docX.CreateElement(string.Empty, "m", string.Empty);
                XmlElement b_1 = docX.CreateElement(string.Empty, "b", string.Empty);
                XmlText Mpress1 = docX.CreateTextNode(MPressure.InnerText);
                XmlText Bpress1 = docX.CreateTextNode(BPressure.InnerText);
                m_1.AppendChild(Mpress1);
                b_1.AppendChild(Bpress1);
                Pressure1.AppendChild(m_1);
                Pressure1.AppendChild(b_1);
                Calibration1.AppendChild(Pressure1);

                Item1.AppendChild(Calibration1);

                // Items are appended in the working copy's order, so the main document's list
                // order matches the order the list screen showed.
                sensors2.AppendChild(Item1);

                Item1 = null;
            }

            // Saved before UnSelectAllProbe runs, because that method loads and saves the main
            // document on its own; the reverse order would let this save overwrite its change.
            docX.Save(Configuration);


            if (saveProbe)
            {
                UnSelectAllProbe();
            }
        }
        /// <summary>
        /// RemoveAll drops every child and every attribute of the Sensors element, and the emptied
        /// document is saved at once.
        /// </summary>
        private void DeleteAllDpSensors()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            XmlNode nodeSensors = doc.SelectSingleNode("/body/DpBoxSettings/Sensors");
            nodeSensors.RemoveAll();
            doc.Save(Configuration);
        }
        /// <summary>
        /// Prepares the sensor working copy for a list screen and returns its rows. A negative
        /// SelIndex with Added and NeedSave both not True means nothing is pending, so the copy is
        /// discarded and rebuilt from the main document; otherwise the pending edits are kept and
        /// only Added is cleared. A missing copy is always rebuilt.
        /// </summary>
        public List<List<string>> GetDpList(int SelIndex)
        {
            if (File.Exists(SensorsTempFilePath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(SensorsTempFilePath);

                XmlNode currentNode = doc.SelectSingleNode("/body/Status/Added");
                XmlNode dpListNeedSave = doc.SelectSingleNode("/body/Status/NeedSave");
                // The comparisons use the exact text True, which bool.ToString writes through
                // SensorTempAdd and SetDPLIstSaveFlag. Example: SelIndex -1 with Added False and
                // NeedSave False rebuilds; SelIndex 0 keeps the copy.
                if ((SelIndex < 0) && (currentNode.InnerText != "True") && dpListNeedSave.InnerText != "True")
                {
                    doc = null;
                    // The old copy is removed before the rebuild, so if CreateSensorsTemp throws,
                    // no stale copy remains for the next call.
                    File.Delete(SensorsTempFilePath);
                    CreateSensorsTemp();
                }
                else
                {
                    // Clearing Added in both field and file means the next call with a negative
                    // index rebuilds the copy unless NeedSave is still True.
                    _SensorAdded = false;
                    currentNode.InnerText = "False";
                    doc.Save(SensorsTempFilePath);
                }
                if (doc != null)
                {
                    doc = null;
                }
            }
            else
            {
                // A missing copy is built from the main document, giving the same starting state
                // as a discard.
                CreateSensorsTemp();
            }

            return GetDpListTemp();
        }

        /// <summary>
        /// Reads the working copy as it stands and returns one two-element list per Item, type then
        /// serial, in document order. For example items DMP A1 and TEXAM B2 give [[DMP, A1],
        /// [TEXAM, B2]]; an empty Sensors element gives an empty list.
        /// </summary>
        public List<List<string>> GetDpListTemp()
        {
            int tempIndex = 0;
            string tempSN = "";
            List<List<string>> dplist = new List<List<string>>();

            XmlDocument doc = new XmlDocument();
            doc.Load(SensorsTempFilePath);

            XmlNode sensors = doc.SelectSingleNode("/body/Sensors");
            for (tempIndex = 0; tempIndex < sensors.ChildNodes.Count; tempIndex++)
            {
                tempSN = sensors.ChildNodes[tempIndex].Attributes["SN"].Value;

                // The type is looked up by serial rather than by position, so duplicate serials
                // would report the first item's type for each row.
                XmlNode currentNode = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + tempSN + "']/Type");
                dplist.Add(new List<string>());
                dplist[tempIndex].Add(currentNode.InnerText);
                dplist[tempIndex].Add(tempSN);
            }

            return dplist;
        }

        /// <summary>
        /// Rebuilds the sensor working copy from the main document: all Status flags False, no
        /// sensor being edited, and a copy of each sensor's type and calibration. Selected
        /// attributes are not copied, so the working copy never records which sensor is selected.
        /// </summary>
        public void CreateSensorsTemp()
        {
            int tempIndex;
            string tempSN = "";
            XmlDocument configDocument = new XmlDocument();
            configDocument.Load(Configuration);

            XmlDocument docT = new XmlDocument();

            // Create the required node: create the XML declaration (first line that defines XML version and encoding) and append it to XML document
            XmlDeclaration xmldecl = docT.CreateXmlDeclaration("1.0", "UTF-8", null);
            // DocumentElement is null on a new document, so the declaration is simply appended as
            // the first node.
            XmlElement root = docT.DocumentElement;
            docT.InsertBefore(xmldecl, root);

            //Create main node
            XmlElement bodyT = docT.CreateElement(string.Empty, "body", string.Empty);
            docT.AppendChild(bodyT);

            //create Status
            XmlElement Status = docT.CreateElement(string.Empty, "Status", string.Empty);
            bodyT.AppendChild(Status);

            //Status Children
            XmlElement r1T = docT.CreateElement(string.Empty, "Modified", string.Empty);
            XmlText t1T = docT.CreateTextNode("False");
            r1T.AppendChild(t1T);
            Status.AppendChild(r1T);

            XmlElement r2T = docT.CreateElement(string.Empty, "Added", string.Empty);
            XmlText t2T = docT.CreateTextNode("False");
            r2T.AppendChild(t2T);
            Status.AppendChild(r2T);

            XmlElement r3T = docT.CreateElement(string.Empty, "NeedSave", string.Empty);
            XmlText t3T = docT.CreateTextNode("False");
            r3T.AppendChild(t3T);
            Status.AppendChild(r3T);

            // Text and SN of None mark that no sensor is being edited, which GetTempData checks
            // through the serial.
            XmlElement r4T = docT.CreateElement(string.Empty, "Sensor", string.Empty);
            XmlText t4T = docT.CreateTextNode("None");
            r4T.AppendChild(t4T);
            r4T.SetAttribute("SN", "None");
            Status.AppendChild(r4T);

            //Create Sensors
            XmlElement sensorsT = docT.CreateElement(string.Empty, "Sensors", string.Empty);
            bodyT.AppendChild(sensorsT);

            //Get Sensors node
            XmlNode sensors = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors");

            // One item is copied per child of the main document's Sensors element; an empty list
            // gives a working copy with an empty Sensors element.
            for (tempIndex = 0; tempIndex < sensors.ChildNodes.Count; tempIndex++)
            {
                tempSN = sensors.ChildNodes[tempIndex].Attributes["SN"].Value;

                // Each item's values are found by serial, so the main document's serials are
                // expected to be unique, as UniqueSerialNum checks when items are added.
                XmlNode itemType = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Type");

                //create Items
                XmlElement itemTem = docT.CreateElement(string.Empty, "Item", string.Empty);
                itemTem.SetAttribute("SN", tempSN);

                XmlElement typeTem = docT.CreateElement(string.Empty, "Type", string.Empty);
                XmlText ttypeTem = docT.CreateTextNode(itemType.InnerText);
                typeTem.AppendChild(ttypeTem);
                itemTem.AppendChild(typeTem);

                XmlNode MPressure = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Pressure/m");
                XmlNode BPressure = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Pressure/b");

                XmlElement calibrationTem = docT.CreateElement(string.Empty, "Calibration", string.Empty);
                XmlElement volumeTem;
                XmlElement mTem;
                XmlElement bTem;
                XmlText MTem;
                XmlText BTem;
                // The same type rule as everywhere else decides between the fifteen D values and
                // the volume pair.
                if ((itemType.InnerText == "DMP") || (itemType.InnerText == "GOODMAN JACK"))
                {
                    XmlElement displacementTem = docT.CreateElement(string.Empty, "Displacement", string.Empty);
                    XmlElement D1aTem = docT.CreateElement(string.Empty, "D1a", string.Empty);
                    XmlElement D1bTem = docT.CreateElement(string.Empty, "D1b", string.Empty);
                    XmlElement D1cTem = docT.CreateElement(string.Empty, "D1c", string.Empty);
                    XmlElement D1dTem = docT.CreateElement(string.Empty, "D1d", string.Empty);
                    XmlElement D1eTem = docT.CreateElement(string.Empty, "D1e", string.Empty);
                    XmlElement D2aTem = docT.CreateElement(string.Empty, "D2a", string.Empty);
                    XmlElement D2bTem = docT.CreateElement(string.Empty, "D2b", string.Empty);
                    XmlElement D2cTem = docT.CreateElement(string.Empty, "D2c", string.Empty);
                    XmlElement D2dTem = docT.CreateElement(string.Empty, "D2d", string.Empty);
                    XmlElement D2eTem = docT.CreateElement(string.Empty, "D2e", string.Empty);
                    XmlElement D3aTem = docT.CreateElement(string.Empty, "D3a", string.Empty);
                    XmlElement D3bTem = docT.CreateElement(string.Empty, "D3b", string.Empty);
                    XmlElement D3cTem = docT.CreateElement(string.Empty, "D3c", string.Empty);
                    XmlElement D3dTem = docT.CreateElement(string.Empty, "D3d", string.Empty);
                    XmlElement D3eTem = docT.CreateElement(string.Empty, "D3e", string.Empty);

                    XmlNode nodeMvT1a = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D1a");
                    XmlNode nodeMvT1b = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D1b");
                    XmlNode nodeMvT1c = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D1c");
                    XmlNode nodeMvT1d = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D1d");
                    XmlNode nodeMvT1e = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D1e");
                    XmlNode nodeMvT2a = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D2a");
                    XmlNode nodeMvT2b = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D2b");
                    XmlNode nodeMvT2c = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D2c");
                    XmlNode nodeMvT2d = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D2d");
                    XmlNode nodeMvT2e = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D2e");
                    XmlNode nodeMvT3a = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D3a");
                    XmlNode nodeMvT3b = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D3b");
                    XmlNode nodeMvT3c = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D3c");
                    XmlNode nodeMvT3d = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D3d");
                    XmlNode nodeMvT3e = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Displacement/D3e");

                    XmlText MD1a = docT.CreateTextNode(nodeMvT1a.InnerText);
                    XmlText MD1b = docT.CreateTextNode(nodeMvT1b.InnerText);
                    XmlText MD1c = docT.CreateTextNode(nodeMvT1c.InnerText);
                    XmlText MD1d = docT.CreateTextNode(nodeMvT1d.InnerText);
                    XmlText MD1e = docT.CreateTextNode(nodeMvT1e.InnerText);
                    XmlText MD2a = docT.CreateTextNode(nodeMvT2a.InnerText);
                    XmlText MD2b = docT.CreateTextNode(nodeMvT2b.InnerText);
                    XmlText MD2c = docT.CreateTextNode(nodeMvT2c.InnerText);
                    XmlText MD2d = docT.CreateTextNode(nodeMvT2d.InnerText);
                    XmlText MD2e = docT.CreateTextNode(nodeMvT2e.InnerText);
                    XmlText MD3a = docT.CreateTextNode(nodeMvT3a.InnerText);
                    XmlText MD3b = docT.CreateTextNode(nodeMvT3b.InnerText);
                    XmlText MD3c = docT.CreateTextNode(nodeMvT3c.InnerText);
                    XmlText MD3d = docT.CreateTextNode(nodeMvT3d.InnerText);
                    XmlText MD3e = docT.CreateTextNode(nodeMvT3e.InnerText);

                    D1aTem.AppendChild(MD1a);
                    D1bTem.AppendChild(MD1b);
                    D1cTem.AppendChild(MD1c);
                    D1dTem.AppendChild(MD1d);
                    D1eTem.AppendChild(MD1e);
                    D2aTem.AppendChild(MD2a);
                    D2bTem.AppendChild(MD2b);
                    D2cTem.AppendChild(MD2c);
                    D2dTem.AppendChild(MD2d);
                    D2eTem.AppendChild(MD2e);
                    D3aTem.AppendChild(MD3a);
                    D3bTem.AppendChild(MD3b);
                    D3cTem.AppendChild(MD3c);
                    D3dTem.AppendChild(MD3d);
                    D3eTem.AppendChild(MD3e);

                    displacementTem.AppendChild(D1aTem);
                    displacementTem.AppendChild(D1bTem);
                    displacementTem.AppendChild(D1cTem);
                    displacementTem.AppendChild(D1dTem);
                    displacementTem.AppendChild(D1eTem);
                    displacementTem.AppendChild(D2aTem);
                    displacementTem.AppendChild(D2bTem);
                    displacementTem.AppendChild(D2cTem);
                    displacementTem.AppendChild(D2dTem);
                    displacementTem.AppendChild(D2eTem);
                    displacementTem.AppendChild(D3aTem);
                    displacementTem.AppendChild(D3bTem);
                    displacementTem.AppendChild(D3cTem);
                    displacementTem.AppendChild(D3dTem);
                    displacementTem.AppendChild(D3eTem);

                    calibrationTem.AppendChild(displacementTem);
                }
                else
                {

                    // A non-displacement item must have a Volume block in the main document, or
                    // InnerText on the null node throws before the working copy is saved.
                    XmlNode nodeMvT = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Volume/m");
                    XmlNode nodeBvT = configDocument.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + tempSN + "']/Calibration/Volume/b");

                    volumeTem = docT.CreateElement(string.Empty, "Volume", string.Empty);
                    mTem = docT.CreateElement(string.Empty, "m", string.Empty);
                    bTem = docT.CreateElement(string.Empty, "b", string.Empty);
                    MTem = docT.CreateTextNode(nodeMvT.InnerText);
                    BTem = docT.CreateTextNode(nodeBvT.InnerText);
                    mTem.AppendChild(MTem);
                    bTem.AppendChild(BTem);
                    volumeTem.AppendChild(mTem);
                    volumeTem.AppendChild(bTem);
                    calibrationTem.AppendChild(volumeTem);
                }

                // Pressure is copied for every type and appended after the kind block, keeping
                // Displacement or Volume as Calibration's first child, which ReplaceSensor depends
                // on.
                XmlElement pressureTem = docT.CreateElement(string.Empty, "Pressure", string.Empty);
                XmlElement mPtem = docT.CreateElement(string.Empty, "m", string.Empty);
                XmlElement bPtem = docT.CreateElement(string.Empty, "b", string.Empty);
                XmlText MPtem = docT.CreateTextNode(MPressure.InnerText);
                XmlText BPtem = docT.CreateTextNode(BPressure.InnerText);
                mPtem.AppendChild(MPtem);
                bPtem.AppendChild(BPtem);
                pressureTem.AppendChild(mPtem);
                pressureTem.AppendChild(bPtem);
                calibrationTem.AppendChild(pressureTem);

                itemTem.AppendChild(calibrationTem);

                sensorsT.AppendChild(itemTem);

                itemTem = null;
            }

            configDocument = null;

            // Any existing copy is removed before the fresh one is saved.
            if (File.Exists(SensorsTempFilePath))
            {
                File.Delete(SensorsTempFilePath);
            }
            docT.Save(SensorsTempFilePath);
        }

        /// <summary>
        /// Removes the working copy item with the given serial; if no item matches,
        /// SelectSingleNode returns null and the ParentNode access throws. Status flags are not
        /// changed, so GetDpList with a negative index discards this removal unless Added or
        /// NeedSave is True.
        /// </summary>
        public void DelTempSensor(string SerialN)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(SensorsTempFilePath);
            XmlNode currentNode = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SerialN + "']");
            currentNode.ParentNode.RemoveChild(currentNode);
            doc.Save(SensorsTempFilePath);
        }

        /// <summary>
        /// These setters write bool.ToString, which gives True or False, the exact text GetDpList
        /// compares against, and update the cached field only after the save succeeds.
        /// </summary>
        public void SensorTempAdd(bool SetValue)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(SensorsTempFilePath);

            XmlNode currentNode = doc.SelectSingleNode("/body/Status/Added");
            currentNode.InnerText = SetValue.ToString();

            doc.Save(SensorsTempFilePath);
            _SensorAdded = SetValue;
        }
        /// <summary>
        /// Sets the working copy's Modified flag; nothing in this class reads the file value except
        /// GetTempData at construction.
        /// </summary>
        public void SensorTempModified(bool SetValue)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(SensorsTempFilePath);

            XmlNode currentNode = doc.SelectSingleNode("/body/Status/Modified");
            currentNode.InnerText = SetValue.ToString();

            doc.Save(SensorsTempFilePath);
            _SensorModified = SetValue;
        }
        /// <summary>
        /// NeedSave True keeps the working copy alive through GetDpList calls with a negative index
        /// until it is set back to False.
        /// </summary>
        public void SetDPLIstSaveFlag(bool SetValue)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(SensorsTempFilePath);

            XmlNode currentNode = doc.SelectSingleNode("/body/Status/NeedSave");
            currentNode.InnerText = SetValue.ToString();

            doc.Save(SensorsTempFilePath);
            _DPListNeedSave = SetValue;
        }

        /// <summary>
        /// Records which sensor is being edited; a serial other than None makes GetTempData load
        /// that sensor's coefficients on the next construction.
        /// </summary>
        public void SetSensor(string Sensor, string SerialN)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(SensorsTempFilePath);

            XmlNode currentNode = doc.SelectSingleNode("/body/Status/Sensor");
            // The Status/Sensor element must already carry an SN attribute, which
            // CreateSensorsTemp always writes.
            currentNode.Attributes["SN"].Value = SerialN;
            currentNode.InnerText = Sensor;

            doc.Save(SensorsTempFilePath);
            _SensorType = Sensor;
            _SensorSN = SerialN;
        }

        /// <summary>
        /// Rewrites working copy item SN1 in place so it becomes type Sensor2 with serial SN2 and
        /// the given coefficients, and records Sensor2 and SN2 as the sensor being edited. Sensor1
        /// is not read. The item keeps its position in the list, and the cached sensor fields are
        /// not updated.
        /// </summary>
        public void ReplaceSensor(string Sensor1, string SN1, string Sensor2, string SN2, string Mv, string Bv, string Mp, string Bp, string D1a = "0", string D1b = "0", string D1c = "0", string D1d = "0", string D1e = "0", string D2a = "0", string D2b = "0", string D2c = "0", string D2d = "0", string D2e = "0", string D3a = "0", string D3b = "0", string D3c = "0", string D3d = "0", string D3e = "0")
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(SensorsTempFilePath);

            XmlNode currentNode = doc.SelectSingleNode("/body/Status/Sensor");
            currentNode.Attributes["SN"].Value = SN2;
            currentNode.InnerText = Sensor2;

            // The item is found through its Type child; if SN1 matches nothing, sensor1 is null
            // and the next access throws before anything is saved.
            XmlNode sensor1 = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Type");
            bool displacement2 = (Sensor2 == "DMP") || (Sensor2 == "GOODMAN JACK");
            XmlNode calibration1 = sensor1.ParentNode.SelectSingleNode("Calibration");
            // The kind switch relies on the kind block being Calibration's first child, which
            // holds for every item this class writes. Example: turning a TEXAM item into DMP finds
            // no Displacement, so an empty Displacement with fifteen D elements replaces Volume
            // and is filled below.
            if (calibration1.SelectSingleNode(displacement2 ? "Displacement" : "Volume") == null)
            {
                // the new sensor is of another kind: its calibration nodes take the place of the old kind's
                XmlElement kind2 = doc.CreateElement(string.Empty, displacement2 ? "Displacement" : "Volume", string.Empty);
                foreach (string name in displacement2 ? new[] { "D1a", "D1b", "D1c", "D1d", "D1e", "D2a", "D2b", "D2c", "D2d", "D2e", "D3a", "D3b", "D3c", "D3d", "D3e" } : new[] { "m", "b" })
                    kind2.AppendChild(doc.CreateElement(string.Empty, name, string.Empty));
                // ReplaceChild swaps the old kind block for the new one, leaving Pressure in place
                // after it.
                calibration1.ReplaceChild(kind2, calibration1.FirstChild);
            }
            // Displacement types take the D arguments, each defaulting to 0 when a caller omits
            // it.
            if (displacement2)
            {
                XmlNode nodeD1a = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D1a");
                XmlNode nodeD1b = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D1b");
                XmlNode nodeD1c = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D1c");
                XmlNode nodeD1d = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D1d");
                XmlNode nodeD1e = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D1e");
                XmlNode nodeD2a = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D2a");
                XmlNode nodeD2b = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D2b");
                XmlNode nodeD2c = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D2c");
                XmlNode nodeD2d = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D2d");
                XmlNode nodeD2e = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D2e");
                XmlNode nodeD3a = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D3a");
                XmlNode nodeD3b = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D3b");
                XmlNode nodeD3c = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D3c");
                XmlNode nodeD3d = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D3d");
                XmlNode nodeD3e = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Displacement/D3e");

                nodeD1a.InnerText = D1a;
                nodeD1b.InnerText = D1b;
                nodeD1c.InnerText = D1c;
                nodeD1d.InnerText = D1d;
                nodeD1e.InnerText = D1e;
                nodeD2a.InnerText = D2a;
                nodeD2b.InnerText = D2b;
                nodeD2c.InnerText = D2c;
                nodeD2d.InnerText = D2d;
                nodeD2e.InnerText = D2e;
                nodeD3a.InnerText = D3a;
                nodeD3b.InnerText = D3b;
                nodeD3c.InnerText = D3c;
                nodeD3d.InnerText = D3d;
                nodeD3e.InnerText = D3e;
            }
            else if ((Sensor2 == "PROBEX") || (Sensor2 == "TEXAM"))
            {
                // Only PROBEX and TEXAM write Mv and Bv; any other non-displacement type keeps the
                // Volume values already present, or the empty m and b just created.
                XmlNode currentNodeMv = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Volume/m");
                XmlNode currentNodeBv = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Volume/b");
                currentNodeMv.InnerText = Mv;
                currentNodeBv.InnerText = Bv;

            }

            XmlNode currentNodeMp = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Pressure/m");
            XmlNode currentNodeBp = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']/Calibration/Pressure/b");
            // The Type text is changed through the node found at the start, after all coefficient
            // lookups.
            sensor1.InnerText = Sensor2;
            currentNodeMp.InnerText = Mp;
            currentNodeBp.InnerText = Bp;

            XmlNode Item1 = doc.SelectSingleNode("/body/Sensors/Item[@SN='" + SN1 + "']");
            // The serial is renamed last because every lookup above keys on SN1.
            Item1.Attributes["SN"].Value = SN2;

            doc.Save(SensorsTempFilePath);
        }

        /// <summary>
        /// Returns false when any working copy item already has this serial. The comparison is
        /// exact and case-sensitive, so A1 and a1 count as different serials.
        /// </summary>
        public bool UniqueSerialNum(string SerialNumber)
        {
            int tempIndex;
            bool isUnique = true;

            XmlDocument docT = new XmlDocument();
            docT.Load(SensorsTempFilePath);

            XmlNode sensors = docT.SelectSingleNode("/body/Sensors");

            for (tempIndex = 0; tempIndex < sensors.ChildNodes.Count; tempIndex++)
            {
                if (sensors.ChildNodes[tempIndex].Attributes["SN"].Value == SerialNumber)
                {
                    isUnique = false;
                }
            }
            return isUnique;
        }

        /// <summary>
        /// Appends a new item to the working copy without checking its serial or touching the
        /// Status flags; UniqueSerialNum is the duplicate check available to callers. Displacement
        /// types ignore Mv and Bv, and other types ignore the D arguments.
        /// </summary>
        public void AddSenorToTempList(string Sensor, string SerialNum, string Mv, string Bv, string Mp, string Bp, string D1a = "0", string D1b = "0", string D1c = "0", string D1d = "0", string D1e = "0", string D2a = "0", string D2b = "0", string D2c = "0", string D2d = "0", string D2e = "0", string D3a = "0", string D3b = "0", string D3c = "0", string D3d = "0", string D3e = "0")
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(SensorsTempFilePath);
            XmlNode sensors = doc.SelectSingleNode("/body/Sensors");

            XmlElement Item1 = doc.CreateElement(string.Empty, "Item", string.Empty);
            Item1.SetAttribute("SN", SerialNum);

            XmlElement Type1 = doc.CreateElement(string.Empty, "Type", string.Empty);
            XmlText ttype1 = doc.CreateTextNode(Sensor);
            Type1.AppendChild(ttype1);
            Item1.AppendChild(Type1);

            // The kind block goes in before Pressure, keeping the child order that ReplaceSensor's
            // FirstChild swap depends on.
            XmlElement Calibration1 = doc.CreateElement(string.Empty, "Calibration", string.Empty);
            if ((Sensor == "DMP") || (Sensor == "GOODMAN JACK"))
            {
                XmlElement Displacement1 = doc.CreateElement(string.Empty, "Displacement", string.Empty);
                XmlElement D1aEle = doc.CreateElement(string.Empty, "D1a", string.Empty);
                XmlElement D1bEle = doc.CreateElement(string.Empty, "D1b", string.Empty);
                XmlElement D1cEle = doc.CreateElement(string.Empty, "D1c", string.Empty);
                XmlElement D1dEle = doc.CreateElement(string.Empty, "D1d", string.Empty);
                XmlElement D1eEle = doc.CreateElement(string.Empty, "D1e", string.Empty);
                XmlElement D2aEle = doc.CreateElement(string.Empty, "D2a", string.Empty);
                XmlElement D2bEle = doc.CreateElement(string.Empty, "D2b", string.Empty);
                XmlElement D2cEle = doc.CreateElement(string.Empty, "D2c", string.Empty);
                XmlElement D2dEle = doc.CreateElement(string.Empty, "D2d", string.Empty);
                XmlElement D2eEle = doc.CreateElement(string.Empty, "D2e", string.Empty);
                XmlElement D3aEle = doc.CreateElement(string.Empty, "D3a", string.Empty);
                XmlElement D3bEle = doc.CreateElement(string.Empty, "D3b", string.Empty);
                XmlElement D3cEle = doc.CreateElement(string.Empty, "D3c", string.Empty);
                XmlElement D3dEle = doc.CreateElement(string.Empty, "D3d", string.Empty);
                XmlElement D3eEle = doc.CreateElement(string.Empty, "D3e", string.Empty);

                XmlText MD1a = doc.CreateTextNode(D1a);
                XmlText MD1b = doc.CreateTextNode(D1b);
                XmlText MD1c = doc.CreateTextNode(D1c);
                XmlText MD1d = doc.CreateTextNode(D1d);
                XmlText MD1e = doc.CreateTextNode(D1e);
                XmlText MD2a = doc.CreateTextNode(D2a);
                XmlText MD2b = doc.CreateTextNode(D2b);
                XmlText MD2c = doc.CreateTextNode(D2c);
                XmlText MD2d = doc.CreateTextNode(D2d);
                XmlText MD2e = doc.CreateTextNode(D2e);
                XmlText MD3a = doc.CreateTextNode(D3a);
                XmlText MD3b = doc.CreateTextNode(D3b);
                XmlText MD3c = doc.CreateTextNode(D3c);
                XmlText MD3d = doc.CreateTextNode(D3d);
                XmlText MD3e = doc.CreateTextNode(D3e);

                D1aEle.AppendChild(MD1a);
                D1bEle.AppendChild(MD1b);
                D1cEle.AppendChild(MD1c);
                D1dEle.AppendChild(MD1d);
                D1eEle.AppendChild(MD1e);
                D2aEle.AppendChild(MD2a);
                D2bEle.AppendChild(MD2b);
                D2cEle.AppendChild(MD2c);
                D2dEle.AppendChild(MD2d);
                D2eEle.AppendChild(MD2e);
                D3aEle.AppendChild(MD3a);
                D3bEle.AppendChild(MD3b);
                D3cEle.AppendChild(MD3c);
                D3dEle.AppendChild(MD3d);
                D3eEle.AppendChild(MD3e);

                Displacement1.AppendChild(D1aEle);
                Displacement1.AppendChild(D1bEle);
                Displacement1.AppendChild(D1cEle);
                Displacement1.AppendChild(D1dEle);
                Displacement1.AppendChild(D1eEle);
                Displacement1.AppendChild(D2aEle);
                Displacement1.AppendChild(D2bEle);
                Displacement1.AppendChild(D2cEle);
                Displacement1.AppendChild(D2dEle);
                Displacement1.AppendChild(D2eEle);
                Displacement1.AppendChild(D3aEle);
                Displacement1.AppendChild(D3bEle);
                Displacement1.AppendChild(D3cEle);
                Displacement1.AppendChild(D3dEle);
                Displacement1.AppendChild(D3eEle);

                Calibration1.AppendChild(Displacement1);
            }
            else
            {
                XmlElement volume1 = doc.CreateElement(string.Empty, "Volume", string.Empty);
                XmlElement m1 = doc.CreateElement(string.Empty, "m", string.Empty);
                XmlElement b1 = doc.CreateElement(string.Empty, "b", string.Empty);
                XmlText Mvol1 = doc.CreateTextNode(Mv);
                XmlText Bvol1 = doc.CreateTextNode(Bv);
                m1.AppendChild(Mvol1);
                b1.AppendChild(Bvol1);
                volume1.AppendChild(m1);
                volume1.AppendChild(b1);
                Calibration1.AppendChild(volume1);
            }

            XmlElement Pressure1 = doc.CreateElement(string.Empty, "Pressure", string.Empty);
            XmlElement m_1 = doc.CreateElement(string.Empty, "m", string.Empty);
            XmlElement b_1 = doc.CreateElement(string.Empty, "b", string.Empty);
            XmlText Mpress1 = doc.CreateTextNode(Mp);
            XmlText Bpress1 = doc.CreateTextNode(Bp);
            m_1.AppendChild(Mpress1);
            b_1.AppendChild(Bpress1);
            Pressure1.AppendChild(m_1);
            Pressure1.AppendChild(b_1);
            Calibration1.AppendChild(Pressure1);

            Item1.AppendChild(Calibration1);

            sensors.AppendChild(Item1);
            doc.Save(SensorsTempFilePath);
        }

        /// <summary>
        /// Scans the main document for sensors marked Selected and, for each, loads its
        /// coefficients into the cached fields and its serial into the result; if several are
        /// marked, the last in document order wins. Returns None when none is marked, leaving the
        /// fields unchanged.
        /// </summary>
        public string GetSelectedDP()
        {
            string Sel = "None";
            int tempIndex;
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            //Get Sensors node
            XmlNode sensors = doc.SelectSingleNode("/body/DpBoxSettings/Sensors");

            for (tempIndex = 0; tempIndex < sensors.ChildNodes.Count; tempIndex++)
            {
                // Every Item needs a Selected attribute, which SaveDpSensors always writes; an
                // item without one makes the access throw.
                if (sensors.ChildNodes[tempIndex].Attributes["Selected"].Value == "True")
                {
                    Sel = sensors.ChildNodes[tempIndex].Attributes["SN"].Value;
                    string Type = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Type").InnerText;
                    // Displacement types refresh the D fields and the pressure pair but leave the
                    // volume fields; other types refresh pressure and volume and leave the D
                    // fields as they were.
                    if ((Type == "DMP") || (Type == "GOODMAN JACK"))
                    {
                        XmlNode nodeD1a = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D1a");
                        this._D1a = nodeD1a.InnerText.Trim();
                        XmlNode nodeD1b = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D1b");
                        this._D1b = nodeD1b.InnerText.Trim();
                        XmlNode nodeD1c = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D1c");
                        this._D1c = nodeD1c.InnerText.Trim();
                        XmlNode nodeD1d = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D1d");
                        this._D1d = nodeD1d.InnerText.Trim();
                        XmlNode nodeD1e = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D1e");
                        this._D1e = nodeD1e.InnerText.Trim();
                        XmlNode nodeD2a = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D2a");
                        this._D2a = nodeD2a.InnerText.Trim();
                        XmlNode nodeD2b = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D2b");
                        this._D2b = nodeD2b.InnerText.Trim();
                        XmlNode nodeD2c = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D2c");
                        this._D2c = nodeD2c.InnerText.Trim();
                        XmlNode nodeD2d = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D2d");
                        this._D2d = nodeD2d.InnerText.Trim();
                        XmlNode nodeD2e = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D2e");
                        this._D2e = nodeD2e.InnerText.Trim();
                        XmlNode nodeD3a = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D3a");
                        this._D3a = nodeD3a.InnerText.Trim();
                        XmlNode nodeD3b = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D3b");
                        this._D3b = nodeD3b.InnerText.Trim();
                        XmlNode nodeD3c = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D3c");
                        this._D3c = nodeD3c.InnerText.Trim();
                        XmlNode nodeD3d = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D3d");
                        this._D3d = nodeD3d.InnerText.Trim();
                        XmlNode nodeD3e = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Displacement/D3e");
                        this._D3e = nodeD3e.InnerText.Trim();

                        XmlNode nodeP = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Pressure/m");
                        this._FieldPressureM = nodeP.InnerText.Trim();
                        XmlNode nodePb = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Pressure/b");
                        this._FieldPressureB = nodePb.InnerText.Trim();
                    }
                    else
                    {
                        XmlNode nodeP = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Pressure/m");
                        this._FieldPressureM = nodeP.InnerText.Trim();
                        XmlNode nodePb = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Pressure/b");
                        this._FieldPressureB = nodePb.InnerText.Trim();
                        XmlNode nodeV = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Volume/m");
                        this._FieldVolumeM = nodeV.InnerText.Trim();
                        XmlNode nodeVb = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + Sel + "']/Calibration/Volume/b");
                        this._FieldVolumeB = nodeVb.InnerText.Trim();
                    }
                }
            }
            return Sel;
        }

        /// <summary>
        /// Runs GetSelectedDP, with its side effect on the cached coefficients, then loads the main
        /// document again to read the selected sensor's Type; None passes straight through.
        /// </summary>
        public string GetSelectedDPType()
        {
            string Sel = GetSelectedDP();
            if (Sel == "None")
            {
                return "None";
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            XmlNode currentNode = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN= '" + Sel + "']/Type");

            return currentNode.InnerText;
        }

        /// <summary>
        /// Marks only the sensor with serial SN as Selected and clears every other one, so an SN
        /// not in the list leaves no sensor selected.
        /// </summary>
        public void SetSelectedDP(string SN)
        {
            bool UnselectAllProbe = false;
            int tempIndex;
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            //Get Sensors node
            XmlNode sensors = doc.SelectSingleNode("/body/DpBoxSettings/Sensors");

            for (tempIndex = 0; tempIndex < sensors.ChildNodes.Count; tempIndex++)
            {
                if (sensors.ChildNodes[tempIndex].Attributes["SN"].Value == SN)
                {
                    sensors.ChildNodes[tempIndex].Attributes["Selected"].Value = "True";
                    XmlNode currentNode = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN= '" + SN + "']/Type"); ;
                    // Selecting a DMP, PROBEX or GOODMAN JACK sensor clears every probe selection
                    // after this document is saved.
                    if ((currentNode.InnerText == "DMP") || (currentNode.InnerText == "PROBEX") || (currentNode.InnerText == "GOODMAN JACK"))
                    {
                        UnselectAllProbe = true;
                    }
                }
                else
                {
                    sensors.ChildNodes[tempIndex].Attributes["Selected"].Value = "False";
                }

            }
            // Saved before UnSelectAllProbe, which loads and saves the same file itself.
            doc.Save(Configuration);
            //unselect all probe if new sensor is DMP, PROBEX or GOODMAN JACK
            if (UnselectAllProbe)
            {
                UnSelectAllProbe();
            }

        }

        /// <summary>
        /// Writes new calibration values for the sensor with the given serial straight into the
        /// main document, not the working copy. InstType must match the stored item's layout: a
        /// displacement item has no Volume nodes and a volume item no Displacement nodes, so a
        /// mismatch leaves a null node and throws before the save.
        /// </summary>
        public void ModFieldFactoryCalibration(string InstType, string SerialNum, string MPressure, string BPressure, string MVolume, string BVolume, string D1a = "0", string D1b = "0", string D1c = "0", string D1d = "0", string D1e = "0", string D2a = "0", string D2b = "0", string D2c = "0", string D2d = "0", string D2e = "0", string D3a = "0", string D3b = "0", string D3c = "0", string D3d = "0", string D3e = "0")
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);

            if ((InstType == "DMP") || (InstType == "GOODMAN JACK"))
            {
                XmlNode nodeD1a = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D1a");
                XmlNode nodeD1b = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D1b");
                XmlNode nodeD1c = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D1c");
                XmlNode nodeD1d = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D1d");
                XmlNode nodeD1e = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D1e");
                XmlNode nodeD2a = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D2a");
                XmlNode nodeD2b = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D2b");
                XmlNode nodeD2c = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D2c");
                XmlNode nodeD2d = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D2d");
                XmlNode nodeD2e = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D2e");
                XmlNode nodeD3a = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D3a");
                XmlNode nodeD3b = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D3b");
                XmlNode nodeD3c = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D3c");
                XmlNode nodeD3d = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D3d");
                XmlNode nodeD3e = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Displacement/D3e");

                nodeD1a.InnerText = D1a;
                nodeD1b.InnerText = D1b;
                nodeD1c.InnerText = D1c;
                nodeD1d.InnerText = D1d;
                nodeD1e.InnerText = D1e;
                nodeD2a.InnerText = D2a;
                nodeD2b.InnerText = D2b;
                nodeD2c.InnerText = D2c;
                nodeD2d.InnerText = D2d;
                nodeD2e.InnerText = D2e;
                nodeD3a.InnerText = D3a;
                nodeD3b.InnerText = D3b;
                nodeD3c.InnerText = D3c;
                nodeD3d.InnerText = D3d;
                nodeD3e.InnerText = D3e;
            }
            else
            {
                XmlNode nodeMv = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Volume/m");
                nodeMv.InnerText = MVolume;
                XmlNode nodeBv = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Volume/b");
                nodeBv.InnerText = BVolume;
            }

            // Pressure is written for every type, and the document is saved once after all values
            // are set.
            XmlNode nodeMp = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Pressure/m");
            nodeMp.InnerText = MPressure;
            XmlNode nodeBp = doc.SelectSingleNode("/body/DpBoxSettings/Sensors/Item[@SN='" + SerialNum + "']/Calibration/Pressure/b");
            nodeBp.InnerText = BPressure;
            doc.Save(Configuration);
        }

        #endregion
        #region " Mesurement Units"
        /// <summary>
        /// Chooses the unit standard: DMP, PROBEX and GOODMAN JACK sensors use ISO, SI and
        /// GOODMANJACK, no selected sensor gives None, and any other type uses the MesurementUnits
        /// child marked Selected True, the last one if several are. Example: a selected TEXAM
        /// sensor with the template's defaults returns ASTM.
        /// </summary>
        public string GetSelectMUnits()
        {
            string selectedUnit = "None";
            // GetSelectedDPType also refreshes the cached calibration fields through
            // GetSelectedDP.
            string instType = GetSelectedDPType();

            if (instType == "DMP")
            {
                selectedUnit = "ISO";
            }
            else if (instType == "PROBEX")
            {
                selectedUnit = "SI";
            }
            else if (instType == "GOODMAN JACK")
            {
                selectedUnit = "GOODMANJACK";
            }
            else if (instType == "None")
            {
                selectedUnit = "None";
            }
            else
            {
                int tempIndex;
                XmlDocument doc = new XmlDocument();
                doc.Load(Configuration);
                //Get Measurment Unit node
                XmlNode MU = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits");

                // If no standard is marked Selected, selectedUnit stays None.
                for (tempIndex = 0; tempIndex < MU.ChildNodes.Count; tempIndex++)
                {
                    if (MU.ChildNodes[tempIndex].Attributes["Selected"].Value == "True")
                    {
                        // The element name, such as USCS or ISO, is what callers pass back as
                        // Standard to GetMUnitsDetail.
                        selectedUnit = MU.ChildNodes[tempIndex].Name;
                    }
                }
            }
            return selectedUnit;
        }

        /// <summary>
        /// Loads one standard's unit options into the cached fields. Axis is read for all; ISO and
        /// SI also read Pressure and ProbeDepth, ASTM only Pressure, GOODMANJACK Pressure and
        /// Displacement, and USCS sets Pressure to None. An unknown Standard finds no Axis node and
        /// throws.
        /// </summary>
        public void GetMUnitsDetail(string Standard)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            // Standard goes into the XPath unchanged, so it must equal a stored element name
            // exactly.
            XmlNode nodeAxis = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/" + Standard + "/Axis");
            _MuAxis = nodeAxis.InnerText;

            if (Standard == "ISO")
            {
                XmlNode nodePre = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/" + Standard + "/Pressure");
                _MuPressure = nodePre.InnerText;
                XmlNode nodeProbed = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/" + Standard + "/ProbeDepth");
                _MuProbeDepth = nodeProbed.InnerText;
            }
            else if (Standard == "USCS")
            {
                // USCS has no Pressure element, so the field is set to None instead of being read;
                // ProbeDepth keeps its earlier value.
                _MuPressure = "None";
            }
            else
            {
                XmlNode nodePre = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/" + Standard + "/Pressure");
                _MuPressure = nodePre.InnerText;
                if (Standard == "SI")
                {
                    XmlNode nodeProbed = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/" + Standard + "/ProbeDepth");
                    _MuProbeDepth = nodeProbed.InnerText;
                }
                else if (Standard == "GOODMANJACK")
                {
                    // For GOODMANJACK Pressure is read again from the same path, then
                    // Displacement; ProbeDepth keeps its earlier value.
                    _MuPressure = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/" + Standard + "/Pressure").InnerText;
                    _MuDisplacement = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/" + Standard + "/Displacement").InnerText;
                }
            }
        }

        /// <summary>
        /// Writes the ISO unit options; note the parameter order Pressure, ProbeDepth, Axis. Any
        /// failure, whether a missing element or a failed load or save, is swallowed without a log
        /// entry.
        /// </summary>
        public void SetIsoUnits(string Pressure, string ProbeDepth, string Axis)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Configuration);
                XmlNode nodePre = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/ISO/Pressure");
                XmlNode nodeDepth = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/ISO/ProbeDepth");
                XmlNode nodeAxis = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/ISO/Axis");
                nodePre.InnerText = Pressure;
                nodeDepth.InnerText = ProbeDepth;
                nodeAxis.InnerText = Axis;
                doc.Save(Configuration);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// For any selected sensor type other than DMP, marks Standard as the selected unit block
        /// and writes its options. For DMP it only updates the ISO options through SetIsoUnits and
        /// ignores Standard and the Selected flags, matching GetSelectMUnits, which always maps DMP
        /// to ISO.
        /// </summary>
        public void SetSelectMUnits(string Standard, string AxisOpt, string PressureOpt, string ProbeDepthOpt = "0", string Displacement = "0")
        {

            // GetSelectedDPType also refreshes the cached coefficient fields as a side effect.
            if (GetSelectedDPType() != "DMP")
            {
                int tempIndex;
                XmlDocument doc = new XmlDocument();
                doc.Load(Configuration);
                XmlNode MU = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits");

                for (tempIndex = 0; tempIndex < MU.ChildNodes.Count; tempIndex++)
                {
                    // The name comparison is exact. A Standard matching no element clears every
                    // flag in memory and then throws at the Axis lookup before saving, so nothing
                    // is written.
                    if (MU.ChildNodes[tempIndex].Name == Standard)
                    {
                        MU.ChildNodes[tempIndex].Attributes["Selected"].Value = "True";
                    }
                    else
                    {
                        MU.ChildNodes[tempIndex].Attributes["Selected"].Value = "False";
                    }
                }

                XmlNode nodeAxis = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/" + Standard + "/Axis");
                nodeAxis.InnerText = AxisOpt;

                // USCS has no Pressure element; SI also takes ProbeDepthOpt and GOODMANJACK takes
                // Displacement, while ISO's ProbeDepth is not written on this path.
                if (Standard != "USCS")
                {
                    XmlNode nodePre = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/" + Standard + "/Pressure");
                    nodePre.InnerText = PressureOpt;
                    if (Standard == "SI")
                    {
                        XmlNode nodeMpd = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/SI/ProbeDepth");
                        nodeMpd.InnerText = ProbeDepthOpt;
                    }
                    if (Standard == "GOODMANJACK")
                    {
                        XmlNode nodePD = doc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/GOODMANJACK/Displacement");
                        nodePD.InnerText = Displacement;
                    }
                }
                doc.Save(Configuration);
            }
            else
            {
                // The arguments are passed in SetIsoUnits' order: pressure, probe depth, then
                // axis.
                SetIsoUnits(PressureOpt, ProbeDepthOpt, AxisOpt);
            }

        }
        #endregion
        #region "Probe"
        /// <summary>
        /// Rebuilds the probe working copy from the main document: Status flags False, Status/Probe
        /// with text Probe and serial None, and one item per probe with its type and utilization
        /// count. Selected attributes are not copied, and Save overwrites any existing copy.
        /// </summary>
        public void CreateProbeTemp()
        {
            int tempIndex;
            string tempSN = "";
            XmlDocument configDocument = new XmlDocument();
            configDocument.Load(Configuration);

            XmlDocument docT = new XmlDocument();

            // Create the required node: create the XML declaration (first line that defines XML version and encoding) and append it to XML document
            XmlDeclaration xmldecl = docT.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement root = docT.DocumentElement;
            docT.InsertBefore(xmldecl, root);

            //Create main node
            XmlElement bodyT = docT.CreateElement(string.Empty, "body", string.Empty);
            docT.AppendChild(bodyT);

            //create Status
            XmlElement Status = docT.CreateElement(string.Empty, "Status", string.Empty);
            bodyT.AppendChild(Status);

            //Status Children
            XmlElement r1T = docT.CreateElement(string.Empty, "Modified", string.Empty);
            XmlText t1T = docT.CreateTextNode("False");
            r1T.AppendChild(t1T);
            Status.AppendChild(r1T);

            XmlElement r2T = docT.CreateElement(string.Empty, "Added", string.Empty);
            XmlText t2T = docT.CreateTextNode("False");
            r2T.AppendChild(t2T);
            Status.AppendChild(r2T);

            XmlElement r3T = docT.CreateElement(string.Empty, "NeedSave", string.Empty);
            XmlText t3T = docT.CreateTextNode("False");
            r3T.AppendChild(t3T);
            Status.AppendChild(r3T);

            XmlElement r4T = docT.CreateElement(string.Empty, "Probe", string.Empty);
            // The Status text starts as Probe, not None, so ProbeType reads Probe after the next
            // construction until SetProbe changes it.
            XmlText t4T = docT.CreateTextNode("Probe");
            r4T.AppendChild(t4T);
            r4T.SetAttribute("SN", "None");
            Status.AppendChild(r4T);

            //Create Probes
            XmlElement sensorsT = docT.CreateElement(string.Empty, "Probes", string.Empty);
            bodyT.AppendChild(sensorsT);

            //Get Probes node
            XmlNode sensors = configDocument.SelectSingleNode("/body/DpBoxSettings/Probes");

            for (tempIndex = 0; tempIndex < sensors.ChildNodes.Count; tempIndex++)
            {
                tempSN = sensors.ChildNodes[tempIndex].Attributes["SN"].Value;

                XmlNode itemType = configDocument.SelectSingleNode("/body/DpBoxSettings/Probes/Item[@SN='" + tempSN + "']/Type");
                // Each probe item in the main document needs a Utilization child; the template
                // creates no probe items, and SaveProbes writes one for each item it adds.
                XmlNode itemUtilization = configDocument.SelectSingleNode("/body/DpBoxSettings/Probes/Item[@SN='" + tempSN + "']/Utilization");

                //create Items
                XmlElement itemTem = docT.CreateElement(string.Empty, "Item", string.Empty);
                itemTem.SetAttribute("SN", tempSN);

                XmlElement typeTem = docT.CreateElement(string.Empty, "Type", string.Empty);
                XmlText ttypeTem = docT.CreateTextNode(itemType.InnerText);
                typeTem.AppendChild(ttypeTem);
                itemTem.AppendChild(typeTem);

                XmlElement utiTem = docT.CreateElement(string.Empty, "Utilization", string.Empty);
                XmlText utiTemt = docT.CreateTextNode(itemUtilization.InnerText);
                utiTem.AppendChild(utiTemt);
                itemTem.AppendChild(utiTem);

                sensorsT.AppendChild(itemTem);
            }
            configDocument = null;

            docT.Save(ProbeTempFilePath);
        }

        /// <summary>
        /// Loads the probe copy's Status flags and the edited probe's type and serial; unlike
        /// GetTempData it reads no further data.
        /// </summary>
        private void GetProbeTempData()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ProbeTempFilePath);

            XmlNode currentNode = doc.SelectSingleNode("/body/Status/Modified");
            _ProbeModified = Convert.ToBoolean(currentNode.InnerText);

            currentNode = doc.SelectSingleNode("/body/Status/Added");
            _ProbeAdded = Convert.ToBoolean(currentNode.InnerText);

            currentNode = doc.SelectSingleNode("/body/Status/NeedSave");
            _ProbeNeedSave = Convert.ToBoolean(currentNode.InnerText);

            currentNode = doc.SelectSingleNode("/body/Status/Probe");
            _ProbeType = currentNode.InnerText;
            _ProbeSN = currentNode.Attributes["SN"].Value;
        }

        /// <summary>
        /// Same keep-or-rebuild rule as GetDpList, applied to the probe working copy: a negative
        /// index with Added and NeedSave both not True discards and rebuilds the copy, otherwise
        /// Added is cleared and the edits are kept.
        /// </summary>
        public List<List<string>> GetProbeList(int SelIndex)
        {
            if (File.Exists(ProbeTempFilePath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(ProbeTempFilePath);

                XmlNode currentNode = doc.SelectSingleNode("/body/Status/Added");
                // This node is the probe working copy's NeedSave flag, set through
                // SetProbeLIstSaveFlag.
                XmlNode dpListNeedSave = doc.SelectSingleNode("/body/Status/NeedSave");
                if ((SelIndex < 0) && (currentNode.InnerText != "True") && dpListNeedSave.InnerText != "True")
                {
                    doc = null;
                    File.Delete(ProbeTempFilePath);
                    CreateProbeTemp();
                }
                else
                {
                    // Clearing Added in field and file means the next call with a negative index
                    // rebuilds unless NeedSave is still True.
                    _ProbeAdded = false;
                    currentNode.InnerText = "False";
                    doc.Save(ProbeTempFilePath);
                }
                if (doc != null)
                {
                    doc = null;
                }
            }
            else
            {
                CreateProbeTemp();
            }

            return GetProbeListTemp();
        }

        /// <summary>
        /// Returns one three-element list per probe item, type, serial and utilization text, in
        /// document order; for example probe P1 of type X used 4 times gives [X, P1, 4]. An empty
        /// Probes element gives an empty list.
        /// </summary>
        public List<List<string>> GetProbeListTemp()
        {
            int tempIndex = 0;
            string tempSN = "";
            string tempValue = "";
            string tempUtilisation = "";
            List<List<string>> probelist = new List<List<string>>();

            XmlDocument doc = new XmlDocument();
            doc.Load(ProbeTempFilePath);

            XmlNode sensors = doc.SelectSingleNode("/body/Probes");
            for (tempIndex = 0; tempIndex < sensors.ChildNodes.Count; tempIndex++)
            {
                tempSN = sensors.ChildNodes[tempIndex].Attributes["SN"].Value;

                // Lookups go by serial, so duplicate serials would report the first item's type
                // and utilization for each row.
                XmlNode currentNode = doc.SelectSingleNode("/body/Probes/Item[@SN='" + tempSN + "']/Type");
                XmlNode itemUtilization = doc.SelectSingleNode("/body/Probes/Item[@SN='" + tempSN + "']/Utilization");
                tempValue = currentNode.InnerText;
                tempUtilisation = itemUtilization.InnerText;
                probelist.Add(new List<string>());
                probelist[tempIndex].Add(tempValue);
                probelist[tempIndex].Add(tempSN);
                probelist[tempIndex].Add(tempUtilisation);
            }
            return probelist;
        }

        /// <summary>
        /// Probe setters write bool.ToString, matching the exact True comparisons in GetProbeList,
        /// and update the cached field after the save.
        /// </summary>
        public void ProbeTempAdd(bool SetValue)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ProbeTempFilePath);

            XmlNode currentNode = doc.SelectSingleNode("/body/Status/Added");
            currentNode.InnerText = SetValue.ToString();

            doc.Save(ProbeTempFilePath);
            _ProbeAdded = SetValue;
        }

        public void ProbeTempModified(bool SetValue)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ProbeTempFilePath);

            XmlNode currentNode = doc.SelectSingleNode("/body/Status/Modified");
            currentNode.InnerText = SetValue.ToString();

            doc.Save(ProbeTempFilePath);
            _ProbeModified = SetValue;
        }

        public void SetProbeLIstSaveFlag(bool SetValue)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ProbeTempFilePath);

            XmlNode currentNode = doc.SelectSingleNode("/body/Status/NeedSave");
            currentNode.InnerText = SetValue.ToString();

            doc.Save(ProbeTempFilePath);
            _ProbeNeedSave = SetValue;
        }

        /// <summary>
        /// Reads a probe's utilization from the working copy, not the main document. Returns 0 when
        /// no item has that serial, and the last match when serials repeat.
        /// </summary>
        public string GetProbeUtilization(string PorbeSN)
        {
            XmlDocument doc = new XmlDocument();
            int tempIndex;
            string Sel = "0";
            doc.Load(ProbeTempFilePath);
            string tempSNSel;
            XmlNode probes = doc.SelectSingleNode("/body/Probes");

            for (tempIndex = 0; tempIndex < probes.ChildNodes.Count; tempIndex++)
            {
                tempSNSel = probes.ChildNodes[tempIndex].Attributes["SN"].Value;
                if (tempSNSel == PorbeSN)
                {

                    XmlNode currentNode = doc.SelectSingleNode("/body/Probes/Item[@SN='" + tempSNSel + "']/Utilization");
                    Sel = currentNode.InnerText;
                }
            }
            return Sel;
        }

        /// <summary>
        /// Resets the count in the working copy only; the main document keeps its count until
        /// SaveProbes copies this one over. An unknown serial throws on the null node.
        /// </summary>
        public void ResetUtilization(string ProbeSN)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ProbeTempFilePath);
            XmlNode currentNode = doc.SelectSingleNode("/body/Probes/Item[@SN='" + ProbeSN + "']/Utilization");
            currentNode.InnerText = "0";
            doc.Save(ProbeTempFilePath);
        }

        /// <summary>
        /// Increments the count in the main document directly, not the working copy.
        /// Convert.ToInt16 accepts only -32768 to 32767, so text 4 becomes 5, while a stored 32767
        /// is written as 32768 and the next call throws OverflowException. An unknown serial throws
        /// on the null node.
        /// </summary>
        public void IncrementUtilization(string Probe)
        {
            int tempValue;
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            XmlNode currentNode = doc.SelectSingleNode("/body/DpBoxSettings/Probes/Item[@SN='" + Probe + "']/Utilization");
            tempValue = Convert.ToInt16(currentNode.InnerText);
            tempValue++;
            currentNode.InnerText = Convert.ToString(tempValue);
            doc.Save(Configuration);
        }

        /// <summary>
        /// Rewrites working copy probe SN1 in place as type Probe2 with serial SN2 and the given
        /// utilization, and records Probe2 and SN2 as the probe being edited. Probe1 is not read,
        /// and the cached probe fields are not updated here.
        /// </summary>
        public void ReplaceProbe(string Probe1, string SN1, string Probe2, string SN2, string Utilization)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ProbeTempFilePath);

            XmlNode currentNode = doc.SelectSingleNode("/body/Status/Probe");
            currentNode.Attributes["SN"].Value = SN2;
            currentNode.InnerText = Probe2;

            XmlNode nodeProbe = doc.SelectSingleNode("/body/Probes/Item[@SN='" + SN1 + "']");
            XmlNode nodeType = doc.SelectSingleNode("/body/Probes/Item[@SN='" + SN1 + "']/Type");
            nodeType.InnerText = Probe2;
            XmlNode nodeUti = doc.SelectSingleNode("/body/Probes/Item[@SN='" + SN1 + "']/Utilization");
            nodeUti.InnerText = Utilization;
            // The SN attribute changes last because the lookups above key on SN1.
            nodeProbe.Attributes["SN"].Value = SN2;
            doc.Save(ProbeTempFilePath);
        }

        /// <summary>
        /// Returns false when any probe in the working copy already has this serial; the comparison
        /// is exact and case-sensitive.
        /// </summary>
        public bool UniqueSerialNumProbe(string SerialNumber)
        {
            int tempIndex;
            bool isUnique = true;

            XmlDocument docT = new XmlDocument();
            docT.Load(ProbeTempFilePath);

            XmlNode probes = docT.SelectSingleNode("/body/Probes");

            for (tempIndex = 0; tempIndex < probes.ChildNodes.Count; tempIndex++)
            {
                if (probes.ChildNodes[tempIndex].Attributes["SN"].Value == SerialNumber)
                {
                    isUnique = false;
                }
            }
            return isUnique;
        }

        /// <summary>
        /// Appends a probe with utilization 0 to the working copy without a duplicate check or a
        /// Status change.
        /// </summary>
        public void AddProbeToTempList(string Probe, string SerialNum)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ProbeTempFilePath);
            XmlNode sensors = doc.SelectSingleNode("/body/Probes");

            XmlElement item1 = doc.CreateElement(string.Empty, "Item", string.Empty);
            item1.SetAttribute("SN", SerialNum);

            XmlElement type1 = doc.CreateElement(string.Empty, "Type", string.Empty);
            XmlText ttype1 = doc.CreateTextNode(Probe);
            type1.AppendChild(ttype1);
            item1.AppendChild(type1);

            XmlElement utilisation1 = doc.CreateElement(string.Empty, "Utilization", string.Empty);
            XmlText tUtilisation = doc.CreateTextNode("0");
            utilisation1.AppendChild(tUtilisation);
            item1.AppendChild(utilisation1);

            sensors.AppendChild(item1);
            doc.Save(ProbeTempFilePath);
        }

        /// <summary>
        /// Records which probe is being edited in both the working copy and the cached fields; the
        /// Status/Probe element must already carry an SN attribute.
        /// </summary>
        public void SetProbe(string Probe, string SerialN)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ProbeTempFilePath);

            XmlNode currentNode = doc.SelectSingleNode("/body/Status/Probe");
            currentNode.Attributes["SN"].Value = SerialN;
            currentNode.InnerText = Probe;

            doc.Save(ProbeTempFilePath);
            _ProbeType = Probe;
            _ProbeSN = SerialN;
        }

        /// <summary>
        /// Removes the working copy probe with the given serial; an unknown serial makes
        /// SelectSingleNode return null and the ParentNode access throws.
        /// </summary>
        public void DelTempProbe(string SerialN)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ProbeTempFilePath);
            XmlNode currentNode = doc.SelectSingleNode("/body/Probes/Item[@SN='" + SerialN + "']");
            currentNode.ParentNode.RemoveChild(currentNode);
            doc.Save(ProbeTempFilePath);
        }

        /// <summary>
        /// Same rebuild as SaveDpSensors for probes: the list is cleared and saved, then the main
        /// document is reloaded and refilled from the working copy with only CurrentSNSelected
        /// marked Selected. Utilization is copied from the working copy, so counts that
        /// IncrementUtilization wrote to the main document after the copy was built are replaced.
        /// </summary>
        public void SaveProbes(string CurrentSNSelected = "None")
        {
            // Clearing happens before docX is loaded, so the loaded document already has an empty
            // Probes element and the copies are not appended to old items.
            DeleteAllProbes();
            XmlDocument docX = new XmlDocument();
            XmlDocument docT = new XmlDocument();
            int tempIndex = 0;
            docX.Load(Configuration);
            docT.Load(ProbeTempFilePath);
            string ProbeType;
            string ProbeSN;
            string Selected;

            XmlNode probes = docT.SelectSingleNode("/body/Probes");
            XmlNode probes2 = docX.SelectSingleNode("/body/DpBoxSettings/Probes");

            for (tempIndex = 0; tempIndex < probes.ChildNodes.Count; tempIndex++)
            {
                ProbeSN = probes.ChildNodes[tempIndex].Attributes["SN"].Value;

                XmlNode currentNode = docT.SelectSingleNode("/body/Probes/Item[@SN='" + ProbeSN + "']/Type");
                ProbeType = currentNode.InnerText;

                XmlNode itemUtilization = docT.SelectSingleNode("/body/Probes/Item[@SN='" + ProbeSN + "']/Utilization");

                //create Items
                XmlElement Item1 = docX.CreateElement(string.Empty, "Item", string.Empty);
                Item1.SetAttribute("SN", ProbeSN);

                if (CurrentSNSelected == ProbeSN)
                {
                    Selected = "True";
                }
                else
                {
                    Selected = "False";
                }

                Item1.SetAttribute("Selected", Selected);

                XmlElement Type1 = docX.CreateElement(string.Empty, "Type", string.Empty);
                XmlText ttype1 = docX.CreateTextNode(ProbeType);
                Type1.AppendChild(ttype1);
                Item1.AppendChild(Type1);

                // Utilization text is copied unchanged, including any value ResetUtilization or
                // ReplaceProbe wrote to the working copy.
                XmlElement Utilization1 = docX.CreateElement(string.Empty, "Utilization", string.Empty);
                XmlText tUtilization1 = docX.CreateTextNode(itemUtilization.InnerText);
                Utilization1.AppendChild(tUtilization1);
                Item1.AppendChild(Utilization1);

                probes2.AppendChild(Item1);

                Item1 = null;
                Type1 = null;
                ttype1 = null;

            }
            // The selection is written together with the list, so no separate SetSelectedProbe
            // call is needed after saving.
            docX.Save(Configuration);
        }

        /// <summary>
        /// RemoveAll drops every child and attribute of Probes, and the emptied document is saved
        /// at once.
        /// </summary>
        private void DeleteAllProbes()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            XmlNode nodeSensors = doc.SelectSingleNode("/body/DpBoxSettings/Probes");
            nodeSensors.RemoveAll();
            doc.Save(Configuration);
        }

        /// <summary>
        /// Marks only probe SN as Selected and clears every other; an unknown SN leaves no probe
        /// selected.
        /// </summary>
        public void SetSelectedProbe(string SN)
        {
            int tempIndex;
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            //Get Probes node
            XmlNode sensors = doc.SelectSingleNode("/body/DpBoxSettings/Probes");

            for (tempIndex = 0; tempIndex < sensors.ChildNodes.Count; tempIndex++)
            {
                if (sensors.ChildNodes[tempIndex].Attributes["SN"].Value == SN)
                {
                    sensors.ChildNodes[tempIndex].Attributes["Selected"].Value = "True";
                }
                else
                {
                    sensors.ChildNodes[tempIndex].Attributes["Selected"].Value = "False";
                }

            }
            doc.Save(Configuration);
        }

        /// <summary>
        /// Returns the serial of the last probe marked Selected, or None when none is.
        /// </summary>
        public string GetSelectedProbe()
        {
            string Sel = "None";
            int tempIndex;
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            //Get Probes node
            XmlNode sensors = doc.SelectSingleNode("/body/DpBoxSettings/Probes");

            for (tempIndex = 0; tempIndex < sensors.ChildNodes.Count; tempIndex++)
            {
                if (sensors.ChildNodes[tempIndex].Attributes["Selected"].Value == "True")
                {
                    Sel = sensors.ChildNodes[tempIndex].Attributes["SN"].Value;
                }
            }
            return Sel;
        }
        /// <summary>
        /// Returns the Type of the last probe marked Selected, or None, reading everything from one
        /// loaded document.
        /// </summary>
        public string GetSelectedProbeType()
        {
            string Sel = "None";
            string SN = "None";
            int tempIndex;
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            //Get Probes node
            XmlNode sensors = doc.SelectSingleNode("/body/DpBoxSettings/Probes");

            for (tempIndex = 0; tempIndex < sensors.ChildNodes.Count; tempIndex++)
            {
                if (sensors.ChildNodes[tempIndex].Attributes["Selected"].Value == "True")
                {
                    SN = sensors.ChildNodes[tempIndex].Attributes["SN"].Value;
                    XmlNode currentNode = doc.SelectSingleNode("/body/DpBoxSettings/Probes/Item[@SN='" + SN + "']/Type");
                    Sel = currentNode.InnerText;
                }
            }
            return Sel;
        }
        /// <summary>
        /// Sets Selected to False on every probe item; each item needs the attribute, which
        /// SaveProbes always writes, or the access throws.
        /// </summary>
        public void UnSelectAllProbe()
        {

            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            //Get Probes node
            XmlNode sensors = doc.SelectSingleNode("/body/DpBoxSettings/Probes");

            for (int idx = 0; idx < sensors.ChildNodes.Count; idx++)
            {
                sensors.ChildNodes[idx].Attributes["Selected"].Value = "False";
            }
            doc.Save(Configuration);
        }
        #endregion
        #region "Get Set Date And Time Values"
        /// <summary>
        /// Loads the date and time settings into the cached fields as stored, so a month written by
        /// the template reads back as 3 rather than 03.
        /// </summary>
        public void GetDateNTimeValues()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);

            XmlNode nodeye = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DateAndTime/Year");
            _DnTYear = nodeye.InnerText;

            XmlNode nodemn = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DateAndTime/Month");
            _DnTMonth = nodemn.InnerText;

            XmlNode nodeda = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DateAndTime/Day");
            _DnTDay = nodeda.InnerText;

            XmlNode nodeho = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DateAndTime/Hour");
            _DnTHour = nodeho.InnerText;

            XmlNode nodemi = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DateAndTime/Minute");
            _DnTMinute = nodemi.InnerText;

            XmlNode nodede = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DateAndTime/Default");
            // Only the exact text True sets the default flag; any other text, including true in
            // lower case, gives false.
            if (nodede.InnerText == "True")
            {
                _DateNTimeDefault = true;
            }
            else
            {
                _DateNTimeDefault = false;
            }
        }

        /// <summary>
        /// Writes the five values exactly as given, with no validation or padding, and leaves the
        /// Default flag as it is; SetDateNTimeDefault changes that separately.
        /// </summary>
        public void SetDateNTimeValues(string Year, string Month, string Day, string Hour, string Minute)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);

            XmlNode nodeye = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DateAndTime/Year");
            nodeye.InnerText = Year;

            XmlNode nodemn = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DateAndTime/Month");
            nodemn.InnerText = Month;

            XmlNode nodeda = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DateAndTime/Day");
            nodeda.InnerText = Day;

            XmlNode nodeho = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DateAndTime/Hour");
            nodeho.InnerText = Hour;

            XmlNode nodemi = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DateAndTime/Minute");
            nodemi.InnerText = Minute;

            doc.Save(Configuration);
        }

        /// <summary>
        /// bool.ToString writes True or False, which matches the exact comparison in
        /// GetDateNTimeValues.
        /// </summary>
        public void SetDateNTimeDefault(bool Default)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);

            XmlNode nodede = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DateAndTime/Default");
            nodede.InnerText = Default.ToString();

            doc.Save(Configuration);
        }
        #endregion
        #region"Set Language"
        /// <summary>
        /// Returns the id of the last language marked Selected, or an empty string when none is
        /// marked.
        /// </summary>
        public string GetLanguageId()
        {
            string lang = "";
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            XmlNode nodeL = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/Languages");

            for (int tempIndex = 0; tempIndex < nodeL.ChildNodes.Count; tempIndex++)
            {
                if (nodeL.ChildNodes[tempIndex].Attributes["Selected"].Value == "True")
                {
                    lang = nodeL.ChildNodes[tempIndex].Attributes["id"].Value;
                }
            }
            return lang;
        }

        /// <summary>
        /// Returns the stored display name of the selected language, which SetLanguageId may have
        /// rewritten into the chosen language.
        /// </summary>
        public string GetLanguageName()
        {
            string lang = "";
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            XmlNode nodeL = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/Languages");

            for (int tempIndex = 0; tempIndex < nodeL.ChildNodes.Count; tempIndex++)
            {
                if (nodeL.ChildNodes[tempIndex].Attributes["Selected"].Value == "True")
                {
                    lang = nodeL.ChildNodes[tempIndex].InnerText;
                }
            }
            return lang;
        }

        /// <summary>
        /// Selects the language whose id equals LanguageId and rewrites the item names in that
        /// language. Each resource string is expected to hold one name per language separated by
        /// semicolons; GetLanguageString picks the entry at position LanguageId, and the three
        /// picks are joined and split again. Example: LanguageId 1 takes entry 1 of each of the
        /// three name strings and writes them to the first, second and third Item.
        /// </summary>
        public void SetLanguageId(string LanguageId, Activity Currentext)
        {
            string TestBool;
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            string[] langName;
            // Convert.ToInt16 throws for a non-numeric id, and each resource string needs at least
            // LanguageId plus one entries or GetLanguageString throws IndexOutOfRangeException.
            string text = GetLanguageString(Convert.ToInt16(LanguageId), Currentext.GetString(Resource.String.Englishlang)) + ";" + GetLanguageString(Convert.ToInt16(LanguageId), Currentext.GetString(Resource.String.Frenchlang)) + ";" + GetLanguageString(Convert.ToInt16(LanguageId), Currentext.GetString(Resource.String.Spanishlang));
            langName = text.Split(';');

            XmlNode nodeL = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/Languages");
            for (int tempIndex = 0; tempIndex < nodeL.ChildNodes.Count; tempIndex++)
            {
                // Selection compares the id attribute as text, so 1 matches but 01 does not.
                if (nodeL.ChildNodes[tempIndex].Attributes["id"].Value == LanguageId)
                {
                    TestBool = "True";
                }
                else
                {
                    TestBool = "False";
                }
                nodeL.ChildNodes[tempIndex].Attributes["Selected"].Value = TestBool;
                // Names are assigned by child position, so Languages must hold no more than three
                // items, in English, French, Spanish order, and no picked name may itself contain
                // a semicolon.
                nodeL.ChildNodes[tempIndex].InnerText = langName[tempIndex];
            }
            doc.Save(Configuration);
        }

        /// <summary>
        /// Returns the stored display names in document order, so a list position equals the id the
        /// template gave that item.
        /// </summary>
        public List<string> GetLanguagesList()
        {
            List<string> test = new List<string>();
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            XmlNode nodeL = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/Languages");

            for (int tempIndex = 0; tempIndex < nodeL.ChildNodes.Count; tempIndex++)
            {
                test.Add(nodeL.ChildNodes[tempIndex].InnerText);
            }
            return test;
        }

        /// <summary>
        /// Splits a semicolon-separated string and returns the part at LanguageId; for example
        /// a;b;c with id 2 gives c, and an id past the last part throws IndexOutOfRangeException.
        /// </summary>
        public string GetLanguageString(int LanguageId, string LanguageString)
        {
            string[] langName;
            string text = LanguageString;
            langName = text.Split(';');
            return langName[LanguageId];
        }
        #endregion

        #region "Get Set Calibration Type"
        /// <summary>
        /// DMP reads DMPCalibrationType; every other instrument, including the TEXAM default, reads
        /// CalibrationType.
        /// </summary>
        public string GetCalibrationType(string InstrumentType = "TEXAM")
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            XmlNode calType;
            if (InstrumentType == "DMP")
            {
                calType = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DMPCalibrationType");
            }
            else
            {
                calType = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/CalibrationType");
            }
            
            return calType.InnerText.ToString();
        }

        /// <summary>
        /// Uses the same DMP-or-general split as GetCalibrationType and stores any text without
        /// checking it.
        /// </summary>
        public void SetCalibrationType(string CalibrationType, string InstrumentType = "TEXAM")
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);
            XmlNode calType;
            if (InstrumentType == "DMP")
            {
                calType = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DMPCalibrationType");
            }
            else
            {
                calType = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/CalibrationType");
            }

            calType.InnerText = CalibrationType;
            doc.Save(Configuration);
        }
        #endregion

        #region "Get Set Calibration and Test timer"
        /// <summary>
        /// int.Parse throws FormatException if the stored text is not a plain integer, which
        /// SetCalTimerValue does not prevent because it stores any string.
        /// </summary>
        public int GetCalTimerValue()
        {
            int timerValue;
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);

            XmlNode nodeye = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/CalTimer");

            timerValue = int.Parse(nodeye.InnerText);
            return timerValue;
        }

        /// <summary>
        /// Stores TimerValue as given; GetCalTimerValue later parses it.
        /// </summary>
        public void SetCalTimerValue(string TimerValue)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);

            XmlNode nodeye = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/CalTimer");
            nodeye.InnerText = TimerValue;
            doc.Save(Configuration);
        }

        /// <summary>
        /// Same parse rule as GetCalTimerValue, for the test timer.
        /// </summary>
        public int GetTestTimerValue()
        {
            int timerValue;
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);

            XmlNode nodeye = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/TestTimer");

            timerValue = int.Parse(nodeye.InnerText);
            return timerValue;
        }

        /// <summary>
        /// Stores TimerValue as given; GetTestTimerValue later parses it.
        /// </summary>
        public void SetTestTimerValue(string TimerValue)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);

            XmlNode nodeye = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/TestTimer");
            nodeye.InnerText = TimerValue;
            doc.Save(Configuration);
        }

        /// <summary>
        /// Example: Calibration true and Contact false resolve to DMPTimer/Calibration/Timer.
        /// </summary>
        public void SetDMPTimer(bool Calibration, bool Contact, string TimerValue)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);

            XmlNode nodeye = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DMPTimer/" + SetDMPXmlPath(Calibration, Contact));
            nodeye.InnerText = TimerValue;
            doc.Save(Configuration);
        }

        /// <summary>
        /// Parses the element found by SetDMPXmlPath; non-integer text throws FormatException.
        /// </summary>
        public int GetDMPTimer(bool Calibration, bool Contact)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);

            XmlNode nodeye = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/DMPTimer/" + SetDMPXmlPath(Calibration, Contact));
            return int.Parse(nodeye.InnerText);
        }

        /// <summary>
        /// Example: Calibration false and LevelNumber 1 resolve to Burst/Test/Level1; any level
        /// other than 1 selects Level2.
        /// </summary>
        public void SetDMPBurstAlarm(bool Calibration, int LevelNumber, string Value)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);

            XmlNode nodeye = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/Burst/" + SetDMPBurstXmlPath(Calibration, LevelNumber));
            nodeye.InnerText = Value;
            doc.Save(Configuration);
        }

        /// <summary>
        /// Parses the burst level value with int.Parse, so the stored text must be an integer.
        /// </summary>
        public int GetDMPBurstAlarm(bool Calibration, int LevelNumber)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Configuration);

            XmlNode nodeye = doc.SelectSingleNode("/body/DpBoxSettings/AppMainSettings/Burst/" + SetDMPBurstXmlPath(Calibration, LevelNumber));
            return int.Parse(nodeye.InnerText);
        }

        /// <summary>
        /// Builds Calibration/ or Test/ followed by Level1 for LevelNumber 1 and Level2 for any
        /// other value, including 0 or 3.
        /// </summary>
        public string SetDMPBurstXmlPath(bool Calibration, int LevelNumber)
        {
            string path = "";
            if (Calibration)
            {
                path = "Calibration/";
            }
            else
            {
                path = "Test/";
            }

            if (LevelNumber == 1)
            {
                path = path + "Level1";
            }
            else
            {
                path = path + "Level2";
            }

            return path;
        }

        /// <summary>
        /// Builds Calibration/ or Test/ followed by ContactTimer or Timer; the four combinations
        /// match the four elements of the template's DMPTimer block.
        /// </summary>
        private string SetDMPXmlPath(bool Calibration, bool Contact)
        {
            string path = "";
            if (Calibration)
            {
                path = "Calibration/";
            }
            else
            {
                path = "Test/";
            }

            if (Contact)
            {
                path = path + "ContactTimer";
            }
            else
            {
                path = path + "Timer";
            }

            return path;
        }
        #endregion

        #region "FieldCalID and field test ID"
        /// <summary>
        /// Writes a document holding only body and an empty element named RootName. The ID methods
        /// select /body/FieldCalId or /body/FieldTestId, so RootName must be one of those names.
        /// </summary>
        private void CreateTemplateFieldCalNtestId(string Path, string RootName)
        {
            XmlDocument doc = new XmlDocument();

            // Create the required node: create the XML declaration (first line that defines XML version and encoding) and append it to XML document
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement root = doc.DocumentElement;
            doc.InsertBefore(xmldecl, root);

            //Create main node
            XmlElement body = doc.CreateElement(string.Empty, "body", string.Empty);
            doc.AppendChild(body);
            //Create RootName child node
            XmlElement FieldCalId = doc.CreateElement(string.Empty, RootName, string.Empty);
            body.AppendChild(FieldCalId);
            doc.Save(Path);
        }

        /// <summary>
        /// Appends a calibration record with Id CalID and children ID, OD, TL, Operator, Note,
        /// Sensor, Probe and Index, in that order. No check is made for an existing Id or sensor
        /// and probe pair; FieldCalIdIsUnique removes records with a given Id. Note defaults to
        /// None here but to an empty string in UpDateFieldCalID.
        /// </summary>
        public void CreateFieldCalID(string Sensor, string Probe, string CalID, string IDmm, string ODmm, string TLm,
                                    string Operator, string FielCalIndx, string Note = "None")
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldCalId);
            XmlNode nodeFieldCalId = doc.SelectSingleNode("/body/FieldCalId");
            ///iteam element
            XmlElement ItemId = doc.CreateElement(string.Empty, "Item", string.Empty);
            ItemId.SetAttribute("Id", CalID);
            //iteam Id element child
            XmlElement IdEle2 = doc.CreateElement(string.Empty, "ID", string.Empty);
            XmlText IdEle3 = doc.CreateTextNode(IDmm);
            IdEle2.AppendChild(IdEle3);
            ItemId.AppendChild(IdEle2);
            //iteam OD element child
            XmlElement OdEle2 = doc.CreateElement(string.Empty, "OD", string.Empty);
            XmlText OdEle3 = doc.CreateTextNode(ODmm);
            OdEle2.AppendChild(OdEle3);
            ItemId.AppendChild(OdEle2);
            //iteam TL element child
            XmlElement TlEle2 = doc.CreateElement(string.Empty, "TL", string.Empty);
            XmlText TlEle3 = doc.CreateTextNode(TLm);
            TlEle2.AppendChild(TlEle3);
            ItemId.AppendChild(TlEle2);
            //iteam operator element child
            XmlElement OpEle2 = doc.CreateElement(string.Empty, "Operator", string.Empty);
            XmlText OpEle3 = doc.CreateTextNode(Operator);
            OpEle2.AppendChild(OpEle3);
            ItemId.AppendChild(OpEle2);
            //iteam note element child
            XmlElement NoEle2 = doc.CreateElement(string.Empty, "Note", string.Empty);
            XmlText NoEle3 = doc.CreateTextNode(Note);
            NoEle2.AppendChild(NoEle3);
            ItemId.AppendChild(NoEle2);
            //iteam Sensor element child
            XmlElement SnEle2 = doc.CreateElement(string.Empty, "Sensor", string.Empty);
            XmlText SnEle3 = doc.CreateTextNode(Sensor);
            SnEle2.AppendChild(SnEle3);
            ItemId.AppendChild(SnEle2);
            //iteam Probe element child
            XmlElement PoEle2 = doc.CreateElement(string.Empty, "Probe", string.Empty);
            XmlText PoEle3 = doc.CreateTextNode(Probe);
            PoEle2.AppendChild(PoEle3);
            ItemId.AppendChild(PoEle2);
            //iteam index element child
            XmlElement ipEle2 = doc.CreateElement(string.Empty, "Index", string.Empty);
            XmlText ipEle3 = doc.CreateTextNode(FielCalIndx);
            ipEle2.AppendChild(ipEle3);
            ItemId.AppendChild(ipEle2);

            nodeFieldCalId.AppendChild(ItemId);

            doc.Save(FileFieldCalId);
        }

        /// <summary>
        /// Updates each record whose Sensor and Probe texts equal the currently selected sensor and
        /// probe serials, writing the sizes, operator and note and renaming its Id to CalID;
        /// Sensor, Probe and Index stay as they are. The file is saved after each match and not at
        /// all when nothing matches.
        /// </summary>
        public void UpDateFieldCalID(string CalID, string IDmm, string ODmm, string TLm,
                                    string Operator, string Note = "")
        {
            bool TestCondition = false;
            int tempIndex;
            // GetSelectedDP refreshes the cached coefficient fields as a side effect.
            string BaseId = GetSelectedDP();
            string ProbeId = GetSelectedProbe();
            string SensorType = GetSelectedDPType();
            string currentSelId;

            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldCalId);
            XmlNode AddItem = doc.SelectSingleNode("/body/FieldCalId");

            for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
            {
                currentSelId = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;

                // The variable currentProbe holds the Sensor child and currentSensor the Probe
                // child, and the test compares them crosswise, so the match is Sensor against the
                // sensor serial and Probe against the probe serial.
                XmlNode currentProbe = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Sensor");
                XmlNode currentSensor = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Probe");

                if ((currentProbe.InnerText == BaseId) && (currentSensor.InnerText == ProbeId))
                {
                    TestCondition = true;
                }
                if (TestCondition)
                {
                    TestCondition = false;
                    // Lookups use the old Id, which is why the rename waits until every field is
                    // written; if two records share that Id, the first one's fields are the ones
                    // changed.
                    XmlNode nodeId = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/ID");
                    nodeId.InnerText = IDmm;

                    XmlNode nodeOd = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/OD");
                    nodeOd.InnerText = ODmm;

                    XmlNode nodeTl = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/TL");
                    nodeTl.InnerText = TLm;

                    XmlNode nodeOp = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Operator");
                    nodeOp.InnerText = Operator;

                    XmlNode nodeNote = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Note");
                    nodeNote.InnerText = Note;

                    // The rename goes through the node found by position, not by Id, so it changes
                    // this record even when another shares its old Id.
                    AddItem.ChildNodes[tempIndex].Attributes["Id"].Value = CalID;

                    doc.Save(FileFieldCalId);
                }
            }
        }
        /// <summary>
        /// Reports whether any calibration record matches the selected sensor and probe serials. No
        /// selected sensor gives false, and a record lacking a Probe or Sensor child makes the loop
        /// throw, which the catch turns into false. Load sits outside the try, so a missing file
        /// throws to the caller.
        /// </summary>
        public bool FieldCalIDExist()
        {
            bool TestExist = false;
            int tempIndex;
            string BaseId = GetSelectedDP();
            string ProbeId = GetSelectedProbe();
            string SensorType = GetSelectedDPType();
            string currentSelId;
            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldCalId);
            if (BaseId == "None")
            {
                TestExist = false;
            }
            else
            {
                try
                {
                    XmlNode AddItem = doc.SelectSingleNode("/body/FieldCalId");
                    for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
                    {
                        currentSelId = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;

                        XmlNode currentProbe = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Probe");
                        XmlNode currentSensor = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Sensor");

                        if ((currentProbe.InnerText == ProbeId) && (currentSensor.InnerText == BaseId))
                        {
                            TestExist = true;
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }

            return TestExist;
        }

        /// <summary>
        /// Returns the fields of each matching record one after another as a flat list: Id, ID, OD,
        /// TL, Operator and Note, six strings per record. One match gives six entries, two give
        /// twelve, none gives an empty list; Index, Sensor and Probe are not included.
        /// </summary>
        public List<string> GetFieldCalID(string Sensor, string Probe)
        {
            List<string> testList = new List<string>();

            XmlNode currentSensor;
            XmlNode currentProbe;
            string currentSelId;
            int tempIndex;
            string instType = GetSelectedDPType();

            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldCalId);
            XmlNode AddItem = doc.SelectSingleNode("/body/FieldCalId");

            for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
            {
                currentSelId = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;
                currentSensor = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Sensor");
                currentProbe = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Probe");

                if ((currentSensor.InnerText == Sensor) && (currentProbe.InnerText == Probe))
                {
                    testList.Add(AddItem.ChildNodes[tempIndex].Attributes["Id"].Value);

                    XmlNode nodeId = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/ID");
                    testList.Add(nodeId.InnerText);

                    XmlNode nodeOd = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/OD");
                    testList.Add(nodeOd.InnerText);

                    XmlNode nodeTl = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/TL");
                    testList.Add(nodeTl.InnerText);

                    XmlNode nodeOp = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Operator");
                    testList.Add(nodeOp.InnerText);

                    XmlNode nodeNote = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Note");
                    testList.Add(nodeNote.InnerText);
                }
            }
            return testList;
        }

        /// <summary>
        /// Returns the Id of the last record matching the sensor and probe, or None. With
        /// WithIndexValue it appends an underscore and the index padded to three digits, for
        /// example Id CAL with Index 7 gives CAL_007.
        /// </summary>
        public string GetFieldCalIDName(string Sensor, string Probe, bool WithIndexValue = false)
        {
            XmlNode currentSensor;
            XmlNode currentProbe;
            string currentSelId;
            string Selected = "None";
            int tempIndex;

            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldCalId);
            XmlNode AddItem = doc.SelectSingleNode("/body/FieldCalId");

            for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
            {
                currentSelId = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;
                currentSensor = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Sensor");
                currentProbe = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Probe");

                if ((currentSensor.InnerText == Sensor) && (currentProbe.InnerText == Probe))
                {
                    Selected = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;
                    if (WithIndexValue)
                    {
                        XmlNode currentindex = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Index");
                        Selected = Selected + "_" + FormatFieldTestIndex(currentindex.InnerText);
                    }
                }
            }

            return Selected;
        }

        /// <summary>
        /// Adds one to the Index of each record matching the sensor and probe. Convert.ToInt16
        /// parses only up to 32767, so a stored 32767 becomes 32768 and the next call throws
        /// OverflowException. The file is saved even when nothing matched.
        /// </summary>
        public void IncrementCalIndex(string Sensor, string Probe)
        {
            XmlNode currentSensor;
            XmlNode currentProbe;
            string currentSelId;
            int tempIndex, tempValue;

            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldCalId);
            XmlNode AddItem = doc.SelectSingleNode("/body/FieldCalId");

            for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
            {
                currentSelId = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;
                currentSensor = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Sensor");
                currentProbe = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Probe");

                if ((currentSensor.InnerText == Sensor) && (currentProbe.InnerText == Probe))
                {

                    XmlNode currentindex = currentProbe = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Index");
                    tempValue = Convert.ToInt16(currentindex.InnerText);
                    tempValue++;

                    currentindex.InnerText = tempValue.ToString();
                }
            }

            doc.Save(FileFieldCalId);
        }

        /// <summary>
        /// Sets Index of each matching record to CalIndex, default 1, with no validation, and saves
        /// even when nothing matched.
        /// </summary>
        public void ResetCalIndex(string Sensor, string Probe, string CalIndex = "1")
        {
            XmlNode currentSensor;
            XmlNode currentProbe;
            string currentSelId;
            int tempIndex;

            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldCalId);
            XmlNode AddItem = doc.SelectSingleNode("/body/FieldCalId");

            for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
            {
                currentSelId = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;
                currentSensor = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Sensor");
                currentProbe = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Probe");

                if ((currentSensor.InnerText == Sensor) && (currentProbe.InnerText == Probe))
                {

                    XmlNode currentindex = currentProbe = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + currentSelId + "']/Index");

                    currentindex.InnerText = CalIndex;
                }
            }

            doc.Save(FileFieldCalId);
        }

        /// <summary>
        /// Returns nothing: it removes records whose Id equals CalIdName exactly, so calling it
        /// before CreateFieldCalID keeps a single record for a name that had one before.
        /// </summary>
        public void FieldCalIdIsUnique(string CalIdName)
        {
            int tempIndex;
            string NameID = "";

            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldCalId);
            XmlNode AddItem = doc.SelectSingleNode("/body/FieldCalId");

            for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
            {
                NameID = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;
                if (NameID == CalIdName)
                {
                    XmlNode currentNode = doc.SelectSingleNode("/body/FieldCalId/Item[@Id='" + NameID + "']");
                    currentNode.ParentNode.RemoveChild(currentNode);
                }
            }
            doc.Save(FileFieldCalId);
        }

        /// <summary>
        /// Same lookup as GetFieldCalIDName, applied to the field test records: the last match's
        /// Id, optionally followed by an underscore and the three-digit index, or None.
        /// </summary>
        public string GetFieldTestIDName(string Sensor, string Probe, bool WithIndexValue = false)
        {
            XmlNode currentSensor;
            XmlNode currentProbe;
            string currentSelId;
            string Selected = "None";
            int tempIndex;

            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldTestId);
            XmlNode AddItem = doc.SelectSingleNode("/body/FieldTestId");

            for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
            {
                currentSelId = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;
                currentSensor = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Sensor");
                currentProbe = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Probe");

                if ((currentSensor.InnerText == Sensor) && (currentProbe.InnerText == Probe))
                {
                    Selected = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;
                    if (WithIndexValue)
                    {
                        XmlNode currentindex = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Index");
                        Selected = Selected + "_" + FormatFieldTestIndex(currentindex.InnerText);
                    }
                }
            }

            return Selected;
        }

        /// <summary>
        /// Appends a test record with Id TestID, the given values in a fixed child order, and Index
        /// 1. TimeContact is written only when ContactTimer is not 0, so only such records can
        /// later have a contact time updated or read.
        /// </summary>
        public void CreateFieldTestID(string Sensor, string Probe, string TestID, string ProjectName, string Location,
                                    string TestDate, string Instrument, string ProbeType, string TubeLenght, string TestDepth,
                                    string HeighAboveGnd, string Fluid, string TimeInt, string MesureUNit, string CompNoperator,
                                    string Note, string ContactTimer = "0")
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldTestId);
            XmlNode nodeFieldTestId = doc.SelectSingleNode("/body/FieldTestId");
            ///iteam element
            XmlElement ItemId = doc.CreateElement(string.Empty, "Item", string.Empty);
            ItemId.SetAttribute("Id", TestID);
            //item Sensor element child
            XmlElement IdEle2 = doc.CreateElement(string.Empty, "Sensor", string.Empty);
            XmlText IdEle3 = doc.CreateTextNode(Sensor);
            IdEle2.AppendChild(IdEle3);
            ItemId.AppendChild(IdEle2);
            //item Probe element child
            XmlElement OdEle2 = doc.CreateElement(string.Empty, "Probe", string.Empty);
            XmlText OdEle3 = doc.CreateTextNode(Probe);
            OdEle2.AppendChild(OdEle3);
            ItemId.AppendChild(OdEle2);
            //item ProjectName element child
            XmlElement TlEle2 = doc.CreateElement(string.Empty, "ProjectName", string.Empty);
            XmlText TlEle3 = doc.CreateTextNode(ProjectName);
            TlEle2.AppendChild(TlEle3);
            ItemId.AppendChild(TlEle2);
            //item Location element child
            XmlElement OpEle2 = doc.CreateElement(string.Empty, "Location", string.Empty);
            XmlText OpEle3 = doc.CreateTextNode(Location);
            OpEle2.AppendChild(OpEle3);
            ItemId.AppendChild(OpEle2);
            //item TestDate element child
            XmlElement NoEle2 = doc.CreateElement(string.Empty, "TestDate", string.Empty);
            XmlText NoEle3 = doc.CreateTextNode(TestDate);
            NoEle2.AppendChild(NoEle3);
            ItemId.AppendChild(NoEle2);
            //item Instrument element child
            XmlElement SnEle2 = doc.CreateElement(string.Empty, "Instrument", string.Empty);
            XmlText SnEle3 = doc.CreateTextNode(Instrument);
            SnEle2.AppendChild(SnEle3);
            ItemId.AppendChild(SnEle2);
            //item ProbeType element child
            XmlElement PoEle2 = doc.CreateElement(string.Empty, "ProbeType", string.Empty);
            XmlText PoEle3 = doc.CreateTextNode(ProbeType);
            PoEle2.AppendChild(PoEle3);
            ItemId.AppendChild(PoEle2);
            //item TubeLenght element child
            XmlElement ipEle2 = doc.CreateElement(string.Empty, "TubeLenght", string.Empty);
            XmlText ipEle3 = doc.CreateTextNode(TubeLenght);
            ipEle2.AppendChild(ipEle3);
            ItemId.AppendChild(ipEle2);

            XmlElement pjName = doc.CreateElement(string.Empty, "TestDepth", string.Empty);
            XmlText pktName = doc.CreateTextNode(TestDepth);
            pjName.AppendChild(pktName);
            ItemId.AppendChild(pjName);

            XmlElement hgtag = doc.CreateElement(string.Empty, "HeighAboveGnd", string.Empty);
            XmlText gutag = doc.CreateTextNode(HeighAboveGnd);
            hgtag.AppendChild(gutag);
            ItemId.AppendChild(hgtag);

            XmlElement flu1 = doc.CreateElement(string.Empty, "Fluid", string.Empty);
            XmlText flu2 = doc.CreateTextNode(Fluid);
            flu1.AppendChild(flu2);
            ItemId.AppendChild(flu1);
            // The test compares text, so a ContactTimer of 00 or 0.0 still counts as set.
            if (ContactTimer != "0")
            {
                XmlElement ctm1 = doc.CreateElement(string.Empty, "TimeContact", string.Empty);
                XmlText ctm2 = doc.CreateTextNode(ContactTimer);
                ctm1.AppendChild(ctm2);
                ItemId.AppendChild(ctm1);
            }

            XmlElement tim1 = doc.CreateElement(string.Empty, "TimeInt", string.Empty);
            XmlText tim2 = doc.CreateTextNode(TimeInt);
            tim1.AppendChild(tim2);
            ItemId.AppendChild(tim1);

            XmlElement mun1 = doc.CreateElement(string.Empty, "MesureUNit", string.Empty);
            XmlText mun2 = doc.CreateTextNode(MesureUNit);
            mun1.AppendChild(mun2);
            ItemId.AppendChild(mun1);

            XmlElement cm1 = doc.CreateElement(string.Empty, "CompNoperator", string.Empty);
            XmlText cm2 = doc.CreateTextNode(CompNoperator);
            cm1.AppendChild(cm2);
            ItemId.AppendChild(cm1);

            XmlElement not1 = doc.CreateElement(string.Empty, "Note", string.Empty);
            XmlText not2 = doc.CreateTextNode(Note);
            not1.AppendChild(not2);
            ItemId.AppendChild(not1);

            XmlElement indE1 = doc.CreateElement(string.Empty, "Index", string.Empty);
            XmlText indE2 = doc.CreateTextNode("1");
            indE1.AppendChild(indE2);
            ItemId.AppendChild(indE1);

            nodeFieldTestId.AppendChild(ItemId);

            doc.Save(FileFieldTestId);
        }

        /// <summary>
        /// Updates each record whose Sensor and Probe equal the given values, writing every field
        /// and renaming its Id to TestID; Sensor, Probe and Index stay as they are. The file is
        /// saved after each match.
        /// </summary>
        public void UpDateFieldTestID(string Sensor, string Probe, string TestID, string ProjectName, string Location,
                                    string TestDate, string Instrument, string ProbeType, string TubeLenght, string TestDepth,
                                    string HeighAboveGnd, string Fluid, string TimeInt, string MesureUNit, string CompNoperator,
                                    string Note, string ContactTimer = "0")
        {
            string currentSelId;
            string instType = GetSelectedDPType();

            bool TestCondition = false;
            int tempIndex;

            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldTestId);
            XmlNode AddItem = doc.SelectSingleNode("/body/FieldTestId");

            for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
            {
                currentSelId = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;

                XmlNode currentProbe = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Sensor");
                // As in UpDateFieldCalID, currentProbe holds the Sensor child and currentSensor
                // the Probe child, and the crosswise test still matches Sensor to Sensor and Probe
                // to Probe.
                XmlNode currentSensor = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Probe");

                if ((currentProbe.InnerText == Sensor) && (currentSensor.InnerText == Probe))
                {
                    TestCondition = true;
                }
                if (TestCondition)
                {
                    TestCondition = false;
                    XmlNode ProjectNameN = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/ProjectName");
                    ProjectNameN.InnerText = ProjectName;
                    XmlNode LocationN = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Location");
                    LocationN.InnerText = Location;
                    XmlNode TestDateN = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/TestDate");
                    TestDateN.InnerText = TestDate;
                    XmlNode InstrumentN = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Instrument");
                    InstrumentN.InnerText = Instrument;
                    XmlNode ProbeTypeN = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/ProbeType");
                    ProbeTypeN.InnerText = ProbeType;
                    XmlNode TubeLenghtN = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/TubeLenght");
                    TubeLenghtN.InnerText = TubeLenght;
                    XmlNode TestDepthN = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/TestDepth");
                    TestDepthN.InnerText = TestDepth;
                    XmlNode HeighAboveGndN = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/HeighAboveGnd");
                    HeighAboveGndN.InnerText = HeighAboveGnd;
                    XmlNode FluidN = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Fluid");
                    FluidN.InnerText = Fluid;
                    // When ContactTimer is not 0 the record must already have TimeContact, which
                    // CreateFieldTestID adds only for a non-zero timer; otherwise the node is null
                    // and the assignment throws.
                    if (ContactTimer != "0")
                    {
                        XmlNode TimeContactN = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/TimeContact");
                        TimeContactN.InnerText = ContactTimer;
                    }
                    XmlNode TimeIntN = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/TimeInt");
                    TimeIntN.InnerText = TimeInt;
                    XmlNode MesureUNitN = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/MesureUNit");
                    MesureUNitN.InnerText = MesureUNit;
                    XmlNode CompNoperatorN = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/CompNoperator");
                    CompNoperatorN.InnerText = CompNoperator;
                    XmlNode NoteN = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Note");
                    NoteN.InnerText = Note;

                    // The rename comes after all field writes because each lookup above keys on
                    // the old Id.
                    AddItem.ChildNodes[tempIndex].Attributes["Id"].Value = TestID;

                    doc.Save(FileFieldTestId);
                }
            }
        }

        /// <summary>
        /// Same check as FieldCalIDExist on the test records: false when no sensor is selected or
        /// when a record lacks Probe or Sensor, with Load outside the try.
        /// </summary>
        public bool FieldTestIDExist()
        {
            string BaseId = GetSelectedDP();
            string ProbeId = GetSelectedProbe();
            string SensorType = GetSelectedDPType();
            string currentSelId;
            bool TestExist = false;
            int tempIndex;


            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldTestId);
            if (BaseId == "None")
            {
                TestExist = false;
            }
            else
            {
                try
                {
                    XmlNode AddItem = doc.SelectSingleNode("/body/FieldTestId");
                    for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
                    {
                        currentSelId = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;

                        XmlNode currentProbe = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Probe");
                        XmlNode currentSensor = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Sensor");

                        if ((currentProbe.InnerText == ProbeId) && (currentSensor.InnerText == BaseId))
                        {
                            TestExist = true;
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }

            return TestExist;
        }

        /// <summary>
        /// Fills a FieldTestDetails from the last record matching the sensor and probe; with no
        /// match it returns the object as newly constructed. ContactTimer is read only when the
        /// selected sensor type is DMP, and that record must then have a TimeContact element or the
        /// read throws.
        /// </summary>
        public FieldTestDetails GetFieldTestID(string Sensor, string Probe)
        {
            XmlNode currentSensor;
            XmlNode currentProbe;
            string currentSelId;
            int tempIndex;
            bool TestCondition = false;
            string instType = GetSelectedDPType();
            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldTestId);
            XmlNode AddItem = doc.SelectSingleNode("/body/FieldTestId");
            FieldTestDetails ftd = new FieldTestDetails();
            for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
            {
                currentSelId = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;
                currentSensor = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Sensor");
                currentProbe = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Probe");

                if ((currentSensor.InnerText == Sensor) && (currentProbe.InnerText == Probe))
                {
                    TestCondition = true;
                }
                if (TestCondition)
                {
                    TestCondition = false;

                    ftd.FieldTestID = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;

                    XmlNode nodeT = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/ProjectName");
                    ftd.ProjectName = nodeT.InnerText;

                    XmlNode nodeLoc = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Location");
                    ftd.Location = nodeLoc.InnerText;

                    XmlNode nodeTD = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/TestDate");
                    ftd.TestDate = nodeTD.InnerText;

                    XmlNode nodeInt = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Instrument");
                    ftd.Instrument = nodeInt.InnerText;

                    XmlNode nodePT = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/ProbeType");
                    ftd.ProbeType = nodePT.InnerText;

                    XmlNode nodeTl = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/TubeLenght");
                    ftd.TubeLenght = nodeTl.InnerText;

                    XmlNode nodeTD1 = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/TestDepth");
                    ftd.TestDepth = nodeTD1.InnerText;

                    XmlNode nodeHag = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/HeighAboveGnd");
                    ftd.HeighAboveGnd = nodeHag.InnerText;

                    XmlNode nodeFl = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Fluid");
                    ftd.Fluid = nodeFl.InnerText;
                    if (instType == "DMP")
                    {
                        XmlNode nodeCt = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/TimeContact");
                        ftd.ContactTimer = nodeCt.InnerText;
                    }

                    XmlNode nodeTim = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/TimeInt");
                    ftd.TimeInt = nodeTim.InnerText;

                    XmlNode nodeMun = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/MesureUNit");
                    ftd.MesureUNit = nodeMun.InnerText;

                    XmlNode nodeCmp = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/CompNoperator");
                    ftd.CompNoperator = nodeCmp.InnerText;

                    XmlNode nodeNo = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Note");
                    ftd.Note = nodeNo.InnerText;
                }
            }
            return ftd;
        }

        /// <summary>
        /// Returns the Index of the last matching test record, padded to three digits when Formated
        /// is true, or None when nothing matches; None itself is never padded.
        /// </summary>
        public string GetFieldTestIndex(string Sensor, string Probe, bool Formated = false)
        {
            XmlNode currentSensor;
            XmlNode currentProbe;
            string currentSelId;
            string Selected = "None";
            int tempIndex;

            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldTestId);
            XmlNode AddItem = doc.SelectSingleNode("/body/FieldTestId");

            for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
            {
                currentSelId = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;
                currentSensor = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Sensor");
                currentProbe = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Probe");

                if ((currentSensor.InnerText == Sensor) && (currentProbe.InnerText == Probe))
                {

                    XmlNode currentindex = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Index");
                    if (Formated)
                    {
                        Selected = FormatFieldTestIndex(currentindex.InnerText);
                    }
                    else
                    {
                        Selected = currentindex.InnerText;
                    }
                }
            }

            return Selected;
        }

        /// <summary>
        /// Sets Index on each matching test record to IndexValue as given, and saves even when
        /// nothing matched.
        /// </summary>
        public void SetFieldTestIndex(string Sensor, string Probe, string IndexValue)
        {
            XmlNode currentSensor;
            XmlNode currentProbe;
            string currentSelId;
            int tempIndex;

            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldTestId);
            XmlNode AddItem = doc.SelectSingleNode("/body/FieldTestId");

            for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
            {
                currentSelId = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;
                currentSensor = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Sensor");
                currentProbe = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Probe");

                if ((currentSensor.InnerText == Sensor) && (currentProbe.InnerText == Probe))
                {

                    XmlNode currentindex = currentProbe = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Index");

                    currentindex.InnerText = IndexValue;
                }
            }
            doc.Save(FileFieldTestId);
        }

        /// <summary>
        /// Adds one to the Index of each matching test record, with the same Int16 parsing limit as
        /// IncrementCalIndex, and saves even when nothing matched.
        /// </summary>
        public void IncrementFieldTestIndex(string Sensor, string Probe)
        {
            XmlNode currentSensor;
            XmlNode currentProbe;
            string currentSelId;
            int tempIndex, tempValue;

            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldTestId);
            XmlNode AddItem = doc.SelectSingleNode("/body/FieldTestId");

            for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
            {
                currentSelId = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;
                currentSensor = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Sensor");
                currentProbe = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Probe");

                if ((currentSensor.InnerText == Sensor) && (currentProbe.InnerText == Probe))
                {

                    XmlNode currentindex = currentProbe = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + currentSelId + "']/Index");
                    tempValue = Convert.ToInt16(currentindex.InnerText);
                    tempValue++;
                    currentindex.InnerText = tempValue.ToString();
                }
            }

            doc.Save(FileFieldTestId);
        }

        /// <summary>
        /// Left-pads to three characters: 7 becomes 007, 12 becomes 012, and 123 or 1234 are
        /// returned as given.
        /// </summary>
        private string FormatFieldTestIndex(string Index)
        {
            switch (Index.Length)
            {
                case 1:
                    Index = "00" + Index;
                    break;
                case 2:
                    Index = "0" + Index;
                    break;
            }
            return Index;
        }

        /// <summary>
        /// Removes test records whose Id equals FieldTestIdName exactly, so calling it before
        /// CreateFieldTestID keeps a single record for a name that had one before.
        /// </summary>
        public void FieldTestIdIsUnique(string FieldTestIdName)
        {
            int tempIndex;
            string NameID = "";

            XmlDocument doc = new XmlDocument();
            doc.Load(FileFieldTestId);
            XmlNode AddItem = doc.SelectSingleNode("/body/FieldTestId");

            for (tempIndex = 0; tempIndex < AddItem.ChildNodes.Count; tempIndex++)
            {
                NameID = AddItem.ChildNodes[tempIndex].Attributes["Id"].Value;
                if (NameID == FieldTestIdName)
                {
                    XmlNode currentNode = doc.SelectSingleNode("/body/FieldTestId/Item[@Id='" + NameID + "']");
                    currentNode.ParentNode.RemoveChild(currentNode);
                }
            }
            doc.Save(FileFieldTestId);
        }

        #endregion
        /// <summary>
        /// Appends a new element named Name as the last child of the node found by the XPath Node.
        /// An empty text adds no text node, so the element starts empty; a Node path that matches
        /// nothing throws on the null parent.
        /// </summary>
        private void AddElement(XmlDocument doc, string Node, string Name, string text = "")
        {
            XmlElement receivingNode = doc.CreateElement(string.Empty, Name, string.Empty);
            XmlText Value;
            if (text != string.Empty)
            {
                Value = doc.CreateTextNode(text);
                receivingNode.AppendChild(Value);
            }
            XmlNode nodeMain = doc.SelectSingleNode(Node);
            nodeMain.AppendChild(receivingNode);
        }
        /// <summary>
        /// Creates an attribute and adds it through SetNamedItem, which replaces an existing
        /// attribute of the same name instead of adding a second one; the target node must exist or
        /// the Attributes access throws.
        /// </summary>
        private void SetAttribute(XmlDocument doc, string Node, string AttributeName, string AttributeValue)
        {
            XmlNode firstNode = doc.SelectSingleNode(Node);
            XmlNode attr = doc.CreateNode(XmlNodeType.Attribute, AttributeName, "");
            attr.Value = AttributeValue;
            firstNode.Attributes.SetNamedItem(attr);
        }
    }
}
