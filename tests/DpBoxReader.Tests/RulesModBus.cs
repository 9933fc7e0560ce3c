/*
 * Connects DpModBus over a Bluetooth socket to a DpBox that answers with the lines of a readings
 * file named by DPBOX_READINGS, then checks how each reading frame becomes values. Connect stores
 * the DpBox with the test factors, selects the program and confirms the reply. Read sends
 * ReadRequest, lets DpModBus parse the answer and reads the named float fields back by reflection.
 * Read uses the socket Connect opens, so Connect must come first.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Bluetooth;
using Android.Stubs;
using Java.Util;
using Xunit;

namespace DpBoxReader.Tests
{
    public class RulesModBus : TempStorage
    {
        /// <summary>
        /// Sent by Read to ask the DpBox for one reading frame.
        /// </summary>
        static readonly byte[] ReadRequest = { 0x01, 0x03, 0x00, 0x00, 0x00, 0x14, 0x45, 0xC5 };
        // D1 = 1e-12 x^4 + 1e-8 x^3 + 1e-4 x^2 + 0.01 x - 5, D2 = 1e-6 x^2, D3 = 0.02 x (mm)
        static readonly string[] DFactors = { "0.000000000001", "0.00000001", "0.0001", "0.01", "-5", "0", "0", "0.000001", "0", "0", "0", "0", "0", "0.02", "0" };
        /// <summary>
        /// Opened by Connect and written to by Read.
        /// </summary>
        BluetoothSocket socket;

        // selects the DpBox program as FieldTest does and checks the DpBox's confirmation
        DpModBus Connect(string type, params string[] readings)
        {
            AddDpBox(type, "S1", "1.5", "0.5", "2", "10", DFactors);
            File.WriteAllLines(Path.Combine(Dir, "readings.csv"), readings);
            Environment.SetEnvironmentVariable("DPBOX_READINGS", Path.Combine(Dir, "readings.csv"));
            var adapter = BluetoothAdapter.DefaultAdapter;
            var device = adapter.BondedDevices.First(d => d.Name.Contains("DP"));
            socket = adapter.GetRemoteDevice(device.Address).CreateRfcommSocketToServiceRecord(UUID.FromString("00001101-0000-1000-8000-00805F9B34FB"));
            socket.Connect();

            var mod = new DpModBus(new Activity());
            mod.SelectCR300Prog(socket);
            Assert.True(mod.VerifyIncomingData(socket));
            Assert.True(mod.GetReadings);
            return mod;
        }

        // asks for a reading; returns "Field=value ..." for the fields named in expected
        string Read(DpModBus mod, string expected)
        {
            socket.OutputStream.Write(ReadRequest, 0, ReadRequest.Length);
            Assert.True(mod.VerifyIncomingData(socket));
            // Rebuilds the "Field=value" string from the field names in expected alone, formatting
            // each float invariantly, so the assert compares whole strings.
            return string.Join(" ", expected.Split(' ').Select(p => p.Split('=')[0])
                .Select(f => f + "=" + ((float)typeof(DpModBus).GetField(f).GetValue(mod)).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// For TEXAM, v = 1.5 x / 1000 + 0.5 and p = 2 x + 10, so 12340 gives 18.51 + 0.5 = 19.01
        /// cm³ and 100 gives 210 kPa. PROBEX's 1000 gives 2010 kPa, shown as 2.01 MPa.
        /// </summary>
        [Theory]
        [InlineData("TEXAM", "12.6,21.4,100,12340", "DPBoxBatt=12.6 Temperature=21.4 PressureReading=210 VolumeReading=19.01")]   // ASTM: kPa, cm³
        [InlineData("PROBEX", "12.6,21.4,1000,12340", "PressureReading=2.01 VolumeReading=19.01")]                                 // SI: MPa
        [InlineData("DMP", "12.6,21.4,1000,60000,2000,1500,1000", "PressureReading=2.01 Dref=60000 D1=116 D2=4 D3=30 DAvg=50")]   // ISO: MPa, mm
        [InlineData("GOODMAN JACK", "12.6,21.4,100,0,5080,0,1000", "PressureReading=30.5 Near=4.567 Far=1.016")]                  // psi, in
        public void ReadingFrameIsParsedByInstrument(string type, string readings, string expected)
        {
            // The DMP's D1, D2 and D3 of 116, 4 and 30 mm average to DAvg 50. For the Goodman
            // Jack, 210 kPa is 30.5 psi, and Near 116 mm and Far 1e-6 × 5080² = 25.8 mm become
            // 4.567 and 1.016 in.
            var mod = Connect(type, readings);
            Assert.Equal(expected, Read(mod, expected));
        }

        [Fact]
        public void DmpDisplacementsFollowTheFirstDref()
        {
            // Three frames are queued. The first read only supplies the Dref that is then kept as
            // the starting value.
            var mod = Connect("DMP", "0,0,0,60000,2000,1500,1000", "0,0,0,59990,2000,1500,1000", "0,0,0,NaN,2000,1500,1000");
            Read(mod, "Dref");
            mod.DrefFirstReading = mod.Dref;            // as FieldTestDMP keeps the initial Dref
            Assert.Equal("Dref=59990 D1=118.454 D2=4.04 D3=30.2 DAvg=50.898", Read(mod, "Dref D1 D2 D3 DAvg"));
            // With a NaN Dref, the displacements are expected to equal those of the read before.
            Assert.Equal("Dref=NaN D1=118.454 D2=4.04 D3=30.2", Read(mod, "Dref D1 D2 D3"));
        }

        [Fact]
        public void ReadingFrameWithBadCrcIsRefused()
        {
            var mod = Connect("TEXAM", "12.6,21.4,100,12340");
            var receive = typeof(DpModBus).GetMethod("ReadingsReception", BindingFlags.NonPublic | BindingFlags.Instance);
            // Builds a frame directly from DpBoxDevice's answer to ReadRequest, so
            // ReadingsReception can be called through reflection on a memory stream instead of the
            // socket.
            var frame = new DpBoxDevice().Answer(ReadRequest);

            Assert.True((bool)receive.Invoke(mod, new object[] { new MemoryStream(frame) }));
            frame[11] ^= 0x80;                          // the pressure's sign flipped on the way
            Assert.False((bool)receive.Invoke(mod, new object[] { new MemoryStream(frame) }));
            // The refused frame leaves in place the 210 kPa taken from the accepted one.
            Assert.Equal(210f, mod.PressureReading);
        }
    }
}
