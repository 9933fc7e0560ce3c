// Test support: each test runs on a fresh phone storage folder (the stand-in platform is static, so tests run one at a time),
// with the DpBox sensors and probes added the way the DP box and probe list screens add them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.Views;
using Android.Widget;
using Phone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DpBoxReader.Tests
{
    public class TempStorage : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so every test gets its own empty folder.
        /// </summary>
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "dpbox-tests-" + Guid.NewGuid().ToString("N"));

        public TempStorage()
        {
            // Cleared on entry as well as in Dispose, so a run that ended early cannot leave
            // readings or a DpBox name behind.
            ClearEnvironment();
            Directory.CreateDirectory(Dir);
            // The platform is static, so it is reset and reloaded for each test. This is also why
            // parallel runs are disabled.
            Android.Stubs.Platform.Reset(Dir);
            Android.Stubs.Platform.Load(typeof(DpBoxReader.Resource).Assembly);
        }

        public void Dispose()
        {
            ClearEnvironment();
            Directory.Delete(Dir, true);
        }

        static void ClearEnvironment()
        {
            foreach (var name in new[] { "DPBOX_READINGS", "DPBOX_NAME", "DPBOX_GPS" })
                Environment.SetEnvironmentVariable(name, null);
        }

        // adds a sensor to the saved list and selects it; d: D1a..D1e, D2a..D2e, D3a..D3e
        protected static void AddDpBox(string type, string sn, string mv, string bv, string mp, string bp, params string[] d)
        {
            // Coefficients that are not given default to "0".
            string D(int i) => i < d.Length ? d[i] : "0";
            var xml = new objXml();
            // Load, add and save follow the DP box screen, and saving selects this serial number.
            xml.GetDpList(-1);
            xml.AddSenorToTempList(type, sn, mv, bv, mp, bp, D(0), D(1), D(2), D(3), D(4), D(5), D(6), D(7), D(8), D(9), D(10), D(11), D(12), D(13), D(14));
            xml.SaveDpSensors(sn);
        }

        // the screen once `done` holds, waiting 0.2 s at a time (the app's timers are real); seen keeps the screens waited through
        protected static string Until(PhoneDriver phone, Func<string, bool> done, int tries = 60, StringBuilder seen = null)
        {
            var screen = phone.Do("screen");
            for (int i = 0; i < tries && !done(screen); i++) { screen = phone.Do("wait 0.2"); seen?.Append(screen); }
            // The last screen is the failure message, so a timeout shows what was actually
            // displayed.
            Assert.True(done(screen), screen);
            return screen;
        }

        protected static string Text(PhoneDriver phone, string id) => phone.View<TextView>(id).Text;
        protected static bool Shown(PhoneDriver phone, string id) => phone.View<View>(id).Visibility == ViewStates.Visible;

        // the non-blank rows of the last grid printed under a view, cells joined by ';'
        protected static List<string> Rows(string screen, string id)
        {
            var lines = screen.Split('\n');
            // The id must appear on the screen. Otherwise FindIndex returns -1 and the indexing
            // throws.
            int i = Array.FindIndex(lines, l => l.TrimStart().StartsWith(id + " "));
            int indent = lines[i].Length - lines[i].TrimStart().Length;
            var rows = new List<string>();
            // Only lines indented deeper than the view belong to it.
            for (i++; i < lines.Length && lines[i].Length - lines[i].TrimStart().Length > indent; i++)
            {
                var t = lines[i].Trim();
                // A new grid header drops earlier rows so that only the last grid is returned.
                // Rows with no cell text are skipped.
                if (t.StartsWith("grid columns:")) rows.Clear();
                else if (t.StartsWith("grid row ") && t.Substring(t.IndexOf(':') + 1).Trim(' ', '|') != "")
                    rows.Add(string.Join(";", t.Substring(t.IndexOf(':') + 1).Split('|').Select(c => c.Trim())));
            }
            return rows;
        }


        protected static void AddProbe(string type, string sn)
        {
            var xml = new objXml();
            xml.GetProbeList(-1);
            xml.AddProbeToTempList(type, sn);
            xml.SaveProbes(sn);
        }
    }
}
