// Stand-in for the Android system itself: the phone's storage, the app's resources, the activity stack,
// the UI-thread queue and what is on the screen (dialogs, toasts, tones, system intents). stubs/Phone drives it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;

namespace Android.Stubs
{
    public static class Platform
    {
        public static string StoragePath = Path.GetFullPath(Environment.GetEnvironmentVariable("DPBOX_STORAGE") ?? "phone-storage");
        public static Assembly AppAssembly;
        public static string ResourcesDir;
        public static readonly List<Activity> Stack = new List<Activity>();
        public static readonly List<Dialog> Dialogs = new List<Dialog>();
        public static readonly List<string> Messages = new List<string>();
        public static readonly HashSet<string> Granted = new HashSet<string>();
        public static int UiThreadId = Thread.CurrentThread.ManagedThreadId;
        public static int Generation;
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        public static Activity Top => Stack.Count > 0 ? Stack[Stack.Count - 1] : null;

        public static void Say(string message) { lock (Messages) Messages.Add(message); }

        public static void Reset(string storage)
        {
            foreach (var a in Stack.ToArray()) a.PerformDestroy();
            Stack.Clear(); Dialogs.Clear(); Granted.Clear();
            lock (Messages) Messages.Clear();
            while (queue.TryTake(out _)) { }
            StoragePath = Path.GetFullPath(storage);
            Generation++;
            UiThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        public static void Load(Assembly app)
        {
            AppAssembly = app;
            ResourcesDir = Path.Combine(Path.GetDirectoryName(app.Location), "Resources");
            var update = ResourceClass?.GetMethod("UpdateIdValues");
            update?.Invoke(null, null);
        }

        public static Type ResourceClass => AppAssembly?.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);

        // name of an app resource constant of the given kind (Layout, Id, String, ...), or null
        public static string ResourceName(string kind, int value)
        {
            var k = ResourceClass?.GetNestedType(kind);
            if (k == null) return null;
            foreach (var f in k.GetFields(BindingFlags.Public | BindingFlags.Static))
                if (f.FieldType == typeof(int) && (int)f.GetValue(null) == value) return f.Name;
            return null;
        }

        public static int ResourceId(string kind, string name)
        {
            var f = ResourceClass?.GetNestedType(kind)?.GetField(name);
            if (f != null) return (int)f.GetValue(null);
            f = typeof(Android.Resource).GetNestedType(kind)?.GetField(name);
            return f == null ? 0 : (int)f.GetValue(null);
        }

        public static string GetString(int id)
        {
            var name = ResourceName("String", id);
            var file = Path.Combine(ResourcesDir ?? "", "values", "Strings.xml");
            if (name == null || !File.Exists(file)) return null;
            return XDocument.Load(file).Root.Elements("string").FirstOrDefault(e => (string)e.Attribute("name") == name)?.Value;
        }

        public static int GetColor(int id)
        {
            var name = ResourceName("Color", id);
            var file = Path.Combine(ResourcesDir ?? "", "values", "colors.xml");
            var value = name == null || !File.Exists(file) ? null : XDocument.Load(file).Root.Elements("color").FirstOrDefault(e => (string)e.Attribute("name") == name)?.Value;
            if (value == null) throw new Android.Content.Res.Resources.NotFoundException("Color resource ID #0x" + id.ToString("x"));
            return Android.Graphics.Color.ParseColor(value).ToArgb();
        }


        public static IEnumerable<string> ManifestPermissions()
        {
            var file = Path.Combine(ResourcesDir ?? "", "..", "Properties", "AndroidManifest.xml");
            if (!File.Exists(file)) return Enumerable.Empty<string>();
            XNamespace a = "http://schemas.android.com/apk/res/android";
            return XDocument.Load(file).Root.Elements("uses-permission").Select(e => (string)e.Attribute(a + "name"));
        }

        public static bool OnUiThread => Thread.CurrentThread.ManagedThreadId == UiThreadId;

        public static void Post(Action action) { if (!queue.IsAddingCompleted) queue.Add(action); }

        // runs what other threads queued for the UI thread; waits up to `wait` for more
        public static void RunQueue(TimeSpan wait = default)
        {
            var end = DateTime.UtcNow + wait;
            do
            {
                while (queue.TryTake(out var a, 0)) Run(a);
                var left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero) break;
                if (queue.TryTake(out var b, left < TimeSpan.FromMilliseconds(50) ? left : TimeSpan.FromMilliseconds(50))) Run(b);
            } while (DateTime.UtcNow < end);
        }

        static void Run(Action a)
        {
            // An exception thrown by queued work is only logged to Messages here, while on Android
            // an uncaught exception on the UI thread stops the app.
            try { a(); }
            catch (Exception ex) { Say("exception on UI thread: " + ex.GetType().Name + ": " + ex.Message); }
        }

        public static void StartActivity(Context from, Intent intent)
        {
            // An intent without a component is only logged as a system message here, where Android
            // would hand its action to whatever app handles it.
            if (intent.ComponentType == null)
            {
                Say("system: " + intent.Action);
                return;
            }
            var previous = Top;
            var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
            activity.Intent = intent;
            Stack.Add(activity);
            // The previous activity gets both OnPause and OnStop before the new one's OnCreate,
            // whereas Android stops it only after the new activity has resumed.
            previous?.PerformPause();
            activity.PerformCreate();
        }

        public static void Finish(Activity activity)
        {
            int i = Stack.IndexOf(activity);
            if (i < 0) return;
            bool top = i == Stack.Count - 1;
            Stack.RemoveAt(i);
            activity.PerformDestroy();
            if (top && Top != null) Top.PerformResume();
        }
    }
}
