using Android.App;
using Android.Support.V4.Widget;

namespace DpBoxReader
{
    /// <summary>
    /// Adds no behaviour; the constructor passes its arguments straight to ActionBarDrawerToggle.
    /// </summary>
    public class MyActionBarDrawerToggle : Android.Support.V7.App.ActionBarDrawerToggle
    {
        public MyActionBarDrawerToggle(Activity Host, DrawerLayout MyDrawerLayout, int OpenedResource, int ClosedResource)
            : base(Host, MyDrawerLayout, OpenedResource, ClosedResource)
        {
        }
    }
}
