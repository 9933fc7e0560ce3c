// Stand-in for the Android Support libraries (v4, v7 appcompat): AppCompatActivity with its toolbar action bar,
// the appcompat AlertDialog, DrawerLayout with its toggle, ActivityCompat and ContextCompat.
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Stubs;
using Android.Views;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Activity
    {
        public Android.Support.V7.Widget.Toolbar Toolbar { get; private set; }
        public ActionBar SupportActionBar { get; private set; }
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar)
        {
            Toolbar = toolbar;
            SupportActionBar = toolbar == null ? null : new ActionBar();
        }
    }

    public class ActionBar : Android.App.ActionBar { }

    public class AlertDialog : Android.App.AlertDialog
    {
        public AlertDialog(Context context) : base(context) { }
        public new class Builder : Android.App.AlertDialog.Builder
        {
            public Builder(Context context) : base(context) { }
            public new Builder SetTitle(string title) { base.SetTitle(title); return this; }
            public new Builder SetMessage(string message) { base.SetMessage(message); return this; }
            public new Builder SetCancelable(bool cancelable) { base.SetCancelable(cancelable); return this; }
            public new Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { base.SetPositiveButton(text, handler); return this; }
            public new Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { base.SetNegativeButton(text, handler); return this; }
            public new AlertDialog Create() { var d = new AlertDialog(context); d.Fill(this); return d; }
            public new AlertDialog Show() { var d = Create(); d.Show(); return d; }
        }
    }

    // toolbar home opens and closes the drawer layout's left drawer
    public class ActionBarDrawerToggle : Java.Lang.Object, Android.Support.V4.Widget.DrawerLayout.IDrawerListener
    {
        readonly Android.Support.V4.Widget.DrawerLayout drawerLayout;
        /// <summary>
        /// The activity and both description resources are ignored; the support toggle uses them
        /// for the indicator's accessibility text.
        /// </summary>
        public ActionBarDrawerToggle(Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            this.drawerLayout = drawerLayout;
        }
        public bool DrawerIndicatorEnabled { get; set; } = true;
        /// <summary>
        /// Empty here; the support toggle's SyncState matches the indicator to the drawer's open
        /// state.
        /// </summary>
        public void SyncState() { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item == null || item.ItemId != Android.Resource.Id.Home || !DrawerIndicatorEnabled) return false;
            if (drawerLayout.IsDrawerOpen((int)GravityFlags.Start)) drawerLayout.CloseDrawer((int)GravityFlags.Start);
            else drawerLayout.OpenDrawer((int)GravityFlags.Start);
            return true;
        }
        /// <summary>
        /// These do nothing here, while the support toggle updates its indicator on these
        /// callbacks.
        /// </summary>
        public virtual void OnDrawerOpened(View drawerView) { }
        public virtual void OnDrawerClosed(View drawerView) { }
        public virtual void OnDrawerSlide(View drawerView, float slideOffset) { }
        public virtual void OnDrawerStateChanged(int newState) { }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public int NavigationIcon { get; private set; }
        public void SetNavigationIcon(int resId) { NavigationIcon = resId; }
        public void SetTitle(int resId) { Title = Context.GetString(resId); }
    }
}

namespace Android.Support.V4.Widget
{
    // drawers are the children with layout_gravity start/left and end/right (or, without it, the 2nd and 3rd child)
    public class DrawerLayout : Android.Views.ViewGroup
    {
        IDrawerListener listener;
        public DrawerLayout(Context context) : base(context) { }

        public View Drawer(int gravity)
        {
            bool left = gravity == (int)GravityFlags.Start || gravity == (int)GravityFlags.Left;
            var byGravity = Children.FirstOrDefault(c => left ? c.Gravity == "start" || c.Gravity == "left" : c.Gravity == "end" || c.Gravity == "right");
            // The fallback to the second or third child is this stub's own; the support
            // DrawerLayout counts only children with a start or end layout_gravity as drawers.
            return byGravity ?? (Children.All(c => c.Gravity == null) ? GetChildAt(left ? 1 : 2) : null);
        }
        public bool IsDrawerOpen(View drawer) => drawer != null && drawer.Visibility == ViewStates.Visible && drawer.DrawerState == "open";
        public bool IsDrawerOpen(int gravity) => IsDrawerOpen(Drawer(gravity));
        public void OpenDrawer(View drawer) { if (drawer == null) return; drawer.DrawerState = "open"; listener?.OnDrawerOpened(drawer); }
        /// <summary>
        /// A gravity with no drawer is skipped silently here, while the support DrawerLayout's
        /// OpenDrawer and CloseDrawer throw IllegalArgumentException for it.
        /// </summary>
        public void OpenDrawer(int gravity) => OpenDrawer(Drawer(gravity));
        public void CloseDrawer(View drawer) { if (drawer == null || drawer.DrawerState != "open") return; drawer.DrawerState = null; listener?.OnDrawerClosed(drawer); }
        public void CloseDrawer(int gravity) => CloseDrawer(Drawer(gravity));
        public void SetDrawerListener(IDrawerListener l) { listener = l; }

        public interface IDrawerListener
        {
            void OnDrawerOpened(View drawerView);
            void OnDrawerClosed(View drawerView);
            void OnDrawerSlide(View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        // the system's permission dialog; Allow grants what the manifest declares
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var d = new Android.App.AlertDialog(activity);
            d.SetTitle("Allow DpBoxReader to use " + string.Join(", ", permissions.Select(p => p.Substring(p.LastIndexOf('.') + 1))) + "?");
            d.SetButton("Allow", (s, e) =>
            {
                var declared = Platform.ManifestPermissions().ToHashSet();
                foreach (var p in permissions) if (declared.Contains(p)) Platform.Granted.Add(p);
                activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Platform.Granted.Contains(p) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied).ToArray());
            });
            d.SetButton2("Deny", (s, e) =>
                activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Platform.Granted.Contains(p) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied).ToArray()));
            d.SetCancelable(false);
            d.Show();
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static int CheckSelfPermission(Context context, string permission) =>
            Platform.Granted.Contains(permission) ? (int)Android.Content.PM.Permission.Granted : (int)Android.Content.PM.Permission.Denied;
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
        /// <summary>
        /// Any id gives a drawable here, while the support ContextCompat throws
        /// Resources.NotFoundException for an unknown id.
        /// </summary>
        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) => new Android.Graphics.Drawables.Drawable(id);
    }
}
