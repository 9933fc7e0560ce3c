/*
 * Lets the user prepare a field test for the instrument type stored in objXml, then start it from
 * the bottom icon. OnCreate reads that type once and shows or hides the probe, timer and burst
 * rows to suit it. It wires each row to the screen that sets its value, builds the navigation
 * drawer and finally calls GeneralCheck. GeneralCheck compares the stored instrument, probe and
 * field test ID, writes the row labels and the bottom prompt, and sets FieldTestReady. The bottom
 * icon reads FieldTestReady to choose between starting a test and showing the prompt in an alert,
 * and keys such as PrbBack and DmpTmrBck are written to ObjXmlGlobal before some screens are
 * started.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Android.Support.V7.App;
using AlertDialog = Android.App.AlertDialog;
using Android.Support.V4.Content;

namespace DpBoxReader
{
    [Activity(Label = "Test", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MyTheme")]
    public class TestMain : AppCompatActivity
    {
        Android.Support.V7.Widget.Toolbar mToolbar;
        MyActionBarDrawerToggle mDrawerToggle;
        DrawerLayout mDrawerLayout;
        ListView mLeftDrawer;
        objXml MyXml;
        ObjXmlGlobal MyGlobal;
        ArrayAdapter<string> ArrSprAdpt;
        TableLayout TblTestID;
        TableLayout TblProbe;
        TableLayout TblTimer;
        TableLayout TblBurst;
        TextView TxtTestId;
        TextView TxtProbeSN;
        TextView TxtSeconds;
        TextView TxtTestBottom;
        ImageView ImgBottomIcon;
        /// <summary>
        /// Becomes true only in GeneralCheck's last branch and is never set back to false here; the
        /// bottom icon uses it to choose between starting a test and showing an alert.
        /// </summary>
        bool FieldTestReady = false;
        /// <summary>
        /// Read once in OnCreate; the code compares it with "None", "DMP", "PROBEX", "TEXAM" and
        /// "GOODMAN JACK", and any other value takes the generic paths: probe row shown, timer from
        /// the spinner, plain FieldTest.
        /// </summary>
        string SelectedInstrument;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.test_main);
            MyXml = new objXml();
            MyGlobal = new ObjXmlGlobal();
            SelectedInstrument = MyXml.GetSelectedDPType();
            // One builder is shared by every alert below; each handler sets its message and OK
            // button again before Create, so the latest settings are the ones shown.
            AlertDialog.Builder alrt = new AlertDialog.Builder(this);
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.TlbTest);
            mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.DrwrTest);
            mLeftDrawer = FindViewById<ListView>(Resource.Id.left_TestDrw);
            Spinner SpinTest = FindViewById<Spinner>(Resource.Id.SprmTest);
            ImgBottomIcon = FindViewById<ImageView>(Resource.Id.ImgTestBottom);
            TxtTestBottom = FindViewById<TextView>(Resource.Id.TxtTestBottom);
            TxtTestId = FindViewById<TextView>(Resource.Id.TxtmTestIdInfo);
            TxtProbeSN = FindViewById<TextView>(Resource.Id.TxtmTestCntrInfo);
            TxtSeconds = FindViewById<TextView>(Resource.Id.TxtmTestSpInfo);
            TblTestID = FindViewById<TableLayout>(Resource.Id.TblmTestS0);
            TblProbe = FindViewById<TableLayout>(Resource.Id.TblmTestS1);
            TblTimer = FindViewById<TableLayout>(Resource.Id.TblmTestS2);
            TblBurst = FindViewById<TableLayout>(Resource.Id.TblmTestS3);

            //probe row as CalibrationMain shows it, burst alarm row for DMP only
            if (SelectedInstrument == "DMP" || SelectedInstrument == "PROBEX")
            {
                TblProbe.Visibility = ViewStates.Gone;
            }
            if (SelectedInstrument != "DMP")
            {
                TblBurst.Visibility = ViewStates.Gone;
            }

            // The spinner starts hidden and is shown only by tapping the timer row, and only for
            // non-DMP instruments.
            SpinTest.Visibility = ViewStates.Invisible;

            // Choices run from "1" to "90": position i holds the text of i + 1.
            string[] arr = new string[90];
            for (int i = 0; i < 90; i++)
            {
                arr[i] = Convert.ToString(i + 1);
            }
            ArrSprAdpt = new ArrayAdapter<string>(this, Resource.Layout.support_simple_spinner_dropdown_item, arr);
            SpinTest.Adapter = ArrSprAdpt;

            if (SelectedInstrument != "DMP")
            {
                int TestSe = MyXml.GetTestTimerValue();
                TxtSeconds.Text = Convert.ToString(TestSe) + " Sec";
                // Turns the stored seconds into a zero-based position, e.g. 30 gives position 29,
                // whose item is "30".
                SpinTest.SetSelection(TestSe - 1);
            }
            else
            {
                // DMP timing is not taken from the spinner; tapping the timer row opens DmpTimer
                // instead.
                TxtSeconds.Text = "Set";
            }

            SpinTest.ItemSelected += (sender, e) =>
            {
                if (SelectedInstrument != "DMP")
                {
                    // Saves the picked text, e.g. "45", shows "45 Sec" and hides the spinner so
                    // the next timer-row tap shows it again.
                    Spinner spinner = (Spinner)sender;
                    MyXml.SetTestTimerValue(spinner.GetItemAtPosition(e.Position).ToString());
                    TxtSeconds.Text = spinner.GetItemAtPosition(e.Position).ToString() + " Sec";
                    SpinTest.Visibility = ViewStates.Invisible;
                }
            };

            // For non-DMP instruments a tap toggles the spinner between visible and invisible; for
            // DMP it opens DmpTimer with DmpTmrUse set to "Timer".
            TblTimer.Click += (e, f) =>
            {
                if (SelectedInstrument != "DMP")
                {
                    if (SpinTest.Visibility == ViewStates.Visible)
                    {
                        SpinTest.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        SpinTest.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    MyGlobal.SetValue("DmpTmrBck", "Test");
                    MyGlobal.SetValue("DmpTmrUse", "Timer");
                    StartActivity(new Intent(this, typeof(DmpTimer)));
                }
            };

            // Reachable only for DMP, since the burst row is hidden for every other type; opens
            // the same DmpTimer screen as the DMP timer row, but with DmpTmrUse set to
            // "BurstAlarm".
            TblBurst.Click += (e, f) =>
            {
                MyGlobal.SetValue("DmpTmrBck", "Test");
                MyGlobal.SetValue("DmpTmrUse", "BurstAlarm");
                StartActivity(new Intent(this, typeof(DmpTimer)));
            };

            TblProbe.Click += (e, f) =>
            {
                // The drawer's Probe List item writes the same PrbBack value, so both ways into
                // ProbeList leave the same setting.
                MyGlobal.SetValue("PrbBack", "FieldTest");
                StartActivity(new Intent(this, typeof(ProbeList)));
            };

            TblTestID.Click += (e, f) =>
            {
                // Uses the same first two conditions as GeneralCheck, so the ID screen opens only
                // once an instrument is selected and, for TEXAM, a probe as well.
                if (SelectedInstrument == "None")
                {
                    alrt.SetMessage("Please Select an Instrument First");
                    alrt.SetPositiveButton("OK", (s, o) =>
                    {

                    });
                    alrt.Create().Show();
                }
                else if (SelectedInstrument == "TEXAM" && MyXml.GetSelectedProbe() == "None")
                {
                    alrt.SetMessage("Please Select a Probe First");
                    alrt.SetPositiveButton("OK", (s, o) =>
                    {

                    });
                    alrt.Create().Show();
                }
                else
                {
                    StartActivity(new Intent(this, typeof(FieldTestID)));
                }
            };

            ImgBottomIcon.Click += (e, f) =>
            {
                // Chooses the test screen by instrument: DMP and GOODMAN JACK have their own
                // activities, and every other type uses FieldTest.
                if (FieldTestReady)
                {
                    if (SelectedInstrument == "DMP")
                    {
                        StartActivity(new Intent(this, typeof(FieldTestDMP)));
                    }
                    else if (SelectedInstrument == "GOODMAN JACK")
                    {
                        StartActivity(new Intent(this, typeof(FieldTestGoodManJack)));
                    }
                    else
                    {
                        StartActivity(new Intent(this, typeof(FieldTest)));
                    }
                }
                else
                {
                    // Reuses the bottom prompt written by GeneralCheck, e.g. "Set Field Test ID"
                    // gives "Please Set Field Test ID first".
                    alrt.SetMessage("Please " + TxtTestBottom.Text + " first");
                    alrt.SetPositiveButton("OK", (s, o) =>
                    {

                    });
                    alrt.Create().Show();
                }
            };

            //starting of ToolBar and Navigation Drawer
            mLeftDrawer.Tag = 0;
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Mipmap.noun_502308);

            List<CustomListAdapterItem> itemList = new List<CustomListAdapterItem>();
            itemList.Add(new CustomListAdapterItem("Home", Resource.Mipmap.noun_1783319));
            itemList.Add(new CustomListAdapterItem("Setting", Resource.Mipmap.noun_1910233));
            itemList.Add(new CustomListAdapterItem("Calibration", Resource.Mipmap.noun_1556763));
            itemList.Add(new CustomListAdapterItem("Test", Resource.Mipmap.noun_2400180));
            itemList.Add(new CustomListAdapterItem("Data List", Resource.Mipmap.noun_1299551));
            itemList.Add(new CustomListAdapterItem("Instrument List", Resource.Mipmap.noun_1910230));
            // Leaves Probe List out for DMP and PROBEX, the same types whose probe row is hidden
            // above.
            if (SelectedInstrument != "DMP" && SelectedInstrument != "PROBEX")
            {
                itemList.Add(new CustomListAdapterItem("Probe List", Resource.Mipmap.noun_1964556));
            }
            itemList.Add(new CustomListAdapterItem("Quick Reading", Resource.Mipmap.noun_time));
            CustomListAdapter Leftadapter = new CustomListAdapter(this, itemList);
            mLeftDrawer.Adapter = Leftadapter;

            mDrawerToggle = new MyActionBarDrawerToggle(
                this, //Host Activity
                mDrawerLayout, //Drawer Layout
                Resource.String.openDrawer,
                Resource.String.closeDrawer);

            // Registers the toggle so it follows the drawer's open and close events.
            mDrawerLayout.SetDrawerListener(mDrawerToggle);

            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(true);
            // Aligns the toolbar icon with the drawer's current state, after the toggle is
            // registered and the home button is enabled.
            mDrawerToggle.SyncState();

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            mLeftDrawer.ItemClick += (sender, e) =>
            {
                // Dispatches on the item's title string, so each case label must match a title
                // added above exactly, and a title with no case does nothing; "Test" starts a new
                // TestMain on top of this one.
                switch (Leftadapter.GetItemAtPosition(e.Position).Title)
                {
                    case "Home":
                        StartActivity(new Intent(this, typeof(MainActivity)));
                        break;
                    case "Setting":
                        StartActivity(new Intent(this, typeof(SettingsMain)));
                        break;
                    case "Calibration":
                        StartActivity(new Intent(this, typeof(CalibrationMain)));
                        break;
                    case "Instrument List":
                        MyGlobal.SetValue("SnsrBack", "FieldTest");
                        StartActivity(new Intent(this, typeof(DpList)));
                        break;
                    case "Probe List":
                        MyGlobal.SetValue("PrbBack", "FieldTest");
                        StartActivity(new Intent(this, typeof(ProbeList)));
                        break;
                    case "Test":
                        StartActivity(new Intent(this, typeof(TestMain)));
                        break;
                    case "Data List":
                        StartActivity(new Intent(this, typeof(DataFiles)));
                        break;
                    case "Quick Reading":
                        StartActivity(new Intent(this, typeof(QkRead)));
                        break;
                }
            };
            // Runs last because it writes to the views found above.
            GeneralCheck();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // Hands the navigation tap to the drawer toggle and reports it as handled
                    // whatever the toggle returns.
                    mDrawerToggle.OnOptionsItemSelected(item);
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Shows the ready look: a check icon and green prompt text; neither this method nor
        /// DeActivateBottomButt changes FieldTestReady.
        /// </summary>
        private void ActivateBottomButt()
        {
            ImgBottomIcon.SetImageResource(Resource.Mipmap.noun_confcheck_753914);
            // GetColor resolves the resource to an ARGB int, which is wrapped as a Color for
            // SetTextColor.
            int ActColVal = ContextCompat.GetColor(this, Resource.Color.stratus_green);
            Android.Graphics.Color ActCol = new Android.Graphics.Color(ActColVal);
            TxtTestBottom.SetTextColor(ActCol);
        }

        private void DeActivateBottomButt()
        {
            ImgBottomIcon.SetImageResource(Resource.Mipmap.noun_863843);
            TxtTestBottom.SetTextColor(Android.Graphics.Color.Red);
        }

        /// <summary>
        /// Runs only from OnCreate, so the labels and FieldTestReady reflect the selections stored
        /// when the activity was created. The branches are tried in order and the first match wins:
        /// a TEXAM with no probe and no ID shows "Select Probe", while a non-TEXAM with no probe
        /// but a stored ID becomes ready.
        /// </summary>
        private void GeneralCheck()
        {
            string ProbeSn = MyXml.GetSelectedProbe();
            // The code treats the text "None" from these lookups as nothing selected or set.
            string FieldTestIdName = MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), ProbeSn, true);

            if (SelectedInstrument == "None")
            {
                DeActivateBottomButt();
                TxtTestBottom.Text = "Select Instrument";
            }
            else if (ProbeSn == "None" && SelectedInstrument == "TEXAM")
            {
                DeActivateBottomButt();
                TxtTestBottom.Text = "Select Probe";
            }
            else if (FieldTestIdName == "None")
            {
                DeActivateBottomButt();
                TxtTestBottom.Text = "Set Field Test ID";
            }
            else
            {
                ActivateBottomButt();
                FieldTestReady = true;
                TxtTestBottom.Text = "Begin Test: " + FieldTestIdName;
            }

            // The ID and probe labels are filled whichever branch ran above, so a hidden probe row
            // still gets its text.
            if (FieldTestIdName == "None")
            {
                TxtTestId.Text = "Select";
            }
            else
            {
                TxtTestId.Text = FieldTestIdName;
            }

            if (ProbeSn == "None")
            {
                TxtProbeSN.Text = "Select";
            }
            else
            {
                TxtProbeSN.Text = "SN: " + ProbeSn;
            }
        }
    }
}
