/*
 * Writes and reads semicolon-separated readout files under the app's external files folder, in
 * ReadOut/Field and ReadOut/Calibration. OpenFile or OpenCalFile writes a header of "Label:;value"
 * lines, then a blank line and a title, and stores the timestamp that names the file. WriteLine
 * and the two Update methods rebuild that path from the stored timestamp, so they reach the file
 * only on the instance that opened it. The review and detail methods reopen a file by name and
 * split its header, or the rows after its title, on semicolons. Each method opens and closes its
 * own stream through two shared fields.
 */
using Android.App;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace DpBoxReader
{

    class ObjCsv
    {
        /// <summary>
        /// OpenFile and WriteLine append the caller's Folder name to this root. Only the "Field"
        /// and "Calibration" subfolders created by CheckFolders exist beforehand.
        /// </summary>
        string folderPath = Application.Context.GetExternalFilesDir("").AbsolutePath + "/DpBoxFiles/ReadOut";
        string FieldPath = Application.Context.GetExternalFilesDir("").AbsolutePath + "/DpBoxFiles/ReadOut/Field";
        string CalPath = Application.Context.GetExternalFilesDir("").AbsolutePath + "/DpBoxFiles/ReadOut/Calibration";
        /// <summary>
        /// Shared writer and reader. Each method assigns a fresh stream here and closes it at the
        /// end of its own work.
        /// </summary>
        StreamWriter writetext;
        StreamReader ReadText;
        /// <summary>
        /// Unit labels wrapped in parentheses. They are set when a file is opened and overwritten
        /// when GetFieldTestDetails or GetCalibrationDetails read a file back. None is ever
        /// cleared, so Volume keeps an earlier value after a displacement file is opened.
        /// </summary>
        string _Displacement = "";
        string _Pressure = "";
        string _Volume = "";
        /// <summary>
        /// Timestamp written as the Date header and, with colons removed, used as the file-name
        /// suffix. Later calls on this instance rebuild the path from it; while it is still null,
        /// they throw inside their catch blocks.
        /// </summary>
        public string StrDateNTime;
        /// <summary>
        /// Date part of the first data row, set by the two StrArr review methods.
        /// </summary>
        public string TestDate = "";
        /// <summary>
        /// Error logger created by OpenFile; WriteLine falls back to a new one when OpenFile has
        /// not run.
        /// </summary>
        ObjError err;
        public string Displacement
        {
            get { return _Displacement; }
        }

        public string Pressure
        {
            get { return _Pressure; }
        }

        public string Volume
        {
            get { return _Volume; }
        }
        
        /// <summary>
        /// Creates or truncates Folder/FileName_stamp.csv and writes the field-test header. With
        /// Folder "Field" the file lands in FieldPath, and the closing title reads "FieldTest
        /// Readout", the marker ReviewFieldTestData scans for. Which header lines appear depends on
        /// the instrument type selected in objXml. Rows are added later through WriteLine. Two
        /// calls with the same name in the same minute share one path, so the second truncates the
        /// first.
        /// </summary>
        public void OpenFile(string Folder, string FileName, string DpBoxSN = "Unknown")
        {
            objXml objXml = new objXml();
            ObjRounding Round = new ObjRounding("");
            err = new ObjError();
            string DPname = objXml.GetSelectedDPType();

            //obtaining test date and time
            StrDateNTime = DateNTime();

            // The directories must exist before the StreamWriter is created, or its constructor
            // throws.
            CheckFolders();

            // Colons are stripped because the stamp ends in "H:MM"; hour 9 and minute 5 become
            // "905" in the name.
            string pathString = folderPath + "/" + Folder + "/" + FileName + "_" + StrDateNTime.Replace(":", "")+".csv";            
                writetext = new StreamWriter(pathString, false);

            FieldTestDetails Csv = new FieldTestDetails();
            // Header values come from the stored field-test entry for the selected DP and probe;
            // the instance created just above is replaced.
            Csv = objXml.GetFieldTestID(objXml.GetSelectedDP(), objXml.GetSelectedProbe());

            writetext.WriteLine("DP BOX:;" + DpBoxSN);
            writetext.WriteLine("Test:;" + Csv.FieldTestID);
            writetext.WriteLine("Project:;" + Csv.ProjectName);
            writetext.WriteLine("Location:;" + Csv.Location);
            writetext.WriteLine("Date:;" + StrDateNTime);

            writetext.WriteLine("Instrument:;" + DPname + " S/N:" + objXml.GetSelectedDP());

            if (DPname != "DMP") // TEXAM PRO | PROBEX | GOODMAN JACk
            {
                // PROBEX gets the tube length but no probe line; every other non-DMP type gets
                // both.
                if (DPname != "PROBEX")
                {
                    writetext.WriteLine("Probe Type:;" + objXml.GetSelectedProbeType() + " S/N: " + objXml.GetSelectedProbe());
                }
                // Each length gets a unit suffix from UnitU, chosen by the test's measurement
                // standard; for example, a USCS tube length gets " (ft)".
                writetext.WriteLine("Tube Lenght:;" + Csv.TubeLenght + UnitU(Csv.MesureUNit, "TubeLenght"));
            }
            writetext.WriteLine("Test Depth:;" + Csv.TestDepth + UnitU(Csv.MesureUNit, "Depth"));

            // Height above ground is written for DMP and every other type except PROBEX and
            // GOODMAN JACK. The fluid line below is skipped for DMP and PROBEX.
            if (DPname != "PROBEX" && DPname != "GOODMAN JACK")
            {
                writetext.WriteLine("Heigh Above Ground:;" + Csv.HeighAboveGnd + UnitU(Csv.MesureUNit, "HaG"));
            }
            
            if (DPname != "DMP" && DPname != "PROBEX")
            {
                writetext.WriteLine("Fluid:;" + Csv.Fluid);
            }

            // Only DMP records a contact line, initially "0 mm" and later rewritten by
            // UpdateCalContactValue, plus two timers. GOODMAN JACK gets no interval line, and
            // every other type gets one time interval.
            if (DPname == "DMP")
            {
                writetext.WriteLine("Contact:;" + "0 mm");
                writetext.WriteLine("Contact Interval:;" + objXml.GetDMPTimer(false,true).ToString() + " Sec.");
                writetext.WriteLine("Test Interval:;" + objXml.GetDMPTimer(false, false).ToString() + " Sec.");
                writetext.WriteLine("Mesurement Units:;" + Csv.MesureUNit);
                writetext.WriteLine("Operator:;" + Csv.CompNoperator);
                writetext.WriteLine("Note:;" + Csv.Note);
            }
            else if (DPname == "GOODMAN JACK")
            {
                writetext.WriteLine("Mesurement Units:;" + Csv.MesureUNit);
                writetext.WriteLine("Operator:;" + Csv.CompNoperator);
                writetext.WriteLine("Note:;" + Csv.Note);
            }
            else
            {
                writetext.WriteLine("Time Interval:;" + objXml.GetTestTimerValue().ToString() + " Sec.");
                writetext.WriteLine("Mesurement Units:;" + Csv.MesureUNit);
                writetext.WriteLine("Operator:;" + Csv.CompNoperator);
                writetext.WriteLine("Note:;" + Csv.Note);
            }

            // The unit block keys off the app-wide selected unit system, not Csv.MesureUNit. ISO
            // and GOODMANJACK record a displacement label and any other system a volume label;
            // pressure follows in every case, and the labels are kept in the properties for the
            // caller.
            string MUnits = objXml.GetSelectMUnits();
            objXml.GetMUnitsDetail(MUnits);

            if(MUnits == "ISO" || MUnits == "GOODMANJACK")
            {
                writetext.WriteLine("Displacement:;" + "(" + Round.DisplacementUnit + ")");
                _Displacement = "(" + Round.DisplacementUnit + ")";
            }
            else
            {
                writetext.WriteLine("Volume:;" + "(" + Round.VolumeUnit + ")");
                _Volume = "(" + Round.VolumeUnit + ")";
            }

            writetext.WriteLine("Pressure:;" + "(" + Round.PressureUnit + ")");
            _Pressure = "(" + Round.PressureUnit + ")";

            // This blank line ends the header; GetGMJFieldTestDetails and the two Update methods
            // find the end of the header by it.
            writetext.WriteLine("");
            // ReviewFieldTestData counts from this title line, skipping it and the two lines after
            // it before parsing rows.
            writetext.WriteLine(Folder + "Test Readout");
            writetext.Close();
            
            
        }

        /// <summary>
        /// Returns the unit suffix for "TubeLenght", "Depth" or "HaG" under a measurement standard.
        /// ASTM mixes units: metres for tube and height, feet for depth. ISO and GOODMANJACK load
        /// their unit detail and pick from a flag: ISO ProbeDepth "0" means metres, while
        /// GOODMANJACK Displacement "0" means feet. An unknown standard or measurement name yields
        /// an empty string, so that header line gets no suffix.
        /// </summary>
        string UnitU(string Standard,string Mesurement)
        {
            string myUnit = "";
            string Tube = "";
            string Depth = "";
            string HaG = "";

            objXml objXml = new objXml();
            switch(Standard)
            {
                case "ASTM":
                    Tube = " (m)";
                    Depth = " (ft)";
                    HaG = " (m)";
                    break;
                case "SI":
                    Tube = " (m)";
                    Depth = " (m)";
                    HaG = " (m)";
                    break;
                case "USCS":
                    Tube = " (ft)";
                    Depth = " (ft)";
                    HaG = " (ft)";
                    break;
                case "ISO":
                    objXml.GetMUnitsDetail("ISO");
                    if(objXml.ProbeDepth == "0")
                    {
                        Tube = " (m)";
                        Depth = " (m)";
                        HaG = " (m)";
                    }
                    else
                    {
                        Tube = " (ft)";
                        Depth = " (ft)";
                        HaG = " (ft)";
                    }
                    break;
                case "GOODMANJACK":
                    objXml.GetMUnitsDetail("GOODMANJACK");
                    if(objXml.Displacement == "0")
                    {
                        Tube = " (ft)";
                        Depth = " (ft)";
                        HaG = " (ft)";
                    }
                    else
                    {
                        Tube = " (m)";
                        Depth = " (m)";
                        HaG = " (m)";
                    }
                    break;
            }

            switch(Mesurement)
            {
                case "TubeLenght":
                    myUnit = Tube;
                    break;
                case "Depth":
                    myUnit = Depth;
                    break;
                case "HaG":
                    myUnit = HaG;
                    break;
            }

            return myUnit;
        }



        /// <summary>
        /// Creates or truncates Calibration/FileName_stamp.csv with the calibration header. The
        /// list from GetFieldCalID is read by position: 0 name, 1 inner and 2 outer tube diameter,
        /// 3 tube length, 4 operator, 5 note. It must hold at least six entries, or an
        /// ArgumentOutOfRangeException is thrown, with nothing here to catch it.
        /// </summary>
        public void OpenCalFile(string FileName , string DpBoxSn = "Unknown")
        {
            objXml objXml = new objXml();

            //obtaining test date and time
            StrDateNTime = DateNTime();

            CheckFolders();

            string pathString = CalPath + "/" + FileName + "_" + StrDateNTime.Replace(":", "") + ".csv";
            writetext = new StreamWriter(pathString, false);

            //DpBox:;   Calibration Name:;   Calibration Type:
            List<string> CalAttribute = new List<string>();
            CalAttribute = objXml.GetFieldCalID(objXml.GetSelectedDP(), objXml.GetSelectedProbe());

            string DpBox, Probe, CalType;
            DpBox = objXml.GetSelectedDPType();
            Probe = objXml.GetSelectedProbeType();
            // The calibration type is looked up by DP type; it decides both the contact line and
            // whether tube diameters are written.
            CalType = objXml.GetCalibrationType(DpBox);


            writetext.WriteLine("DP BOX:;" + DpBoxSn);
            writetext.WriteLine("Calibration Name:;" + CalAttribute[0]);
            writetext.WriteLine("Calibration Type:;" + CalType);

            //Contact:;0 mm
            if (CalType == "Displacement Calibration")
            {
                // Placeholder contact value, which UpdateCalContactValue replaces once the contact
                // is measured.
                writetext.WriteLine("Contact:;0 mm");
            }

            // Tube I.D:;   Tube O.D:;    Tube Lenght:;     Date:;      Instrument:; 
            
            if(CalType != "Pressure Losses Calibration" && CalType != "Pressure Calibration")
            {
                // Tube diameters apply only outside the two pressure calibrations. Those get "N/A"
                // instead, so both lines are present for every type.
                writetext.WriteLine("Tube I.D:;" + CalAttribute[1] + " mm");
                writetext.WriteLine("Tube O.D:;" + CalAttribute[2] + " mm");
            }
            else
            {
                writetext.WriteLine("Tube I.D:;" + "N/A");
                writetext.WriteLine("Tube O.D:;" + "N/A");
            }

            writetext.WriteLine("Tube Lenght:;" + CalAttribute[3] + " m");
            writetext.WriteLine("Date:;" + StrDateNTime); 
            writetext.WriteLine("Instrument:;" + DpBox + " S/N:" + objXml.GetSelectedDP());

            // The DMP timers are read here with a first argument of true, where OpenFile passes
            // false. TEXAM additionally records its probe; other types get only a time interval.
            if (DpBox == "DMP")
            {
                if (CalType == "Displacement Calibration")
                {
                    writetext.WriteLine("Contact Timer Interval:;" + objXml.GetDMPTimer(true,true).ToString() + " Sec.");
                }                
                writetext.WriteLine("Standard Timer Interval:;" + objXml.GetDMPTimer(true, false).ToString() + " Sec.");
            }
            else if(DpBox == "TEXAM")
            {
                writetext.WriteLine("Probe Type:;" + Probe + " S/N: " + objXml.GetSelectedProbe());
                writetext.WriteLine("Time Interval:;" + objXml.GetCalTimerValue().ToString() + " Sec.");
            }
            else
            {
                writetext.WriteLine("Time Interval:;" + objXml.GetCalTimerValue().ToString() + " Sec.");
            }

            //Mesurement Units:;   Operator:;   Note: 
            writetext.WriteLine("Mesurement Units:;" + objXml.GetSelectMUnits());
            writetext.WriteLine("Operator:;" + CalAttribute[4]);
            writetext.WriteLine("Note:;" + CalAttribute[5]);

            //Displacement, Volume   
            SetupMuUnitsDetails(writetext);


            // ReviewCalibrationData skips this "Calibration Test Readout" title and the two lines
            // after it before reading rows.
            writetext.WriteLine("");
            writetext.WriteLine("Calibration Test Readout");
            writetext.Close();


        }

        /// <summary>
        /// Rewrites an opened readout file in place. It keeps the header, the blank line, the title
        /// and the two lines after it; replaces the Contact value; tags the Note line with GPS;
        /// then writes every grid row as eight semicolon fields. Rows already past that point are
        /// dropped and replaced by the grid. Nothing happens unless a contact update is requested
        /// or a GPS text is given, and failures are logged through ObjError.
        /// </summary>
        public void UpdateCalContactValue(string FileName, string ContactValue, ObservableCollection<DMPGridAllModel> dataGrid, bool UpdateContactValue, string GpsPosition, bool Calibration = true)
        {
            try
            {
                if (UpdateContactValue || (GpsPosition) != "")
                {
                    bool ReadingCondition = true;
                    int i;
                    List<string> _RowData = new List<string>();

                    if(Calibration)
                    {
                        // The path is rebuilt from StrDateNTime, so this instance must be the one
                        // that opened the file.
                        ReadText = new StreamReader(CalPath + "/" + FileName + "_" + StrDateNTime.Replace(":", "") + ".csv");
                    }
                    else
                    {
                        ReadText = new StreamReader(FieldPath + "/" + FileName + "_" + StrDateNTime.Replace(":", "") + ".csv");
                    }

                    i = 0;
                    string line = string.Empty;
                    while (((line = ReadText.ReadLine()) != null) && ReadingCondition != false)
                    {
                        if (line != "" && i == 0)
                        {
                            _RowData.Add(line);
                        }
                        else if (i == 4)
                        {
                            ReadingCondition = false;
                        }
                        else
                        {
                            i++;
                            _RowData.Add(line);
                        }
                    }
                    ReadText.Close();

                    if(Calibration)
                    {
                        // The whole kept part has been read into memory and the reader closed
                        // before this writer truncates the same path.
                        writetext = new StreamWriter(CalPath + "/" + FileName + "_" + StrDateNTime.Replace(":", "") + ".csv", false);
                    }
                    else
                    {
                        writetext = new StreamWriter(FieldPath + "/" + FileName + "_" + StrDateNTime.Replace(":", "") + ".csv", false);
                    }

                    i = 0;

                    for (i = 0; i < _RowData.Count; i++)
                    {                        
                        // With UpdateContactValue false, the old Contact line is copied unchanged.
                        // A header without a Contact line gets none added.
                        if (_RowData[i].Contains("Contact:;") && (UpdateContactValue != false))
                        {
                            writetext.WriteLine("Contact:;" + ContactValue + " mm");
                        }
                        else if (_RowData[i].Contains("Note:;") && GpsPosition != "")
                        {
                            // Each call appends another GPS tag, because the already-tagged Note
                            // line is what gets read back next time.
                            writetext.WriteLine(_RowData[i] + " [GPS: " + GpsPosition + "]");
                        }
                        else
                        {
                            writetext.WriteLine(_RowData[i]);
                        }                        
                    }

                    i = 0;
                    // Each grid row becomes Linfo;Pressure;D1;D2;D3;Avg;Timer;Temp, the eight
                    // columns the DMP branch of the review methods reads back.
                    for (i = 0; i < dataGrid.Count; i++)
                    {//1;0;0;0;55;0;13:50:36;26
                        writetext.WriteLine(dataGrid[i].Linfo + ";" + dataGrid[i].Pressure + ";" + dataGrid[i].D1 + ";" + dataGrid[i].D2 + ";" + dataGrid[i].D3 + ";" + dataGrid[i].Avg + ";" + dataGrid[i].Timer + ";" + dataGrid[i].Temp);
                    }
                    writetext.Close();


                }
            }
            catch (Exception e)
            {
                ObjError Error = new ObjError();
                Error.NewEntry("ObjCsv", "UpdateCalContactValue", e.Message, e.Source);
            }

        }


        /// <summary>
        /// Runs the same keep-header-and-rewrite pass as UpdateCalContactValue, with three
        /// differences. It always runs, and it always suffixes the Note line, so an empty GPS text
        /// gives " [GPS: ]". Each grid row is written as four fields: Date and the row's time stamp
        /// joined by a space, then volume, pressure and temperature. The StrArr review methods
        /// split that first field back on the space.
        /// </summary>
        public void UpdateGpsPosition(string FileName, string GpsPosition, string Date, ObservableCollection<TexamGridModel> dataGrid,bool Calibration = true)
        {
            try
            {

                    bool ReadingCondition = true;
                    int i;
                    List<string> _RowData = new List<string>();

                if (Calibration)
                {
                    ReadText = new StreamReader(CalPath + "/" + FileName + "_" + StrDateNTime.Replace(":", "") + ".csv");
                }
                else
                {
                    ReadText = new StreamReader(FieldPath + "/" + FileName + "_" + StrDateNTime.Replace(":", "") + ".csv");
                }

                i = 0;
                    string line = string.Empty;
                    // The counting matches UpdateCalContactValue: header, blank line, title and
                    // two more lines are kept.
                    while (((line = ReadText.ReadLine()) != null) && ReadingCondition != false)
                    {
                        if (line != "" && i == 0)
                        {
                            _RowData.Add(line);
                        }
                        else if (i == 4)
                        {
                            ReadingCondition = false;
                        }
                        else
                        {
                            i++;
                            _RowData.Add(line);
                        }
                    }
                    ReadText.Close();

                if(Calibration)
                {
                    writetext = new StreamWriter(CalPath + "/" + FileName + "_" + StrDateNTime.Replace(":", "") + ".csv", false);
                }
                else
                {
                    writetext = new StreamWriter(FieldPath + "/" + FileName + "_" + StrDateNTime.Replace(":", "") + ".csv", false);
                }

                i = 0;

                    for (i = 0; i < _RowData.Count; i++)
                    {
                        if (_RowData[i].Contains("Note:;"))
                        {
                            writetext.WriteLine(_RowData[i] + " [GPS: " + GpsPosition + "]");
                        }
                        else
                        {
                            writetext.WriteLine(_RowData[i]);
                        }
                    }

                    i = 0;
                    for (i = 0; i < dataGrid.Count; i++)
                    {
                        writetext.WriteLine(Date + " " + dataGrid[i].TimeStamp + ";" + dataGrid[i].Volume + ";" + dataGrid[i].Pressure + ";" + dataGrid[i].Temp);
                    }
                    writetext.Close();


            }
            catch (Exception e)
            {
                ObjError Error = new ObjError();
                Error.NewEntry("ObjCsv", "UpdateGpsPosition", e.Message, e.Source);
            }

        }


        /// <summary>
        /// Scans the named file up to its first "Instrument:;" line and returns the instrument it
        /// names, testing TEXAM, PROBEX, DMP and GOODMAN JACK in that order. A line matching none,
        /// or a file without such a line, returns an empty string. FileName is used as given, for
        /// example a name from the listing methods.
        /// </summary>
        public string FileType(string FileName, string FileType)
        {
            string Instrument = "";
            string Path;
            bool Condtion = false;

            if (FileType == "Calibration")
            {
                Path = CalPath;
            }
            else
            {
                Path = FieldPath;
            }

            // Instrument: 
            ReadText = new StreamReader(Path + "/" + FileName);
            string line = string.Empty;

            while (((line = ReadText.ReadLine()) != null) && Condtion != true)
            {
                if (line.Contains("Instrument:;"))
                {
                    if(line.Contains("TEXAM"))
                    {
                        Instrument = "TEXAM";
                    }
                    else if (line.Contains("PROBEX"))
                    {
                        Instrument = "PROBEX";
                    }
                    else if (line.Contains("DMP"))
                    {
                        Instrument = "DMP";
                    }
                    else if (line.Contains("GOODMAN JACK"))
                    {
                        Instrument = "GOODMAN JACK";
                    }
                    Condtion = true;
                }
            }

            ReadText.Close();
            return Instrument;
        }

        /// <summary>
        /// Writes the column unit labels for a calibration header. Unlike OpenFile, only ISO
        /// selects a displacement label here, so GOODMANJACK gets the volume label. Pressure is
        /// written in every case.
        /// </summary>
        void SetupMuUnitsDetails(StreamWriter writetext)
        {
            objXml objXml = new objXml();
            ObjRounding Round = new ObjRounding("");
            string MUnits = objXml.GetSelectMUnits();
            objXml.GetMUnitsDetail(MUnits);
            
            if (MUnits == "ISO")
            {
                writetext.WriteLine("Displacement:;" + "(" + Round.DisplacementUnit + ")");
                _Displacement = "(" + Round.DisplacementUnit + ")";
            }
            else
            {
                writetext.WriteLine("Volume:;" + "(" + Round.VolumeUnit + ")");
                _Volume = "(" + Round.VolumeUnit + ")";
            }

            writetext.WriteLine("Pressure:;" + "(" + Round.PressureUnit + ")");
            _Pressure = "(" + Round.PressureUnit + ")";
        }


        /// <summary>
        /// Builds the stamp "Y-M-D H:MM" from the device clock, or from date parts stored in
        /// settings when the default flag is off. Only the minute is padded: hour 9 and minute 5
        /// give "9:05", and month, day and hour keep one digit when small.
        /// </summary>
        string DateNTime()
        {
            objXml objXml = new objXml();
            string StrDateNoTime = "";
            string MinuteStr = "";
            objXml.GetDateNTimeValues();
            if (objXml.DateNTimeDefault)
            {
                DateTime Current = DateTime.Now;
                MinuteStr = Add02Minute(Current.Minute.ToString());
                StrDateNoTime = Current.Year.ToString() + "-" + Current.Month.ToString() + "-" + Current.Day.ToString() + " " + Current.Hour.ToString() + ":" + MinuteStr;
            }
            else
            {
                MinuteStr = Add02Minute(objXml.DnTMinute);
                StrDateNoTime = objXml.DnTYear + "-" + objXml.DnTMonth + "-" + objXml.DnTDay + " " + objXml.DnTHour + ":" + MinuteStr;
            }
            return StrDateNoTime;
        }
        
        /// <summary>
        /// Left-pads to two characters: "5" gives "05", "30" stays as is, and "" gives "0". Longer
        /// input comes back unchanged.
        /// </summary>
        public string Add02Minute(string Minutes)
        {
            if (Minutes.Length < 2)
            {
                Minutes = "0" + Minutes;
            }
            return Minutes;
        }


        /// <summary>
        /// Appends one line to the file OpenFile created, using the same Folder and the stored
        /// stamp. A different Folder or FileName creates a new file instead. Failures are logged,
        /// not thrown.
        /// </summary>
        public void WriteLine(string Folder, string FileName, string Line)
        {
            try
            {
                CheckFolders();
                string pathString = folderPath + "/" + Folder + "/" + FileName + "_" + StrDateNTime.Replace(":", "") + ".csv";
                writetext = new StreamWriter(pathString, true);

                writetext.WriteLine(Line);
                writetext.Close();
            }
            catch (Exception e)
            {
                (err ?? new ObjError()).NewEntry("ObjCsv", "WriteLine", e.Message, e.Source);
            }

        }


        /// <summary>
        /// Creates the folder tree if it is missing. Directory.CreateDirectory does nothing for a
        /// folder that already exists, so repeated calls change nothing.
        /// </summary>
        void CheckFolders()
        {
            Directory.CreateDirectory(Application.Context.GetExternalFilesDir("").AbsolutePath + "/DpBoxFiles");
            Directory.CreateDirectory(folderPath);
            Directory.CreateDirectory(FieldPath);
            Directory.CreateDirectory(CalPath);
        }




        /// <summary>
        /// Returns the names, with extension, of the files in the field folder, in the order
        /// DirectoryInfo.GetFiles returns them, which is not guaranteed to be sorted.
        /// </summary>
        public List<string> GetFieldTestFileListing()
        {
            CheckFolders();
            List<string> _Collection = new List<string>();
            DirectoryInfo d = new DirectoryInfo(FieldPath);
            FileInfo[] Files = d.GetFiles();
            foreach (FileInfo file in Files)
            {
                _Collection.Add(file.Name);
            }
            return _Collection;
        }

        /// <summary>
        /// Same listing for the calibration folder.
        /// </summary>
        public List<string> GetCalibrationListing()
        {
            CheckFolders();
            List<string> _Collection = new List<string>();
            DirectoryInfo d = new DirectoryInfo(CalPath);
            FileInfo[] Files = d.GetFiles();
            foreach (FileInfo file in Files)
            {
                _Collection.Add(file.Name);
            }
            return _Collection;
        }



        /// <summary>
        /// Returns one list per data row of a field file. Lines are skipped until one contains
        /// "FieldTest Readout"; that line and the next two set TextFlag to 1, 2 and 3, and parsing
        /// starts on the line after. DMP rows yield eight columns, any other instrument four, while
        /// GOODMAN JACK rows add nothing, so the result stays empty. A row with fewer fields than
        /// expected throws IndexOutOfRangeException, which is not caught here.
        /// </summary>
        public List<List<string>> ReviewFieldTestData(string FileName,string Instrument = "")
        {
            List<List<string>> _FullData = new List<List<string>>();
            int i = 0;
            int TextFlag = 0;
            bool ReadingCondition = true;
            ReadText = new StreamReader(FieldPath + "/" + FileName);            
            string line = string.Empty;
            while ((line = ReadText.ReadLine()) != null)
            {
                if(ReadingCondition != true)
                {
                    if(Instrument == "DMP")
                    {
                        string[] myCsvValue = line.Split(';');

                        _FullData.Add(new List<string>());
                        _FullData[i].Add(myCsvValue[0]);
                        _FullData[i].Add(myCsvValue[1]);
                        _FullData[i].Add(myCsvValue[2]);
                        _FullData[i].Add(myCsvValue[3]);
                        _FullData[i].Add(myCsvValue[4]);
                        _FullData[i].Add(myCsvValue[5]);
                        _FullData[i].Add(myCsvValue[6]);
                        _FullData[i].Add(myCsvValue[7]);
                    }
                    else if(Instrument != "GOODMAN JACK")
                    {
                        string[] myCsvValue = line.Split(';');

                        _FullData.Add(new List<string>());
                        _FullData[i].Add(myCsvValue[0]);
                        _FullData[i].Add(myCsvValue[1]);
                        _FullData[i].Add(myCsvValue[2]);
                        _FullData[i].Add(myCsvValue[3]);
                    }
                    i++;
                } 
                else
                {
                    if (line.Contains("FieldTest Readout") || TextFlag > 0)
                    {
                        TextFlag++;
                        if (TextFlag == 3)
                        {
                            ReadingCondition = false;
                        }
                    }
                }
            }

            ReadText.Close();
            return _FullData;
        }

        /// <summary>
        /// Calibration counterpart of ReviewFieldTestData, counting from the "Calibration Test
        /// Readout" title. DMP rows give eight columns, and every other instrument, GOODMAN JACK
        /// included, gives four.
        /// </summary>
        public List<List<string>> ReviewCalibrationData(string FileName, string Instrument = "")
        {
            List<List<string>> _FullData = new List<List<string>>();
            int i = 0;

            int TextFlag = 0;

            bool ReadingCondition = true;
            ReadText = new StreamReader(CalPath + "/" + FileName);
            string line = string.Empty;

            while ((line = ReadText.ReadLine()) != null)
            {
                if (ReadingCondition != true)
                {
                    if(Instrument == "DMP")
                    {
                        string[] myCsvValue = line.Split(';');

                        _FullData.Add(new List<string>());
                        _FullData[i].Add(myCsvValue[0]);
                        _FullData[i].Add(myCsvValue[1]);
                        _FullData[i].Add(myCsvValue[2]);
                        _FullData[i].Add(myCsvValue[3]);
                        _FullData[i].Add(myCsvValue[4]);
                        _FullData[i].Add(myCsvValue[5]);
                        _FullData[i].Add(myCsvValue[6]);
                        _FullData[i].Add(myCsvValue[7]);
                    }
                    else
                    {
                        string[] myCsvValue = line.Split(';');

                        _FullData.Add(new List<string>());
                        _FullData[i].Add(myCsvValue[0]);
                        _FullData[i].Add(myCsvValue[1]);
                        _FullData[i].Add(myCsvValue[2]);
                        _FullData[i].Add(myCsvValue[3]);
                    }
                    i++;
                }
                else
                {
                    if (line.Contains("Calibration Test Readout") || TextFlag > 0)
                    {
                        TextFlag++;
                        if (TextFlag == 3)
                        {
                            ReadingCondition = false;
                        }
                    }
                }
            }

            ReadText.Close();
            return _FullData;
        }


        /// <summary>
        /// Flattens the rows after the first line containing "Volume;Pressure" into one array,
        /// skipping that line and the one after it. Each row contributes four entries: the time
        /// part of its first field, then fields 1 to 3. For example, a row "D T;1.2;3.4;20" adds
        /// "T", "1.2", "3.4" and "20", and as the first row it sets TestDate to "D". A first field
        /// without a space throws when index 1 is read.
        /// </summary>
        public string[] ReviewFieldTestDataStrArr(string FileName)
        {
            List<string> _FullData = new List<string>();

            int TextFlag = 0;
            bool TestDateBool = true;

            bool ReadingCondition = true;
            ReadText = new StreamReader(FieldPath + "/" + FileName);
            string line = string.Empty;

            while ((line = ReadText.ReadLine()) != null)
            {
                if (ReadingCondition != true)
                {
                    string[] myCsvValue = line.Split(';');
                    string[] myDateNtime = myCsvValue[0].Split(' ');

                    if (TestDateBool)
                    {
                        this.TestDate = myDateNtime[0];

                        TestDateBool = false;
                    }

                    _FullData.Add(myDateNtime[1]);
                    _FullData.Add(myCsvValue[1]);
                    _FullData.Add(myCsvValue[2]);
                    _FullData.Add(myCsvValue[3]);
                }
                else
                {
                    // TextFlag reaches 1 on the marker line and 2 on the next line, which is still
                    // skipped; reading starts after it.
                    if (line.Contains("Volume;Pressure") || TextFlag == 1)
                    {
                        TextFlag++;
                        if (TextFlag == 2)
                        {
                            ReadingCondition = false;
                        }
                    }
                }
            }

            ReadText.Close();
            return _FullData.ToArray();
        }

        /// <summary>
        /// Same flattening for a calibration file, also storing the first row's date in TestDate.
        /// </summary>
        public string[] ReviewCalibrationDataStrArr(string FileName)
        {
            List<string> _FullData = new List<string>();

            int TextFlag = 0;

            bool ReadingCondition = true;
            bool TestDateBool = true;
            ReadText = new StreamReader(CalPath + "/" + FileName);
            string line = string.Empty;

            while ((line = ReadText.ReadLine()) != null)
            {
                if (ReadingCondition != true)
                {
                    string[] myCsvValue = line.Split(';');
                    string[] myDateNtime = myCsvValue[0].Split(' ');

                    if(TestDateBool)
                    {
                        this.TestDate = myDateNtime[0];
                        TestDateBool = false;
                    }
                    _FullData.Add(myDateNtime[1]);
                    _FullData.Add(myCsvValue[1]);
                    _FullData.Add(myCsvValue[2]);
                    _FullData.Add(myCsvValue[3]);
                }
                else
                {
                    if (line.Contains("Volume;Pressure") || TextFlag == 1)
                    {
                        TextFlag++;
                        if (TextFlag == 2)
                        {
                            ReadingCondition = false;
                        }
                    }
                }
            }

            ReadText.Close();
            return _FullData.ToArray();
        }


        /// <summary>
        /// Fills a FieldTestDetails from a field file. Each header line up to the first empty line
        /// sets the property matching its label, and unknown labels are ignored. The title and the
        /// next two lines are then skipped as TextCount goes from 0 to 3, and every later row adds
        /// a reading from its first four fields. The empty catch drops any line that fails, such as
        /// one with too few fields, and reading continues.
        /// </summary>
        public FieldTestDetails GetGMJFieldTestDetails(string FileName)
        {
            bool TestDetailsCondition = true;
            
            ReadText = new StreamReader(FieldPath + "/" + FileName);
            FieldTestDetails TestDetails = new FieldTestDetails();

            string line = string.Empty;
            string[] CsvValue;
            int TextCount = 0;
            while ((line = ReadText.ReadLine()) != null)
            {
                try
                {
                    if (TestDetailsCondition)
                    {
                        if (line == string.Empty)
                        {
                            TestDetailsCondition = false;
                        }
                        else
                        {
                            CsvValue = line.Split(';');
                            if (CsvValue[0] == "DP BOX:") { TestDetails.DpBox = CsvValue[1]; }
                            if (CsvValue[0] == "Test:") { TestDetails.FieldTestID = CsvValue[1]; }
                            if (CsvValue[0] == "Project:") { TestDetails.ProjectName = CsvValue[1]; }
                            if (CsvValue[0] == "Location:") { TestDetails.Location = CsvValue[1]; }
                            if (CsvValue[0] == "Date:") { TestDetails.TestDate = CsvValue[1]; }
                            if (CsvValue[0] == "Instrument:") { TestDetails.Instrument = CsvValue[1]; }
                            if (CsvValue[0] == "Probe Type:") { TestDetails.ProbeType = CsvValue[1]; }
                            if (CsvValue[0] == "Tube Lenght:") { TestDetails.TubeLenght = CsvValue[1]; }
                            if (CsvValue[0] == "Test Depth:") { TestDetails.TestDepth = CsvValue[1]; }
                            if (CsvValue[0] == "Fluid:") { TestDetails.Fluid = CsvValue[1]; }
                            if (CsvValue[0] == "Mesurement Units:") { TestDetails.MesureUNit = CsvValue[1]; }
                            if (CsvValue[0] == "Operator:") { TestDetails.CompNoperator = CsvValue[1]; }
                            if (CsvValue[0] == "Note:") { TestDetails.Note = CsvValue[1]; }                            
                        }
                    }
                    else if (TextCount <= 2)
                    {
                        TextCount++;
                    }
                    else
                    {
                        CsvValue = line.Split(';');
                        TestDetails.AddFieldTestReading(CsvValue[0], CsvValue[1], CsvValue[2], CsvValue[3]);
                    }
                }
                catch(Exception)
                {

                }
            }

            ReadText.Close();
            return TestDetails;
        }



        /// <summary>
        /// Returns the second field of each header line from the second line through the Pressure
        /// line, with the first line's value, the DP box, appended last. The Volume, Displacement
        /// and Pressure labels found also replace the unit properties. A file without a Pressure
        /// line runs into the blank line, whose split has no second field, and throws.
        /// </summary>
        public List<string> GetFieldTestDetails(string FileName)
        {
            List<string> Details = new List<string>();
            

            bool TestDetailsCondition = true;
            string CsvTextId = "";

            ReadText = new StreamReader(FieldPath + "/" + FileName);
            int i = 0;
            string line = string.Empty;
            while (((line = ReadText.ReadLine()) != null) && TestDetailsCondition != false)
            {

                if (TestDetailsCondition)
                {
                    string[] myCsvValues = line.Split(';');
                    if (i == 0)
                    {
                        CsvTextId = myCsvValues[1];
                    }
                    else
                    {
                        Details.Add(myCsvValues[1]);

                        if (myCsvValues[0] == "Volume:") { _Volume = myCsvValues[1]; }
                        if (myCsvValues[0] == "Displacement:") { _Displacement = myCsvValues[1]; }
                        if (myCsvValues[0] == "Pressure:")
                        {
                            _Pressure = myCsvValues[1];
                            TestDetailsCondition = false;
                        }
                    }                    
                } 
                i++;
            }

            Details.Add(CsvTextId);

            ReadText.Close();
            return Details;
        }

        /// <summary>
        /// Calibration counterpart of GetFieldTestDetails. The Tube I.D and O.D lines are written
        /// for every type, so they fill the same two slots. The Contact line appears only for
        /// displacement calibrations and shifts every entry after it by one.
        /// </summary>
        public List<string> GetCalibrationDetails(string FileName)
        {
            List<string> Details = new List<string>();

            bool TestDetailsCondition = true;
            string CsvTextId = "";

            ReadText = new StreamReader(CalPath + "/" + FileName);
            int i = 0;
            string line = string.Empty;
            while (((line = ReadText.ReadLine()) != null) && TestDetailsCondition != false)
            {
                string[] myCsvValues = line.Split(';');

                if (i == 0)
                {
                    CsvTextId = myCsvValues[1];
                }
                else
                {
                    Details.Add(myCsvValues[1]);

                    if (myCsvValues[0] == "Volume:") { _Volume = myCsvValues[1]; }
                    if (myCsvValues[0] == "Displacement:") { _Displacement = myCsvValues[1]; }
                    if (myCsvValues[0] == "Pressure:") { _Pressure = myCsvValues[1];TestDetailsCondition = false; }
                }

                i++;
            }

            Details.Add(CsvTextId);

            ReadText.Close();
            return Details;
        }



        /// <summary>
        /// Drops a trailing unit: "12.5 m" gives "12.5". A string without spaces comes back whole,
        /// and one with a leading space gives an empty string.
        /// </summary>
        public string CsvValueNoMesurementUnit(string CsvString)
        {
            string[] myValue = CsvString.Split(' ');
            return myValue[0];
        }


        /// <summary>
        /// Returns the next free number for IdName: among files named IdName_N.ext in the chosen
        /// folder, it takes the largest N and adds one. Files "A_3.csv" and "A_7.csv" give "8", and
        /// no match gives "1". Convert.ToInt16 throws for a matching name whose part between the
        /// first underscore and the first dot is not a number in Int16 range, and nothing here
        /// catches it.
        /// </summary>
        public string IdExist(string IdName, string IdType)
        {
            int Id = 0;
            int CsvName;
            string Folder;
            if (IdType == "Calibration")
            {
                Folder = CalPath;
            }
            else
            {
                Folder = FieldPath;
            }

            CheckFolders();
            string Name;
            DirectoryInfo d = new DirectoryInfo(Folder);
            FileInfo[] Files = d.GetFiles();
            foreach (FileInfo file in Files)
            {
                Name = file.Name;

                string[] CsvValues = Name.Split('_');
                // Only the text before the first underscore is compared, so an IdName that
                // contains an underscore never matches.
                if (CsvValues[0] == IdName)
                {
                    string[] Dot = CsvValues[1].Split('.');
                    CsvName = Convert.ToInt16(Dot[0]);
                    if (CsvName > Id)
                    {
                        Id = CsvName;
                    }
                }
            }

            Id++;

            return Convert.ToString(Id);
        }

    }
}
