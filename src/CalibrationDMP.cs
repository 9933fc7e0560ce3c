/*
 * Runs one DMP membrane calibration against a paired Bluetooth box and records it to a CSV file,
 * two grids and a chart. At start-up a pool thread finds a bonded device whose name contains "DP"
 * and opens an RFCOMM socket. It then enables a one-second System.Timers.Timer whose handler, on
 * the UI thread, advances the clock, steps the countdown, checks the socket through DpModBus and
 * queues the next request. When a countdown interval ends, or the user taps the timer, switch or
 * initial-value prompt, TakeReading moves the live values on MyMod into its Old* fields, writes
 * the previous row to CSV and updates the grids and chart. The run state lives in MyMod (live
 * values, Old* values, the pending Symbole) and in flags such as DataSent, TestStarted and
 * FirstReading. Ending a run goes through CalibrationExit, which writes the last pending row and
 * the contact value, or deletes the file when no reading was taken.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Com.Syncfusion.Charts;
using Java.Util;
using Timer = System.Timers.Timer;

namespace DpBoxReader
{
    /// <summary>
    /// Implements the gesture listener so horizontal swipes switch between the chart and grid
    /// panels, and the location listener so one GPS fix can be stored with the contact value.
    /// </summary>
    [Activity(Label = "CalibrationDMP", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MyTheme")]
    public class CalibrationDMP : AppCompatActivity, GestureDetector.IOnGestureListener, ILocationListener
    {
        /// <summary>
        /// Service UUID that Connect passes to CreateRfcommSocketToServiceRecord; static, so every
        /// instance uses the same value.
        /// </summary>
        private static UUID MY_UUID = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");

        /// <summary>
        /// Stays true until the first valid reply whose Dref is above 50000 has shown the "Save as
        /// initial" prompt; StartCalibrationClick sets it again, so the prompt appears at most once
        /// per run.
        /// </summary>
        private bool InitialReading = true;
        /// <summary>
        /// Makes the first plain reading only back up and show values without writing CSV, since no
        /// older row exists yet; an "I" reading also clears it and StopCalibration sets it again.
        /// </summary>
        private bool FirstReading = true;

        /// <summary>
        /// Adapter, device, socket and streams are all replaced by Connect; resetConnection closes
        /// and nulls the streams and the socket.
        /// </summary>
        private BluetoothAdapter mBTA = null;
        private BluetoothDevice device = null;
        private BluetoothSocket btSocket = null;
        private Stream outStream = null;
        private Stream inStream = null;

        /// <summary>
        /// Counts consecutive ticks with a NaN Dref; above 60 the alarm tone sounds on each further
        /// such tick, and any valid Dref resets it to 0.
        /// </summary>
        private int RefCoilErrTimer;
        /// <summary>
        /// Seconds elapsed in the current countdown. OnTimedEvent treats the value TimerMaxValue as
        /// idle and skips counting, so setting it to TimerMaxValue pauses the countdown and setting
        /// it to 0 starts it.
        /// </summary>
        private int _countSeconds;
        /// <summary>
        /// Length of one reading interval in seconds, loaded by SetTimer from MyXml.GetDMPTimer;
        /// StartCalibrationClick overwrites it with the current _countSeconds.
        /// </summary>
        private int TimerMaxValue;
        /// <summary>
        /// Ticks since a request was sent without a verified reply; once it passes 2 the request is
        /// dropped and the same tick sends a new one.
        /// </summary>
        private int ConnectionChk;
        /// <summary>
        /// Visible panel: 1 chart, 2 interval grid, 3 all-readings grid; OnFling cycles it and
        /// wraps from 3 to 1 and from 1 to 3.
        /// </summary>
        private int ScreenPosition = 1;

        /// <summary>
        /// Set when the "unable to read the reference coil" dialog is shown, so that dialog appears
        /// once per outage; it also makes the recovery dialog appear on the next valid Dref above
        /// 50000.
        /// </summary>
        private bool RefCoilErrBool;
        /// <summary>
        /// Set by Connected and cleared by NoDeviceFound; the start/stop button does nothing while
        /// it is false.
        /// </summary>
        private bool connected;
        /// <summary>
        /// True while a request is outstanding; OnTimedEvent only checks for a reply while it is
        /// set and only sends a request while it is clear.
        /// </summary>
        private bool DataSent;
        /// <summary>
        /// True while the countdown is running; TimerClick uses it to decide between start and
        /// stop.
        /// </summary>
        private bool TimerStarted;
        private bool ChartNoUpdt;
        /// <summary>
        /// Set by every TakeReading; CalibrationExit uses it to choose between finishing the CSV
        /// file and deleting it, and the switch image only acts while it is set.
        /// </summary>
        private bool TestStarted;
        /// <summary>
        /// Chooses the timer variant: true loads GetDMPTimer(true, false) with the switch1 image,
        /// false loads GetDMPTimer(true, true) with switch2.
        /// </summary>
        private bool TimerStandard;
        /// <summary>
        /// Passed to MyCsv.UpdateCalContactValue and cleared afterwards; it is set when the contact
        /// value is taken from a "C" reading or entered by hand.
        /// </summary>
        private bool ContactValChg;

        /// <summary>
        /// Serial text taken from the connected device name; GetBTDeviceChoice sets it and it is
        /// passed to MyCsv.OpenCalFile.
        /// </summary>
        private string StrDpBoxSN = "";
        private string DisplacementUnit = "";
        private string PressureUnit = "";

        private string CalibrationType = "";
        /// <summary>
        /// Clock text without the "Time: " prefix, captured on each valid reply and copied into
        /// MyMod.OldTimeStamp by BackUpCurrentVal.
        /// </summary>
        private string TimeStamp = "00:00:00";
        /// <summary>
        /// Holds "latitude,longitude" from the first fix after location updates are requested, or
        /// "" until one arrives.
        /// </summary>
        private string GPSLocation = "";

        /// <summary>
        /// Bound as ItemsSource of lineSeries1; whenever it is replaced, InitializeChart must run
        /// again so the series uses the new collection.
        /// </summary>
        private ObservableCollection<ChartDataItem> Data { get; set; }
        private ObservableCollection<ChartDataItem> dataTemp { get; set; }

        private List<List<float>> DataPoint = new List<List<float>>();
        private List<string> GridData = new List<string>();
        private List<string> GridDataAll = new List<string>();

        /// <summary>
        /// Last point built by UpdateChart before it is added to Data.
        /// </summary>
        private ChartDataItem DMPChartDatPOint;

        private objXml MyXml;
        private ObjRounding MyRounding;
        private ObjCsv MyCsv;
        private DpModBus MyMod;
        private ObjDmpAlarm MyAlarm;
        private Timer _timer;
        private GestureDetector _gestureDetector;
        private IMenu ThisMenu;
        private ObjBatt MyBatt;
        private GridDimensioner MyGridDim;
        /// <summary>
        /// Interval grid: gets a row from a symbol reading (other than "I") unless the pending
        /// symbol is "*".
        /// </summary>
        private InitDMPGridAllI MyDmpGrid;
        /// <summary>
        /// All-readings grid: gets a row for each plain or "I" reading, and its last row is
        /// relabelled by symbol readings; its rows also feed the contact update.
        /// </summary>
        private InitDMPGridAllI MyDmpGridAll;

        private LocationManager _locMgr;

        private Android.Support.V7.Widget.Toolbar mToolbar;
        private RelativeLayout TimerClick;
        private LinearLayout LLbContact;
        private LinearLayout LLCalDmpChart;
        private LinearLayout LLSFGrid;
        private LinearLayout LLSFGridAll;
        private LinearLayout LLCalDmpGrid;
        private LinearLayout LLCalDmpGridAll;
        public LinearLayout LLCalAlarm;
        public LinearLayout LLCalDmpTitle;
        private LineSeries lineSeries1;
        private ProgressBar ProgBarCalDmp;
        private TextView TxtDispActual;
        private TextView TxtPreActual;
        private TextView TxtDisInitial;
        private TextView TxtPreInitial;
        private TextView TxtProbCal;
        private TextView TxtProbCalB;
        private TextView TxtD1b;
        private TextView TxtD2b;
        private TextView TxtD3b;
        private TextView TxtbTime;
        private TextView TxtStopCal;
        private TextView TxtTitle;
        private TextView TxtD1bini;
        private TextView TxtD2bini;
        private TextView TxtD3bini;
        private TextView TxtGridPressureULabel;
        private TextView TxtGridDisplacementULabel;
        private TextView TxtGridAllPressureULabel;
        private TextView TxtGridAllDisplacementULabel;
        private TextView TxtD1UBLabel;
        private TextView TxtD2UBLabel;
        private TextView TxtD3UBLabel;
        private TextView TxtContactULabel;
        private TextView TxtBtMsgCntr;
        private EditText eTxtContactVal;
        private SfChart chart;
        private GridView DmpCalGrid;
        private GridView DmpCalGridAll;
        private ImageView ImgBCalDmp;
        private ImageView ImgCalSwitch;
        public ImageView ImgAlarmCal;

        /// <summary>
        /// Builds the helpers, binds views and handlers, loads the timer length for the calibration
        /// type, builds the chart and both grids, and finally starts the Bluetooth search. An
        /// exception in the last try block skips the steps after it, including the search.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            SetContentView(Resource.Layout.DmpCal);

            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.ic_action_navigation_arrow_back);

            //Now for the init...

            MyXml = new objXml();
            MyRounding = new ObjRounding("");
            MyCsv = new ObjCsv();
            // DpModBus gets the activity; the same instance is shared with ObjDmpAlarm below and
            // holds all readings and the pending symbol.
            MyMod = new DpModBus(this);
            MyAlarm = new ObjDmpAlarm(this, true, MyRounding, MyMod, MyXml, false);
            GridData = new List<string>();
            GridDataAll = new List<string>();
            DataPoint = new List<List<float>>();
            Data = new ObservableCollection<ChartDataItem>();
            dataTemp = new ObservableCollection<ChartDataItem>();
            // Fed from DispatchTouchEvent, which sends every touch to it after the normal view
            // dispatch.
            _gestureDetector = new GestureDetector(this);

            _locMgr = GetSystemService(Context.LocationService) as LocationManager;

            ImgCalSwitch = FindViewById<ImageView>(Resource.Id.imgCalSwitch);
            ProgBarCalDmp = FindViewById<ProgressBar>(Resource.Id.ProgBarCalDmp);
            TxtDispActual = FindViewById<TextView>(Resource.Id.TxtDispActual);
            TxtPreActual = FindViewById<TextView>(Resource.Id.TxtPreActual);
            TxtDisInitial = FindViewById<TextView>(Resource.Id.TxtDisInitial);
            TxtPreInitial = FindViewById<TextView>(Resource.Id.TxtPreInitial);
            TxtProbCal = FindViewById<TextView>(Resource.Id.TxtProbCal);
            TxtProbCalB = FindViewById<TextView>(Resource.Id.TxtProbCalB);
            TxtD1b = FindViewById<TextView>(Resource.Id.TxtD1b);
            TxtD2b = FindViewById<TextView>(Resource.Id.TxtD2b);
            TxtD3b = FindViewById<TextView>(Resource.Id.TxtD3b);
            TxtbTime = FindViewById<TextView>(Resource.Id.TxtbTime);
            TxtStopCal = FindViewById<TextView>(Resource.Id.TxtStopCal);
            TxtBtMsgCntr = FindViewById<TextView>(Resource.Id.TxtBtMsgCntr);
            TxtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
            TxtD1bini = FindViewById<TextView>(Resource.Id.TxtD1bini);
            TxtD2bini = FindViewById<TextView>(Resource.Id.TxtD2bini);
            TxtD3bini = FindViewById<TextView>(Resource.Id.TxtD3bini);
            TxtGridPressureULabel = FindViewById<TextView>(Resource.Id.TxtGridPressureULabel);
            TxtGridDisplacementULabel = FindViewById<TextView>(Resource.Id.TxtGridDisplacementULabel);
            TxtGridAllPressureULabel = FindViewById<TextView>(Resource.Id.TxtGridAllPressureULabel);
            TxtGridAllDisplacementULabel = FindViewById<TextView>(Resource.Id.TxtGridAllDisplacementULabel);
            TxtD1UBLabel = FindViewById<TextView>(Resource.Id.TxtD1UBLabel);
            TxtD2UBLabel = FindViewById<TextView>(Resource.Id.TxtD2UBLabel);
            TxtD3UBLabel = FindViewById<TextView>(Resource.Id.TxtD3UBLabel);
            TxtContactULabel = FindViewById<TextView>(Resource.Id.TxtContactULabel);
            eTxtContactVal = FindViewById<EditText>(Resource.Id.eTxtContactVal);
            ImgBCalDmp = FindViewById<ImageView>(Resource.Id.ImgBCalDmp);
            TimerClick = FindViewById<RelativeLayout>(Resource.Id.TimerClick);
            LLbContact = FindViewById<LinearLayout>(Resource.Id.LLbContact);
            LLCalDmpChart = FindViewById<LinearLayout>(Resource.Id.LLCalDmpChart);
            LLSFGrid = FindViewById<LinearLayout>(Resource.Id.LLSFGrid);
            LLSFGridAll = FindViewById<LinearLayout>(Resource.Id.LLSFGridAll);
            LLCalDmpGrid = FindViewById<LinearLayout>(Resource.Id.LLCalDmpGrid);
            LLCalDmpGridAll = FindViewById<LinearLayout>(Resource.Id.LLCalDmpGridAll);
            LLCalAlarm = FindViewById<LinearLayout>(Resource.Id.LLCalAlarm);
            ImgAlarmCal = FindViewById<ImageView>(Resource.Id.ImgAlarmCal);
            LLCalDmpTitle = FindViewById<LinearLayout>(Resource.Id.LLCalDmpTitle);
            chart = FindViewById<SfChart>(Resource.Id.chart);
            DmpCalGrid = FindViewById<GridView>(Resource.Id.DmpCalGrid);
            DmpCalGridAll = FindViewById<GridView>(Resource.Id.DmpCalGridAll);

            // Acts only during a started test in the non-standard timer mode: it enables hand
            // entry of the contact value, marks the last all-readings row "C", and switches to the
            // standard timer. SetTimer then leaves the countdown idle with "Start" shown.
            ImgCalSwitch.Click += delegate
            {
                try
                {
                    if (!TimerStandard && TestStarted)
                    {
                        eTxtContactVal.Enabled = true;
                        ContactValChg = true;
                        TakeReading("C");
                        TimerStandard = true;
                        SetTimer(TimerStandard);
                    }
                }
                catch (System.Exception ex)
                {

                }
            };

            // Toggles the countdown only while a run is active, that is while the label reads
            // "Stop Calibration". Starting sets _countSeconds to 0 so ticks begin counting, copies
            // the live values into the initial fields and takes a plain reading at once. Stopping
            // takes a "*" reading and sets _countSeconds to TimerMaxValue, which OnTimedEvent
            // treats as idle.
            TimerClick.Click += delegate
            {

                try
                {
                    if (TxtStopCal.Text == "Stop Calibration")
                    {
                        if (!TimerStarted)
                        {
                            // Start/Resume the Timer etc.
                            TimerStarted = true;
                            ProgBarCalDmp.Progress = 0;                                 // Clears the Progressbar
                            _countSeconds = 0;

                            TxtProbCalB.Text = "Stop";                                  // Changes the B Button (Circle) into Stop to resume Timer
                            TxtProbCalB.SetTextColor(Color.Red);                          // To Red

                            TxtDisInitial.Text = MyMod.DAvg.ToString();                     // Sets initial Values for D and P
                            TxtPreInitial.Text = MyMod.PressureReading.ToString();

                            TxtD1bini.Text = MyMod.D1.ToString();
                            TxtD2bini.Text = MyMod.D2.ToString();
                            TxtD3bini.Text = MyMod.D3.ToString();

                            TakeReading();

                        }
                        else
                        {
                            // Stop the Timer

                            TakeReading("*");
                            TimerStarted = false;

                            ProgBarCalDmp.Progress = TimerMaxValue;
                            _countSeconds = TimerMaxValue;

                            TxtProbCalB.Text = "Start";
                            TxtProbCalB.SetTextColor(Color.Green);
                        }
                    }
                }
                catch (System.Exception ex)
                {

                }
            };

            // On Done the typed value goes to the all-readings grid unless it still reads "0.00",
            // the default written by StartCalibrationClick and ReInitNumDIsplay; the keyboard is
            // hidden in both cases.
            eTxtContactVal.EditorAction += delegate (object sender, TextView.EditorActionEventArgs e)
            {
                try
                {
                    if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
                    {
                        //On Done Click Action
                        if (eTxtContactVal.Text != "0.00")
                        {
                            ContactValChg = true;
                            MyDmpGridAll.ContactGriDModified(MyRounding.CString2Float(eTxtContactVal.Text));
                        }
                        Android.Views.InputMethods.InputMethodManager imm = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Context.InputMethodService);
                        imm.HideSoftInputFromWindow(eTxtContactVal.WindowToken, 0);
                    }
                }
                catch (System.Exception ex)
                {

                }
            };

            // Selecting all text lets a new value replace the old one at the first keystroke.
            eTxtContactVal.Click += delegate
            {
                try
                {
                    eTxtContactVal.RequestFocus();
                    eTxtContactVal.SelectAll();
                }
                catch (System.Exception ex)
                {

                }
            };

            // The label text holds the run state, so it decides whether a tap starts a run or asks
            // to end it.
            ImgBCalDmp.Click += delegate
            {
                try
                {
                    if (connected)
                    {
                        switch (TxtStopCal.Text)
                        {

                            case "Start Calibration":
                                StartCalibrationClick();
                                break;
                            case "Stop Calibration":
                                StopCalibrationClick();
                                break;
                        }
                    }
                }
                catch (System.Exception ex)
                {

                }
            };

            try
            {
                // GetDMPTimer(true, true) is the non-standard variant; initTimer below reloads the
                // value for the stored calibration type, so the label and bar set here are
                // replaced.
                TimerMaxValue = MyXml.GetDMPTimer(true, true);

                TxtProbCal.Text = TimerMaxValue.ToString();
                ProgBarCalDmp.Max = TimerMaxValue;

                // Subtitle here carries a "Test Id: " prefix; DisplayCalId later writes the name
                // without it.
                mToolbar.Subtitle = "Test Id: " + MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(),true);

                // A System.Timers.Timer raises Elapsed on a pool thread, which is why OnTimedEvent
                // wraps its view work in RunOnUiThread. It is created disabled and MyTimer enables
                // it.
                _timer = new Timer();
                _timer.Interval = 1000;
                _timer.Elapsed += OnTimedEvent;
                _countSeconds = 0;
                _timer.Enabled = false;

                initTimer();
                InitializeChart(MyRounding.Axis);

                // Must run before the grids are built, because they take the DisplacementUnit and
                // PressureUnit strings it fills.
                InitMUnitsLabel();

                MyGridDim = new GridDimensioner(this);
                // Both grids get the screen height in dp minus 325 and the full width; the
                // interval grid uses Cellwidth7 and false, the all-readings grid CellWidth8 and
                // true.
                MyDmpGrid = new InitDMPGridAllI(this, LLSFGrid, MyGridDim.heightInDp - 325, MyGridDim.widthInDp, 53, MyGridDim.Cellwidth7, DisplacementUnit, PressureUnit, false);
                MyDmpGridAll = new InitDMPGridAllI(this, LLSFGridAll, MyGridDim.heightInDp - 325, MyGridDim.widthInDp, 53, MyGridDim.CellWidth8, DisplacementUnit, PressureUnit, true);

                // Pan mode moves the window so the contact field stays visible above the keyboard
                // instead of resizing the layout.
                Window.SetSoftInputMode(SoftInput.AdjustPan);

                // Runs last so views, chart and grids exist before Connected can run on the UI
                // thread.
                GetBtDpBox();
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Location updates are requested on each resume and removed on each pause, so no listener
        /// stays registered while the activity is in the background.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            InitGpsPositioning();
        }

        /// <summary>
        /// Asks for the best enabled provider with fine accuracy and updates every 2000 ms or 1 m;
        /// any failure is written through ObjError instead of being thrown.
        /// </summary>
        private void InitGpsPositioning()
        {
            // initialize location manager --> listener in OnLocationChanged
            try
            {
                // Initialize the location fields

                // Cannot get for location in this function as it is a inherited interface that must be compiled for all (9 & above Android versions) 
                Criteria criteria = new Criteria(); 
                criteria.Accuracy = Accuracy.Fine;
                String provider = _locMgr.GetBestProvider(criteria, true);
                _locMgr.RequestLocationUpdates(provider, 2000L, 1f, this);
            }
            catch (System.Exception ex)
            {
                ObjError NewError = new ObjError();
                NewError.NewEntry("CalibrationDMP", "InitGpsPositioning", ex.Message, ex.Source);
            }
        }
        protected override void OnPause()
        {
            base.OnPause();
            _locMgr.RemoveUpdates(this);
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            StopTimer();
            resetConnection();
        }

        /// <summary>
        /// Keeps only the first fix: it stores "lat,lon" and removes the updates, so GPSLocation
        /// holds one fix per registration. The extra thread only posts the work back to the UI
        /// thread.
        /// </summary>
        public void OnLocationChanged(Location location)
        {
            new System.Threading.Thread(() =>
            {
                RunOnUiThread(() =>
                {
                    try
                    {
                        // Initialize the location fields
                        GPSLocation = location.Latitude.ToString() + "," + location.Longitude.ToString();
                        _locMgr.RemoveUpdates(this);
                    }
                    catch (System.Exception ex)
                    {
                        ObjError NewError = new ObjError();
                        NewError.NewEntry("CalibrationDMP", "OnlocationChanged", ex.Message, ex.Source);
                    }
                });
            }).Start();


        }
        /// <summary>
        /// Provider state changes are ignored; a missing provider just means no fix arrives and
        /// GPSLocation stays "".
        /// </summary>
        public void OnProviderDisabled(string provider) { }
        public void OnProviderEnabled(string provider) { }
        public void OnStatusChanged(string provider, Availability status, Bundle extras) { }


        //Display Unit Initialize TextViews
        private void InitMUnitsLabel()
        {
            try
            {
                PressureUnit = MyRounding.PressureUnit;
                DisplacementUnit = MyRounding.DisplacementUnit;

                TxtD1UBLabel.Text = "D1 (" + DisplacementUnit + ")";
                TxtD2UBLabel.Text = "D2 (" + DisplacementUnit + ")";
                TxtD3UBLabel.Text = "D3 (" + DisplacementUnit + ")";
                TxtContactULabel.Text = "(" + DisplacementUnit + ")";
            }
            catch (System.Exception ex)
            {

            }
        }

        //Start the Calibration!

        //Start + Init
        private void StartCalibrationClick()
        {
            try
            {
                TxtStopCal.Text = "Stop Calibration";
                ImgBCalDmp.SetImageResource(Resource.Drawable.circle_red);

                eTxtContactVal.Text = "0.00";
                TxtProbCalB.Text = "Start";
                TxtProbCalB.SetTextColor(Color.Green);

                TxtProbCal.Text = TimerMaxValue.ToString();
                ProgBarCalDmp.Progress = TimerMaxValue;

                GPSLocation = "";
                InitGpsPositioning();

                MyCsv.OpenCalFile(MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(),true), StrDpBoxSN);
                // First header row names the columns; the second, starting with "L", gives their
                // units in the same order as the rows WriteOld writes.
                MyCsv.WriteLine("Calibration", MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), ";Pressure;D1;D2;D3;D Average;Timestamp;CR300 Temperature");
                MyCsv.WriteLine("Calibration", MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), "L;" + MyRounding.PressureUnit + ";(" + MyRounding.DisplacementUnit + ");(" + MyRounding.DisplacementUnit + ");(" + MyRounding.DisplacementUnit + ");(" + MyRounding.DisplacementUnit + ");HH:MM:SS;Celcius");

                DataPoint.Clear();
                chart.Series.Clear();

                MyDmpGrid.ClearDataGrid();
                MyDmpGridAll.ClearDataGrid();

                // Clearing DataSent makes the next tick send a request instead of waiting for a
                // reply.
                DataSent = false;
                ConnectionChk = 0;
                // Re-arms the one-time "Save as initial" prompt for this run.
                InitialReading = true;
                
                TimerMaxValue = _countSeconds;
                // Hand entry of the contact value stays disabled until the switch image takes a
                // "C" reading.
                eTxtContactVal.Enabled = false;

                Data = new ObservableCollection<ChartDataItem>();
                dataTemp = new ObservableCollection<ChartDataItem>();
                // Must follow the new Data collection so lineSeries1 is bound to it; Series was
                // cleared above, so only this new series remains.
                InitializeChart(MyRounding.Axis);

                // StartTimer leaves the countdown idle; readings start when the timer area is
                // tapped.
                StartTimer();
            }
            catch (System.Exception ex)
            {

            }
        }

        //Run-time Popup ( appears if calibration stopped)
        //Popup... Continue/Ok
        private void StopCalibrationClick()
        {
            try
            {
                // Cancel the current test
                Android.App.AlertDialog.Builder ad = new Android.App.AlertDialog.Builder(this);
                ad.SetMessage("This will End the Current Calibration");

                ad.SetPositiveButton("End Calibration", delegate
                {
                    StopCalibration();
                });

                ad.SetNegativeButton("Continue Calibration", delegate
                {
                });

                ad.Create().Show();
            }
            catch (System.Exception ex)
            {

            }
        }

        //ReInit 
        private void StopCalibration()
        {
            try
            {
                StopTimer();
                CalibrationExit(false);

                TxtProbCalB.Text = "Start";                                 // Pretty much a ReInit
                TxtProbCalB.SetTextColor(Color.Green);
                TxtStopCal.Text = "Start Calibration";
                ImgBCalDmp.SetImageResource(Resource.Drawable.circle_green);
                chart.Series.Clear();

                Data = new ObservableCollection<ChartDataItem>();
                dataTemp = new ObservableCollection<ChartDataItem>();

                InitializeChart(MyRounding.Axis);

                DisplayCalId();

                FirstReading = true;
                TestStarted = false;
                TimerStarted = false;
                ContactValChg = false;

                // The timer variant is chosen again from the stored calibration type, so a
                // displacement run that switched to the standard timer returns to the non-standard
                // one.
                if(MyXml.GetCalibrationType("DMP") == "Pressure Calibration")
                {
                    TimerStandard = true;
                }
                else
                {
                    TimerStandard = false;

                }

                SetTimer(TimerStandard);
                ProgBarCalDmp.Progress = TimerMaxValue;
                _countSeconds = TimerMaxValue;

                // Clearing the pending symbol keeps it from tagging the first CSV row of the next
                // run.
                MyMod.Symbole = "";

                ReInitNumDIsplay();            
            }
            catch (System.Exception ex)
            {
            }
        }


        /// <summary>
        /// Zeroes the grids, the clock and all value fields, and sets the contact field back to its
        /// "0.00" default.
        /// </summary>
        private void ReInitNumDIsplay()
        {
            try
            {
                MyDmpGrid.ClearDataGrid();
                MyDmpGridAll.ClearDataGrid();

                TxtbTime.Text = "Time: 00:00:00";

                TxtDispActual.Text = "00.000";
                TxtPreActual.Text = "00.000";

                TxtDisInitial.Text = "00.000";
                TxtPreInitial.Text = "00.000";

                TxtD1b.Text = "0.000";
                TxtD2b.Text = "0.000";
                TxtD3b.Text = "0.000";

                TxtD1bini.Text = "0.000";
                TxtD2bini.Text = "0.000";
                TxtD3bini.Text = "0.000";

                eTxtContactVal.Text = "0.00";
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Sets _countSeconds to TimerMaxValue so the countdown stays idle while polling begins. If
        /// the CR300 program is already selected only hourglass message 3 is shown; otherwise
        /// hourglass 2 is shown and the program is selected over the socket. Then the timer is
        /// enabled at 1000 ms.
        /// </summary>
        private void StartTimer()
        {
            try
            {
                _countSeconds = TimerMaxValue;

                // If we have CR300 prog selected already, start 60 sec. hour glass and take reading

                if (MyMod.CR300ProgSel == true)
                {
                    MyMod.HourGlassMess(3);
                }
                else
                {
                    // Tel the CR300 to store
                    MyMod.hGlassShow(2);
                    MyMod.SelectCR300Prog(btSocket);
                }

                MyTimer(1000);
            }
            catch (System.Exception ex)
            {

            }
        }
        /// <summary>
        /// Only the exact text "Pressure Calibration" selects pressure mode, which hides the switch
        /// and contact panel and uses the standard timer; any other value gives displacement mode
        /// with both shown and the non-standard timer.
        /// </summary>
        private void initTimer()
        {
            try
            {
                CalibrationType = MyXml.GetCalibrationType("DMP");

                if (CalibrationType == "Pressure Calibration")
                {
                    SetTimer(true);
                    ImgCalSwitch.Visibility = ViewStates.Gone;
                    LLbContact.Visibility = ViewStates.Gone;
                    Title = "DMP Pressure Calibration";
                    TxtTitle.Text = "Membrane Stiffness";

                }
                else
                {
                    SetTimer(false);
                    ImgCalSwitch.Visibility = ViewStates.Visible;
                    LLbContact.Visibility = ViewStates.Visible;
                    Title = "DMP Displacement Calibration";
                    TxtTitle.Text = "Membrane Compression";
                }
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// MyBatt is created in Connected from the menu stored by OnCreateOptionsMenu, and gets the
        /// battery value read by MyMod.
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

        /// <summary>
        /// Writes the calibration name to the subtitle without the "Test Id: " prefix used in
        /// OnCreate.
        /// </summary>
        private void DisplayCalId()
        {
            try
            {
                mToolbar.Subtitle = MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(),MyXml.GetSelectedProbe(),true);
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// With AxisOrder "0" displacement goes on the X axis and pressure on the Y axis; any other
        /// value swaps them. UpdateChart uses the same test, so point order matches the titles.
        /// Each call adds a new series bound to the current Data and adds a zoom behavior.
        /// </summary>
        private void InitializeChart(string AxisOrder)
        {
            try
            {
                chart.SetBackgroundColor(Color.White);
                chart.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;
                chart.Legend.DockPosition = ChartDock.Bottom;
                chart.Legend.ToggleSeriesVisibility = true;

                //Configure X Axis
                NumericalAxis primaryAxis = new NumericalAxis();
                NumericalAxis secondaryAxis = new NumericalAxis();

                if (AxisOrder == "0")
                {
                    primaryAxis.Title.Text = "Displacement (" + MyRounding.DisplacementUnit + ")";
                    secondaryAxis.Title.Text = "Pressure (" + MyRounding.PressureUnit + ")";
                    chart.PrimaryAxis = primaryAxis;
                    chart.SecondaryAxis = secondaryAxis;
                }
                else
                {
                    primaryAxis.Title.Text = "Pressure (" + MyRounding.PressureUnit + ")";
                    secondaryAxis.Title.Text = "Displacement (" + MyRounding.DisplacementUnit + ")";
                    chart.PrimaryAxis = primaryAxis;
                    chart.SecondaryAxis = secondaryAxis;
                }

                lineSeries1 = Gbl.InitLineSeries("", "xValue", "yValue", "#0000CC", "#FEBE17", "#0000cc", false);
                lineSeries1.LegendIcon = Com.Syncfusion.Charts.ChartLegendIcon.SeriesType;

                // Set the Itemsource and add the series

                lineSeries1.ItemsSource = Data;
                chart.Series.Add(lineSeries1);

                // Add ChartZoomPanBehavior

                ChartZoomPanBehavior behavior = new ChartZoomPanBehavior();
                behavior.SelectionZoomingEnabled = true;
                behavior.ZoomingEnabled = true;
                chart.Behaviors.Add(behavior);

            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Resets the countdown to idle: _countSeconds equals the new TimerMaxValue, the bar is
        /// full and the button reads "Start". For example, if GetDMPTimer returns 30, the label and
        /// bar show 30; after a start sets _countSeconds to 0, the first tick shows 29.
        /// </summary>
        private void SetTimer(bool Standard)
        {
            try
            {
                _countSeconds = TimerMaxValue;

                if (!Standard)
                {
                    ImgCalSwitch.SetImageResource(Resource.Drawable.switch2);
                    ProgBarCalDmp.ProgressDrawable = ContextCompat.GetDrawable(this, Resource.Drawable.progressbar2);
                    TimerMaxValue = MyXml.GetDMPTimer(true, true);
                    TimerStandard = false;
                }
                else
                {
                    ImgCalSwitch.SetImageResource(Resource.Drawable.switch1);
                    ProgBarCalDmp.ProgressDrawable = ContextCompat.GetDrawable(this, Resource.Drawable.progressbar);
                    TimerMaxValue = MyXml.GetDMPTimer(true, false);
                    TimerStandard = true;
                }

                _countSeconds = TimerMaxValue;

                TxtProbCal.Text = TimerMaxValue.ToString();
                ProgBarCalDmp.Max = TimerMaxValue;
                ProgBarCalDmp.Progress = TimerMaxValue;

                TimerStarted = false;
                TxtProbCalB.Text = "Start";
                TxtProbCalB.SetTextColor(Color.Green);
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Timer.Interval is in milliseconds, so the value passed (1000 from StartTimer) is a
        /// millisecond count.
        /// </summary>
        private void MyTimer(double Seconds)
        {
            try
            {
                _timer.Interval = Seconds;
                _timer.Enabled = true;
            }
            catch (System.Exception ex)
            {
            }
        }
        /// <summary>
        /// Stopping the timer ends clock, countdown and polling together, since one handler does
        /// all three.
        /// </summary>
        private void StopTimer()
        {
            try
            {
                _timer.Stop();
            }
            catch (System.Exception ex)
            {

            }
        }

        //Connection with DP BOX
        //Blueetooth relaed (DPBOX)
        private void GetBtDpBox()
        {
            try
            {
                MyMod.hGlassShow(1);

                mBTA = BluetoothAdapter.DefaultAdapter;
                ThreadPool.QueueUserWorkItem(o => ToggleBlueTooth());
            }
            catch (System.Exception ex)
            {

            }
        }
        /// <summary>
        /// Turns the adapter on if needed and searches; any exception shows the no-device dialog on
        /// the UI thread.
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
        /// Tries GetBTDevice up to four times and stops at the first success. On success the serial
        /// is the text before the last '-' in "Name-Address" with "DP" removed, so a device named
        /// DP0042 gives 0042; both that and Connected run on the UI thread.
        /// </summary>
        private void GetBTDeviceChoice()
        {
            try
            {
                string Result = "";

                //If no device found try 4 times, if failed return "No Device Found". 
                for (int i = 0; (Result == "No Device Found" || Result == "") && i < 4; i++)
                {
                    Result = GetBTDevice();
                }

                Java.Lang.Thread.Sleep(200);
                if (Result != "No Device Found" && Result != "")
                {
                    try
                    {
                        //We parse the answer and init the class object for future use
                        RunOnUiThread(() =>
                        {
                            StrDpBoxSN = Result.Remove(Result.LastIndexOf('-')).Replace("DP", "");
                            Connected();
                        });
                    }
                    catch (System.Exception ex)
                    {

                    }
                }
                else
                {
                    try
                    {
                        Result = "No Device Found";
                        RunOnUiThread(() =>
                        {
                            NoDeviceFound();
                        });
                    }
                    catch (System.Exception ex)
                    {

                    }
                }
            }
            catch (System.Exception ex)
            {
                // do nothing
            }
        }
        /// <summary>
        /// Creates the battery helper, marks the box connected, opens the CSV file for the current
        /// calibration name with the two header rows, then starts polling.
        /// </summary>
        private void Connected()
        {
            try
            {
                MyBatt = new ObjBatt(ThisMenu, this);
                connected = true;
                MyMod.hGlassHide();

                MyCsv.OpenCalFile(MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), StrDpBoxSN);
                MyCsv.WriteLine("Calibration", MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), ";Pressure;D1;D2;D3;D Average;Timestamp;CR300 Temperature");
                MyCsv.WriteLine("Calibration", MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), "L;" + MyRounding.PressureUnit + ";(" + MyRounding.DisplacementUnit + ");(" + MyRounding.DisplacementUnit + ");(" + MyRounding.DisplacementUnit + ");(" + MyRounding.DisplacementUnit + ");HH:MM:SS;Celcius");

                StartTimer();
            }
            catch (System.Exception ex)
            {

            }
        }
        /// <summary>
        /// Hides the hourglass and offers "Try Again", which repeats the full four-attempt search.
        /// </summary>
        private void NoDeviceFound()
        {
            try
            {
                MyMod.hGlassHide();
                connected = false;

                Android.App.AlertDialog.Builder ad = new Android.App.AlertDialog.Builder(this);
                ad.SetMessage("No DP BOX found");

                ad.SetPositiveButton("Ok", delegate
                { });                                                               // No "Delegate" used 

                ad.SetNegativeButton("Try Again", delegate
                {
                    GetBtDpBox();                                                   // Calls the GetBtDPBox() function
                                                                                    // to look for the BTDevice for 4 times
                });

                ad.Create().Show();
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Takes the socket output stream on each call; a failed write is swallowed, and the tick
        /// still sets DataSent, so after three ticks without a reply the request is sent again.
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

        //Run Test
        private void TakeReading(string Symbole = "")
        {
            try
            {
                if (Symbole == "")
                {
                    // Update Buffer display/Grid and Chart using the Old(that was in the buffer) values

                    if (FirstReading)
                    {
                        //Init
                        //Update Current D and P
                        BackUpCurrentVal();
                        UpdateGridAll();
                        FirstReading = false;
                    }
                    else
                    {
                        // Writes the pending Old* row with whatever symbol was attached to it,
                        // then makes the live values the new unmarked pending row.
                        WriteOld(MyMod.Symbole);
                        BackUpCurrentVal();
                        MyMod.Symbole = "";
                        UpdateGridAll();
                        MyMod.Symbole = "";
                    }
                }
                else
                {
                    // "I" captures the live values as a marked initial row and saves the current
                    // Dref as the first reading's reference.
                    if (Symbole == "I")
                    {
                        BackUpCurrentVal();
                        UpdateGridAll();
                        UpdateGridAll(Symbole);
                        FirstReading = false;
                        MyMod.DrefFirstReading = MyMod.Dref;  //Save Dref upon new inital value  
                    }
                    else
                    {
                        // While the pending symbol is "*" no plain reading has replaced the Old*
                        // row since it was added to the interval grid and chart, so it is not
                        // added again.
                        if (MyMod.Symbole != "*")
                        {
                            UpdateGrid();
                            UpdateChart();
                        }
                        UpdateGridAll(Symbole);
                    }
                    // Kept on MyMod so the next plain reading, or CalibrationExit, writes this
                    // symbol with the row.
                    MyMod.Symbole = Symbole;
                }
                // Any reading marks the test as started and beeps.
                TestStarted = true;
                ToneGenerator();
            }
            catch (System.Exception ex)
            {
            }
        }
        /// <summary>
        /// Uses the Old* values, which are the row captured by the last BackUpCurrentVal, not the
        /// live reading.
        /// </summary>
        private void UpdateGrid()
        {
            try
            {
                RunOnUiThread(() =>
                {
                    MyDmpGrid.AddLine(" ", MyMod.OldPressureReading.ToString(), MyMod.OldD1.ToString(), MyMod.OldD2.ToString(), MyMod.OldD3.ToString(), MyMod.OldDAvg.ToString(), MyMod.OldTimeStamp, MyMod.OldTemperature.ToString());
                    MyDmpGrid.ScrollToBottom();
                });
            }
            catch (System.Exception ex)
            {

            }
        }
        /// <summary>
        /// With no symbol it appends the Old* row. With a symbol it relabels the last row; for "C"
        /// it first runs RemoveAllC and copies that row's Avg into the contact field. Each change
        /// is posted to the UI thread because TakeReading can run on a pool thread.
        /// </summary>
        private void UpdateGridAll(String Symbol = "")
        {
            try
            {
                if(Symbol == "")
                {
                    RunOnUiThread(() => {
                        MyDmpGridAll.AddLine(" ", MyMod.OldPressureReading.ToString(), MyMod.OldD1.ToString(), MyMod.OldD2.ToString(), MyMod.OldD3.ToString(), MyMod.OldDAvg.ToString(), MyMod.OldTimeStamp, MyMod.OldTemperature.ToString());

                    });
                }
                else
                {
                    if(Symbol == "C")
                    {
                        RunOnUiThread(() => {
                            MyDmpGridAll.RemoveAllC();
                            eTxtContactVal.Text = MyDmpGridAll.viewModel.Info[MyDmpGridAll.viewModel.Info.Count -1].Avg.ToString();
                        });
                    }
                        RunOnUiThread(() => {
                            MyDmpGridAll.ModifyL(MyDmpGridAll.viewModel.Info.Count - 1,Symbol);
                        });
                }
               
                RunOnUiThread(() => {
                    MyDmpGridAll.ScrollToBottom();
                });

            }
            catch (System.Exception ex)
            {

            }
        }
        /// <summary>
        /// Copies every live value into its Old* field; the time comes from the TimeStamp field
        /// captured on the last valid reply.
        /// </summary>
        private void BackUpCurrentVal()
        {
            try
            {
                MyMod.OldD1 = MyMod.D1;
                MyMod.OldD2 = MyMod.D2;
                MyMod.OldD3 = MyMod.D3;
                MyMod.OldDAvg = MyMod.DAvg;
                MyMod.OldPressureReading = MyMod.PressureReading;
                MyMod.OldTimeStamp = TimeStamp;
                MyMod.OldTemperature = MyMod.Temperature;
            }
            catch (System.Exception ex)
            {

            }
        }
        /// <summary>
        /// Row layout is symbol;pressure;D1;D2;D3;D average;time;temperature, matching the header
        /// columns written when the file is opened.
        /// </summary>
        private void WriteOld(string Sybole)
        {
            try
            {
                MyCsv.WriteLine("Calibration", MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(),true), Sybole + ";" + MyMod.OldPressureReading.ToString() + ";" + MyMod.OldD1.ToString() + ";" + MyMod.OldD2.ToString() + ";" + MyMod.OldD3.ToString() + ";" + MyMod.OldDAvg.ToString() + ";" + MyMod.OldTimeStamp + ";" + MyMod.OldTemperature.ToString());
            }
            catch (System.Exception ex)
            {

            }
        }
        /// <summary>
        /// Plays a 200 ms tone at volume 80 on the alarm stream and releases the generator after
        /// the same delay.
        /// </summary>
        private void ToneGenerator()
        {
            try
            {
                Android.Media.ToneGenerator toneG = new Android.Media.ToneGenerator(Android.Media.Stream.Alarm, 80);
                toneG.StartTone(Android.Media.Tone.CdmaAlertCallGuard, 200);
                System.Threading.Tasks.Task.Delay(200).ContinueWith(t => toneG.Release());
            }
            catch (System.Exception ex)
            {

            }
        }
        /// <summary>
        /// Adds one second to "Time: H:M:S" with carry. For example "Time: 00:59:59" gives S 60, so
        /// 0 and M 60, so 0 and H 1, each passed through MyCsv.Add02Minute. Text that cannot be
        /// parsed returns "Time: --:--:--", and later ticks fail on it again, so the clock then
        /// stays there.
        /// </summary>
        private string UptdateTime(string Timestring)
        {
            try
            {
                Timestring = Timestring.Replace("Time: ", "");
                string[] Time = Timestring.Split(':');
                int H, M, S;
                H = System.Convert.ToInt16(Time[0]); M = System.Convert.ToInt16(Time[1]); S = System.Convert.ToInt16(Time[2]);

                S++;

                if (S > 59)
                {
                    S = 0;
                    M++;
                }

                if (M > 59)
                {
                    M = 0;
                    H++;
                }

                Timestring = "Time: " + MyCsv.Add02Minute(H.ToString()) + ":" + MyCsv.Add02Minute(M.ToString()) + ":" + MyCsv.Add02Minute(S.ToString());

                return Timestring;
            }
            catch (System.Exception ex)
            {
                return "Time: --:--:--";
            }
        }
        /// <summary>
        /// Walks the bonded devices in enumeration order and tries Connect on each whose name
        /// contains "DP", stopping attempts once one succeeds; the result is "Name-Address", or "No
        /// Device Found".
        /// </summary>
        private string GetBTDevice()
        {
            try
            {

                ICollection<BluetoothDevice> pairedDevices;

                int NoDeviceFound = 1;
                String DeviceChoice = "No Device Found";

                pairedDevices = mBTA.BondedDevices;

                foreach (BluetoothDevice Device in pairedDevices)
                {

                    if (Device.Name != null && Device.Name.Contains("DP") && NoDeviceFound == 1)
                    {
                        if (Connect(Device.Address) == 1)
                        {
                            NoDeviceFound = 0;
                            DeviceChoice = Device.Name + "-" + Device.Address;
                        }
                    }
                }

                return DeviceChoice;
            }
            catch (System.Exception ex)
            {
                // do nothing
                return "No Device Found";
            }
        }
        /// <summary>
        /// Connects to one given address and returns "Name-Address" in the same form as
        /// GetBTDevice, or "No Device Found".
        /// </summary>
        private string GetKnownBTDevice(string BtAddress, string BtName)
        {
            try
            {
                string DeviceChoice = "No Device Found";
                if (Connect(BtAddress) == 1)
                {
                    DeviceChoice = BtName + "-" + BtAddress;
                }
                return DeviceChoice;
            }
            catch (System.Exception ex)
            {
                // do nothing
                return "No Device Found";
            }
        }
        /// <summary>
        /// Closes any earlier connection, fetches a fresh adapter and device, cancels discovery,
        /// then blocks in Connect on an RFCOMM socket; returns 1 on success and 0 on any exception.
        /// </summary>
        public int Connect(string DPaddress)
        {
            try
            {
                resetConnection();

                mBTA = null;
                device = null;
                inStream = null;
                btSocket = null;
                outStream = null;

                mBTA = BluetoothAdapter.DefaultAdapter;
                device = mBTA.GetRemoteDevice(DPaddress);

                mBTA.CancelDiscovery();
                btSocket = device.CreateRfcommSocketToServiceRecord(MY_UUID);

                btSocket.Connect();

                return 1;
            }
            catch (System.Exception ex)
            {
                return 0;
            }
        }
        /// <summary>
        /// Closes the input stream, output stream and socket in that order, nulling each, so
        /// Connect starts from an empty state.
        /// </summary>
        private void resetConnection()
        {
            try
            {
                if (inStream != null)
                {
                    inStream.Close();
                    inStream = null;
                }

                if (outStream != null)
                {
                    outStream.Close();
                    outStream = null;
                }

                if (btSocket != null)
                {
                    btSocket.Close();
                    btSocket = null;
                }
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Each tick, on the UI thread: advances the clock, steps the countdown, checks for a reply
        /// to the last request and, when none is outstanding, sends the next one. It forces a
        /// garbage collection before and after.
        /// </summary>
        private void OnTimedEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            GC.Collect();
            try
            {
                RunOnUiThread(() =>
                {
                    // The clock advances on every tick, whether or not the countdown is running.
                    TxtbTime.Text = UptdateTime(TxtbTime.Text);
                    TxtbTime.RefreshDrawableState();

                    // Equal means idle; the countdown only runs after something sets _countSeconds
                    // below TimerMaxValue.
                    if (_countSeconds != TimerMaxValue)
                    {
                        _countSeconds++;
                        TxtProbCal.Text = (TimerMaxValue - _countSeconds).ToString();
                        TxtProbCal.RefreshDrawableState();

                        ProgBarCalDmp.IncrementProgressBy(1);
                        ProgBarCalDmp.RefreshDrawableState();

                        // Interval complete: the countdown restarts from 0 at once and the reading
                        // is queued on the pool, with TakeReading posting its grid updates back to
                        // the UI thread.
                        if (_countSeconds == TimerMaxValue)
                        {
                            _countSeconds = 0;
                            ProgBarCalDmp.Progress = 0;
                            TxtProbCal.Text = TimerMaxValue.ToString();

                            ThreadPool.QueueUserWorkItem(o => TakeReading());
                        }
                    }

                    if (DataSent)
                    {
                        ConnectionChk++;
                        // MyMod checks the socket for a reply; only a verified reply clears the
                        // outstanding request below.
                        if (MyMod.VerifyIncomingData(btSocket))
                        {
                            // Time, alarm check and displayed values update only for valid data,
                            // and only while ChartNoUpdt is false.
                            if (!ChartNoUpdt && !MyMod.NoValidData)
                            {
                                TimeStamp = TxtbTime.Text.Replace("Time: ", "");
                                MyAlarm.AlarmCheck(true);
                                UpDateView();

                                Android.App.AlertDialog.Builder ad = new Android.App.AlertDialog.Builder(this);

                                // A NaN Dref means the reference coil could not be read on this
                                // reply.
                                if (!float.IsNaN(MyMod.Dref))
                                {
                                    // Announces recovery only after an outage dialog was shown and
                                    // the new Dref is above 50000.
                                    if (RefCoilErrBool && MyMod.Dref > 50000f)
                                    {
                                        ad.SetMessage("New valid ref Coil reading, compensation value is updated");

                                        ad.SetPositiveButton("Ok", delegate
                                            { });

                                        ad.Create().Show();
                                    }

                                    RefCoilErrTimer = 0;
                                    RefCoilErrBool = false;

                                    // Offers "Save" once per run, on the first valid Dref above
                                    // 50000; InitialReading is cleared whether or not the user
                                    // saves, and Save takes an "I" reading.
                                    if (InitialReading && MyMod.Dref > 50000f)
                                    {
                                        ad.SetMessage("Save Current Readings as Initial Values?");

                                        ad.SetPositiveButton("Save", delegate
                                            {
                                                TakeReading("I");
                                            });

                                        ad.Create().Show();
                                        InitialReading = false;
                                    }
                                }
                                else
                                {
                                    // The outage dialog appears only on the first NaN reply after
                                    // valid readings.
                                    if (!RefCoilErrBool)
                                    {
                                        ad.SetMessage("Unable to read the reference coil, last valid reading will be used for compensation");

                                        ad.SetPositiveButton("Ok", delegate
                                            { });

                                        ad.Create().Show();
                                        RefCoilErrBool = true;

                                    }


                                    // The counter only grows while Dref stays NaN; on the 61st
                                    // consecutive such tick it passes 60 and a 250 ms alarm tone
                                    // starts sounding each tick.
                                    RefCoilErrTimer++;
                                    if (RefCoilErrTimer > 60)
                                    {

                                        Android.Media.ToneGenerator toneG = new Android.Media.ToneGenerator(Android.Media.Stream.Alarm, 75);
                                        toneG.StartTone(Android.Media.Tone.CdmaEmergencyRingback, 250);
                                        System.Threading.Tasks.Task.Delay(250).ContinueWith(t => toneG.Release());

                                    }
                                }
                            }

                            // Reply handled, so the block below sends the next request in this
                            // same tick.
                            ConnectionChk = 0;
                            DataSent = false;
                        }

                        // After three ticks with no verified reply the request is treated as lost
                        // and resent in this tick.
                        if (ConnectionChk > 2)
                        {
                            ConnectionChk = 0;
                            DataSent = false;
                        }
                    }

                    // With GetReadings set the fixed request frame is written; otherwise the CR300
                    // program is selected again. DataSent is set either way, even if the write
                    // failed.
                    if (!DataSent)
                    {
                        if (MyMod.GetReadings == true)
                        {
                            byte[] msgBuffer = new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 20, 0x45, 0xC5 };
                            writeData(msgBuffer);
                        }
                        else
                        {
                            MyMod.SelectCR300Prog(btSocket);
                        }

                        DataSent = true;
                    }
                });

                GC.Collect();
            }
            catch (System.Exception ex)
            {

            }
        }

        //Update values to File once the user finished Calibration.
        private void UpDateContact()
        {
            try
            {
                MyCsv.UpdateCalContactValue(MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(),true),eTxtContactVal.Text,MyDmpGridAll.viewModel.Info,ContactValChg,GPSLocation, true);
                ContactValChg = false;
            }
            catch (System.Exception ex)
            {

            }
        }

        //Update View to read values.
        private void UpDateView()
        {
            try
            {
                TxtDispActual.Text = MyMod.DAvg.ToString();
                TxtPreActual.Text = MyMod.PressureReading.ToString();
                TxtD1b.Text = MyMod.D1.ToString();
                TxtD2b.Text = MyMod.D2.ToString();
                TxtD3b.Text = MyMod.D3.ToString();
                
                UpdateDPBoxBatt();
            }
            catch (System.Exception ex)
            {

            }
        }
        /// <summary>
        /// Plots the Old* row with the same axis rule as InitializeChart; adding to Data updates
        /// the series bound to it.
        /// </summary>
        private void UpdateChart()
        {
            try
            {
                if (MyRounding.Axis == "0")
                {
                    DMPChartDatPOint = new ChartDataItem(MyMod.OldDAvg, MyMod.OldPressureReading);
                }
                else
                {
                    DMPChartDatPOint = new ChartDataItem(MyMod.OldPressureReading, MyMod.OldDAvg);
                }

                Data.Add(DMPChartDatPOint);
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// The toolbar back arrow exits at once when no run is active; during a run it first asks
        /// for confirmation. Other items go to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                int itemId = item.ItemId;

                // On Back Arrow pressed
                if (itemId == Android.Resource.Id.Home)
                {
                    if(TxtStopCal.Text == "Start Calibration")
                    {
                        CalibrationExit();
                    }
                    else
                    {
                        Android.App.AlertDialog.Builder ad = new Android.App.AlertDialog.Builder(this);
                        ad.SetMessage("This will End the Current Calibration");

                        ad.SetPositiveButton("End Calibration", delegate
                        {
                            CalibrationExit();
                        });

                        ad.SetNegativeButton("Continue Calibration", delegate
                        {
                        });

                        ad.Create().Show();
                    }
                    return true;
                }
                else
                {
                    return base.OnOptionsItemSelected(item);
                }
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// When a reading was taken it waits one second, writes the pending row, updates the
        /// contact value and advances the calibration index. Otherwise it deletes the CSV file for
        /// this calibration name and MyCsv.StrDateNTime with ':' removed. With ExitActivity false
        /// the helpers and connection stay in place for a new run.
        /// </summary>
        private void CalibrationExit(bool ExitActivity = true)
        {
            try
            {
                StopTimer();

                if (TestStarted)
                {
                    System.Threading.Thread.Sleep(1000);
                    WriteOld(MyMod.Symbole);
                    UpDateContact();
                    MyXml.IncrementCalIndex(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe());
                    TestStarted = false;
                }
                else
                {
                    try
                    {
                        File.Delete(Application.Context.GetExternalFilesDir("").AbsolutePath +  "/DpBoxFiles/ReadOut/Calibration/" + MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true) + "_" + MyCsv.StrDateNTime.Replace(":", "") + ".csv");
                    }
                    catch (System.Exception ex)
                    {

                    }
                }

                System.GC.Collect();

                if (ExitActivity == true)
                {
                    // Helpers are released before the dialog; the OK handler only uses the socket,
                    // the timer and activity methods.
                    MyXml = null;
                    MyCsv = null;
                    MyMod = null;
                    MyRounding = null;
                    MyAlarm = null;

                    Android.App.AlertDialog.Builder ad = new Android.App.AlertDialog.Builder(this);
                    ad.SetMessage(Resource.String.saveok);

                    ad.SetPositiveButton("OK", delegate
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

                        this.StartActivity(new Intent(this, typeof(CalibrationMain)));
                        Finish();

                    });

                    ad.Create().Show();
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Views get the touch first through the base dispatch; the gesture detector's result is
        /// what this method returns.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            base.DispatchTouchEvent(ev);
            return _gestureDetector.OnTouchEvent(ev);
        }

        public bool OnDown(MotionEvent e)
        {
            return false;
        }

        /// <summary>
        /// A fling counts only when vertical travel is under 300 px and horizontal travel over 550
        /// px; right-to-left moves forward. For example, at position 3 a leftward fling gives 4,
        /// which wraps to 1 and shows the chart. Every fling hides all five containers and shows
        /// only the chart, LLSFGrid or LLSFGridAll.
        /// </summary>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            try
            {
                float dX = e1.GetX() - e2.GetX();
                float YDist = Math.Abs(Math.Abs(e1.GetY()) - Math.Abs(e2.GetY()));
                if (YDist < 300f)
                {
                    if (Math.Abs(dX) > 550f)
                    {
                        if (dX > 0)
                        {
                            ScreenPosition++;
                        }
                        else
                        {
                            ScreenPosition--;
                        }

                        if (ScreenPosition == 0)
                        {
                            ScreenPosition = 3;
                        }
                        if (ScreenPosition == 4)
                        {
                            ScreenPosition = 1;
                        }

                        LLCalDmpChart.Visibility = ViewStates.Gone;
                        LLCalDmpGrid.Visibility = ViewStates.Gone;
                        LLCalDmpGridAll.Visibility = ViewStates.Gone;
                        LLSFGrid.Visibility = ViewStates.Gone;
                        LLSFGridAll.Visibility = ViewStates.Gone;

                        switch (ScreenPosition)
                        {
                            case 1:
                                LLCalDmpChart.Visibility = ViewStates.Visible;
                                break;

                            case 2:
                                LLSFGrid.Visibility = ViewStates.Visible;
                                break;
                            case 3:
                                LLSFGridAll.Visibility = ViewStates.Visible;
                                break;

                        }
                    }
                }
                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }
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
        /// A tap zooms whichever grid panel is visible.
        /// </summary>
        public bool OnSingleTapUp(MotionEvent e)
        {
            if (LLSFGrid.Visibility == ViewStates.Visible)
            {
                MyDmpGrid.Zoom();
            }
            if (LLSFGridAll.Visibility == ViewStates.Visible)
            {
                MyDmpGridAll.Zoom();
            }

            return false;
        }

        /// <summary>
        /// Empty override, so the hardware back key does nothing and the run can only be left
        /// through the toolbar arrow.
        /// </summary>
        public override void OnBackPressed()
        {
        }

        /// <summary>
        /// Stores the menu for ObjBatt, created in Connected, and returns true without inflating
        /// any items.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            ThisMenu = menu;
            return true;
        }
    }
}
