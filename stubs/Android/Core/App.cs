// Stand-in for Mono.Android's Android.App and Android.Content: contexts, activities and their lifecycle,
// intents, dialogs and toasts, shown on the stand-in phone (Android.Stubs.Platform).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Stubs;
using Android.Views;
using Android.Widget;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string LocationService = "location";
        public const string InputMethodService = "input_method";

        public virtual Java.IO.File GetExternalFilesDir(string type)
        {
            var path = System.IO.Path.Combine(Platform.StoragePath, type ?? "");
            System.IO.Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public Resources Resources => Resources.Instance;
        public virtual Context ApplicationContext => Android.App.Application.Context;
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public string GetString(int resId) => Resources.GetString(resId);

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService: return new LayoutInflater(this);
                case LocationService: return Android.Locations.LocationManager.Instance;
                case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
            }
            return null;
        }

        /// <summary>
        /// In this stub the new activity is created and taken through its lifecycle before
        /// StartActivity returns. Android starts it later, after the call has returned.
        /// </summary>
        public virtual void StartActivity(Intent intent) => Platform.StartActivity(this, intent);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    public class ContextWrapper : Context { }

    public class Intent : Java.Lang.Object
    {
        public Type ComponentType { get; }
        public string Action { get; set; }
        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(Context context, Type type) { ComponentType = type; }
        // no screen of the app puts extras on an intent
        public string GetStringExtra(string name) => null;
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    public enum ScreenOrientation { Portrait = 1 }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object { }

    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();
        public string GetString(int id) => Platform.GetString(id) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
        public int GetColor(int id) => Platform.GetColor(id);
        /// <summary>
        /// GetDrawable here gives a drawable for any id, where Android throws NotFoundException for
        /// an id that has no drawable.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.Drawable(id);
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// These display values are fixed in this stub (density 2, 1080 by 1920 pixels), while
        /// Android reports the real screen.
        /// </summary>
        public float Density { get; set; } = 2f;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    public enum Result { Canceled = 0, Ok = -1 }

    public class Application : ContextWrapper
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : ContextWrapper
    {
        internal bool finished;
        readonly int generation = Platform.Generation;
        View content;
        public Menu OptionsMenu;

        public Intent Intent { get; set; }
        public View ContentView => content;
        public Window Window { get; } = new Window();
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        public override Context ApplicationContext => Application.Context;
        public virtual string Title { get; set; }
        public ActionBar ActionBar { get; } = new ActionBar();

        public void SetContentView(int layoutResId) => SetContentView(LayoutInflater.Inflate(layoutResId, null));
        public void SetContentView(View view) { content = view; }
        public T FindViewById<T>(int id) where T : View => content?.FindViewById<T>(id);
        public View FindViewById(int id) => content?.FindViewById(id);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        public virtual bool DispatchTouchEvent(MotionEvent ev) => OnTouchEvent(ev);

        /// <summary>
        /// Finish destroys the activity at once here, running OnPause, OnStop and OnDestroy inside
        /// the call. On Android, finish only asks for this and the callbacks come later.
        /// </summary>
        public virtual void Finish() { if (!finished) { finished = true; Platform.Finish(this); } }
        // an activity of an earlier phone run (a timer left running) no longer reaches the screen
        public void RunOnUiThread(Action action) { if (Platform.OnUiThread) action(); else if (generation == Platform.Generation) Platform.Post(action); }
        public Android.Content.PM.Permission CheckSelfPermission(string permission) => Platform.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;

        internal void PerformCreate()
        {
            // OnCreate and OnPostCreate always get a null bundle in this stub, where Android
            // passes saved state to an activity it recreates.
            OnCreate(null);
            if (finished) return;
            OnStart();
            OnPostCreate(null);
            OnResume();
            BuildMenu();
        }
        internal void BuildMenu()
        {
            if (finished) return;
            OptionsMenu = new Menu(this);
            if (OnCreateOptionsMenu(OptionsMenu)) OnPrepareOptionsMenu(OptionsMenu);
        }
        internal void PerformPause() { OnPause(); OnStop(); }
        internal void PerformResume() { OnRestart(); OnStart(); OnResume(); }
        internal void PerformDestroy() { finished = true; OnPause(); OnStop(); OnDestroy(); }
    }

    public class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }
        /// <summary>
        /// These ActionBar calls do nothing in this stub. On Android they change what the action
        /// bar shows, and Hide and Show take it off the screen or put it back.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
        public void SetHomeButtonEnabled(bool enabled) { }
        public void SetDisplayShowTitleEnabled(bool showTitle) { }
        public void Hide() { }
        public void Show() { }
    }

    public class Dialog : Java.Lang.Object
    {
        protected readonly Context context;
        public Dialog(Context context) { this.context = context; }
        public Context Context => context;
        public string Title { get; protected set; }
        public string Message { get; protected set; }
        public bool Cancelable { get; protected set; } = true;
        public readonly List<(string Text, Action Press)> Buttons = new List<(string, Action)>();

        public virtual void Show() { if (!Platform.Dialogs.Contains(this)) Platform.Dialogs.Add(this); }
        public virtual void Dismiss()
        {
            Platform.Dialogs.Remove(this);
        }
        public void Cancel() => Dismiss();
        public void Hide() => Platform.Dialogs.Remove(this);
        public void SetTitle(string title) { Title = title; }
        public void SetMessage(string message) { Message = message; }
        public void SetCancelable(bool flag) { Cancelable = flag; }

        /// <summary>
        /// Press has no counterpart in Android's Dialog. It runs the button whose text matches,
        /// ignoring case, and throws ArgumentException when none does.
        /// </summary>
        public void Press(string text)
        {
            var b = Buttons.FirstOrDefault(x => string.Equals(x.Text, text, StringComparison.OrdinalIgnoreCase));
            if (b.Press == null) throw new ArgumentException("no button " + text);
            b.Press();
        }
    }

    public class AlertDialog : Dialog
    {
        public AlertDialog(Context context) : base(context) { }

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(text, handler, -1);
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(text, handler, -2);
        public void SetIcon(int iconId) { }

        internal void AddButton(string text, EventHandler<DialogClickEventArgs> handler, int which)
        {
            if (text == null) return;
            Buttons.Add((text, () => { Dismiss(); handler?.Invoke(this, new DialogClickEventArgs(which)); }));
        }

        internal void Fill(Builder b)
        {
            Title = b.title; Message = b.message; Cancelable = b.cancelable;
            AddButton(b.positive, b.onPositive, -1);
            AddButton(b.negative, b.onNegative, -2);
        }

        public class Builder : Java.Lang.Object
        {
            protected readonly Context context;
            internal string title, message, positive, negative;
            internal EventHandler<DialogClickEventArgs> onPositive, onNegative;
            internal bool cancelable = true;

            public Builder(Context context) { this.context = context; }
            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetTitle(int titleId) { title = context.GetString(titleId); return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetMessage(int messageId) { message = context.GetString(messageId); return this; }
            public Builder SetIcon(int iconId) => this;
            public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { positive = text; onPositive = handler; return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { negative = text; onNegative = handler; return this; }
            public virtual AlertDialog Create() { var d = new AlertDialog(context); d.Fill(this); return d; }
            public AlertDialog Show() { var d = Create(); d.Show(); return d; }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        /// <summary>
        /// The progress style, Indeterminate, Max and Progress are only stored here and change
        /// nothing shown, unlike Android's progress dialog.
        /// </summary>
        public void SetProgressStyle(ProgressDialogStyle style) { }
        public bool Indeterminate { get; set; }
        public int Max { get; set; }
        public int Progress { get; set; }
        public static ProgressDialog Show(Context context, string title, string message)
        {
            var d = new ProgressDialog(context); d.Title = title; d.Message = message; d.Show(); return d;
        }
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
        {
            var d = Show(context, title, message); d.Cancelable = cancelable; return d;
        }
    }

    public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }
}
