// The stand-in phone: starts the app's MainLauncher activity on the storage folder, acts as the user's finger
// (commands of ../shared/DESIGN.md) and prints the screen. Program.cs reads the commands from stdin; tests call Do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Stubs;
using Android.Views;
using Android.Widget;

namespace Phone
{
    public class PhoneDriver
    {
        readonly Assembly app = typeof(DpBoxReader.Resource).Assembly;

        public PhoneDriver(string storage)
        {
            Platform.Reset(storage);
            Platform.Load(app);
            Android.Media.ToneGenerator.Played -= Platform.Say;
            Android.Media.ToneGenerator.Played += Platform.Say;
            var main = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Platform.StartActivity(Application.Context, new Intent(Application.Context, main));
            Platform.RunQueue(TimeSpan.FromMilliseconds(100));
        }

        public Activity Top => Platform.Top;
        public Dialog Dialog => Shown.LastOrDefault();
        // a dialog shows over its own activity's window, not over an activity started after it
        IEnumerable<Dialog> Shown => Platform.Dialogs.Where(d => !(d.Context is Activity a) || a == Top).ToList();

        public T View<T>(string id) where T : View => (T)Find(id);

        View Find(string id)
        {
            int value = Platform.ResourceId("Id", id);
            var v = Top?.ContentView?.FindViewById(value);
            if (v == null) throw new ArgumentException("no view " + id + " on the screen");
            return v;
        }

        // one command, as a user gives it; returns the screen after it
        public string Do(string line)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return Screen();
            string verb = parts[0], arg = parts.Length > 1 ? parts[1] : null, rest = parts.Length > 2 ? parts[2] : "";
            Platform.RunQueue();
            try
            {
                switch (verb)
                {
                    case "screen": break;
                    case "click": case "check": Find(arg).PerformClick(); break;
                    case "longclick": Find(arg).PerformLongClick(); break;
                    case "type": Type(Find(arg), rest); break;
                    case "done": ((TextView)Find(arg)).OnEditorAction(Android.Views.InputMethods.ImeAction.Done); break;
                    case "pick": Pick((AdapterView)Find(arg), int.Parse(parts[2])); break;
                    case "menu": Menu(arg); break;
                    case "press": Press(line.Trim().Substring(6)); break;
                    case "fling": Gesture(arg == "left" ? 700 : 100, arg == "left" ? 100 : 700); break;
                    case "tap": Gesture(300, 300); break;
                    case "back": Back(); break;
                    case "start": Platform.StartActivity(Application.Context, new Intent(Application.Context, app.GetTypes().First(t => t.Name == arg))); break;
                    case "wait": Platform.RunQueue(TimeSpan.FromSeconds(double.Parse(arg, CultureInfo.InvariantCulture))); break;
                    default: return "unknown command: " + verb + "\n";
                }
            }
            catch (ArgumentException ex) { Platform.Say(ex.Message); }
            Platform.RunQueue(TimeSpan.FromMilliseconds(100));
            return Screen();
        }

        // a picker takes its date (yyyy-MM-dd) or time (HH:mm) as the user scrolls it there
        void Type(View v, string text)
        {
            if (v is DatePicker d) d.DateTime = DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            else if (v is TimePicker t) { var hm = text.Split(':'); t.Hour = int.Parse(hm[0]); t.Minute = int.Parse(hm[1]); }
            else ((TextView)v).Text = text;
        }

        void Pick(AdapterView list, int n)
        {
            if (list is Spinner s) s.SetSelection(n);
            else list.PerformItemClick(list.RawAdapter.GetView(n, null, list), n, n);
        }

        void Menu(string id)
        {
            var top = Top;
            if (id == "home" && top is Android.Support.V7.App.AppCompatActivity ac && ac.SupportActionBar == null) throw new ArgumentException("no action bar: the toolbar's home does nothing");
            IMenuItem item = id == "home" ? new MenuItem(Android.Resource.Id.Home, "home") : top.OptionsMenu?.FindItem(Platform.ResourceId("Id", id));
            if (item == null) throw new ArgumentException("no menu item " + id);
            top.OnOptionsItemSelected(item);
        }

        void Press(string what)
        {
            var d = Dialog ?? throw new ArgumentException("no dialog");
            d.Press(what);
        }

        /// <summary>
        /// A real swipe on Android sends Move events between Down and Up; here the activity gets
        /// only the two end points, 100 ms apart on the line y = 400, so "fling left" runs from x
        /// 700 to 100 and "tap" puts both at 300.
        /// </summary>
        void Gesture(float fromX, float toX)
        {
            var top = Top;
            long t = Environment.TickCount64;
            top.DispatchTouchEvent(MotionEvent.Obtain(t, t, MotionEventActions.Down, fromX, 400, 0));
            top.DispatchTouchEvent(MotionEvent.Obtain(t, t + 100, MotionEventActions.Up, toX, 400, 0));
        }

        void Back()
        {
            var d = Dialog;
            // On Android the back key cancels a cancelable dialog through Cancel, which also runs
            // its cancel listener; this calls Dismiss instead. As on Android, a dialog that is not
            // cancelable takes the key and the activity never sees it.
            if (d != null) { if (d.Cancelable) d.Dismiss(); return; }
            Top?.OnBackPressed();
        }

        public string Screen()
        {
            var sb = new StringBuilder();
            var top = Top;
            if (top == null) sb.AppendLine("(home screen: the app is closed)");
            else
            {
                var label = top.GetType().GetCustomAttribute<ActivityAttribute>()?.Label;
                sb.AppendLine("== " + top.GetType().Name + " \"" + label + "\"");
                if (top.OptionsMenu != null)
                    foreach (var i in top.OptionsMenu.Items.Where(i => i.IsVisible))
                        sb.AppendLine("  menu " + (Platform.ResourceName("Id", i.ItemId) ?? i.ItemId.ToString()) + " \"" + i.Title + "\"" + Icon(i.Icon));
                if (top.ContentView != null) Describe(top.ContentView, sb, "  ", false);
            }
            foreach (var d in Shown)
            {
                sb.AppendLine("[dialog] " + d.Title + (d.Message != null ? "\n  " + d.Message : ""));
                if (d.Buttons.Count > 0) sb.AppendLine("  buttons: " + string.Join(" ", d.Buttons.Select(b => "[" + b.Text + "]")));
            }
            lock (Platform.Messages)
            {
                foreach (var m in Platform.Messages) sb.AppendLine(m);
                Platform.Messages.Clear();
            }
            return sb.ToString();
        }

        static string Icon(int res) => res == 0 ? "" : " icon=" + (Platform.ResourceName("Drawable", res) ?? Platform.ResourceName("Mipmap", res) ?? res.ToString());

        void Describe(View v, StringBuilder sb, string indent, bool hidden)
        {
            hidden |= v.Visibility != ViewStates.Visible;
            if (v.DrawerState == null && v.Parent is Android.Support.V4.Widget.DrawerLayout dl && dl.GetChildAt(0) != v) hidden = true;
            string name = v.Id > 0 ? Platform.ResourceName("Id", v.Id) ?? Platform.ResourceName("Id", v.Id) : null;
            if (name != null)
            {
                var line = new StringBuilder(indent + name + " " + v.GetType().Name);
                if (v is TextView t && !(v is CompoundButton && t.Text == "")) line.Append(" \"" + t.Text + "\"");
                if (v is TextView tc && tc.TextColor != 0) line.Append(" color=" + new Android.Graphics.Color(tc.TextColor));
                if (v is CompoundButton c) line.Append(c.Checked ? " [x]" : " [ ]");
                if (v is ImageView iv) line.Append(Icon(iv.ImageResource));
                if (v is Spinner sp && sp.SelectedItemPosition >= 0) line.Append(" selected=" + sp.SelectedItemPosition + " \"" + sp.SelectedItem + "\"");
                if (!v.Enabled) line.Append(" (disabled)");
                if (hidden) line.Append(" (hidden)");
                sb.AppendLine(line.ToString());
                indent += "  ";
            }
            if (v is AdapterView a && a.RawAdapter != null && !(v is Spinner && hidden))
            {
                var rows = a.Rows();
                for (int i = 0; i < rows.Count; i++)
                    sb.AppendLine(indent + "row " + i + (a is ListView lv && lv.IsItemChecked(i) ? " *" : "") + ": " + RowText(rows[i]));
            }
            if (v is Android.Views.IDescribed described) foreach (var l in described.Describe()) sb.AppendLine(indent + l);
            if (v is ViewGroup g) foreach (var c in g.Children) Describe(c, sb, indent, hidden);
        }

        static string RowText(View row)
        {
            var parts = new List<string>();
            void Walk(View v)
            {
                if (v.Visibility != ViewStates.Visible) return;
                if (v is CompoundButton c) parts.Add((c.Checked ? "[x] " : "[ ] ") + c.Text);
                else if (v is TextView t) { if (t.Text != "") parts.Add(t.Text); }
                if (v is ViewGroup g) foreach (var ch in g.Children) Walk(ch);
            }
            Walk(row);
            return string.Join(" | ", parts);
        }
    }
}
