// Stand-in for the smaller parts of Mono.Android the app names: Android.OS, Android.Runtime, Android.Graphics,
// Android.Text, Android.Util, Android.Provider, Android.Manifest and the framework's own Android.Resource ids.
using System;
using System.Threading;
using Android.Stubs;

namespace Android.OS
{
    /// <summary>
    /// This Bundle keeps only strings, where Android's holds values of many types.
    /// </summary>
    public class Bundle : Java.Lang.Object
    {
        readonly System.Collections.Generic.Dictionary<string, string> values = new System.Collections.Generic.Dictionary<string, string>();
        public void PutString(string key, string value) { values[key] = value; }
        public string GetString(string key) => values.TryGetValue(key, out var v) ? v : null;
    }

    public enum BuildVersionCodes { S = 31 }

    public static class Build
    {
        /// <summary>
        /// SdkInt is always S (31) here, not the phone's real API level.
        /// </summary>
        public static class VERSION { public static BuildVersionCodes SdkInt => BuildVersionCodes.S; }
    }

    // posts to the UI-thread queue that the phone runs
    public class Handler : Java.Lang.Object
    {
        /// <summary>
        /// In Android, new Handler() binds to the calling thread's Looper and throws if that thread
        /// has none. This one accepts any thread and always posts to the phone's single UI queue.
        /// </summary>
        public Handler() { }
        public bool Post(Action action) { Platform.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis)
        {
            Timer t = null;
            t = new Timer(_ => { Platform.Post(action); t.Dispose(); }, null, delayMillis, Timeout.Infinite);
            return true;
        }
    }

}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager
    {
        /// <summary>
        /// UpdateIdValues does nothing in this stub.
        /// </summary>
        public static void UpdateIdValues() { }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b) : this(unchecked((int)0xFF000000) | (r << 16) | (g << 8) | b) { }
        public Color(int r, int g, int b, int a) : this((a << 24) | (r << 16) | (g << 8) | b) { }
        public int ToArgb() => argb;
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;
        public byte A => (byte)(argb >> 24);
        /// <summary>
        /// ParseColor takes only hex strings here, while Android also accepts color names such as
        /// red.
        /// </summary>
        public static Color ParseColor(string colorString) => new Color(unchecked((int)(Convert.ToUInt32(colorString.TrimStart('#'), 16) | (colorString.Length <= 7 ? 0xFF000000 : 0))));
        public static implicit operator int(Color c) => c.argb;
        public static Color Red => new Color(255, 0, 0);
        public static Color Green => new Color(0, 128, 0);
        public static Color Blue => new Color(0, 0, 255);
        public static Color White => new Color(255, 255, 255);
        public static Color Gray => new Color(128, 128, 128);
        public static Color Yellow => new Color(255, 255, 0);
        public static Color Orange => new Color(255, 165, 0);
        public static Color LightGreen => new Color(144, 238, 144);
        public static Color Violet => new Color(238, 130, 238);
        public static Color Gainsboro => new Color(220, 220, 220);
        public static Color Fuchsia => new Color(255, 0, 255);
        public static Color Coral => new Color(255, 127, 80);
        public static Color Beige => new Color(245, 245, 220);
        public static Color AliceBlue => new Color(240, 248, 255);
        public override string ToString() => "#" + argb.ToString("X8");
    }

}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Drawable() { }
        public Drawable(int resourceId) { ResourceId = resourceId; }
        public int ResourceId { get; }
    }
}

namespace Android.Graphics
{
}

namespace Android.Text
{

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public string Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }
}

namespace Android.Util
{
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionBluetoothSettings = "android.settings.BLUETOOTH_SETTINGS";
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Bluetooth = "android.permission.BLUETOOTH";
            public const string BluetoothAdmin = "android.permission.BLUETOOTH_ADMIN";
            public const string BluetoothConnect = "android.permission.BLUETOOTH_CONNECT";
            public const string BluetoothScan = "android.permission.BLUETOOTH_SCAN";
            public const string BatteryStats = "android.permission.BATTERY_STATS";
            public const string Camera = "android.permission.CAMERA";
            public const string WakeLock = "android.permission.WAKE_LOCK";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ManageDocuments = "android.permission.MANAGE_DOCUMENTS";
        }
    }

    // the framework's own resources (android.R)
    public static class Resource
    {
        public static class Id { public const int Home = 16908332; public const int Text1 = 16908308; }
        public static class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleListItemSingleChoice = 17367055;
        }
    }
}
