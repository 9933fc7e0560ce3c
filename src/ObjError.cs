/*
 * Appends error records to a semicolon-separated ErrorLog.csv under the app's external files
 * directory, creating the file with a header row when it is absent. The constructor resolves the
 * path and ensures the file exists; NewEntry then opens the file in append mode for each record
 * and prefixes a local timestamp. Every failure is swallowed, so logging never throws to its
 * callers.
 */
using Android.App;
using System;
using System.IO;

namespace DpBoxReader
{
    class ObjError
    {
        string ErrPath;
        StreamWriter writetext;
        string Minute;

        ObjCsv MyCsv;

        public ObjError()
        {
            try
            { 
                // The log sits in DpBoxFiles/ConfigFile, and that directory is not created here.
                ErrPath = Android.App.Application.Context.GetExternalFilesDir("").AbsolutePath;
                ErrPath += Java.IO.File.Separator + "DpBoxFiles" + Java.IO.File.Separator + "ConfigFile" + Java.IO.File.Separator + "ErrorLog.csv";
                if (!File.Exists(ErrPath))
                {                
                    CreateTempFile();
                }

                MyCsv = new ObjCsv();
            }
            catch (Exception ee)
            {  }
        }

        private void CreateTempFile()
        {
            try
            {
                 writetext = new StreamWriter(ErrPath, false);
                 writetext.WriteLine("TimeStamp;Object;Method;ErrorMessage;ErrorSource");
                 writetext.Close();
            }
            catch (Exception ee)
            {  }
        }

        public void NewEntry(string AppObject , string AppMethod , string ErrorMessage , string ErrorSource)
        {
            try
            {
                string TimeStamp;
                DateTime ReadTime = DateTime.Now;
                Minute = MyCsv.Add02Minute(ReadTime.Minute.ToString());
                // The timestamp format is Year-Month-Day Hour:Minute. The date and hour parts are
                // unpadded; only the minute goes through Add02Minute.
                TimeStamp = ReadTime.Year.ToString() + "-" + ReadTime.Month.ToString() + "-" + ReadTime.Day.ToString() + " " + ReadTime.Hour.ToString() + ":" + Minute;

                using (writetext = new StreamWriter(ErrPath, true))
                    writetext.WriteLine(TimeStamp + ";" + AppObject + ";" + AppMethod + ";" + ErrorMessage + ";" + ErrorSource);
            }
            catch (Exception ee)
            {  }
        }
    }
}
