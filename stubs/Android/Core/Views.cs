// Stand-in for Mono.Android's Android.Views: views that keep their state and fire their events when the
// stand-in phone acts, layouts inflated from the app's Resources/layout/*.axml, options menus, touch gestures.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Stubs;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum SoftInput { StateHidden = 2, AdjustPan = 32 }

    [Flags]
    public enum GravityFlags { Left = 3, Right = 5, Start = 8388611, End = 8388613 }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    [Flags]
    public enum ShowAsAction { Never = 0, Always = 2 }

    public class Window : Java.Lang.Object
    {
        /// <summary>
        /// The mode is ignored here, while Android's SetSoftInputMode changes how the keyboard
        /// shows and how the window resizes.
        /// </summary>
        public void SetSoftInputMode(SoftInput mode) { }
    }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public string Gravity, DrawerState;
        public Context Context { get; }
        public int Id { get; set; } = -1;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Clickable { get; set; } = true;
        public bool Focusable { get; set; } = true;
        public bool Selected { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup Parent { get; internal set; }
        public int BackgroundColor { get; private set; }
        public int BackgroundResource { get; private set; }
        /// <summary>
        /// These sizes are fixed here, while Android's Width and Height give the laid-out size,
        /// which is zero before the first layout.
        /// </summary>
        public int Width => 1080;
        public int Height => 100;
        public Android.Content.Res.Resources Resources => Context?.Resources;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;

        public virtual View FindViewById(int id) => id == Id ? this : null;
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public void SetBackgroundColor(Color color) { BackgroundColor = color.ToArgb(); }
        public Android.Graphics.Drawables.Drawable Background
        {
            get => new Android.Graphics.Drawables.Drawable(BackgroundResource);
            set => BackgroundResource = value?.ResourceId ?? 0;
        }
        /// <summary>
        /// Returns true without moving focus, while Android returns whether the view actually took
        /// focus.
        /// </summary>
        public bool RequestFocus() => true;
        public void RefreshDrawableState() { }
        public bool Post(Action action) { Platform.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { new Android.OS.Handler().PostDelayed(action, delayMillis); return true; }
        /// <summary>
        /// Always null here, while a view attached to a window in Android has a window token.
        /// </summary>
        public IBinder WindowToken => null;

        public virtual bool PerformClick()
        {
            if (!Enabled) return false;
            OnClicked();
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }
        protected internal virtual void OnClicked() { }
        public bool PerformLongClick()
        {
            var e = new LongClickEventArgs(true);
            LongClick?.Invoke(this, e);
            return LongClick != null;
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }
    }

    public interface IBinder { }

    // stand-in only: a view that the phone prints with its own lines (grids, charts)
    public interface IDescribed { System.Collections.Generic.IEnumerable<string> Describe(); }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public IReadOnlyList<View> Children => children;
        public virtual void AddView(View child) { AddView(child, -1); }
        public virtual void AddView(View child, int index)
        {
            // A child that already has a parent is moved silently here, while Android's AddView
            // throws IllegalStateException for such a child.
            child.Parent?.RemoveView(child);
            child.Parent = this;
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
        }
        /// <summary>
        /// Width and height are dropped here, while Android turns them into the child's layout
        /// params.
        /// </summary>
        public void AddView(View child, int width, int height) => AddView(child);
        public virtual void RemoveView(View child) { if (children.Remove(child)) child.Parent = null; }
        public override View FindViewById(int id)
        {
            if (id == Id) return this;
            foreach (var c in children)
            {
                var v = c.FindViewById(id);
                if (v != null) return v;
            }
            return null;
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        static Dictionary<string, Type> types;
        readonly Context context;
        internal LayoutInflater(Context context) { this.context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var name = Platform.ResourceName("Layout", resource) ?? LayoutNameOf(resource);
            var file = Path.Combine(Platform.ResourcesDir ?? "", "layout", name + ".axml");
            if (name == null || !File.Exists(file)) throw new Android.Content.Res.Resources.NotFoundException("layout resource #0x" + resource.ToString("x") + " (" + name + ")");
            var view = Build(XDocument.Load(file).Root);
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }

        static string LayoutNameOf(int resource) =>
            typeof(Android.Resource.Layout).GetFields().FirstOrDefault(f => (int)f.GetValue(null) == resource)?.Name;

        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";

        View Build(XElement e)
        {
            var type = ViewType(e.Name.LocalName);
            var view = (View)Activator.CreateInstance(type, context);
            var id = (string)e.Attribute(A + "id");
            if (id != null) view.Id = Platform.ResourceId("Id", id.Substring(id.IndexOf('/') + 1));
            var text = (string)e.Attribute(A + "text");
            if (text != null && view is Android.Widget.TextView tv)
                tv.Text = text.StartsWith("@string/") ? Platform.GetString(Platform.ResourceId("String", text.Substring(8))) : text;
            switch ((string)e.Attribute(A + "visibility"))
            {
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
            }
            if ((string)e.Attribute(A + "enabled") == "false") view.Enabled = false;
            view.Gravity = (string)e.Attribute(A + "layout_gravity");
            if (view is ViewGroup g)
                foreach (var c in e.Elements()) g.AddView(Build(c));
            if ((string)e.Attribute(A + "checked") == "true" && view is Android.Widget.CompoundButton cb) cb.Checked = true;
            return view;
        }

        static Type ViewType(string name)
        {
            if (types == null)
            {
                types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                    .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract);
                foreach (var t in all)
                {
                    types[t.FullName] = t;
                    if (t.Namespace == "Android.Widget" || t.Namespace == "Android.Views" || t.Namespace == "Android.Webkit") types[t.Name] = t;
                }
            }
            if (types.TryGetValue(name, out var type)) return type;
            // Android throws InflateException for an unknown element name, not
            // InvalidOperationException.
            throw new InvalidOperationException("no view class for layout element " + name);
        }
    }

    public interface IMenu
    {
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        void Clear();
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string TitleFormatted { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetShowAsAction(ShowAsAction actionEnum);
        void SetShowAsActionFlags(ShowAsAction actionEnum);
        bool IsVisible { get; }
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int id, string title) { ItemId = id; Title = title; }
        public int ItemId { get; }
        public string Title { get; private set; }
        public string TitleFormatted => Title;
        public int Icon { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public IMenuItem SetTitle(string title) { Title = title; return this; }
        public IMenuItem SetIcon(int iconRes) { Icon = iconRes; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        /// <summary>
        /// Both show-as-action calls ignore their flag, while Android uses it to decide whether the
        /// item goes in the app bar.
        /// </summary>
        public IMenuItem SetShowAsAction(ShowAsAction actionEnum) => this;
        public void SetShowAsActionFlags(ShowAsAction actionEnum) { }
    }

    public class Menu : Java.Lang.Object, IMenu
    {
        public readonly List<MenuItem> Items = new List<MenuItem>();
        public Menu(Context context) { }
        public IMenuItem Add(string title) => Add(0, 0, 0, title);
        public IMenuItem Add(int groupId, int itemId, int order, string title) { var i = new MenuItem(itemId, title); Items.Add(i); return i; }
        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
        public IMenuItem GetItem(int index) => Items[index];
        public int Size() => Items.Count;
        public void Clear() => Items.Clear();
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;
        public MenuInflater(Context context) { this.context = context; }
        public void Inflate(int menuRes, IMenu menu)
        {
            var name = Platform.ResourceName("Menu", menuRes);
            XNamespace a = "http://schemas.android.com/apk/res/android";
            foreach (var item in XDocument.Load(Path.Combine(Platform.ResourcesDir, "menu", name + ".xml")).Descendants("item"))
            {
                var id = (string)item.Attribute(a + "id");
                var title = (string)item.Attribute(a + "title") ?? "";
                if (title.StartsWith("@string/")) title = Platform.GetString(Platform.ResourceId("String", title.Substring(8)));
                var i = menu.Add(0, id == null ? 0 : Platform.ResourceId("Id", id.Substring(id.IndexOf('/') + 1)), 0, title);
                var icon = (string)item.Attribute(a + "icon");
                if (icon != null && icon.StartsWith("@drawable/")) i.SetIcon(Platform.ResourceId("Drawable", icon.Substring(10)));
            }
        }
    }

    public class MotionEvent : Java.Lang.Object
    {
        float x, y;
        public MotionEventActions Action { get; private set; }
        public long EventTime { get; private set; }
        public long DownTime { get; private set; }
        public float GetX() => x;
        public float GetY() => y;
        public float X => x;
        public float Y => y;
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
            new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, x = x, y = y };
    }

    public class GestureDetector : Java.Lang.Object
    {
        readonly IOnGestureListener listener;
        MotionEvent down;
        public GestureDetector(IOnGestureListener listener) { this.listener = listener; }
        public GestureDetector(Context context, IOnGestureListener listener) { this.listener = listener; }

        public bool OnTouchEvent(MotionEvent e)
        {
            // Move is ignored here, so OnScroll, OnShowPress and OnLongPress never fire; Android
            // calls them while the finger moves or rests.
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    down = e;
                    return listener.OnDown(e);
                case MotionEventActions.Up:
                    if (down == null) return false;
                    float dx = e.GetX() - down.GetX(), dy = e.GetY() - down.GetY();
                    // A fixed 20-pixel slop is used here instead of Android's density-scaled touch
                    // slop, and any larger move is reported as a fling with no minimum velocity,
                    // while Android requires one; for example, a down at (0,0) and an up at
                    // (300,0) 150 ms later gives velocityX 300 / 0.15 = 2000.
                    if (Math.Abs(dx) < 20 && Math.Abs(dy) < 20) { down = null; return listener.OnSingleTapUp(e); }
                    float seconds = Math.Max(1, e.EventTime - down.EventTime) / 1000f;
                    var d = down; down = null;
                    return listener.OnFling(d, e, dx / seconds, dy / seconds);
            }
            return false;
        }

        public interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }
    public enum ImeAction { Done = 6 }

    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// Hides nothing and returns true, while Android's call hides the keyboard shown for that
        /// window.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => true;
    }
}
