/*
 * Shows the settings screen, which lists the selected instrument, measurement units, date-and-time
 * mode and language read through objXml, plus a status line for the Bluetooth box. OnCreate wires
 * the toolbar, a left navigation drawer and row click handlers that open other activities. Each
 * OnResume starts a background search: it switches the adapter on if needed, then walks the paired
 * devices and opens an RFCOMM socket to the first one whose name contains DPBOX and that connects.
 * Worker threads post every text or colour change through RunOnUiThread. The open socket stays in
 * btSocket until the next Connect or until a drawer item is chosen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using AlertDialog = Android.App.AlertDialog;
using Android.Views;
using Android.Widget;
using Java.Util;

namespace DpBoxReader
{
    [Activity(Label = "Settings", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/MyTheme")]
    public class SettingsMain : AppCompatActivity
    {
        /// <summary>
        /// Service record UUID passed to CreateRfcommSocketToServiceRecord in Connect; every
        /// connection attempt uses this one value.
        /// </summary>
        static UUID MY_UUID = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");
        private BluetoothAdapter mBTA;
        BluetoothDevice device;
        BluetoothSocket btSocket;
        Stream outStream;
        private TableRow TblRowQckRd1;
        private ListView mListView;
        private string MySelection;
        private objXml MyXml;
        private ObjMenuMultiLang MyMultiLangMenu;
        private Android.Support.V7.Widget.Toolbar mToolbar;
        private MyActionBarDrawerToggle mDrawerToggle;
        private DrawerLayout mDrawerLayout;
        private ListView mLeftDrawer;
        private ListView mRightDrawer;
        TableRow TblrBT;
        TableRow TblrSelInst;
        TableRow TblrUnits;
        TableRow TblrDnT;
        TableRow TblrLang;
        TextView TxtBt;
        TextView TxtSelInst;
        TextView TxtUnits;
        TextView TxtDnT;
        TextView TxtmSetSelLang;
        TextView TxtmSetInst;
        TextView TxtmSetUnits;
        TextView TxtmSetDnt;
        TextView TxtmSetLang;
        TextView LblpNv;
        ImageView ImgBtm;
        TextView mTxtDataFilesBottom;
        /// <summary>
        /// Interval in milliseconds for the timer built in OnResume, so Elapsed would fire every 2
        /// seconds once the timer is enabled.
        /// </summary>
        private int TmrCntDwn = 2000;
        /// <summary>
        /// OnTimedEvent acts only when this equals SocketConnection; with any other value a tick
        /// only increments _countSeconds.
        /// </summary>
        private string TimerUse = "";
        System.Timers.Timer _timer;
        int _countSeconds;
        /// <summary>
        /// Text that SocketConnection copies into the Bluetooth status line when the timer fires.
        /// </summary>
        private string DevieSocketInfo = "";
        string SelectedInstrument;
        /// <summary>
        /// Flipped on every toolbar home press in OnOptionsItemSelected, alongside the left drawer
        /// toggle.
        /// </summary>
        bool IsOpen;
        TableLayout TblBatt;
        string DeviceName;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.settings_main);
            // MyXml has to exist before ResetTempDpList and every label lookup below, because both
            // read and write through it.
            MyXml = new objXml();
            // Read only once here; it decides whether the probe list entry appears in the drawer,
            // so a change of instrument shows up only when this activity is created again.
            SelectedInstrument = MyXml.GetSelectedDPType();
            MyMultiLangMenu = new ObjMenuMultiLang(this, MyXml);
            ResetTempDpList();
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            mLeftDrawer = FindViewById<ListView>(Resource.Id.left_drawer);
            mRightDrawer = FindViewById<ListView>(Resource.Id.right_drawer);
            TblrBT = FindViewById<TableRow>(Resource.Id.TblrBT);
            TblrSelInst = FindViewById<TableRow>(Resource.Id.TblrSelInst);
            TblrUnits = FindViewById<TableRow>(Resource.Id.TblrUnits);
            TblrDnT = FindViewById<TableRow>(Resource.Id.TblrDnT);
            TblrLang = FindViewById<TableRow>(Resource.Id.TblrLang);
            TblRowQckRd1 = FindViewById<TableRow>(Resource.Id.TblRowQckRd1);
            TblBatt = FindViewById<TableLayout>(Resource.Id.TblBatt);
            TxtSelInst = FindViewById<TextView>(Resource.Id.TxtSelDpBatVol);
            TxtUnits = FindViewById<TextView>(Resource.Id.TxtmSetSelMUnits);
            TxtDnT = FindViewById<TextView>(Resource.Id.TxtmSetSelDnT);
            TxtBt = FindViewById<TextView>(Resource.Id.TxtBt);
            TxtmSetInst = FindViewById<TextView>(Resource.Id.TxtmSetInst);
            TxtmSetUnits = FindViewById<TextView>(Resource.Id.TxtmSetUnits);
            TxtmSetDnt = FindViewById<TextView>(Resource.Id.TxtmSetDnt);
            TxtmSetLang = FindViewById<TextView>(Resource.Id.TxtmSetLang);
            LblpNv = FindViewById<TextView>(Resource.Id.lblgBnV);
            ImgBtm = FindViewById<ImageView>(Resource.Id.ImgBtm);
            mTxtDataFilesBottom = FindViewById<TextView>(Resource.Id.TxtDataFilesBottom);
            TxtmSetSelLang = FindViewById<TextView>(Resource.Id.TxtSelLang);
            mLeftDrawer.Tag = 0; mRightDrawer.Tag = 1;
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.menuico);
            List<CustomListAdapterItem> leftList = new List<CustomListAdapterItem>();
            leftList.Add(new CustomListAdapterItem(MyMultiLangMenu.MenuHome, Resource.Drawable.homeico));
            leftList.Add(new CustomListAdapterItem(MyMultiLangMenu.MenuSettings, Resource.Drawable.setico));
            leftList.Add(new CustomListAdapterItem(MyMultiLangMenu.MenuCalibration, Resource.Drawable.braincalib));
            leftList.Add(new CustomListAdapterItem(MyMultiLangMenu.MenuTest, Resource.Drawable.settest));
            leftList.Add(new CustomListAdapterItem(MyMultiLangMenu.MenuDataList, Resource.Drawable.mdatalist3));
            leftList.Add(new CustomListAdapterItem(MyMultiLangMenu.MenuInstrumentList, Resource.Drawable.sensorlistico));
            // DMP and PROBEX get no probe list entry, so their drawer has seven items and every
            // other type has eight.
            if (SelectedInstrument != "DMP" && SelectedInstrument != "PROBEX")
            {
                leftList.Add(new CustomListAdapterItem(MyMultiLangMenu.MenuProbeList, Resource.Drawable.distico));
            }
            leftList.Add(new CustomListAdapterItem(MyMultiLangMenu.MenuQuickReading, Resource.Drawable.qckrdico));
            CustomListAdapter Leftadapter = new CustomListAdapter(this, leftList);
            mLeftDrawer.Adapter = Leftadapter;
            mDrawerToggle = new MyActionBarDrawerToggle(this, mDrawerLayout, Resource.String.openDrawer, Resource.String.closeDrawer);
            mDrawerLayout.SetDrawerListener(mDrawerToggle);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(true);
            // Syncs the toolbar icon with the drawer's current open or closed state once the
            // toggle is registered as the drawer listener.
            mDrawerToggle.SyncState();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // One builder is shared by all the dialog handlers below; each handler sets its own
            // message and OK button again before creating a fresh dialog.
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            mLeftDrawer.ItemClick += (sender, e) =>
            {
                // Items are matched by their translated title against the same ObjMenuMultiLang
                // strings used to build the list, so the comparisons stay in step with the current
                // language.
                MySelection = Leftadapter.GetItemAtPosition(e.Position).Title;
                ObjXmlGlobal x = new ObjXmlGlobal();
                // Releases the socket opened by the background device search before another screen
                // starts; errors from Close are swallowed so navigation still goes ahead.
                if(btSocket != null)
                {
                    try
                    {
                        btSocket.Close();
                    }
                    catch (Exception) { }
                }
                if (MySelection == MyMultiLangMenu.MenuHome)
                {
                    StartActivity(new Intent(this, typeof(MainActivity)));
                }
                else if (MySelection == MyMultiLangMenu.MenuSettings)
                {
                    StartActivity(new Intent(this, typeof(SettingsMain)));
                }
                else if (MySelection == MyMultiLangMenu.MenuCalibration)
                {
                    StartActivity(new Intent(this, typeof(CalibrationMain)));
                }
                else if (MySelection == MyMultiLangMenu.MenuInstrumentList)
                {
                    // Stores Settings under SnsrBack before opening the instrument list, the same
                    // value the instrument row handler writes.
                    x.SetValue("SnsrBack", "Settings");
                    StartActivity(new Intent(this, typeof(DpList)));
                }
                else if (MySelection == MyMultiLangMenu.MenuProbeList)
                {
                    // Probe list gets its own key, PrbBack, set to Settings before it opens.
                    x.SetValue("PrbBack", "Settings");
                    StartActivity(new Intent(this, typeof(ProbeList)));
                }
                else if (MySelection == MyMultiLangMenu.MenuTest)
                {
                    StartActivity(new Intent(this, typeof(TestMain)));
                }
                else if (MySelection == MyMultiLangMenu.MenuDataList)
                {
                    StartActivity(new Intent(this, typeof(DataFiles)));
                }
                else if (MySelection == MyMultiLangMenu.MenuQuickReading)
                {
                    StartActivity(new Intent(this, typeof(QkRead)));
                }
            };
            // Sends the user to the system Bluetooth settings page; pairing happens there, not in
            // this app.
            TblrBT.Click += (e, f) =>
            {
                StartActivity(new Intent(Android.Provider.Settings.ActionBluetoothSettings));
            };
            TblrSelInst.Click += (e, f) =>
            {
                ObjXmlGlobal x = new ObjXmlGlobal();
                x.SetValue("SnsrBack", "Settings");
                StartActivity(new Intent(this, typeof(DpList)));
            };
            TblrUnits.Click += (e, f) =>
            {
                // The type is read fresh on each click, unlike SelectedInstrument. Each of the
                // four known types opens its own units screen, None shows the localized warning,
                // and any other value does nothing.
                string dptype = MyXml.GetSelectedDPType();
                if (dptype == "None")
                {
                    builder.SetMessage(MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.NoSelInstrumnet)));
                    builder.SetPositiveButton("OK", (s, o) => { });
                    Dialog dialog = builder.Create();
                    dialog.Show();
                }
                else if (dptype == "TEXAM")
                {
                    StartActivity(new Intent(this, typeof(MesurUnitMain)));
                }
                else if (dptype == "DMP")
                {
                    StartActivity(new Intent(this, typeof(ISO)));
                }
                else if (dptype == "GOODMAN JACK")
                {
                    StartActivity(new Intent(this, typeof(GoodmanJackUnits)));
                }
                else if (dptype == "PROBEX")
                {
                    StartActivity(new Intent(this, typeof(Si)));
                }
            };
            TblrDnT.Click += (e, f) =>
            {
                StartActivity(new Intent(this, typeof(DateNTime)));
            };
            TblrLang.Click += (e, f) =>
            {
                // Language row only shows a fixed English message; TxtmSetSelLang is display-only.
                builder.SetMessage("Coming soon");
                builder.SetPositiveButton("OK", (s, i) => { });
                Dialog dialog = builder.Create();
                dialog.Show();
            };
            TblRowQckRd1.Click += (e, f) =>
            {
                // Quick reading and battery both need a selected instrument; with None they show
                // the same localized warning as the units row.
                if (MyXml.GetSelectedDPType() != "None")
                {
                    StartActivity(new Intent(this, typeof(QkRead)));
                }
                else
                {
                    builder.SetMessage(MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.NoSelInstrumnet)));
                    builder.SetPositiveButton("OK", (s, i) => { });
                    Dialog dialog = builder.Create();
                    dialog.Show();
                }
            };
            TblBatt.Click += (e, f) =>
            {
                if (MyXml.GetSelectedDPType() != "None")
                {
                    StartActivity(new Intent(this, typeof(Battery)));
                }
                else
                {
                    builder.SetMessage(MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.NoSelInstrumnet)));
                    builder.SetPositiveButton("OK", (s, i) => { });
                    Dialog dialog = builder.Create();
                    dialog.Show();
                }
            };
            TxtBt.TextChanged += (e, f) =>
            {
                if (TxtBt.Text == MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.GetLasDevc)))
                {
                }
            };
            // Labels are filled before InstrumentSet writes the stored values; TxtBt is then
            // cleared and stays empty until the search started in OnResume writes to it.
            SetLanguage();
            InstrumentSet();
            TxtBt.Text = "";
        }

        void GetBtDpBox()
        {
            // Called on the UI thread from OnResume; the adapter is cached in mBTA and the
            // blocking work is queued to the thread pool so the screen stays responsive.
            mBTA = BluetoothAdapter.DefaultAdapter;
            ThreadPool.QueueUserWorkItem(o => ToggleBlueTooth());  // Start a new thread (async)
        }

        void ToggleBlueTooth()
        {
            // BluetoothAdapter.Enable returns before the radio is actually on, so early passes of
            // the later search can find nothing; GetBTDeviceChoice retries up to four times.
            if (!mBTA.IsEnabled)
            {
                mBTA.Enable();
            }
            // The searching message must be set on the UI thread, and the device search is queued
            // from there onto another pool thread.
            RunOnUiThread(() => {
                TxtBt.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.GetLasDevc));
                ThreadPool.QueueUserWorkItem(o => GetBTDeviceChoice());
            });
        }

        protected override void OnResume()
        {
            base.OnResume();
            TxtBt.Text = "";
            // A new disabled timer is built on each resume. Elapsed fires on a pool thread, which
            // is why OnTimedEvent marshals its work back to the UI thread.
            _timer = new System.Timers.Timer();
            _timer.Interval = TmrCntDwn;
            _timer.Elapsed += OnTimedEvent;
            _countSeconds = 0;
            _timer.Enabled = false;
            // Starts a fresh device search on every return to this screen, after TxtBt has been
            // cleared above.
            GetBtDpBox();  //Get last used bt dpbox device
        }

        /// <summary>
        /// If a temporary sensor list file exists under the external files directory, clears its
        /// added, modified and save flags in MyXml. The file itself is left in place, and when it
        /// is absent nothing changes.
        /// </summary>
        private void ResetTempDpList()
        {
            //Reset Temporary Dp list in case it was not saved from a previous crash etc.
            string PathSensorsT = Android.App.Application.Context.GetExternalFilesDir("").AbsolutePath + "/DpBoxFiles/ConfigFile/SensorsTemp.xml";
            if (File.Exists(PathSensorsT))
            {
                MyXml.SensorTempAdd(false);
                MyXml.SensorTempModified(false);
                MyXml.SetDPLIstSaveFlag(false);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home press closes the right drawer first, lets the toggle open or close the left
                // one, and flips IsOpen to match.
                case Android.Resource.Id.Home:
                    mDrawerLayout.CloseDrawer(mRightDrawer);
                    mDrawerToggle.OnOptionsItemSelected(item);
                    if (IsOpen)
                        IsOpen = false;
                    else
                        IsOpen = true;
                    return true;
                // Right menu button toggles the right drawer; opening it also closes the left
                // drawer so only one drawer is shown at a time.
                case Resource.Id.rightmenu:
                    if (mDrawerLayout.IsDrawerOpen(mRightDrawer))
                    {
                        mDrawerLayout.CloseDrawer(mRightDrawer);
                    }
                    else
                    {
                        mDrawerLayout.OpenDrawer(mRightDrawer);
                        mDrawerLayout.CloseDrawer(mLeftDrawer);
                    }
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Records only the left drawer, as Opened or Closed under DrawerState.
            if (mDrawerLayout.IsDrawerOpen((int)(GravityFlags.Left))) outState.PutString("DrawerState", "Opened");
            else outState.PutString("DrawerState", "Closed");
            base.OnSaveInstanceState(outState);
        }
        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
            // Resyncing after the state is restored keeps the toolbar icon in step with a drawer
            // that was left open.
            mDrawerToggle.SyncState();
        }
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            mDrawerToggle.OnConfigurationChanged(newConfig);
        }
        /// <summary>
        /// Each label is looked up by passing the numeric language id, reread for every label, and
        /// a resource string as the key to GetLanguageString.
        /// </summary>
        private void SetLanguage()
        {
            this.Title = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.id_settings));
            TxtmSetInst.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.CurSelctedInstrument));
            TxtmSetUnits.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.Msetunits));
            TxtmSetDnt.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.Msetdatentime));
            TxtmSetLang.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.Msetlanguage));
            LblpNv.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.PvMax));
        }

        private void InstrumentSet()
        {
            // GetSelectedDP returns None when no instrument is chosen. Otherwise the value is
            // shown as a serial number: a value of 1234 gives bottom text SN: 1234 followed by the
            // translated word for selected.
            var Sdp = MyXml.GetSelectedDP();
            if (Sdp != "None")
            {
                ActivateBottomButt("SN: " + Sdp + " " + MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.Selected)));
                TxtSelInst.Text = Sdp;
            }
            else
            {
                DeActivateBottomButt();
                TxtSelInst.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.NoSelecte));
            }
            TxtUnits.Text = MyXml.GetSelectMUnits();
            // GetDateNTimeValues must run first, because it fills the DateNTimeDefault flag read
            // on the next line.
            MyXml.GetDateNTimeValues();
            if (MyXml.DateNTimeDefault)
            {
                TxtDnT.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.Defaul));
            }
            else
            {
                TxtDnT.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.Custom));
            }
            TxtmSetSelLang.Text = MyXml.GetLanguageName();
        }

        /// <summary>
        /// Green circle and green text mark an active instrument; BottomText is shown exactly as
        /// passed in.
        /// </summary>
        private void ActivateBottomButt(string BottomText)
        {
            ImageView ImgBtm = FindViewById<ImageView>(Resource.Id.ImgBtm);
            ImgBtm.SetImageResource(Resource.Drawable.GreenCircle);
            int intColor = Android.Support.V4.Content.ContextCompat.GetColor(this, Resource.Color.Green);
            Color NewColor = new Color(intColor);
            mTxtDataFilesBottom.SetTextColor(NewColor);
            mTxtDataFilesBottom.Text = BottomText;
        }

        /// <summary>
        /// Counterpart of ActivateBottomButt: red circle, red text and the translated no-instrument
        /// message.
        /// </summary>
        private void DeActivateBottomButt()
        {
            ImageView ImgBtm = FindViewById<ImageView>(Resource.Id.ImgBtm);
            ImgBtm.SetImageResource(Resource.Drawable.RedCircle);
            mTxtDataFilesBottom.SetTextColor(Color.Red);
            mTxtDataFilesBottom.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.NoInstSel));
        }

        /// <summary>
        /// Returns 1 once an RFCOMM socket to DPaddress is connected and stored in btSocket, and 0
        /// on any exception. Discovery is cancelled first because a running scan slows connection
        /// setup, and any previous socket is closed so only one stays open. The socket's Connect
        /// blocks, so this runs on the pool thread that GetBTDevice uses.
        /// </summary>
        public int Connect(string DPaddress)
        {
            try
            {
                mBTA.CancelDiscovery();
                mBTA = null;
                device = null;
                if (btSocket != null) btSocket.Close();
                btSocket = null;
                outStream = null;
                // Adapter and device are fetched again for each attempt; a malformed address makes
                // GetRemoteDevice throw, which lands in the catch and yields 0.
                mBTA = BluetoothAdapter.DefaultAdapter;
                device = mBTA.GetRemoteDevice(DPaddress);
                btSocket = device.CreateRfcommSocketToServiceRecord(MY_UUID);
                btSocket.Connect();
                return 1;
            }
            catch (Exception)
            {
                if (btSocket != null) btSocket.Close();
                return 0;
            }
        }

        /// <summary>
        /// Counts ticks in _countSeconds; when TimerUse is SocketConnection, the first tick stops
        /// the timer and shows DevieSocketInfo.
        /// </summary>
        private void OnTimedEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            _countSeconds++;
            RunOnUiThread(() => {
                if (TimerUse == "SocketConnection")
                {
                    _timer.Stop();
                    SocketConnection();
                }
            });

        }

        private void SocketConnection()
        {
            TxtBt.Text = DevieSocketInfo;
        }

        /// <summary>
        /// Runs on a pool thread and calls GetBTDevice until it reports a device or four attempts
        /// are spent: i goes from 0 to 3, and each pass costs a 200 ms pause plus any connect
        /// attempts.
        /// </summary>
        private void GetBTDeviceChoice()
        {
            try
            {
                RunOnUiThread(() => {
                    TxtBt.SetTextColor(Color.Blue);
                });
                ObjXmlGlobal x = new ObjXmlGlobal();
                var DeviceName = x.GetValue("BtName");
                var DeviceAdd = x.GetValue("BtAdd");
                string LastBtDevice = "";
                int i = 0;
                while ((LastBtDevice == "No Selected Device" || LastBtDevice == "") && i < 4)
                {
                    LastBtDevice = GetBTDevice();
                    i++;
                }
                if (LastBtDevice != "No Selected Device" && LastBtDevice != "")
                {
                    RunOnUiThread(() => {
                        // Cuts the text at the last hyphen, removing the address GetBTDevice
                        // appended. A device named DPBOX-7 still shows as DPBOX-7, because the
                        // separator before the colon-formatted address is the last hyphen.
                        TxtBt.Text = LastBtDevice.Remove(LastBtDevice.LastIndexOf('-'));
                        int intColor = Android.Support.V4.Content.ContextCompat.GetColor(this, Resource.Color.LightGreen);
                        Color NewColor = new Color(intColor);
                        TxtBt.SetTextColor(NewColor);
                    });
                }
                else
                {
                    RunOnUiThread(() => { TxtBt.SetTextColor(Color.Red); TxtBt.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.NoDevFound)); });
                }
            }
            catch (Exception)
            {
                RunOnUiThread(() => { TxtBt.SetTextColor(Color.Red); TxtBt.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), GetString(Resource.String.NoDevFound)); });
            }
        }

        /// <summary>
        /// Returns Name-Address for the first paired device whose name contains DPBOX and that
        /// accepts a connection, otherwise No Selected Device. Short-circuit order means Connect is
        /// tried only for names that match, and the break stops at the first success, leaving that
        /// socket open in btSocket.
        /// </summary>
        private string GetBTDevice()
        {
            ICollection<BluetoothDevice> PairDevices;
            var MatchesFound = 1;
            var DeviceResult = "No Selected Device";
            PairDevices = mBTA.BondedDevices; //All paired devices
            Java.Lang.Thread.Sleep(200);
            foreach (BluetoothDevice btd in PairDevices)
            {
                if (btd.Name != null && btd.Name.Contains("DPBOX") && MatchesFound == 1 && Connect(btd.Address) == 1)
                {
                    MatchesFound = 0;
                    DeviceResult = btd.Name + "-" + btd.Address;
                    break;
                }
            }
            return DeviceResult;
        }

        /// <summary>
        /// Connects straight to a stored address without walking the paired devices; the result
        /// uses the same Name-Address form and the same fallback as GetBTDevice.
        /// </summary>
        private string GetKnownBTDevice(string BtAddress, string BtName)
        {
            var DeviceResult = "No Selected Device";
            if (Connect(BtAddress) == 1)
            {
                DeviceResult = BtName + "-" + BtAddress;
            }
            return DeviceResult;
        }
    }
}
