using Android.App;
using Android.Views;
using System;

namespace DpBoxReader
{
    class ObjBatt
    {
        private IMenuItem BattItem;
        private ObjError MyError;

        public ObjBatt(IMenu ThisMenu, Activity BattContext)
        {
            try
            {
                MyError = new ObjError();
                // The menu is cleared first, so the battery item ends up the only entry and any
                // items added earlier are lost.
                ThisMenu.Clear();
                BattItem = ThisMenu.Add("Battery");
                BattItem.SetShowAsAction(ShowAsAction.Always);
                BattItem.SetIcon(Resource.Drawable.full_battery24);
            }
            catch (Exception ex)
            {
                MyError.NewEntry("ObjBatt", "Const", ex.Message, ex.Source);
            }
        }

        /// <summary>
        /// Bands are tested from the top, and a boundary value takes the higher band. 12.25 shows
        /// battery667, 12.2 shows battery500, and anything under 11.5 gets the LOW BATT title.
        /// </summary>
        public void BattLevel(float Volts)
        {
            try
            {
                // The plain title is set first; the lowest band overwrites it.
                BattItem.SetTitle(Volts.ToString() + " Volt");

                if (Volts >= 12.5)
                {
                    BattItem.SetIcon(Resource.Drawable.full_battery24);
                }
                else if (Volts >= 12.25)
                {
                    BattItem.SetIcon(Resource.Drawable.battery667);
                }
                else if (Volts >= 12)
                {
                    BattItem.SetIcon(Resource.Drawable.battery500);
                }
                else if (Volts >= 11.75)
                {
                    BattItem.SetIcon(Resource.Drawable.battery333);
                }
                else if (Volts >= 11.5)
                {
                    BattItem.SetIcon(Resource.Drawable.batteryAlmostEmpty24);
                }
                else
                {
                    BattItem.SetTitle("LOW BATT: " + Volts.ToString() + " Volt");
                    BattItem.SetIcon(Resource.Drawable.batteryempty24);
                }
            }
            catch (Exception ex)
            {
                MyError.NewEntry("ObjBatt", "BattLevel", ex.Message, ex.Source);
            }
        }
    }
}
