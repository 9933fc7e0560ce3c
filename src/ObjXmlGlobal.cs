/*
 * Keeps a small key-value store in an XML file named Global.xml under the app's external files
 * directory. Each key is a child element of the root body element. The constructor creates the
 * folders, and it writes an empty template when the file is absent. GetValue, SetValue and
 * CreatVar each load the file afresh, act on it and save it, so no document is held between calls.
 * A key that does not exist yet is added with the text None the first time it is read or written.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using System.IO;
using System.Timers;
using System.Xml;

namespace DpBoxReader
{
	internal class ObjXmlGlobal
	{
		#region Propriétés
		/// <summary>
		/// Full path of Global.xml, set once by the constructor and used by every method.
		/// </summary>
		private string GlobalPath;
		#endregion

		#region Constructeur
		public ObjXmlGlobal()
		{
			string MesDocParh = global::Android.App.Application.Context.GetExternalFilesDir("").AbsolutePath;

            // CreateDirectory does nothing when the folder already exists, so repeated
            // constructions keep the existing folders and files.
            Directory.CreateDirectory(MesDocParh + "/DpBoxFiles");
            Directory.CreateDirectory(MesDocParh + "/DpBoxFiles/ConfigFile");
            GlobalPath = MesDocParh + "/DpBoxFiles/ConfigFile/Global.xml";


            if (!System.IO.File.Exists(GlobalPath))
			{
				CreateTemplate();
			}
		}
		#endregion

        #region Methodes

        #region Publiques
        


        public string GetValue(string Var)
		{
			string Value = "None";
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(GlobalPath);

            try
            {
                // A missing element makes SelectSingleNode return null, so InnerText throws and
                // the catch adds the element. For example, GetValue("PrbBack") on a fresh file
                // writes <PrbBack>None</PrbBack> and returns None. The Load above sits outside the
                // try, so a missing or malformed file still throws to the caller.
                XmlNode FilPath = xmlDoc.SelectSingleNode("/body/" + Var);
                Value= FilPath.InnerText;
            }
            catch
            {
				CreatVar(Var);
                return Value;
            }

            return Value;
        }

        public void SetValue(string VarName, string Value)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(GlobalPath);
            try
            {
                XmlNode ErrorMsg = xmlDoc.SelectSingleNode("/body/" + VarName);
                ErrorMsg.InnerText = Value;
                xmlDoc.Save(GlobalPath);
            }
            catch
            {
                CreatVar(VarName);
                // CreatVar has just written the new element to disk, so the file is reloaded and
                // the lookup below finds it.
                xmlDoc.Load(GlobalPath);
                XmlNode ErrorMsg = xmlDoc.SelectSingleNode("/body/" + VarName);
                ErrorMsg.InnerText = Value;
                xmlDoc.Save(GlobalPath);
            }
        }

        public void CreatVar(string VarName) 
		{
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.Load(GlobalPath);

            XmlNode Body = xDoc.SelectSingleNode("/body");

            // Adds the element without checking for an existing one of the same name; the callers
            // here reach it only after a lookup failed. VarName must be a valid XML name, or
            // CreateElement throws.
            XmlElement CreatedVar = xDoc.CreateElement(string.Empty, VarName, string.Empty);
            XmlText TxtCreatedVar = xDoc.CreateTextNode("None");
            CreatedVar.AppendChild(TxtCreatedVar);
            Body.AppendChild(CreatedVar);
            xDoc.Save(GlobalPath);
        }


        #endregion

        #region privees

        private void CreateTemplate()
        {
            XmlDocument xDoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            // DocumentElement is still null here, so InsertBefore appends the declaration as the
            // first node, ahead of body.
            XmlElement root = xDoc.DocumentElement;
            xDoc.InsertBefore(xmldecl, root);


            XmlElement body = xDoc.CreateElement(string.Empty, "body", string.Empty);
            xDoc.AppendChild(body);

            xDoc.Save(GlobalPath);
            


        }
		#endregion

		#endregion


	}
}
