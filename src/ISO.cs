/*
 * Lets the user choose the ISO 22476-5 unit options in three radio groups, each with two choices.
 * OnCreate binds the views and then calls GetISOSettings, which loads the currently selected unit
 * set through objXml and checks one button in every group. The confirm image saves the texts of
 * the checked buttons back through objXml, then opens SettingsMain and closes this screen. The
 * toolbar back arrow also goes to SettingsMain but saves nothing.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace DpBoxReader
{
    [Activity(Label = "Conform to ISO 22476-5", Theme = "@style/MyTheme", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ISO : AppCompatActivity
    {
        Android.Support.V7.Widget.Toolbar mToolbar;
        objXml MyXml;
        RadioGroup RdGIsoPre;
        RadioGroup RdGIsoPdepth;
        RadioGroup RdGIsoAxis;
        ImageView ImgBIso;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.USerLayoutIso);

            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            RdGIsoPre = FindViewById<RadioGroup>(Resource.Id.RdGIsoPre);
            RdGIsoPdepth = FindViewById<RadioGroup>(Resource.Id.RdGIsoPdepth);
            RdGIsoAxis = FindViewById<RadioGroup>(Resource.Id.RdGIsoAxis);
            ImgBIso = FindViewById<ImageView>(Resource.Id.ImgBIso);

            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.ic_arrow_back_black_24dp);
            // MyXml has to exist before GetISOSettings runs on the next line, because that method
            // reads all three settings from it.
            MyXml = new objXml();

            GetISOSettings();

            ImgBIso.Click += delegate
            {
                RadioButton b1 = FindViewById<RadioButton>(RdGIsoPre.CheckedRadioButtonId);
                RadioButton b2 = FindViewById<RadioButton>(RdGIsoPdepth.CheckedRadioButtonId);
                RadioButton b3 = FindViewById<RadioButton>(RdGIsoAxis.CheckedRadioButtonId);

                // GetISOSettings checks a button in each group, so every lookup above finds a
                // button. The axis label goes in first, then pressure and then probe depth, and
                // the last argument is always "0".
                MyXml.SetSelectMUnits("ISO", b3.Text, b1.Text, b2.Text, "0");

                // Finish removes this activity, so pressing Back from SettingsMain does not bring
                // this screen up again.
                StartActivity(new Intent(this, typeof(SettingsMain)));
                Finish();

            };
        }

        private void GetISOSettings()
        {
            // Loads the details of the selected unit set into MyXml, which fills the Pressure,
            // ProbeDepth and Axis values read below.
            MyXml.GetMUnitsDetail(MyXml.GetSelectMUnits());

            // Each value works as a flag: only the exact string "0" checks the first button of the
            // pair, and any other value, null or empty included, checks the second.
            if (MyXml.Pressure == "0")
            {
                RdGIsoPre.Check(Resource.Id.RdBIso12);
            }
            else
            {
                RdGIsoPre.Check(Resource.Id.RdBIso13);
            }

            if (MyXml.ProbeDepth == "0")
            {
                RdGIsoPdepth.Check(Resource.Id.RdBIso9);
            }
            else
            {
                RdGIsoPdepth.Check(Resource.Id.RdBIso10);
            }

            if (MyXml.Axis == "0")
            {
                RdGIsoAxis.Check(Resource.Id.RdBIso7);
            }
            else
            {
                RdGIsoAxis.Check(Resource.Id.RdBIso8);
            }
        }

        //*******************************************************************
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            // Home is the toolbar navigation arrow. It returns to SettingsMain without writing the
            // radio choices.
            if (id == Android.Resource.Id.Home)
            {
                StartActivity(new Intent(this, typeof(SettingsMain)));
                Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

    }

}
