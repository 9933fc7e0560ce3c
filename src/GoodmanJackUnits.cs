/*
 * Lets the user choose Goodman Jack units. On open it loads the currently selected unit set and
 * checks one radio button in each of three groups: pressure, displacement and chart axis. Tapping
 * the image button saves the labels of the checked buttons and returns to the settings screen.
 * GetGoodmanJackSettings must run before any tap, because the save handler expects every group to
 * have a checked button.
 */
namespace DpBoxReader
{
    using System;
    using System.Collections.Generic;

    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;

    [Activity(Label = "Goodman Jack units", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MyTheme")]
    public class GoodmanJackUnits : Android.Support.V7.App.AppCompatActivity
    {
        Android.Support.V7.Widget.Toolbar mToolbar;
        objXml MyXml;
        RadioGroup RdGGMJPre;
        RadioGroup RdGGMJDis;
        RadioGroup RdGIsoAxis;
        ImageView ImgBIso;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_goodmanjackunits);

            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbargmj);
            RdGGMJPre = FindViewById<RadioGroup>(Resource.Id.RdGGMJPre);
            RdGGMJDis = FindViewById<RadioGroup>(Resource.Id.RdGGMJDis);
            RdGIsoAxis = FindViewById<RadioGroup>(Resource.Id.RdGIsoAxis);
            ImgBIso = FindViewById<ImageView>(Resource.Id.ImgBIso);

            this.SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.back);

            // Created before GetGoodmanJackSettings, which reads the unit details through it.
            this.MyXml = new objXml();
            GetGoodmanJackSettings();

            ImgBIso.Click += (e, f) =>
                {
                    // CheckedRadioButtonId is -1 when a group has nothing checked, which would
                    // give a null button here. GetGoodmanJackSettings checks one button in each
                    // group, so each group starts with a selection.
                    RadioButton SelPress = FindViewById<RadioButton>(RdGGMJPre.CheckedRadioButtonId);
                    RadioButton SelDispla = FindViewById<RadioButton>(RdGGMJDis.CheckedRadioButtonId);
                    RadioButton SelIso = FindViewById<RadioButton>(RdGIsoAxis.CheckedRadioButtonId);

                    // The buttons' display text is stored, not their ids, so editing a button
                    // label changes what gets saved. The fourth argument is always "0" from this
                    // screen.
                    this.MyXml.SetSelectMUnits("GOODMANJACK", SelIso.Text, SelPress.Text, "0", SelDispla.Text);

                    this.StartActivity(new Intent(this, typeof(SettingsMain)));
                    // Finishing takes this screen off the back stack, so Back from settings does
                    // not return here.
                    this.Finish();
                }; 
        }

        private void GetGoodmanJackSettings()
        {
            // Fetches the name of the selected unit set, then loads its pressure, displacement and
            // axis values into MyXml's properties.
            String LstSelUnit = this.MyXml.GetSelectMUnits();
            MyXml.GetMUnitsDetail(LstSelUnit);

            // Each setting maps "0" to the first button and any other value, including null, to
            // the second.
            if (this.MyXml.Pressure == "0")
            {
                RdGGMJPre.Check(Resource.Id.Rd3PButton);
            }
            else
            {
                RdGGMJPre.Check(Resource.Id.Rd3BarsButton);
            }

            if (this.MyXml.Displacement == "0")
            {
                RdGGMJDis.Check(Resource.Id.Rd3NmButton);
            }
            else
            {
                RdGGMJDis.Check(Resource.Id.Rd3mmButton);
            }

            if (this.MyXml.Axis == "0")
            {
                RdGIsoAxis.Check(Resource.Id.Rd3DisplacementButton);
            }
            else
            {
                RdGIsoAxis.Check(Resource.Id.Rd3PressureButton);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var ItemID = item.ItemId;
            // The toolbar's navigation icon goes back to settings without saving any change made
            // on this screen.
            if (ItemID == Android.Resource.Id.Home)
            {
                this.StartActivity(new Intent(this, typeof(SettingsMain)));
                this.Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
