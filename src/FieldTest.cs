/*
 * Runs one field test on a portrait screen: it connects over Bluetooth to a paired device whose
 * name contains "DP", polls it once a second, and records readings to a CSV file, a grid and a
 * chart. OnCreate builds the UI and starts the Bluetooth search on a worker thread. A successful
 * connection leads to Connected and StartTimer, and from then on OnTimedEvent drives everything on
 * the UI thread. Each tick it advances an optional countdown, checks for a reply to the previous
 * request, and sends the next one. When a countdown ends, TakeReading logs a point and updates the
 * delta rows. ExitFieldTest either keeps the file (adding GPS and bumping the test index) or
 * deletes it, depending on whether any reading was taken.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Support.V7.App;
using Android.OS;
using Android.Bluetooth;
using System.IO;
using Android.Content;
using Android.Media;
using System.Threading;
using System.Collections.ObjectModel;
using System.Collections;
using Java.Util;
using System.Collections.Generic;
using Android.Widget;
using Android.Runtime;
using Android.Content.PM;
using Android.Views;
using Android.Locations;
using Com.Syncfusion.Charts;
using Syncfusion.Licensing;
using Syncfusion.SfDataGrid;
using AlertDialog = Android.App.AlertDialog;


namespace DpBoxReader
{
    /// <summary>
    /// Activity that also acts as its own gesture listener, for swipes and taps, and its own
    /// location listener, for the one-shot GPS fix stored with the test.
    /// </summary>
    [Activity(Label = "Field Test", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MyTheme")]
    public class FieldTest : AppCompatActivity, GestureDetector.IOnGestureListener, ILocationListener
    {

        /// <summary>
        /// Bluetooth adapter, device, socket and output stream; each call to Connect resets and
        /// reassigns them, so after a search they describe the last connection attempted.
        /// </summary>
        BluetoothAdapter mBTA = null;
        BluetoothDevice device = null;
        BluetoothSocket btSocket = null;
        System.IO.Stream outStream = null;

        /// <summary>
        /// Set true only by Connected and false by NoDeviceFound; the start/stop image ignores
        /// clicks while it is false.
        /// </summary>
        private bool connected = false;
        /// <summary>
        /// True while a request has been written and its reply not yet verified; OnTimedEvent sends
        /// a new request only when this is false.
        /// </summary>
        private bool DataSent = false;

        /// <summary>
        /// True while a manual countdown started from TimerButton is running; cleared when the
        /// countdown reaches TimerMaxValue, so a second tap cannot restart a running countdown.
        /// </summary>
        private bool TimerStarted = false;
        /// <summary>
        /// Re-entrancy guard for OnTimedEvent: set before the tick's work is posted to the UI
        /// thread and cleared at the end of that work, so timer ticks that arrive meanwhile are
        /// skipped.
        /// </summary>
        private bool Processing = false;
        /// <summary>
        /// Countdown length in seconds (one timer tick each), read from settings in OnCreate.
        /// </summary>
        private int TimerMaxValue;
        /// <summary>
        /// Counts every tick processed on the UI thread; it is only ever incremented.
        /// </summary>
        private int TimermSec;
        /// <summary>
        /// Number of delta rows written since the last reset; shown as "L1", "L2", and so on in the
        /// newest bottom row.
        /// </summary>
        private int BottomCounter = 0;
        /// <summary>
        /// True until the first verified reply after a start; while true, UpdateChart offers to
        /// save the live values as initial readings instead of plotting them.
        /// </summary>
        private bool InitialReading = true;
        /// <summary>
        /// Becomes true once TakeReading logs a point; ExitFieldTest keeps the CSV only when this
        /// is set and deletes it otherwise.
        /// </summary>
        private bool TestStarted = false;

        /// <summary>
        /// Countdown position: it equals TimerMaxValue when idle, and a value below that makes each
        /// tick step it up by one until it reaches TimerMaxValue, which triggers a reading.
        /// </summary>
        private int _countSeconds = 0;
        /// <summary>
        /// Created disabled in OnCreate; Elapsed fires on a thread-pool thread, so OnTimedEvent
        /// moves its work onto the UI thread.
        /// </summary>
        private System.Timers.Timer _timer = null;

        private GestureDetector _gestureDetector;
        private Android.Views.IMenu ThisMenu;

        private string StrDpBoxSN = "";
        /// <summary>
        /// Ticks spent waiting for a reply; after more than two, the pending request is abandoned
        /// and a new one is sent.
        /// </summary>
        private int ConnectionChk = 0;

        private string VolumeUnit;
        private string PressureUnit;
        private string TimeStamp;
        private string TimeStamp_Time;
        private string TimeStamp_Date;

        objXml MyXml;
        ObjCsv MyCsv;
        DpModBus MyMod;
        ObjRounding MyRounding;
        ObjBatt MyBatt;

        /// <summary>
        /// Raised by TakeReading while it resets the deltas and temporary series; OnTimedEvent
        /// skips UpdateChart while it is set.
        /// </summary>
        private bool ChartNoUpdt = false;

        private LocationManager _locMgr;

        /// <summary>
        /// "latitude,longitude" of the first fix after updates were requested, or empty if none
        /// arrived; ExitFieldTest writes it to the CSV only when it is not empty.
        /// </summary>
        private string GPSLocation = "";

        /// <summary>
        /// Baseline for the delta rows; updated only by UpdateDeltas, so it starts at 0 for a fresh
        /// activity.
        /// </summary>
        float LastVolumeReading = 0;
        float LastPressureReading = 0;

        GridDimensioner MyGridDim = null;

        InitTexamGrid MyTexamGrid = null;

        /// <summary>
        /// Points logged by TakeReading, bound to lineSeries1; a new instance must be rebound
        /// through InitializeChart.
        /// </summary>
        private ObservableCollection<ChartDataItem> Data { get; set; }

        /// <summary>
        /// Live points since the last logged reading, bound to TempSeries1; TakeReading clears it
        /// and seeds it with the logged point, and UpdateChart appends to it.
        /// </summary>
        private ObservableCollection<ChartDataItem> dataTemp { get; set; }

        /// <summary>
        /// Service UUID passed to CreateRfcommSocketToServiceRecord when opening the RFCOMM socket
        /// in Connect.
        /// </summary>
        private static UUID MY_UUID = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");

        private Android.Support.V7.Widget.Toolbar mToolbar;

        private ProgressBar PrgbFTest;

        private SfChart chart;

        RelativeLayout TimerButton;

        LineSeries lineSeries1;
        LineSeries TempSeries1;

        LinearLayout LLRvwData1;
        LinearLayout LLSFGrid;

        ImageView StopFieldTest;

        TextView TxtTopVolumeLbl;
        TextView TxtTopPressureLbl;

        TextView TxtVolumeVal;
        TextView TxtPressureVal;

        TextView TxtLevel1;
        TextView TxtLevel2;
        TextView TxtLevel3;

        TextView TxtBFldTHP;
        TextView TxtBFldTHV;

        TextView TxtDeltaP1;
        TextView TxtDeltaP2;
        TextView TxtDeltaP3;

        TextView TxtDeltaV1;
        TextView TxtDeltaV2;
        TextView TxtDeltaV3;

        TextView TxtTimer;

        TextView TxtStopFieldTLbl;

        TextView TxtBFldWrn1;
        TextView TxtBFldWrn2;
        TextView TxtBFldWrn3;

        TextView TxtTblVolHeader2;
        TextView TxtTblPreHeader2;

        TableLayout TblWarn;

        TableRow TblFldTWrn11;
        TableRow TblFldTWrn12;
        TableRow TblFldTWrn13;
        TableRow TblFldTWrn14;

        ImageView ImgBFldTWrn;

        /// <summary>
        /// Builds the UI, reads the units and timer length, and prepares the chart, grid and timer,
        /// then starts the Bluetooth search last so that every view and collection exists before
        /// Connected can run.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);


            // Registers the chart library license before SetContentView inflates the layout that
            // contains the chart.
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            SetContentView(Resource.Layout.FieldTest);
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(mToolbar);

            mToolbar.SetNavigationIcon(Resource.Drawable.left_arrow);
            MyXml = new objXml();
            MyCsv = new ObjCsv();
            MyMod = new DpModBus(this);
            MyRounding = new ObjRounding("");

            _gestureDetector = new GestureDetector(this);
            _locMgr = GetSystemService(Context.LocationService) as LocationManager;

            mToolbar.Subtitle = MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true);

            PrgbFTest = FindViewById<ProgressBar>(Resource.Id.PrgbFTest);
            chart = FindViewById<SfChart>(Resource.Id.chart);

            StopFieldTest = FindViewById<ImageView>(Resource.Id.StopFieldTest);

            TxtTopVolumeLbl = FindViewById<TextView>(Resource.Id.TxtTopVolumeLbl);
            TxtTopPressureLbl = FindViewById<TextView>(Resource.Id.txtTopPressureLbl);

            TxtVolumeVal = FindViewById<TextView>(Resource.Id.TxtVolumeVal);
            TxtPressureVal = FindViewById<TextView>(Resource.Id.txtPressureVal);

            TxtLevel1 = FindViewById<TextView>(Resource.Id.TxtLevel1);
            TxtLevel2 = FindViewById<TextView>(Resource.Id.TxtLevel2);
            TxtLevel3 = FindViewById<TextView>(Resource.Id.TxtLevel3);

            TxtDeltaP1 = FindViewById<TextView>(Resource.Id.TxtDeltaP1);
            TxtDeltaP2 = FindViewById<TextView>(Resource.Id.TxtDeltaP2);
            TxtDeltaP3 = FindViewById<TextView>(Resource.Id.TxtDeltaP3);

            TxtDeltaV1 = FindViewById<TextView>(Resource.Id.TxtDeltaV1);
            TxtDeltaV2 = FindViewById<TextView>(Resource.Id.TxtDeltaV2);
            TxtDeltaV3 = FindViewById<TextView>(Resource.Id.TxtDeltaV3);

            TxtBFldTHP = FindViewById<TextView>(Resource.Id.TxtBFldTHP);
            TxtBFldTHV = FindViewById<TextView>(Resource.Id.TxtBFldTHV);

            TxtTimer = FindViewById<TextView>(Resource.Id.TxtTimer);

            TxtStopFieldTLbl = FindViewById<TextView>(Resource.Id.TxtStopFieldTLbl);

            LLRvwData1 = FindViewById<LinearLayout>(Resource.Id.LLRvwData1);

            LLSFGrid = FindViewById<LinearLayout>(Resource.Id.LLSFGrid);

            TblWarn = FindViewById<TableLayout>(Resource.Id.TblFldTWrn);

            TblFldTWrn11 = FindViewById<TableRow>(Resource.Id.TblFldTWrn11);
            TblFldTWrn12 = FindViewById<TableRow>(Resource.Id.TblFldTWrn12);
            TblFldTWrn13 = FindViewById<TableRow>(Resource.Id.TblFldTWrn13);
            TblFldTWrn14 = FindViewById<TableRow>(Resource.Id.TblFldTWrn14);
            ImgBFldTWrn = FindViewById<ImageView>(Resource.Id.ImgBFldTWrn);
            TxtBFldWrn1 = FindViewById<TextView>(Resource.Id.TxtBFldWrn1);
            TxtBFldWrn2 = FindViewById<TextView>(Resource.Id.TxtBFldWrn2);
            TxtBFldWrn3 = FindViewById<TextView>(Resource.Id.TxtBFldWrn3);

            TimerButton = FindViewById<RelativeLayout>(Resource.Id.TimerButton);

            TxtTblVolHeader2 = FindViewById<TextView>(Resource.Id.TxtTblVolHeader2);
            TxtTblPreHeader2 = FindViewById<TextView>(Resource.Id.TxtTblPreHeader2);

            // A single image toggles between starting and stopping, keyed on the label text; when
            // not connected, taps do nothing.
            StopFieldTest.Click += (e, f) =>
            {
                if (connected)
                {
                    switch (TxtStopFieldTLbl.Text)
                    {
                        case "Start Field Test":
                            StartFieldTestClick();
                            break;
                        case "Stop Field Test":
                            StopFieldTestClick();
                            break;
                    }
                }
            };

            // Starts the countdown toward a reading. It only works while a test is running and no
            // countdown is active: setting _countSeconds to 0 lets OnTimedEvent count it up to
            // TimerMaxValue, with the bar rising from 0 to Max.
            TimerButton.Click += (e, f) =>
            {
                if (TxtStopFieldTLbl.Text == "Stop Field Test")
                {
                    if (!TimerStarted)
                    {
                        TimerStarted = true;
                        PrgbFTest.Progress = 0;
                        _countSeconds = 0;
                    }
                }
            };


            PressureUnit = MyRounding.PressureUnit;
            VolumeUnit = MyRounding.VolumeUnit;

            TxtTopPressureLbl.Text = "Pressure (" + PressureUnit + ")";
            TxtTopVolumeLbl.Text = "Volume (" + VolumeUnit + ")";

            TxtBFldTHP.Text = "Δ P(" + PressureUnit + ")";
            TxtBFldTHV.Text = "Δ V(" + VolumeUnit + ")";

            // Label text and unit captions must be set before ClearAllLabel and InitializeChart,
            // which read the unit strings.
            ClearAllLabel();

            InitializeChart(MyRounding.Axis);

            // This local shadows the field; its value is copied into the field just below.
            int TimerMaxValue = MyXml.GetTestTimerValue();
            TxtTimer.Text = TimerMaxValue.ToString();

            TimermSec = 0;
            this.TimerMaxValue = TimerMaxValue;

            // Full bar means idle; a countdown resets it to 0 and adds one per tick until it
            // reaches Max.
            PrgbFTest.Max = TimerMaxValue;
            PrgbFTest.Progress = TimerMaxValue;

            _timer = new System.Timers.Timer();
            _timer.Interval = 1000;
            _timer.Elapsed += OnTimedEvent;
            _countSeconds = 0;

            // Left disabled here; MyTimer enables it once StartTimer runs after a connection or a
            // start.
            _timer.Enabled = false;

            GetTimeStamp();

            MyGridDim = new GridDimensioner(this);

            // The grid is sized from screen dimensions in dp, leaving 230 dp of height for the
            // rest of the layout, and is given the date part of the timestamp taken just above.
            MyTexamGrid = new InitTexamGrid(this, LLSFGrid, (MyGridDim.heightInDp - 230),
                MyGridDim.widthInDp - 0, 53, MyGridDim.Cellwidth4, TimeStamp_Date, VolumeUnit,
                PressureUnit);

            Data = new ObservableCollection<ChartDataItem>();
            dataTemp = new ObservableCollection<ChartDataItem>();

            GetBtDpBox();
        }

        /// <summary>
        /// Requests location updates each time the activity resumes; OnPause removes them again.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            InitGpsPositioning();
        }

        /// <summary>
        /// Asks the best enabled provider with fine accuracy for updates every 2000 ms or 1 m of
        /// movement; any failure, such as no provider, is logged through ObjError and the test
        /// continues without GPS.
        /// </summary>
        private void InitGpsPositioning()
        {
            try
            {
                // Gps Location (Best provider within 1 meter)
                Criteria criteria = new Criteria { Accuracy = Accuracy.Fine };
                string provider = _locMgr.GetBestProvider(criteria, true);
                _locMgr.RequestLocationUpdates(provider, 2000, 1, this);
            }
            catch (Exception ex)
            {
                ObjError Err = new ObjError();
                Err.NewEntry("FieldTest", "InitGpsPositioning", ex.Message, ex.Source);
            }
        }

        /// <summary>
        /// Stops location updates while the activity is not in the foreground.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            _locMgr.RemoveUpdates(this);
        }

        /// <summary>
        /// Stops the poll timer and closes the socket if one was opened.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            _timer.Stop();
            if (btSocket != null)
                btSocket.Close();
        }

        /// <summary>
        /// Keeps only the first fix: the coordinates are stored and updates are removed on the UI
        /// thread, so later location callbacks are not delivered until InitGpsPositioning runs
        /// again.
        /// </summary>
        public void OnLocationChanged(Location location)
        {
            new Thread(new ThreadStart(delegate
            {
                RunOnUiThread(() =>
                {
                    try
                    {
                        GPSLocation = location.Latitude.ToString() + "," + location.Longitude.ToString();
                        _locMgr.RemoveUpdates(this);
                    }
                    catch (Exception ex)
                    {
                        ObjError Err = new ObjError();
                        Err.NewEntry("FieldTest", "OnlocationChanged", ex.Message, ex.Source);
                    }
                });
            })).Start();
        }
        public void OnProviderDisabled(string provider) { }
        public void OnProviderEnabled(string provider) { }
        public void OnStatusChanged(string provider, Availability status, Bundle extras) { }

        /// <summary>
        /// Begins a new test on an already connected device. It opens a new CSV with a two-line
        /// header, clears labels, chart, grid and collections, leaves the countdown idle
        /// (_countSeconds = TimerMaxValue) and restarts polling through StartTimer(true). For a
        /// TEXAM device it also increments the probe's utilization count.
        /// </summary>
        private void StartFieldTestClick()
        {
            string SelectedDP = MyXml.GetSelectedDP();
            string SelectedProbe = MyXml.GetSelectedProbe();

            mToolbar.Subtitle = MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true);

            TxtStopFieldTLbl.Text = "Stop Field Test";

            StopFieldTest.SetImageResource(Resource.Drawable.StopTest);

            if (MyXml.GetSelectedDPType() == "TEXAM")
            {
                MyXml.IncrementUtilization(SelectedProbe);
            }

            ClearAllLabel();

            TxtTimer.Text = TimerMaxValue.ToString();

            PrgbFTest.Progress = 0;

            // Clearing the old fix and re-requesting updates makes the GPS saved with this test
            // come from this start.
            GPSLocation = "";
            InitGpsPositioning();

            MyCsv.OpenFile("Field", MyXml.GetFieldTestIDName(SelectedDP, SelectedProbe, true), StrDpBoxSN);
            // Header rows: column names, then the format of each column; data rows from
            // TakeReading follow the same semicolon layout.
            MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(SelectedDP, SelectedProbe, true),
                "Timestamp;Volume;Pressure;CR300 Temperature");
            MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(SelectedDP, SelectedProbe, true),
                "YYYY-MM-DD HH:MM:SS;" + VolumeUnit + ";" + PressureUnit + ";Celcius");

            BottomCounter = 0;

            chart.Series.Clear();

            Data = new ObservableCollection<ChartDataItem>();
            dataTemp = new ObservableCollection<ChartDataItem>();

            MyTexamGrid.ClearDataGrid();

            // Series hold references to the collection instances they were bound to, so the chart
            // is rebuilt whenever Data or dataTemp are replaced.
            InitializeChart(MyRounding.Axis);

            ConnectionChk = 0;

            _countSeconds = TimerMaxValue;
            TimerStarted = false;

            InitialReading = true;

            Data = new ObservableCollection<ChartDataItem>();
            dataTemp = new ObservableCollection<ChartDataItem>();

            StartTimer(true);
        }


        /// <summary>
        /// Asks for confirmation, then stops the timer and calls ExitFieldTest(false), which saves
        /// or discards the file but keeps the activity open for another test; "Continue Test"
        /// leaves everything running.
        /// </summary>
        private void StopFieldTestClick()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetMessage("This will End the Current Field Test");
            alert.SetPositiveButton("End Field Test", (s, e) =>
            {
                StopTimer();

                TxtStopFieldTLbl.Text = "Start Field Test";

                StopFieldTest.SetImageResource(Resource.Drawable.StartTest);

                ExitFieldTest(false);

                TestStarted = false;
            });
            alert.SetNegativeButton("Continue Test", (s, e) =>
            {
                return;
            });

            alert.Create().Show();
        }

        /// <summary>
        /// Lets the normal view hierarchy handle the touch first, then feeds the same event to the
        /// gesture detector for swipe and tap handling.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            base.DispatchTouchEvent(ev);

            return _gestureDetector.OnTouchEvent(ev);
        }

        /// <summary>
        /// Shows the hourglass and runs the blocking enable-and-connect sequence on the thread pool
        /// so the UI thread is not blocked; the hourglass is hidden by Connected or NoDeviceFound.
        /// </summary>
        private void GetBtDpBox()
        {
            try
            {
                MyMod.hGlassShow(1);
                mBTA = BluetoothAdapter.DefaultAdapter;

                System.Threading.ThreadPool.QueueUserWorkItem(o => ToggleBlueTooth());
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Runs on a worker thread. It turns the adapter on if it is off, then searches paired
        /// devices; any exception ends in the "No DP BOX found" dialog on the UI thread.
        /// </summary>
        private void ToggleBlueTooth()
        {
            try
            {
                if (!mBTA.IsEnabled)
                {
                    mBTA.Enable();
                }

                GetBTDeviceChoice();
            }
            catch (System.Exception ex)
            {
                RunOnUiThread(() => NoDeviceFound());
            }

        }

        /// <summary>
        /// Searches paired devices up to 4 times while nothing has connected. On success it derives
        /// the serial number on the UI thread: for an example result "DP1234-00:11:22:33:44:55",
        /// everything from the last '-' is cut, leaving "DP1234", and every "DP" is removed,
        /// leaving "1234". Then it calls Connected.
        /// </summary>
        private void GetBTDeviceChoice()
        {
            try
            {
                string Result = "";

                for (int ContinueCounter = 0; (((Result == "No Device Found" || Result == "")) && (ContinueCounter < 4)); ContinueCounter++)
                {
                    Result = GetBTDevice();
                }

                if (Result != "No Device Found" && Result != "")
                {
                    try
                    {
                        RunOnUiThread(() =>
                        {
                            string[] strArr = { Result.Remove(Result.LastIndexOf('-')) };
                            StrDpBoxSN = strArr[0].Replace("DP", "");
                            Connected();
                        });
                    }
                    catch (Exception ex) { }

                }
                else
                {
                    Result = "No Device Found";

                    try
                    {
                        RunOnUiThread(() => NoDeviceFound());
                    }
                    catch (Exception ex) { }
                }
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Marks the activity as disconnected and offers a retry; "Try Again" repeats the whole
        /// search through GetBtDpBox.
        /// </summary>
        private void NoDeviceFound()
        {
            try
            {
                MyMod.hGlassHide();

                connected = false;

                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetMessage("No DP BOX found");
                alert.SetPositiveButton("Ok", (s, e) =>
                {
                    return;
                });

                alert.SetNegativeButton("Try Again", (s, e) =>
                {
                    GetBtDpBox();
                });

                alert.Create().Show();

            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Runs on the UI thread after a socket connects. It creates the battery indicator on the
        /// stored options menu, opens a CSV with the header rows and, for TEXAM devices, counts a
        /// probe use, then starts polling with a cleared chart.
        /// </summary>
        private void Connected()
        {
            try
            {
                string SelectedDP = MyXml.GetSelectedDP();
                string SelectedProbe = MyXml.GetSelectedProbe();

                MyBatt = new ObjBatt(ThisMenu, this);

                MyMod.hGlassHide();

                connected = true;

                MyCsv.OpenFile("Field", MyXml.GetFieldTestIDName(SelectedDP, SelectedProbe, true), StrDpBoxSN);
                MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(SelectedDP, SelectedProbe, true),
                    "Timestamp;Volume;Pressure;CR300 Temperature");
                MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(SelectedDP, SelectedProbe, true),
                    "YYYY-MM-DD HH:MM:SS;" + VolumeUnit + ";" + PressureUnit + ";Celcius");

                BottomCounter = 0;

                ClearAllLabel();

                if (MyXml.GetSelectedDPType() == "TEXAM")
                {
                    MyXml.IncrementUtilization(SelectedProbe);
                }

                StartTimer(true);
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// MyBatt exists only after Connected; an exception from calling it earlier is caught here.
        /// </summary>
        private void UpdateDPBoxBatt()
        {
            try
            {
                MyBatt.BattLevel(MyMod.DPBoxBatt);
            }
            catch (System.Exception ex)
            {
            }
        }

        private void DisplayDev(string Result)
        {
            try
            {
                TxtBFldWrn3.Text = Result;
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns "name-address" on a successful connection, the same format GetBTDeviceChoice
        /// parses, or "No Device Found".
        /// </summary>
        private string GetKnownBTDevice(string BtAddress, string BtName)
        {
            string Result = "No Device Found";

            if (Connect(BtAddress) == 1)
            {
                Result = BtName + "-" + BtAddress;
            }

            return Result;
        }

        /// <summary>
        /// Tries paired devices in the order returned and stops trying after the first device whose
        /// name contains "DP" and whose socket connects. It returns "name-address" for that device,
        /// or "No Device Found" if none connected.
        /// </summary>
        private string GetBTDevice()
        {
            ICollection<BluetoothDevice> pairedDevices;
            int FirstPass = 1;
            string tempStr = "No Device Found";

            pairedDevices = mBTA.BondedDevices;

            Java.Lang.Thread.Sleep(200);

            foreach (var device in pairedDevices)
            {
                if (device.Name != null && device.Name.Contains("DP") && FirstPass == 1)
                {
                    if (Connect(device.Address) == 1)
                    {
                        FirstPass = 0;
                        tempStr = device.Name.ToString() + "-" + device.Address.ToString();
                    }
                }
            }

            return tempStr;
        }

        /// <summary>
        /// Opens an RFCOMM socket to the address and returns 1 on success or 0 on failure.
        /// Discovery is cancelled first because a running discovery slows down a connection.
        /// Connect blocks, so this must not run on the UI thread. On failure the half-open socket
        /// is closed and its own close errors are ignored.
        /// </summary>
        public int Connect(string DPaddress)
        {
            mBTA = null;
            device = null;
            btSocket = null;
            outStream = null;

            mBTA = BluetoothAdapter.DefaultAdapter;
            device = mBTA.GetRemoteDevice(DPaddress);

            mBTA.CancelDiscovery();

            try
            {
                btSocket = device.CreateRfcommSocketToServiceRecord(MY_UUID);
                btSocket.Connect();
                return 1;
            }
            catch (System.Exception ex)
            {
                try
                {
                    btSocket.Close();
                }
                catch (System.Exception)
                {
                }
                return 0;
            }
        }

        /// <summary>
        /// Starts polling. ClearChart resets the chart, the device's last readings and the logged
        /// points. AppTimerOn starts a countdown at once. Otherwise the countdown is left idle, and
        /// if no CR300 program has been chosen yet one is requested over the socket before the
        /// first tick.
        /// </summary>
        private void StartTimer(bool ClearChart, bool AppTimerOn = false)
        {
            if (ClearChart)
            {
                chart = FindViewById<SfChart>(Resource.Id.chart);

                chart.Series.Clear();

                MyMod.VolumeReading = 0;
                MyMod.PressureReading = 0;

                Data.Clear();
                InitializeChart(MyRounding.Axis);

                PrgbFTest.Progress = TimerMaxValue;
            }

            //Application Timer On
            if (AppTimerOn)
            {
                _countSeconds = 0;
            }
            //cr300 Program already selected
            else if (MyMod.CR300ProgSel)
            {
                _countSeconds = TimerMaxValue;
                MyMod.HourGlassMess(3);
            }
            else
            {
                MyMod.hGlassShow(2);
                MyMod.SelectCR300Prog(btSocket);
                _countSeconds = TimerMaxValue;
            }

            MyTimer(1000);
        }

        /// <summary>
        /// Stops ticks and resets the start/stop control to its start state; the socket stays open.
        /// </summary>
        private void StopTimer()
        {
            _timer.Stop();
            ResetBottomStart();
        }

        /// <summary>
        /// Sets the tick interval in milliseconds, despite the parameter name, and enables the
        /// timer; StartTimer passes 1000.
        /// </summary>
        private void MyTimer(double Seconds)
        {
            _timer.Interval = Seconds;
            _timer.Enabled = true;
        }

        /// <summary>
        /// One tick of the poll loop. It advances any countdown and takes a reading when it
        /// completes, checks the reply to the previous request, and sends the next request. For
        /// example, with TimerMaxValue 30, a countdown started at 0 reaches 30 after 30 ticks and
        /// then calls TakeReading.
        /// </summary>
        private void OnTimedEvent(Object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (!Processing)
                {
                    Processing = true;
                    RunOnUiThread(() =>
                    {
                        try
                        {
                        // All shared fields are touched only inside this UI-thread lambda, so the
                        // tick's work runs one at a time with UI events.
                        TimermSec += 1;

                        if (_countSeconds != TimerMaxValue)
                        {
                            _countSeconds += 1;
                            TxtTimer.Text = (TimerMaxValue - _countSeconds).ToString();

                            PrgbFTest.IncrementProgressBy(1);

                            if (_countSeconds == TimerMaxValue)
                            {
                                TakeReading();
                                TimerStarted = false;
                                TxtTimer.Text = TimerMaxValue.ToString();
                            }
                        }

                        // A verified reply updates the display and ends the wait. Otherwise the
                        // wait ends after three ticks (ConnectionChk 3 > 2), and the same tick
                        // sends a fresh request.
                        if (DataSent)
                        {
                            ConnectionChk += 1;
                            if (MyMod.VerifyIncomingData(btSocket))
                            {
                                if (!ChartNoUpdt && !MyMod.NoValidData)
                                {
                                    // Posting again from the UI thread queues UpdateChart to run
                                    // after this tick's remaining work, and InitialReading is
                                    // cleared only once that first update has run.
                                    RunOnUiThread(() =>
                                    {
                                        UpdateChart();

                                        if( InitialReading)
                                        {
                                            InitialReading = false;
                                        }
                                    });
                                }

                                ConnectionChk = 0;
                                DataSent = false;
                            }
                            if (ConnectionChk > 2)
                            {
                                ConnectionChk = 0;
                                DataSent = false;
                            }
                        }

                        // A request goes out on the same tick a reply is verified, so a responsive
                        // device is polled once per second. Until the CR300 program is confirmed,
                        // the program selection is sent again instead of the data request.
                        if (!DataSent)
                        {
                            if (!MyMod.GetReadings)
                            {
                                MyMod.SelectCR300Prog(btSocket);
                            }
                            else
                            {
                                byte[] GetDPBoxFData = { 0x01, 0x03, 0x00, 0x00, 0x00, 0x14, 0x45, 0xc5 };
                                writeData(GetDPBoxFData);
                            }

                            DataSent = true;
                        }
                        }
                        catch (System.Exception ex)
                        {
                        }

                        // Cleared inside the posted work rather than after RunOnUiThread returns,
                        // so a new tick cannot start until this one has actually run.
                        Processing = false;
                    });
                }
                GC.Collect();
            }
            catch (System.Exception ex)
            {
                // If posting to the UI thread fails, the guard is released here so later ticks are
                // not blocked.
                Processing = false;
            }
        }

        /// <summary>
        /// Builds "YYYY-MM-DD HH:MM:SS" from the current local time, with every part after the year
        /// passed through MyCsv.Add02Minute, then splits at the single space into date and time
        /// parts for the grid and CSV.
        /// </summary>
        private void GetTimeStamp()
        {
            DateTime DtTime = DateTime.Now;

            string TimeMinutes = MyCsv.Add02Minute(DtTime.Minute.ToString());
            string TimeSeconds = MyCsv.Add02Minute(DtTime.Second.ToString());

            TimeStamp = DtTime.Year + "-" + MyCsv.Add02Minute(DtTime.Month.ToString()) + "-" + MyCsv.Add02Minute(DtTime.Day.ToString()) + " " + MyCsv.Add02Minute(DtTime.Hour.ToString()) + ":" +
                TimeMinutes + ":" + TimeSeconds;

            var FullList = TimeStamp.Split(' ');

            TimeStamp_Date = FullList[0];
            TimeStamp_Time = FullList[1];
        }

        /// <summary>
        /// Logs the device's current values, but only when neither volume nor pressure is NaN. It
        /// beeps for 200 ms, writes a CSV row and a grid row, and marks the test as started. For a
        /// non-initial reading it also shifts the delta rows and adds the point to both series, so
        /// the live trace restarts from the logged point.
        /// </summary>
        private void TakeReading(bool Initial = false)
        {
            try
            {
                if (!float.IsNaN(MyMod.VolumeReading) && !float.IsNaN(MyMod.PressureReading))
                {
                    ToneGenerator tone = new ToneGenerator(Android.Media.Stream.Alarm, 100);
                    tone.StartTone(Tone.CdmaAlertCallGuard, 200);
                    System.Threading.Tasks.Task.Delay(200).ContinueWith(t => tone.Release());

                    GetTimeStamp();
                    MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true),
                        TimeStamp + ";" + MyMod.VolumeReading.ToString() + ";" + MyMod.PressureReading.ToString() + ";" + MyMod.Temperature.ToString());

                    MyTexamGrid.AddLine(TimeStamp_Time, MyMod.VolumeReading.ToString(),
                        MyMod.PressureReading.ToString(), MyMod.Temperature.ToString());

                    MyTexamGrid.ScrollToBottom();

                    if (!Initial)
                    {
                        ChartNoUpdt = true;

                        UpdateDeltas();

                        if (dataTemp == null)
                        {
                            dataTemp = new ObservableCollection<ChartDataItem>();
                        }
                        else
                        {
                            dataTemp.Clear();
                        }

                        ChartNoUpdt = false;

                        switch (MyRounding.Axis)
                        {
                            case "0":
                                // Axis "0" plots volume on x and pressure on y; every other value
                                // swaps them, matching the axis titles set in InitializeChart.
                                Data.Add(new ChartDataItem(MyMod.VolumeReading, MyMod.PressureReading));
                                dataTemp.Add(new ChartDataItem(MyMod.VolumeReading, MyMod.PressureReading));
                            break;
                            default:
                                Data.Add(new ChartDataItem(MyMod.PressureReading, MyMod.VolumeReading));
                                dataTemp.Add(new ChartDataItem(MyMod.PressureReading, MyMod.VolumeReading));
                                break;
                        }
                    }

                    TestStarted = true;
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Rebuilds the chart: a white background, a bottom legend that can toggle series, numeric
        /// axes titled from the units, and two line series. The coloured, marker-enabled series
        /// shows logged points (Data) and the blue series shows the live trace (dataTemp). Both
        /// bind to the collection instances that exist at this call. Zoom and selection-zoom
        /// behaviours replace any earlier ones.
        /// </summary>
        private void InitializeChart(string AxisOrder)
        {
            chart = FindViewById<SfChart>(Resource.Id.chart);

            chart.Title.Text = "";
            chart.Title.TextSize = 15;
            chart.SetBackgroundColor(Color.White);
            chart.Legend.Visibility = Visibility.Visible;
            chart.Legend.DockPosition = ChartDock.Bottom;
            chart.Legend.ToggleSeriesVisibility = true;

            NumericalAxis primaryAxis = new NumericalAxis();
            NumericalAxis secondaryAxis = new NumericalAxis();

            switch (MyRounding.Axis)
            {
                case "0":
                    primaryAxis.Title.Text = VolumeUnit;
                    secondaryAxis.Title.Text = PressureUnit;
                    break;
                default:
                    primaryAxis.Title.Text = PressureUnit;
                    secondaryAxis.Title.Text = VolumeUnit;
                    break;
            }
            chart.PrimaryAxis = primaryAxis;
            chart.SecondaryAxis = secondaryAxis;

            lineSeries1 = Gbl.InitLineSeries("", "xValue", "yValue", "#0000CC", "#FEBE17", "#FEBE17", true);

            lineSeries1.LegendIcon = ChartLegendIcon.SeriesType;

            lineSeries1.ItemsSource = Data;
            chart.Series.Add(lineSeries1);

            TempSeries1 = Gbl.InitLineSeries("", "xValue", "yValue", "#0000CC", "#0000CC", "#0000CC", false);

            TempSeries1.LegendIcon = ChartLegendIcon.SeriesType;

            TempSeries1.ItemsSource = dataTemp;
            chart.Series.Add(TempSeries1);

            ChartZoomPanBehavior zoomPanBehavior = new ChartZoomPanBehavior();

            zoomPanBehavior.SelectionZoomingEnabled = true;
            zoomPanBehavior.ZoomingEnabled = true;

            chart.Behaviors.Clear();
            chart.Behaviors.Add(zoomPanBehavior);
        }

        /// <summary>
        /// Shows the latest values and battery level. On the first verified reply after a start it
        /// offers to save these values as initial readings through TakeReading(true). After that it
        /// appends each reply to the live trace.
        /// </summary>
        private void UpdateChart()
        {
            try
            {
                TxtVolumeVal.Text = MyMod.VolumeReading.ToString();
                TxtPressureVal.Text = MyMod.PressureReading.ToString();

                UpdateDPBoxBatt();

                if (InitialReading)
                {
                    MyMod.hGlassHide();

                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetMessage("Save Current Readings as Initial Values?");
                    alert.SetPositiveButton("Save", (s, e) =>
                    {
                        TakeReading(true);
                    });
                    alert.SetNegativeButton("Do Not Save", (s, e) =>
                    {
                        
                    });

                    alert.Create().Show();
                }
                else
                {
                    switch (MyRounding.Axis)
                    {
                        case "0":
                            dataTemp.Add(new ChartDataItem(MyMod.VolumeReading, MyMod.PressureReading));
                        break;
                        default:
                            dataTemp.Add(new ChartDataItem(MyMod.PressureReading, MyMod.VolumeReading));
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Row 1 must be rolled into row 2 before it is overwritten, and the baseline is updated
        /// only after the deltas are written. For example, volumes 10 then 12.5 give a volume delta
        /// of 2.5 before rounding.
        /// </summary>
        private void UpdateDeltas()
        {
            BottomCounter += 1;
            BottomRollOver();
            WriteBottomLine(MyMod.PressureReading, MyMod.VolumeReading, LastPressureReading, LastVolumeReading);
            LastVolumeReading = MyMod.VolumeReading;
            LastPressureReading = MyMod.PressureReading;
        }

        /// <summary>
        /// Writes the newest bottom row: the level label and both deltas, each passed through
        /// MyRounding before display.
        /// </summary>
        private void WriteBottomLine(float Pressure, float Volume,
            float LastPressure, float LastVolume)
        {
            TxtLevel1.Text = "L" + BottomCounter.ToString();
            TxtDeltaV1.Text = MyRounding.VolumeDela(Volume - LastVolume).ToString();
            TxtDeltaP1.Text = MyRounding.PressureDelta(Pressure - LastPressure).ToString();
        }

        /// <summary>
        /// Shifts the three delta rows down by one, so row 3's old values are lost and row 1 is
        /// free for the newest entry.
        /// </summary>
        private void BottomRollOver()
        {
            TxtLevel3.Text = TxtLevel2.Text;
            TxtDeltaV3.Text = TxtDeltaV2.Text;
            TxtDeltaP3.Text = TxtDeltaP2.Text;

            TxtLevel2.Text = TxtLevel1.Text;
            TxtDeltaV2.Text = TxtDeltaV1.Text;
            TxtDeltaP2.Text = TxtDeltaP1.Text;
        }

        private void ClearAllLabel()
        {
            TxtVolumeVal.Text = "0";
            TxtPressureVal.Text = "0";

            TxtLevel1.Text = "";
            TxtLevel2.Text = "";
            TxtLevel3.Text = "";

            TxtDeltaP1.Text = "";
            TxtDeltaP2.Text = "";
            TxtDeltaP3.Text = "";

            TxtDeltaV1.Text = "";
            TxtDeltaV2.Text = "";
            TxtDeltaV3.Text = "";
        }

        /// <summary>
        /// Returns the toolbar control to "Start Field Test"; the click handler dispatches on this
        /// text, so it must match exactly.
        /// </summary>
        private void ResetBottomStart()
        {
            TxtStopFieldTLbl.Text = "Start Field Test";
            StopFieldTest.SetImageResource(Resource.Drawable.StartTest);
        }

        /// <summary>
        /// The toolbar back arrow exits directly when no test is running, and asks for confirmation
        /// while one is.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    if (TxtStopFieldTLbl.Text == "Start Field Test")
                    {
                        ExitFieldTest();
                    }
                    else
                    {
                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetMessage("This will End the Current Field Test");
                        alert.SetPositiveButton("End Field Test", (s, e) =>
                        {
                            ExitFieldTest();
                            
                        });
                        alert.SetNegativeButton("Continue Test", (s, e) =>
                        {
                            return;
                        });

                        alert.Create().Show();
                    }
                    
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Ends the current test. If any reading was logged it stores the GPS fix (when known) in
        /// the CSV and advances the test index; otherwise it deletes the CSV, whose path is built
        /// from the test ID and StrDateNTime with colons removed. With ExitActivity, it drops the
        /// helpers and, after the user confirms, closes the socket and returns to TestMain.
        /// </summary>
        private void ExitFieldTest(bool ExitActivity = true)
        {
            try
            {
                StopTimer();
                    
                if (TestStarted)
                {
                    if (GPSLocation != "")
                    {
                        MyCsv.UpdateGpsPosition(MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true),
                            GPSLocation, TimeStamp_Date, MyTexamGrid.viewModel.Info, false);
                    }
                    
                    MyXml.IncrementFieldTestIndex(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe());
                    TestStarted = false;
                }
                else
                {
                    try
                    {
                        File.Delete(Android.App.Application.Context.GetExternalFilesDir("").AbsolutePath
                            + "/DpBoxFiles/ReadOut/Field/" + MyXml.GetFieldTestIDName
                            (MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true) + "_" +
                            MyCsv.StrDateNTime.Replace(":", "") + ".csv");
                    }
                    catch (System.Exception ex)
                    {

                    }
                }

                GC.Collect();

                // Helpers are dropped before the dialog, so nothing after this point may use
                // MyXml, MyCsv, MyMod or MyRounding.
                if (ExitActivity)
                {
                    MyXml = null;
                    MyCsv = null;
                    MyMod = null;
                    MyRounding = null;

                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetMessage(Resource.String.FileSave);
                    alert.SetPositiveButton("OK", (s, e) =>
                    {
                        try
                        {
                            btSocket.Close();
                        }
                        catch (System.Exception ex)
                        {
                        }

                        _timer.Stop();
                        _timer.Enabled = false;

                        StartActivity(new Intent(this, typeof(TestMain)));
                        Finish();
                    });
                    alert.Create().Show();
                }
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Writes the whole buffer to the socket's output stream; any write error is caught, so the
        /// tick still marks the request as sent.
        /// </summary>
        private void writeData(byte[] msgBuffer)
        {
            try
            {
                outStream = btSocket.OutputStream;
                outStream.Write(msgBuffer, 0, msgBuffer.Length);
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Flags NaN values: each one sounds a 200 ms alarm tone and turns its value text red, and
        /// a valid value is shown in blue.
        /// </summary>
        private void TexamProbexDataInt(float PreCheck, float VolCheck)
        {
            try
            {
                if (float.IsNaN(PreCheck))
                {
                    ToneGenerator tone = new ToneGenerator(Android.Media.Stream.Alarm, 100);
                    tone.StartTone(Tone.CdmaAlertCallGuard, 200);
                    System.Threading.Tasks.Task.Delay(200).ContinueWith(t => tone.Release());

                    TxtPressureVal.SetTextColor(Android.Graphics.Color.Red);
                }
                else
                {
                    TxtPressureVal.SetTextColor(Android.Graphics.Color.Blue);
                }

                if (float.IsNaN(VolCheck))
                {
                    ToneGenerator tone = new ToneGenerator(Android.Media.Stream.Alarm, 100);
                    tone.StartTone(Tone.CdmaAlertCallGuard, 200);
                    System.Threading.Tasks.Task.Delay(200).ContinueWith(t => tone.Release());

                    TxtVolumeVal.SetTextColor(Android.Graphics.Color.Red);
                }
                else
                {
                    TxtVolumeVal.SetTextColor(Android.Graphics.Color.Blue);
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Empty override: the hardware back button does nothing, so the screen is left only
        /// through the toolbar arrow, which saves or discards the test first.
        /// </summary>
        public override void OnBackPressed()
        {
        }

        #region Touch Events

        public bool OnDown(MotionEvent e)
        {
            return false;
        }

        /// <summary>
        /// A fling toggles between the chart and the grid only when it is mostly horizontal:
        /// vertical drift under 300 px and horizontal travel over 550 px in either direction. For
        /// example, x 900→200 with y drift 100 toggles the view, while x 900→500 does not.
        /// </summary>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            // 300 is out max threashhold for skew on the fling. I putted 300 as test
            float deltaXAbs = e1.GetX() - e2.GetX();
            float deltaYAbs = System.Math.Abs(System.Math.Abs(e1.GetY()) - System.Math.Abs(e2.GetY()));
            // horizontal fling threashold has to be > Y threashhold.
            if (deltaYAbs < 300 && System.Math.Abs(deltaXAbs) > 550)
            {
                if (chart.Visibility == ViewStates.Gone)
                {
                    chart.Visibility = ViewStates.Visible;
                    LLSFGrid.Visibility = ViewStates.Gone;
                }
                else
                {

                    chart.Visibility = ViewStates.Gone;
                    LLSFGrid.Visibility = ViewStates.Visible;
                }
            }
            return true;
        }

        public void OnLongPress(MotionEvent e)
        {

        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return false;
        }

        public void OnShowPress(MotionEvent e)
        {

        }

        
        /// <summary>
        /// A tap zooms the grid only while the grid is the visible view.
        /// </summary>
        public bool OnSingleTapUp(MotionEvent e)
        {
            if (LLSFGrid.Visibility == ViewStates.Visible)
            {
                MyTexamGrid.Zoom();
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Keeps the menu so Connected can attach the battery indicator to it; returning true shows
        /// it.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.ThisMenu = menu;
            return true;
        }
    }
}
