// Stand-in for Mono.Android's Android.Bluetooth: an adapter that is on, with one paired DpBox whose RFCOMM socket talks to Android.Stubs.DpBoxDevice.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.Stubs;
using Java.Util;

namespace Android.Bluetooth
{
    public class BluetoothAdapter : Java.Lang.Object
    {
        /// <summary>
        /// DefaultAdapter is never null in this stub, while on a phone without Bluetooth Android
        /// gives null.
        /// </summary>
        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        /// <summary>
        /// The adapter always reports itself on here. Enable and CancelDiscovery do nothing but
        /// return true, unlike Android, where these follow and change the radio's real state.
        /// </summary>
        public bool IsEnabled => true;
        public bool Enable() => true;
        public bool CancelDiscovery() => true;

        public ICollection<BluetoothDevice> BondedDevices
        {
            get
            {
                var devices = new List<BluetoothDevice>();
                if (DpBoxDevice.Name != "") devices.Add(new BluetoothDevice(DpBoxDevice.Name, DpBoxDevice.Address));
                return devices;
            }
        }

        public BluetoothDevice GetRemoteDevice(string address)
        {
            return new BluetoothDevice(address == DpBoxDevice.Address && DpBoxDevice.Name != "" ? DpBoxDevice.Name : null, address);
        }
    }

    public class BluetoothDevice : Java.Lang.Object
    {
        public BluetoothDevice(string name, string address) { Name = name; Address = address; }

        public string Name { get; }
        public string Address { get; }

        /// <summary>
        /// The UUID is ignored in this stub, while Android uses it to find the service on the
        /// remote device during Connect.
        /// </summary>
        public BluetoothSocket CreateRfcommSocketToServiceRecord(UUID uuid) => new BluetoothSocket(this);
    }

    public class BluetoothSocket : Java.Lang.Object
    {
        readonly BluetoothDevice device;
        readonly Queue<byte> received = new Queue<byte>();
        DpBoxDevice dpBox;
        bool closed;

        public BluetoothSocket(BluetoothDevice device)
        {
            this.device = device;
            InputStream = new SocketStream(this, true);
            OutputStream = new SocketStream(this, false);
        }

        public Stream InputStream { get; }
        public Stream OutputStream { get; }
        public bool IsConnected => dpBox != null && !closed;

        public void Connect()
        {
            if (closed || device.Name == null) throw new IOException("read failed, socket might closed or timeout, read ret: -1");
            dpBox = new DpBoxDevice();
        }

        public void Close()
        {
            lock (received) { closed = true; Monitor.PulseAll(received); }
        }

        // the link: what the app writes goes to the DpBox, whose answer waits here to be read
        internal void Send(byte[] frame)
        {
            lock (received)
            {
                if (!IsConnected) throw new IOException("Broken pipe");
                var answer = dpBox.Answer(frame);
                if (answer == null) return;
                foreach (var b in answer) received.Enqueue(b);
                Monitor.PulseAll(received);
            }
        }

        internal int Available
        {
            get { lock (received) { if (!IsConnected) throw new IOException("socket closed"); return received.Count; } }
        }

        internal int Receive(byte[] buffer, int offset, int count)
        {
            lock (received)
            {
                while (received.Count == 0 && IsConnected) Monitor.Wait(received);
                if (!IsConnected) throw new IOException("socket closed");
                int n = 0;
                while (n < count && received.Count > 0) buffer[offset + n++] = received.Dequeue();
                return n;
            }
        }

        internal class SocketStream : Stream
        {
            readonly BluetoothSocket socket;
            readonly bool input;

            public SocketStream(BluetoothSocket socket, bool input) { this.socket = socket; this.input = input; }

            public int Available => socket.Available;
            public override bool CanRead => input;
            public override bool CanSeek => false;
            public override bool CanWrite => !input;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() { }
            public override int Read(byte[] buffer, int offset, int count) => input ? socket.Receive(buffer, offset, count) : throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count)
            {
                if (input) throw new NotSupportedException();
                var frame = new byte[count];
                Array.Copy(buffer, offset, frame, 0, count);
                socket.Send(frame);
            }
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            protected override void Dispose(bool disposing) { socket.Close(); base.Dispose(disposing); }
        }
    }
}
