// Test support: each test runs on a fresh phone storage folder (the stand-in platform is static, so tests run one at a time),
// with the DpBox sensors and probes added the way the DP box and probe list screens add them.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DpBoxReader.Tests
{
    public class TempStorage : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "dpbox-tests-" + Guid.NewGuid().ToString("N"));

        public TempStorage()
        {
            ClearEnvironment();
            Directory.CreateDirectory(Dir);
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
            string D(int i) => i < d.Length ? d[i] : "0";
            var xml = new objXml();
            xml.GetDpList(-1);
            xml.AddSenorToTempList(type, sn, mv, bv, mp, bp, D(0), D(1), D(2), D(3), D(4), D(5), D(6), D(7), D(8), D(9), D(10), D(11), D(12), D(13), D(14));
            xml.SaveDpSensors(sn);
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
