/*
 * Drives the calibration setup screen. On creation it reads the selected instrument type,
 * calibration type, probe and calibration ID from objXml, hides the sections that do not apply to
 * that instrument, and wires each row to the screen that sets its value. GeneralCheck then walks
 * those settings in a fixed order. It either shows the first missing step on the bottom bar, or
 * lights the bar and sets FielCalReady, which the bottom icon checks before opening the DMP or
 * general calibration screen. CalibrationType returns by starting a new CalibrationMain, so these
 * checks run again in that new OnCreate. A toolbar with a left navigation drawer and a right
 * drawer is wired through MyActionBarDrawerToggle.
 */
using System;
using System.Collections.Generic;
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
    [Activity(Label = "Calibration", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MyTheme")]
    public class CalibrationMain : AppCompatActivity
    {
        ListView mListView;
        Android.Support.V7.Widget.Toolbar mToolbar;
        MyActionBarDrawerToggle mDrawerToggle;
        DrawerLayout mDrawerLayout;
        ListView mLeftDrawer;
        ListView mRightDrawer;
        ArrayAdapter mRightAdapter;
        List<string> mRightDataSet;
        /// <summary>
        /// Settings source for the instrument, probe, calibration type, calibration ID and timer
        /// value.
        /// </summary>
        objXml MyXml;
        /// <summary>
        /// Key-value store that is written before other screens open, under PrbBack, SnsrBack,
        /// DmpTmrBck and DmpTmrUse.
        /// </summary>
        ObjXmlGlobal MyGlobal;
        ArrayAdapter<string> ArrSprAdpt;
        TableRow TblRowCalType;
        TableRow TblRowProbe;
        TableRow TblRowCalID;
        TableRow TblRowTimer;
        TableRow TblRowBurst;
        LinearLayout LLCalProbe;
        LinearLayout LLCalBurst;
        TextView TxtCalType;
        TextView TxtProbeSN;
        TextView TxtType;
        TextView TxtCalProbeSel;
        TextView TxtCalId;
        TextView TxtSeconds;
        TextView TxtCalTypeMainLabelB;
        TextView TxtCalTypeB;
        TextView TxtIdB;
        TextView TxtCalIdB;
        TextView TxtConfDone;
        ImageView ImgBottomIcon;
        /// <summary>
        /// Set only by GeneralCheck, when every required setting is present; the bottom icon opens
        /// a calibration screen only while it is true.
        /// </summary>
        bool FielCalReady = false;
        /// <summary>
        /// Instrument type read once in OnCreate and compared against DMP, PROBEX, TEXAM, GOODMAN
        /// JACK and None throughout the screen.
        /// </summary>
        string SelectedInstrument;
        /// <summary>
        /// Flipped on every Home toolbar press in OnOptionsItemSelected.
        /// </summary>
        bool IsOpen;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.calibration_main);
            MyXml = new objXml();
            MyGlobal = new ObjXmlGlobal();
            // Read before any view setup because section visibility, the timer text and the drawer
            // items all branch on it.
            SelectedInstrument = MyXml.GetSelectedDPType();
            // One builder is shared by every dialog below; each handler sets its own message and
            // OK button before showing it.
            AlertDialog.Builder alrt = new AlertDialog.Builder(this);
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            mLeftDrawer = FindViewById<ListView>(Resource.Id.left_drawer);
            mRightDrawer = FindViewById<ListView>(Resource.Id.right_drawer);
            Spinner SpinCal = FindViewById<Spinner>(Resource.Id.spinner_CalSeconds);
            ImgBottomIcon = FindViewById<ImageView>(Resource.Id.img_CalInfo);
            TxtType = FindViewById<TextView>(Resource.Id.TxtCalProbeType);
            TxtCalProbeSel = FindViewById<TextView>(Resource.Id.TxtCalProbeSelect);
            TxtCalId = FindViewById<TextView>(Resource.Id.TxtCalIDData);
            TxtCalType = FindViewById<TextView>(Resource.Id.TxtCalTypeData);
            TxtProbeSN = FindViewById<TextView>(Resource.Id.TxtCalProbeData);
            TxtCalTypeMainLabelB = FindViewById<TextView>(Resource.Id.txt_CalConfLabel);
            TxtCalTypeB = FindViewById<TextView>(Resource.Id.txt_ConfCalType);
            TxtIdB = FindViewById<TextView>(Resource.Id.TxtCalId);
            TxtCalIdB = FindViewById<TextView>(Resource.Id.txt_ConfCalID);
            TxtConfDone = FindViewById<TextView>(Resource.Id.txt_ConfConfirmDone);
            TxtSeconds = FindViewById<TextView>(Resource.Id.TxtCalTimeValue);
            TblRowCalType = FindViewById<TableRow>(Resource.Id.tr_CalPreRow);
            TblRowProbe = FindViewById<TableRow>(Resource.Id.tr_CalTempRow);
            TblRowCalID = FindViewById<TableRow>(Resource.Id.RowCalID);
            TblRowTimer = FindViewById<TableRow>(Resource.Id.TblRowCalTimer);
            TblRowBurst = FindViewById<TableRow>(Resource.Id.tr_CalBurstAlarm);
            LLCalProbe = FindViewById<LinearLayout>(Resource.Id.cal_probe_ll);
            LLCalBurst = FindViewById<LinearLayout>(Resource.Id.cal_burst_ll);


            //if selected instrument is DMP, then hide probe and, depending on cal type, the burst alarm row
            if (SelectedInstrument == "DMP")
            {
                // DMP has no probe section, and its burst alarm section stays only when a DMP
                // calibration type is set and it is not Displacement Calibration.
                LLCalProbe.Visibility = ViewStates.Gone;
                if (MyXml.GetCalibrationType("DMP") == "Displacement Calibration" || MyXml.GetCalibrationType("DMP") == "None")
                {
                    LLCalBurst.Visibility = ViewStates.Gone;
                }
            }
            else if (SelectedInstrument == "GOODMAN JACK")
            {
                // GOODMAN JACK gets a Coming soon dialog whose OK button starts MainActivity;
                // neither section is hidden on this branch.
                alrt.SetMessage("Coming soon");
                alrt.SetPositiveButton("OK", (s, e) =>
                {
                    StartActivity(new Intent(this, typeof(MainActivity)));
                });
                alrt.Create().Show();
            }
            else
            {
                // Every other type, including TEXAM and PROBEX, has no burst alarm section.
                LLCalBurst.Visibility = ViewStates.Gone;
            }

            if (SelectedInstrument == "PROBEX")
            {
                // PROBEX has already lost the burst section in the else branch above, so it ends
                // with both the probe and the burst sections gone.
                LLCalProbe.Visibility = ViewStates.Gone;
            }

            // The seconds spinner stays hidden until the timer row is tapped.
            SpinCal.Visibility = ViewStates.Invisible;

            int i = new int();
            // Spinner choices are the strings "1" to "90", so position p stands for p+1 seconds.
            string[] arr = new string[90];

            for (i = 0; i < 90; i++)
            {
                arr[i] = Convert.ToString(i + 1);
            }
            ArrSprAdpt = new ArrayAdapter<string>(this, Resource.Layout.support_simple_spinner_dropdown_item, arr);
            //specify the layout to use when the list of choices appears

            SpinCal.Adapter = ArrSprAdpt;


            if (SelectedInstrument != "DMP")
            {
                // The saved timer value is shown as "N Sec" and selected at position N-1; for
                // example, 30 selects index 29, which holds "30".
                int CalSe = MyXml.GetCalTimerValue();

                TxtSeconds.Text = Convert.ToString(CalSe) + " Sec";
                SpinCal.SetSelection(CalSe - 1);
            }
            else
            {
                // DMP sets its timer on the DmpTimer screen, so the row only shows Set and the
                // spinner is not used.
                TxtSeconds.Text = "Set";
            }



            // Picking a value saves it as the timer value, updates the label and hides the spinner
            // again; for DMP the selection is ignored.
            SpinCal.ItemSelected += (sender, e) =>
            {
                if (SelectedInstrument != "DMP")
                {
                    Spinner spinner = (Spinner)sender;

                    MyXml.SetCalTimerValue(spinner.GetItemAtPosition(e.Position).ToString());
                    TxtSeconds.Text = spinner.GetItemAtPosition(e.Position).ToString() + " Sec";
                    SpinCal.Visibility = ViewStates.Invisible;
                }
            };


            // For non-DMP instruments the row toggles the spinner's visibility; for DMP it opens
            // DmpTimer with DmpTmrUse set to Timer, the same screen the burst row opens with
            // BurstAlarm.
            TblRowTimer.Click += (e, f) =>
            {
                if (SelectedInstrument != "DMP")
                {
                    if (SpinCal.Visibility == ViewStates.Visible)
                    {
                        SpinCal.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        SpinCal.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    MyGlobal.SetValue("DmpTmrBck", "Calibration");
                    MyGlobal.SetValue("DmpTmrUse", "Timer");
                    StartActivity(new Intent(this, typeof(DmpTimer)));

                }
            };

            // FielCalReady decides between starting a calibration and prompting. The prompt reuses
            // the bottom label written by GeneralCheck, so Select Probe becomes "Please Select
            // Probe first".
            ImgBottomIcon.Click += (e, f) =>
            {
                if (FielCalReady)
                {
                    ProgressDialog mProgressDialog = new ProgressDialog(this);
                    mProgressDialog.Indeterminate = true;
                    mProgressDialog.SetMessage("Loading...");
                    mProgressDialog.Show();
                    // DMP calibrations run in CalibrationDMP, and every other instrument type runs
                    // in Calibration.
                    if(SelectedInstrument == "DMP")
                    {
                        StartActivity(new Intent(this, typeof(CalibrationDMP)));
                    }
                    else
                    {
                        StartActivity(new Intent(this, typeof(Calibration)));
                    }
                    mProgressDialog.Dismiss();
                }
                else
                {
                    alrt.SetMessage("Please " + TxtCalTypeMainLabelB.Text + " first");
                    alrt.SetPositiveButton("OK", (s, o) =>
                    {

                    });
                    alrt.Create().Show();
                }
            };

            TblRowCalType.Click += (e, f) =>
            {
                //if instrument is not selected, then instrument must be selected first

                if (SelectedInstrument == "None")
                {
                    alrt.SetMessage("Please Select an Instrument First");
                    alrt.SetPositiveButton("OK", (s, i) =>
                    {

                    });
                    alrt.Create().Show();
                }
                else
                {
                    // CalibrationType saves the choice and starts a new CalibrationMain, which
                    // rebuilds this screen with the new type.
                    StartActivity(new Intent(this, typeof(CalibrationType)));
                }
                
            };

            TblRowProbe.Click += (e, f) =>
            {
                // PrbBack is set to Calibration before ProbeList opens, the same as in the
                // drawer's Probe List entry.
                MyGlobal.SetValue("PrbBack", "Calibration");
                StartActivity(new Intent(this, typeof(ProbeList)));
            };

            TblRowCalID.Click += (e, f) =>
            {
                if (SelectedInstrument == "None")
                {
                    alrt.SetMessage("Please Select an Instrument First");
                    alrt.SetPositiveButton("OK", (s, i) =>
                    {

                    });
                    alrt.Create().Show();
                }
                else
                {

                    // Only TEXAM needs a selected probe before the calibration ID screen; other
                    // instruments go straight to CaLid.
                    if (SelectedInstrument == "TEXAM")
                    {
                        if (MyXml.GetSelectedProbe() == "None")
                        {
                            alrt.SetMessage("Please Select a Probe First");
                            alrt.SetPositiveButton("OK", (s, o) =>
                            {

                            });
                            alrt.Create().Show();
                        }
                        else
                        {
                            StartActivity(new Intent(this, typeof(CaLid)));
                        }
                    }
                    else
                    {
                        StartActivity(new Intent(this, typeof(CaLid)));
                    }
                }
            };


            TblRowBurst.Click += (e, f) =>
            {
                // Opens the same DmpTimer screen as the DMP timer row; the two are told apart by
                // DmpTmrUse being set to BurstAlarm here.
                MyGlobal.SetValue("DmpTmrBck", "Calibration");
                MyGlobal.SetValue("DmpTmrUse", "BurstAlarm");
                StartActivity(new Intent(this, typeof(DmpTimer)));
            };


            //starting of ToolBar and Navigation Drawer Junk
            mLeftDrawer.Tag = 0;
            // Tags 0 and 1 mark the left and right drawer lists.
            mRightDrawer.Tag = 1;
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Mipmap.noun_502308);



            // Titles here must match the case labels in the ItemClick switch below, which
            // dispatches on the title rather than the position.
            List<CustomListAdapterItem> itemList = new List<CustomListAdapterItem>();
            itemList.Add(new CustomListAdapterItem("Home", Resource.Mipmap.noun_1783319));
            itemList.Add(new CustomListAdapterItem("Setting", Resource.Mipmap.noun_1910233));
            itemList.Add(new CustomListAdapterItem("Calibration", Resource.Mipmap.noun_1556763));
            itemList.Add(new CustomListAdapterItem("Test", Resource.Mipmap.noun_2400180));
            itemList.Add(new CustomListAdapterItem("Data List", Resource.Mipmap.noun_1299551));
            itemList.Add(new CustomListAdapterItem("Instrument List", Resource.Mipmap.noun_1910230));
            // Probe List is left out for DMP and PROBEX, which shifts the positions of the items
            // after it; the title-based dispatch keeps the clicks correct either way.
            if (SelectedInstrument != "DMP" && SelectedInstrument != "PROBEX")
            {
                itemList.Add(new CustomListAdapterItem("Probe List", Resource.Mipmap.noun_1964556));
            }
            itemList.Add(new CustomListAdapterItem("Quick Reading", Resource.Mipmap.noun_time));
            CustomListAdapter Leftadapter = new CustomListAdapter(this, itemList);
            mLeftDrawer.Adapter = Leftadapter;

            //fill the right drawer with data        
            mRightDataSet = new List<string>();
            // The right drawer holds two fixed text items and has no click handler here.
            mRightDataSet.Add("Right Item 1");
            mRightDataSet.Add("Right Item 2");

            mRightAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, mRightDataSet);
            mRightDrawer.Adapter = mRightAdapter;

            // The toggle ties the toolbar's navigation button to the drawer layout; it is
            // registered as the drawer listener, then synced here and again in OnPostCreate.
            mDrawerToggle = new MyActionBarDrawerToggle(
                this, //Host Activity
                mDrawerLayout, //Drawer Layout
                Resource.String.openDrawer,
                Resource.String.closeDrawer);

            mDrawerLayout.SetDrawerListener(mDrawerToggle);

            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(true);
            mDrawerToggle.SyncState();

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            mLeftDrawer.ItemClick += (sender, e) =>
            {
                // Each title starts its screen; Instrument List and Probe List first store
                // Calibration under SnsrBack or PrbBack in MyGlobal.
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
                        MyGlobal.SetValue("SnsrBack", "Calibration");
                        StartActivity(new Intent(this, typeof(DpList)));
                        break;
                    case "Probe List":
                        MyGlobal.SetValue("PrbBack", "Calibration");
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
            // Runs last, after all views and handlers exist, because it writes the bottom bar and
            // info labels and may set FielCalReady.
            GeneralCheck();
        }

        /// <summary>
        /// Home closes the right drawer, hands the press to the toggle and flips IsOpen.
        /// action_settings closes the right drawer if it is open; otherwise it opens it and closes
        /// the left drawer.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    mDrawerLayout.CloseDrawer(mRightDrawer); //Close Right Drawer if user opens Left Drawer
                    mDrawerToggle.OnOptionsItemSelected(item);
                    if (IsOpen)
                    {
                        IsOpen = false;
                    }
                    else
                    {
                        IsOpen = true;
                    }
                    return true;
                case Resource.Id.action_settings:
                    if (mDrawerLayout.IsDrawerOpen(mRightDrawer))
                    {
                        mDrawerLayout.CloseDrawer(mRightDrawer);
                    }
                    else
                    {
                        mDrawerLayout.OpenDrawer(mRightDrawer);
                        mDrawerLayout.CloseDrawer(mLeftDrawer); //Close left drawer if user opens right drawer
                    }
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Stores whether the left drawer is open, as Opened or Closed under DrawerState, before
        /// the base class saves its own state.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            if (mDrawerLayout.IsDrawerOpen((int)GravityFlags.Left))
            {
                outState.PutString("DrawerState", "Opened");
            }
            else
            {
                outState.PutString("DrawerState", "Closed");
            }
            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// SyncState runs again once creation has finished, in addition to the call in OnCreate.
        /// </summary>
        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
            mDrawerToggle.SyncState();
        }

        /// <summary>
        /// Configuration changes are passed on to the toggle as well.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            mDrawerToggle.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Ready look: the check icon, with the stratus green colour on the status label and the ID
        /// caption.
        /// </summary>
        private void ActivateBottomButt()
        {
            ImgBottomIcon.SetImageResource(Resource.Mipmap.noun_confcheck_753914);
            int ActColVal = ContextCompat.GetColor(this, Resource.Color.stratus_green);
            Android.Graphics.Color ActCol = new Android.Graphics.Color(ActColVal);
            TxtCalTypeMainLabelB.SetTextColor(ActCol);
            TxtIdB.SetTextColor(ActCol);
        }

        /// <summary>
        /// Not-ready look: a different icon and a red status label; the ID caption's colour is not
        /// changed here.
        /// </summary>
        private void DeActivateBottomButt()
        {
            ImgBottomIcon.SetImageResource(Resource.Mipmap.noun_863843);
            TxtCalTypeMainLabelB.SetTextColor(Android.Graphics.Color.Red);
        }

        /// <summary>
        /// Checks the instrument serial, the calibration type for the selected instrument, the
        /// probe serial (skipped for DMP and PROBEX) and the calibration ID, in that order. The
        /// first one equal to None writes its step into the bottom label and clears the bar; for
        /// example, TEXAM with no probe gives Select Probe. Only when all of them pass is the bar
        /// lit, FielCalReady set and the type and ID shown. The right-side info labels are
        /// refreshed in every case.
        /// </summary>
        private void GeneralCheck()
        {
            string InstSn = MyXml.GetSelectedDP();
            string CalType = MyXml.GetCalibrationType(SelectedInstrument);
            string ProbeSn = MyXml.GetSelectedProbe();


            // The ID is looked up from both the selected instrument and the selected probe, so
            // changing either can change it.
            string CalibrationID = MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(),MyXml.GetSelectedProbe(),true);
            
            if (InstSn == "None")
            {
                DeActivateBottomButt();
                TxtCalTypeMainLabelB.Text = "Select Instrument";
                BottomBarNotSet();
            }
            else if (CalType == "None")
            {
                DeActivateBottomButt();
                TxtCalTypeMainLabelB.Text = "Set Calibration";
                BottomBarNotSet();
            }
            else if (ProbeSn == "None" && SelectedInstrument != "DMP" && SelectedInstrument != "PROBEX")
            {
                DeActivateBottomButt();
                TxtCalTypeMainLabelB.Text = "Select Probe";
                BottomBarNotSet();
            }
            else if (CalibrationID == "None")
            {
                DeActivateBottomButt();
                TxtCalTypeMainLabelB.Text = "Set Calibration ID";
                BottomBarNotSet();
            }
            else
            {
                ActivateBottomButt();
                FielCalReady = true;

                TxtCalTypeMainLabelB.Text = "Calibration:";
                BottomBarSet();

                // The bottom-bar type text is shortened. For DMP, Displacement Calibration shows
                // Displacement and any other type shows Pressure. For other instruments, Pressure
                // Losses Calibration shows Pressure Losses and any other type shows Volume Losses.
                if (MyXml.GetSelectedDPType() == "DMP")
                {
                    if (CalType == "Displacement Calibration")
                    {
                        TxtCalTypeB.Text = "Displacement";
                    }
                    else
                    {
                        TxtCalTypeB.Text = "Pressure";
                    }
                }
                else if(CalType == "Pressure Losses Calibration")
                {
                    TxtCalTypeB.Text = "Pressure Losses";
                }else{
                    TxtCalTypeB.Text = "Volume Losses";
                }
                TxtCalIdB.Text = CalibrationID;
            }

            SetRightInfoLabel(CalType, ProbeSn, MyXml.GetSelectedProbeType(), CalibrationID);
        }

        /// <summary>
        /// Fills the row values: None becomes Select for the type and the ID, and a missing probe
        /// hides the serial and type texts and shows the select prompt instead.
        /// </summary>
        private void SetRightInfoLabel(string CalibrationType, string ProbeSn, string ProbeType, string CalibrationID)
        {

            if (CalibrationType == "None")
            {
                TxtCalType.Text = "Select";
            }
            else
            {
                TxtCalType.Text = CalibrationType;
            }

            if (ProbeSn == "None")
            {
                TxtProbeSN.Visibility = ViewStates.Gone;
                TxtType.Visibility = ViewStates.Gone;
                TxtCalProbeSel.Visibility = ViewStates.Visible;
            }
            else
            {
                // The serial is shown with an SN prefix; serial 123, for example, shows as "SN:
                // 123".
                TxtProbeSN.Text = "SN: " + ProbeSn;
                TxtType.Text = ProbeType;
            }

            if (CalibrationID == "None")
            {
                TxtCalId.Text = "Select";
            }
            else
            {
                TxtCalId.Text = CalibrationID;
            }
        }

        /// <summary>
        /// Empties the bottom-bar values so that only the prompt label remains.
        /// </summary>
        private void BottomBarNotSet()
        {
            TxtCalTypeB.Text = "";
            TxtCalIdB.Text = "";
            TxtIdB.Text = "";
            TxtConfDone.Text = "";
        }

        /// <summary>
        /// Sets the fixed captions that are shown once every setting is present.
        /// </summary>
        private void BottomBarSet()
        {
            TxtIdB.Text = "ID:";
            TxtConfDone.Text = "Begin Calibration";
        }


    }
}
