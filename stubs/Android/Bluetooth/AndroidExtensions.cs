// Stand-in for Mono.Android's System.IO.AndroidExtensions: IsDataAvailable on a Bluetooth socket's input stream.
using Android.Bluetooth;

namespace System.IO
{
    public static class AndroidExtensions
    {
        public static bool IsDataAvailable(this Stream stream)
        {
            return stream is BluetoothSocket.SocketStream s && s.Available > 0;
        }
    }
}
