/*
 * Lets the user pick SI unit options for module axis, module pressure and probe depth, and stores
 * them through objXml. OnCreate attaches the radio-change handlers before IsSelected restores the
 * saved choices, so restoring turns the bottom row red until SetBottomTBL turns it green again.
 * Any later change turns the row red; tapping it saves the checked labels as the SI units and
 * opens a new SettingsMain. PROBEX instruments see extra options and a megapascal label, while
 * other types have those views hidden.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace DpBoxReader
{
    [Activity(Label = "Int System (SI)", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/MyTheme")]
    public class Si : AppCompatActivity
    {
        private Android.Support.V7.Widget.Toolbar mToolbar;
        private objXml Myxml;
        private TableRow TblRowB;
        private ImageView ImgRowB;
        private TextView TxtRowB;
        private TextView TxtSiMl2;
        private TextView TxtSiMlLen2;
        private TextView TxtSiMlLen1b;
        private TextView Spacer1;
        private TextView Spacer2;
        private TextView TxtSiPascal;
        private RadioGroup RdGSiPdepth;
        private LinearLayout LnSi43;
        RadioGroup rGASiPressure;
        RadioGroup rGASiAxis;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.si);
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.backarrow);
            Myxml = new objXml();
            rGASiPressure = FindViewById<RadioGroup>(Resource.Id.optgSiPressure);
            rGASiAxis = FindViewById<RadioGroup>(Resource.Id.optgSiAxis);
            RdGSiPdepth = FindViewById<RadioGroup>(Resource.Id.optgSiPdepth);
            TxtSiMl2 = FindViewById<TextView>(Resource.Id.txtSiMl2);
            TxtSiMlLen2 = FindViewById<TextView>(Resource.Id.txtSiMlLen2);
            Spacer1 = FindViewById<TextView>(Resource.Id.Spacer1);
            Spacer2 = FindViewById<TextView>(Resource.Id.Spacer2);
            TxtSiMlLen1b = FindViewById<TextView>(Resource.Id.txtSiMlLen1b);
            TxtSiPascal = FindViewById<TextView>(Resource.Id.txtSiPascal);
            TblRowB = FindViewById<TableRow>(Resource.Id.TblRowB);
            LnSi43 = FindViewById<LinearLayout>(Resource.Id.LnSi43);
            // Any radio change marks the choice as unsaved by turning the bottom row red.
            rGASiPressure.CheckedChange += (sender, e) => { UnSetBottomTBL(); };
            rGASiAxis.CheckedChange += (sender, e) => { UnSetBottomTBL(); };
            RdGSiPdepth.CheckedChange += (sender, e) => { UnSetBottomTBL(); };
            TblRowB.Click += (e, f) => { BtTblRowBItemClick(); };
            // IsSelected must come after the handlers are attached, and InstrumentType after
            // IsSelected, so for PROBEX the row ends green whatever was stored.
            IsSelected();
            InstrumentType();
        }

        private void InstrumentType()
        {
            if (Myxml.GetSelectedDPType() != "PROBEX")
            {
                // Gone removes a view from the layout, while Invisible keeps its space, so the
                // length labels keep their slots in the rows.
                LnSi43.Visibility = ViewStates.Gone;
                TxtSiMlLen2.Visibility = ViewStates.Invisible;
                Spacer1.Visibility = ViewStates.Gone;
                Spacer2.Visibility = ViewStates.Gone;
                TxtSiMlLen1b.Visibility = ViewStates.Invisible;
            }
            else
            {
                TxtSiMl2.Visibility = ViewStates.Invisible;
                TxtSiPascal.Text = "megapascal (MPa)";
                SetBottomTBL();
            }
        }

        public void BtTblRowBItemClick()
        {
            // Each group needs a checked button when the row is tapped, because the checked id is
            // resolved to a view and its Text is read.
            RadioButton optAxis = FindViewById<RadioButton>(rGASiAxis.CheckedRadioButtonId);       //Module Axis
            RadioButton optPressure = FindViewById<RadioButton>(rGASiPressure.CheckedRadioButtonId);   //Module Pressure
            RadioButton optProbe = FindViewById<RadioButton>(RdGSiPdepth.CheckedRadioButtonId);  //Probe Depth
            // Saves the visible button texts under the SI system, not their positions; the last
            // argument is passed unchanged as 0.
            Myxml.SetSelectMUnits("SI", optAxis.Text, optPressure.Text, optProbe.Text, "0");
            SetBottomTBL();
            go2MesuMainunit();
        }

        public void IsSelected()
        {
            Myxml = new objXml();
            // Restores choices only when SI is the stored system or the instrument is PROBEX. A
            // stored 0 checks the first option of its group, and any other value checks the
            // second.
            if (Myxml.GetSelectMUnits() == "SI" || Myxml.GetSelectedDPType() == "PROBEX")
            {
                Myxml.GetMUnitsDetail("SI");
                if (Myxml.Axis == "0")
                {
                    rGASiAxis.Check(Resource.Id.optSiAxis1);
                }
                else
                {
                    rGASiAxis.Check(Resource.Id.optSiAxis2);
                }
                if (Myxml.Pressure == "0")
                {
                    rGASiPressure.Check(Resource.Id.optSiPress1);
                }
                else
                {
                    rGASiPressure.Check(Resource.Id.optSiPress2);
                }
                if (Myxml.ProbeDepth == "0")
                {
                    RdGSiPdepth.Check(Resource.Id.optSiPdepth1);
                }
                else
                {
                    RdGSiPdepth.Check(Resource.Id.optSiPdepth2);
                }
                SetBottomTBL();
            }
        }

        public void SetBottomTBL()
        {
            ImgRowB = FindViewById<ImageView>(Resource.Id.ImgRowB);
            TxtRowB = FindViewById<TextView>(Resource.Id.TxtRowB);
            ImgRowB.SetImageResource(Resource.Drawable.GreenCircle);
            int intColor = Android.Support.V4.Content.ContextCompat.GetColor(this, Resource.Color.Green);
            Android.Graphics.Color NewColor = new Android.Graphics.Color(intColor);
            TxtRowB.SetTextColor(NewColor);
        }

        public void UnSetBottomTBL()
        {
            ImgRowB = FindViewById<ImageView>(Resource.Id.ImgRowB);
            TxtRowB = FindViewById<TextView>(Resource.Id.TxtRowB);
            ImgRowB.SetImageResource(Resource.Drawable.RedCircle);
            TxtRowB.SetTextColor(Android.Graphics.Color.Red);
        }

        /// <summary>
        /// Starts a new SettingsMain and finishes this screen, so the settings page is created
        /// again and its OnCreate reads the updated units.
        /// </summary>
        public void go2MesuMainunit()
        {
            Intent IUnits = new Intent(this, typeof(SettingsMain));
            this.StartActivity(IUnits);
            this.Finish();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int itemId = item.ItemId;
            //return the user to the SettingsMain activity
            if (itemId == Android.Resource.Id.Home)
            {
                // Back arrow leaves the same way as saving but writes nothing, so unsaved radio
                // changes are dropped.
                go2MesuMainunit();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
