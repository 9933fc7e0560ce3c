using System;
using System.IO;
using Xunit;

namespace DpBoxReader.Tests
{
    // the data-file jobs: the readout files are written by ObjCsv's own writers, as the calibration and test screens call them
    public class DataFileJobs : TempStorage
    {
        static void WriteFiles()
        {
            var xml = new objXml();
            xml.SetDateNTimeValues("2021", "3", "9", "14", "5");
            xml.SetDateNTimeDefault(false);
            AddProbe("G-AX", "P1");

            AddDpBox("TEXAM", "T100", "1.5", "0.5", "2", "10");                    // FieldTest and Calibration
            xml.CreateFieldTestID("T100", "P1", "Site7", "Dam", "North", "2021-3-9", "TEXAM", "G-AX", "20", "3.5", "0.8", "Water", "60", "ASTM", "Op", "n");
            Write("Field", xml.GetFieldTestIDName("T100", "P1", true), "Timestamp;Volume;Pressure;CR300 Temperature", "YYYY-MM-DD HH:MM:SS;(cm³);(kPa);Celcius",
                "2021-3-9 14:05:10;19.01;210;21.4", "2021-3-9 14:06:10;25.5;420;21.5", "2021-3-9 14:07:10;40.25;630;21.6");
            xml.SetCalibrationType("Volume Losses Calibration");
            xml.CreateFieldCalID("T100", "P1", "CalA", "74", "76", "1.5", "Op", "1", "c");
            Write("Calibration", xml.GetFieldCalIDName("T100", "P1", true), "Timestamp;Volume;Pressure;CR300 Temperature", "YYYY-MM-DD HH:MM:SS;(cm³);(kPa);Celcius",
                "2021-3-9 14:05:10;5;100;20", "2021-3-9 14:06:10;10;200;20");

            AddDpBox("DMP", "D200", "0", "0", "2", "10");                          // FieldTestDMP and CalibrationDMP
            xml.CreateFieldTestID("D200", "None", "Dil3", "Quay", "South", "2021-3-9", "DMP", "None", "0", "4", "0.5", "None", "30", "ISO", "Op2", "m", "15");
            Write("Field", xml.GetFieldTestIDName("D200", "None", true), ";Pressure;D1;D2;D3;D Average;Timestamp;CR300 Temperature", "L;(MPa);(mm);(mm);(mm);(mm);HH:MM:SS;Celcius",
                "C;0.1;0.5;0.6;0.7;0.6;14:05:10;20", " ;0.2;0.9;1;1.1;1;14:05:40;20", "*;0.3;1.2;1.3;1.4;1.3;14:06:10;20");
            xml.SetCalibrationType("Pressure Calibration", "DMP");
            xml.CreateFieldCalID("D200", "None", "CalD", "70", "72", "1", "Op2", "1", "d");
            Write("Calibration", xml.GetFieldCalIDName("D200", "None", true), ";Pressure;D1;D2;D3;D Average;Timestamp;CR300 Temperature", "L;(MPa);(mm);(mm);(mm);(mm);HH:MM:SS;Celcius",
                "*;0.1;0.2;0.3;0.4;0.3;14:05:10;20", "*;0.2;0.4;0.5;0.6;0.5;14:05:40;20");

            AddDpBox("GOODMAN JACK", "G300", "0", "0", "2", "10");                 // FieldTestGoodManJack
            xml.CreateFieldTestID("G300", "None", "Jack1", "Mine", "East", "2021-3-9", "GOODMAN JACK", "G-AX", "12", "6", "0", "None", "60", "GOODMANJACK", "Op3", "j");
            Write("Field", xml.GetFieldTestIDName("G300", "None", true), "Timestamp;Displacement Near;Displacement Far;Pressure", "yyyy-MM-dd HH:mm:ss;in;in;psi",
                "2021-03-09 14:05:10;0.1;0.2;100", "2021-03-09 14:05:20;0.3;0.5;200");
        }

        static void Write(string folder, string id, params string[] lines)
        {
            var csv = new ObjCsv();
            if (folder == "Field") csv.OpenFile(folder, id, "DPBOX1234"); else csv.OpenCalFile(id, "DPBOX1234");
            foreach (var line in lines) csv.WriteLine(folder, id, line);
        }

        [Fact]
        public void Scratch()
        {
            WriteFiles();
            var keep = Environment.GetEnvironmentVariable("DATA_KEEP");
            if (keep != null) foreach (var f in Directory.GetFiles(Dir, "*", SearchOption.AllDirectories))
            {
                var to = Path.Combine(keep, Path.GetRelativePath(Dir, f));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to, true);
            }
        }
    }
}
