using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace DpBoxReader
{
    [Activity(Label = "Measurement Units", Theme = "@style/MyTheme", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MesurUnitMain : AppCompatActivity
    {
        Android.Support.V7.Widget.Toolbar mToolbar;
        objXml MyXml;
        ListView LstMUnits;
        CstLstAdptOption1L MainAdapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.MesurUnitMain);

            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.tlbrMesurUnitMain);
            LstMUnits = FindViewById<ListView>(Resource.Id.LstMesurUMain);

            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.ic_arrow_back_black_24dp);
            MyXml = new objXml();

            //the standards that have a screen for a TEXAM, the selected one checked
            string SelectedUnits = MyXml.GetSelectMUnits();
            List<CstLstAdptOptionItem1L> Mainitems = new List<CstLstAdptOptionItem1L>();
            // A row starts checked only if the stored value is exactly "ASTM" or "SI". Any other
            // value leaves both rows unchecked.
            Mainitems.Add(new CstLstAdptOptionItem1L("ASTM", SelectedUnits == "ASTM"));
            Mainitems.Add(new CstLstAdptOptionItem1L("SI", SelectedUnits == "SI"));
            MainAdapter = new CstLstAdptOption1L(this, Mainitems);
            LstMUnits.Adapter = MainAdapter;

            //a row marks the standard, the bottom row opens its screen
            LstMUnits.ItemClick += (sender, e) =>
            {
                // Exactly one row is checked after a tap. The choice stays in memory and is not
                // written to MyXml here.
                for (int i = 0; i < Mainitems.Count; i++)
                {
                    Mainitems[i].RadioValue = i == e.Position;
                }
                MainAdapter.NotifyDataSetChanged();
            };

            TableRow TblRowMesurUMain = FindViewById<TableRow>(Resource.Id.TblRowMesurUMain);
            TblRowMesurUMain.Click += delegate
            {
                // Indexes follow the Add order above: 0 is ASTM, 1 is SI. With neither row
                // checked, the tap does nothing.
                if (Mainitems[0].RadioValue)
                {
                    StartActivity(new Intent(this, typeof(Astm)));
                }
                else if (Mainitems[1].RadioValue)
                {
                    StartActivity(new Intent(this, typeof(Si)));
                }
            };
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The back arrow starts SettingsMain anew and closes this screen.
                StartActivity(new Intent(this, typeof(SettingsMain)));
                Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
