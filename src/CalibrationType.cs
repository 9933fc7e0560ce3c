/*
 * Lets the user choose the calibration type for the selected instrument. DMP shows a
 * Pressure/Displacement pair of options, and every other type shows a Pressure Losses/Volume
 * Losses pair. CheckedChange handlers keep each pair mutually exclusive, and tapping an option's
 * table checks its radio button. The saved type read from objXml pre-checks a button and lights
 * the bottom bar. Tapping the bottom bar validates the choice, writes it back and starts
 * CalibrationMain, which reruns its checks on the new value.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Android.Util;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Orientation = Android.Widget.Orientation;
using AlertDialog = Android.App.AlertDialog;
using Android.Support.V4.Content;

namespace DpBoxReader
{
    [Activity(Label = "Calibration Type",ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MyTheme")]
    public class CalibrationType : AppCompatActivity
    {
        Android.Support.V7.Widget.Toolbar mToolbar;
        objXml MyXml;
        TableLayout TblCalT1;
        TableLayout TblCalT1DMP;
        TableLayout TblCalT2;
        TableLayout TblCalT2DMP;
        TableRow TblRowPlc;
        TableRow TblRowVlc;
        TableRow TblRowReview;
        TableRow TblBottom;
        RadioButton RdoPlc;
        RadioButton RdoVlc;
        RadioButton RdoDMPPre;
        RadioButton RdoDMPDis;
        /// <summary>
        /// Type read from objXml; comparing it with DMP picks which option pair is shown and
        /// checked.
        /// </summary>
        string InstrumentSelected;
        /// <summary>
        /// Saved type for that instrument, used to pre-check one button.
        /// </summary>
        string CalType;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.calibration_type);
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Mipmap.noun_500011);

            TblCalT1 = FindViewById<TableLayout>(Resource.Id.calT_1);
            TblCalT1DMP = FindViewById<TableLayout>(Resource.Id.CTT_DMP_1);
            TblCalT2 = FindViewById<TableLayout>(Resource.Id.calT_2);
            TblCalT2DMP = FindViewById<TableLayout>(Resource.Id.CTT_DMP_2);
            TblRowPlc = FindViewById<TableRow>(Resource.Id.CTT_TblRowPLC);
            TblRowVlc = FindViewById<TableRow>(Resource.Id.CTT_TblRowVLC);
            TblRowReview = FindViewById<TableRow>(Resource.Id.CTT_TblRowConfReview);
            TblBottom = FindViewById<TableRow>(Resource.Id.btm_Configure_MainRow);
            RdoPlc= FindViewById <RadioButton>(Resource.Id.radioPLCalCheck);
            RdoVlc= FindViewById < RadioButton>(Resource.Id.radioVLCalCheck);
            RdoDMPPre= FindViewById < RadioButton>(Resource.Id.radioPreCalCheck);
            RdoDMPDis= FindViewById < RadioButton>(Resource.Id.radioSDCalCheck);

            MyXml = new objXml();
            InstrumentSelected = MyXml.GetSelectedDPType();
            CalType = MyXml.GetCalibrationType(InstrumentSelected);
            // A type that is already saved means the bottom bar starts in its ready look.
            if (CalType != "None") ActivateBottomButt();
            // The radio buttons sit in separate tables, so exclusivity within each pair is done by
            // hand: checking one button unchecks its partner.
            RdoDMPDis.CheckedChange += (e, f) =>
            {
                if (RdoDMPDis.Checked)
                {
                    RdoDMPPre.Checked = false;
                }
            };

            RdoDMPPre.CheckedChange += (e, f) =>
            {
                if (RdoDMPPre.Checked)
                {
                    RdoDMPDis.Checked = false;
                }
            };

            // Tapping an option's table checks its button, and the handlers above then uncheck the
            // other one.
            TblCalT1DMP.Click += (e, f) =>
            {
                RdoDMPPre.Checked = true;
            };

            TblCalT2DMP.Click += (e, f) =>
            {
                RdoDMPDis.Checked = true;
            };

            RdoPlc.CheckedChange += (e, f) =>
            {
                if (RdoPlc.Checked)
                {
                    RdoVlc.Checked = false;
                }
            };

            RdoVlc.CheckedChange += (e, f) =>
            {
                if (RdoVlc.Checked)
                {
                    RdoPlc.Checked = false;
                }
            };


            TblCalT1.Click += (e, f) =>
            {
                RdoPlc.Checked = true;
            };

            TblCalT2.Click += (e, f) =>
            {
                RdoVlc.Checked = true;
            };

            // Review opens Calib1 only once an instrument serial is selected.
            TblRowReview.Click += (e, f) =>
            {
                AlertDialog.Builder alrt = new AlertDialog.Builder(this);
                if (MyXml.GetSelectedDP() == "None")
                {
                    alrt.SetMessage("Please Select an Instrument first");
                    alrt.SetPositiveButton("OK", (s, o) =>
                    {

                    });
                    alrt.Create().Show();
                }
                else
                {
                    StartActivity(new Intent(this, typeof(Calib1)));
                }
            };

            TblBottom.Click += (e, f) =>
            {
                // Because && binds tighter than ||, this reads as a non-DMP instrument with
                // neither losses option checked, or a DMP with neither DMP option checked.
                if (InstrumentSelected != "DMP" && (!RdoPlc.Checked && !RdoVlc.Checked) || InstrumentSelected == "DMP" && (!RdoDMPDis.Checked && !RdoDMPPre.Checked))
                {
                    AlertDialog.Builder alrt = new AlertDialog.Builder(this);
                    alrt.SetMessage("Please Select a Calibration Type");
                    alrt.SetPositiveButton("OK", (s, o) =>
                    {

                    });
                    alrt.Create().Show();
                }
                else
                {
                    if (InstrumentSelected == "DMP")
                    {
                        // Pressure checked saves Pressure Calibration, otherwise Displacement
                        // Calibration; the check above guarantees one of the pair is checked.
                        if (RdoDMPPre.Checked)
                        {
                            MyXml.SetCalibrationType("Pressure Calibration", InstrumentSelected);
                        }
                        else
                        {
                            MyXml.SetCalibrationType("Displacement Calibration", InstrumentSelected);
                        }
                    }
                    else
                    {
                        // Pressure Losses checked saves Pressure Losses Calibration, otherwise
                        // Volume Losses Calibration; both pass TEXAM as the second argument.
                        if (RdoPlc.Checked)
                        {
                            MyXml.SetCalibrationType("Pressure Losses Calibration", "TEXAM");

                        }
                        else
                        {
                            MyXml.SetCalibrationType("Volume Losses Calibration", "TEXAM");

                        }
                    }
                    // Starts a new CalibrationMain so that its OnCreate reads the saved type.
                    StartActivity(new Intent(this, typeof(CalibrationMain)));
                }
            };

            // Runs after the handlers are attached, so pre-checking a saved option also unchecks
            // its partner; None or any other value leaves every button unchecked.
            switch (CalType)
            {
                case "Pressure Losses Calibration":
                    RdoPlc.Checked = true;
                    ActivateBottomButt();
                    break;
                case "Volume Losses Calibration":
                    RdoVlc.Checked = true;
                    ActivateBottomButt();
                    break;
                case "Pressure Calibration":
                    RdoDMPPre.Checked = true;
                    ActivateBottomButt();
                    break;
                case "Displacement Calibration":
                    RdoDMPDis.Checked = true;
                    ActivateBottomButt();
                    break;
            }

            // Only the pair that matches the instrument type is visible.
            if(InstrumentSelected == "DMP")
            {
                TblCalT1.Visibility = ViewStates.Gone;
                TblCalT2.Visibility = ViewStates.Gone;
                TblCalT1DMP.Visibility = ViewStates.Visible;
                TblCalT2DMP.Visibility = ViewStates.Visible;
            }
            else{
                TblCalT1.Visibility = ViewStates.Visible;
                TblCalT2.Visibility = ViewStates.Visible;
                TblCalT1DMP.Visibility = ViewStates.Gone;
                TblCalT2DMP.Visibility = ViewStates.Gone;
            }
            

        }

        /// <summary>
        /// Home starts CalibrationMain and finishes this screen without saving the current choice.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    StartActivity(new Intent(this, typeof(CalibrationMain)));
                    Finish();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Lights the bottom bar with the check icon and stratus green text, looking both views up
        /// on each call.
        /// </summary>
        private void ActivateBottomButt()
        {
            ImageView img = FindViewById<ImageView>(Resource.Id.ImgBox);
            TextView txt = FindViewById<TextView>(Resource.Id.txt_CTConfComplete);
            img.SetImageResource(Resource.Mipmap.noun_confcheck_753914);
            int ActColVal = ContextCompat.GetColor(this, Resource.Color.stratus_green);
            Android.Graphics.Color ActCol = new Android.Graphics.Color(ActColVal);
            txt.SetTextColor(ActCol);
        }
    }
}
