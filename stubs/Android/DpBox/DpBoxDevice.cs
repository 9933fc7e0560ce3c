// Stand-in for the DpBox data logger: a Modbus RTU slave (id 1) answering over the Bluetooth socket, readings from DPBOX_READINGS.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Android.Stubs
{
    public class DpBoxDevice
    {
        public const string Address = "00:12:6F:44:50:42";
        public static string Name => Environment.GetEnvironmentVariable("DPBOX_NAME") ?? "DPBOX1234";

        public readonly Dictionary<int, ushort> Registers = new Dictionary<int, ushort>();
        int line;

        // the answer to one request frame, or null when the DpBox stays silent
        public byte[] Answer(byte[] frame)
        {
            if (frame.Length < 8 || frame[0] != 1 || Crc(frame, frame.Length - 2) != BitConverter.ToUInt16(frame, frame.Length - 2))
                return null;
            int start = frame[2] << 8 | frame[3];
            int count = frame[4] << 8 | frame[5];
            switch (frame[1])
            {
                case 0x10:
                    if (frame.Length != 9 + frame[6] || frame[6] != count * 2) return null;
                    for (int i = 0; i < count; i++) Registers[start + i] = (ushort)(frame[7 + 2 * i] << 8 | frame[8 + 2 * i]);
                    return WithCrc(frame.Take(6).ToArray());
                // A Modbus read of holding registers answers with count × 2 bytes from the
                // requested start. This stub ignores start, count and the written Registers,
                // always sends 40 bytes (ten big-endian floats from the next DPBOX_READINGS line),
                // and stays silent when there are no readings.
                case 0x03:
                    var values = NextReadings();
                    if (values == null) return null;
                    var answer = new byte[43];
                    answer[0] = 1; answer[1] = 3; answer[2] = 40;
                    for (int i = 0; i < 10; i++) BinaryPrimitives.WriteSingleBigEndian(answer.AsSpan(3 + 4 * i), values[i]);
                    return WithCrc(answer);
            }
            return null;
        }

        float[] NextReadings()
        {
            var file = Environment.GetEnvironmentVariable("DPBOX_READINGS");
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return null;
            var lines = File.ReadAllLines(file).Where(l => l.Trim() != "").ToArray();
            if (lines.Length == 0) return null;
            var fields = lines[Math.Min(line++, lines.Length - 1)].Split(',');
            var values = new float[10];
            for (int i = 0; i < 10 && i < fields.Length; i++)
                float.TryParse(fields[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]);
            return values;
        }

        static byte[] WithCrc(byte[] data)
        {
            ushort crc = Crc(data, data.Length);
            return data.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
        }

        public static ushort Crc(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }
    }
}
