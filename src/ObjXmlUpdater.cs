/*
 * Migrates an existing DpBoxSetup.xml settings file in place when this class is constructed. If
 * the file exists, it is loaded and checked for a Version element under /body/DpBoxSettings. When
 * that element is missing, a Version element holding 5.2 is appended there, a ProbeDepth element
 * holding 0 is appended under MesurementUnits/SI, and the file is saved once. A file that already
 * has Version is left untouched, so the step applies at most once per file.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using System.IO;
using System.Timers;
using System.Xml;

namespace DpBoxReader
{
    class ObjXmlUpdater
    {
        #region Propriétés
        private string Configuration;

		private Context currentContext;
		#endregion

		#region Constructeur
        public ObjXmlUpdater(Context CurrentContext)
        {
            string MesDocParh = global::Android.App.Application.Context.GetExternalFilesDir("").AbsolutePath;
            Directory.CreateDirectory(MesDocParh + "/DpBoxFiles");
            Directory.CreateDirectory(MesDocParh + "/DpBoxFiles/ConfigFile");
            Configuration = MesDocParh + "/DpBoxFiles/ConfigFile/DpBoxSetup.xml";
            currentContext = CurrentContext;


            // Without an existing settings file there is nothing to migrate, and no file is
            // created here.
            if (System.IO.File.Exists(Configuration))
            {
                CheckForUpdates();
            }
        }
        #endregion
        #region Methodes

        #region privees
        private void CheckForUpdates()
        {
            


            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Configuration);


            XmlNode Version =xmlDoc.SelectSingleNode("/body/DpBoxSettings/Version");
            if(Version == null)
            {
                
                // The presence of Version marks the file as migrated, so both additions are
                // written together in a single save.
                XmlElement VersionElement = xmlDoc.CreateElement(string.Empty, "Version", string.Empty);
                XmlText VersionText = xmlDoc.CreateTextNode("5.2");
                VersionElement.AppendChild(VersionText);
                XmlNode DpBoxSettings = xmlDoc.SelectSingleNode("/body/DpBoxSettings");
                DpBoxSettings.AppendChild(VersionElement);



                XmlElement ProbeDepth = xmlDoc.CreateElement(string.Empty, "ProbeDepth", string.Empty);
                XmlText TxtProbeDepth = xmlDoc.CreateTextNode("0");
                ProbeDepth.AppendChild(TxtProbeDepth);
                // This node must already exist in the file; if it is absent, AppendChild throws
                // before the Save and nothing is written.
                XmlNode CustMsgName = xmlDoc.SelectSingleNode("/body/DpBoxSettings/MesurementUnits/SI");
                CustMsgName.AppendChild(ProbeDepth);

                xmlDoc.Save(Configuration);
                
            }

        }


        #endregion
        #endregion
    }
}
