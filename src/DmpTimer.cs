using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace DpBoxReader
{
    [Activity(Label = "DMP Timer", Theme = "@style/MyTheme", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]
    public class DmpTimer : AppCompatActivity
    {
        Android.Support.V7.Widget.Toolbar mToolbar;
        objXml MyXml;
        Spinner SprDmpTmr1;
        Spinner SprDmpTmr2;
        ImageView ImgDmpTmr;
        bool Calibration;
        bool BurstAlarm;
        string Value1;
        string Value2;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DmpTimer);

            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SprDmpTmr1 = FindViewById<Spinner>(Resource.Id.SprDmpTmr1);
            SprDmpTmr2 = FindViewById<Spinner>(Resource.Id.SprDmpTmr2);
            ImgDmpTmr = FindViewById<ImageView>(Resource.Id.ImgDmpTmr);
            TextView TxtDmpTmr = FindViewById<TextView>(Resource.Id.TxtDmpTmr);
            TextView TxtDmpTmr1 = FindViewById<TextView>(Resource.Id.TxtDmpTmr1);
            TextView TxtDmpTmr2 = FindViewById<TextView>(Resource.Id.TxtDmpTmr2);
            TextView TxtDmpTmrSec1 = FindViewById<TextView>(Resource.Id.TxtDmpTmrSec1);
            TextView TxtDmpTmrSec2 = FindViewById<TextView>(Resource.Id.TxtDmpTmrSec2);

            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.ic_arrow_back_black_24dp);
            MyXml = new objXml();
            ObjXmlGlobal MyGlobal = new ObjXmlGlobal();
            Calibration = MyGlobal.GetValue("DmpTmrBck") == "Calibration";
            BurstAlarm = MyGlobal.GetValue("DmpTmrUse") == "BurstAlarm";

            string[] arr = new string[90];
            for (int i = 0; i < 90; i++)
            {
                arr[i] = Convert.ToString(i + 1);
            }
            ArrayAdapter<string> ArrSprAdpt = new ArrayAdapter<string>(this, Resource.Layout.support_simple_spinner_dropdown_item, arr);
            SprDmpTmr1.Adapter = ArrSprAdpt;
            SprDmpTmr2.Adapter = ArrSprAdpt;

            if (BurstAlarm)
            {
                TxtDmpTmr.Text = "Burst Alarm";
                TxtDmpTmr1.Text = "Level 1";
                TxtDmpTmr2.Text = "Level 2";
                TxtDmpTmrSec1.Visibility = ViewStates.Gone;
                TxtDmpTmrSec2.Visibility = ViewStates.Gone;
                Value1 = Convert.ToString(MyXml.GetDMPBurstAlarm(Calibration, 1));
                Value2 = Convert.ToString(MyXml.GetDMPBurstAlarm(Calibration, 2));
            }
            else
            {
                TxtDmpTmr.Text = "Timer";
                TxtDmpTmr1.Text = "Contact Timer";
                TxtDmpTmr2.Text = "Reading Timer";
                Value1 = Convert.ToString(MyXml.GetDMPTimer(Calibration, true));
                Value2 = Convert.ToString(MyXml.GetDMPTimer(Calibration, false));
            }
            SprDmpTmr1.SetSelection(Convert.ToInt32(Value1) - 1);
            SprDmpTmr2.SetSelection(Convert.ToInt32(Value2) - 1);

            SprDmpTmr1.ItemSelected += (sender, e) =>
            {
                Value1 = SprDmpTmr1.GetItemAtPosition(e.Position).ToString();
            };

            SprDmpTmr2.ItemSelected += (sender, e) =>
            {
                Value2 = SprDmpTmr2.GetItemAtPosition(e.Position).ToString();
            };

            ImgDmpTmr.Click += (e, f) =>
            {
                if (BurstAlarm)
                {
                    MyXml.SetDMPBurstAlarm(Calibration, 1, Value1);
                    MyXml.SetDMPBurstAlarm(Calibration, 2, Value2);
                }
                else
                {
                    MyXml.SetDMPTimer(Calibration, true, Value1);
                    MyXml.SetDMPTimer(Calibration, false, Value2);
                }
                GoBack();
            };
        }

        private void GoBack()
        {
            if (Calibration)
            {
                StartActivity(new Intent(this, typeof(CalibrationMain)));
            }
            else
            {
                StartActivity(new Intent(this, typeof(TestMain)));
            }
            Finish();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                GoBack();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
