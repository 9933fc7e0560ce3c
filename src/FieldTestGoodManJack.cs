/*
 * Runs a field test against a paired Bluetooth box whose name contains "DP": it connects over an
 * RFCOMM socket, polls the box once per second and shows live near, far and pressure values. While
 * a test runs, a tap on the readout panel saves the current values to a CSV file, the grid and the
 * chart. A System.Timers.Timer drives polling, and each tick is moved to the UI thread, where the
 * DataSent and ConnectionChk flags switch between sending a query and checking for its answer.
 * Connecting starts on a pool thread and returns to the UI thread through Connected or
 * NoDeviceFound. Ending a test either keeps the CSV and advances the test index, or deletes the
 * file if nothing was saved.
 */
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Java.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Com.Syncfusion.Charts;
using Syncfusion.Licensing;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Timers;
using static Android.Views.View;
using AlertDialog = Android.App.AlertDialog;
using V7Toolbar = Android.Support.V7.Widget.Toolbar;
using Android.OS;
using Android.Locations;
using Android.Runtime;

namespace DpBoxReader
{
    /// <summary>
    /// Portrait-only activity that also listens for gestures, to switch between the chart and the
    /// grid, and for location updates, to record one GPS fix per test.
    /// </summary>
    [Activity(Label = "FieldTest Goodman Jack", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/MyTheme")]
    public class FieldTestGoodManJack : Android.Support.V7.App.AppCompatActivity, Android.Views.GestureDetector.IOnGestureListener, Android.Locations.ILocationListener
    {
        /// <summary>
        /// Stays true until the first valid response after a start, so UpDateView fills the
        /// "Initial" fields only once and the readout panel cannot save before live data exists.
        /// </summary>
        bool InitialReading = true;
        bool FirstReading = true;

        string TimeStamp = "00:00:00";

        private BluetoothAdapter mBTA;
        /// <summary>
        /// Fixed service UUID used to open the RFCOMM socket in Connect.
        /// </summary>
        private static UUID MY_UUID = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");
        private BluetoothDevice device;
        private BluetoothSocket btSocket;
        private System.IO.Stream outStream = null;
        private System.IO.Stream inStream = null;
        private int RefCoilErrTimer = 0;
        /// <summary>
        /// Index of the visible panel: 0 shows the chart and 1 shows the grid. OnFling changes it
        /// and wraps it within that range.
        /// </summary>
        private int ScreenPosition = 0;
        private int _countSeconds = 0;
        /// <summary>
        /// Test length read from the XML settings in OnCreate; it sets the progress bar maximum and
        /// is restored to _countSeconds whenever a test stops.
        /// </summary>
        private int TimerMaxValue = 0;
        private int fDataCount = 0;
        /// <summary>
        /// Counts timer ticks since the last query with no verified answer; after three such ticks
        /// the query is sent again.
        /// </summary>
        private int ConnectionChk = 0;
        /// <summary>
        /// Set only by Connected; the start/stop button does nothing until it is true.
        /// </summary>
        private bool connected = false;
        /// <summary>
        /// True while a query has been written and its answer is still awaited; OnTimedEvent checks
        /// for data when this is set and sends a new query when it is clear.
        /// </summary>
        private bool DataSent = false;
        private bool TimerStarted = false;
        private bool ChartNoUpdt = false;
        /// <summary>
        /// Set by SaveReading once at least one reading is stored; FieldTestExit uses it to keep
        /// the CSV and advance the test index, or to delete the empty file.
        /// </summary>
        private bool TestStarted = false;
        private bool TimerStandard = false;
        private bool ContactValChg = false;
        private bool RefCoilErrBool = false;
        /// <summary>
        /// Serial text taken from the connected device name with "DP" removed; it is passed to
        /// MyCsv.OpenFile.
        /// </summary>
        private string StrDpBoxSN = "";
        /// <summary>
        /// Latitude and longitude joined by a comma from the latest fix; it is cleared at each test
        /// start so a fresh fix is taken.
        /// </summary>
        private string GPSLocation = "";
        private string DisplacementUnit = "";
        private string PressureUnit = "";
        private V7Toolbar mToolbar;

        private objXml MyXml;
        private ObjRounding MyRounding;
        private ObjCsv MyCsv;
        private DpModBus MyMod;
        private ObjDmpAlarm MyAlarm;
        private GridDimensioner MyGridDim;
        private InitGMJGrid MyGMJGrid;
        private System.Timers.Timer _timer;
        private IMenu ThisMenu;
        private ObjBatt MyBatt;
        private GestureDetector _gestureDetector;
        private Android.Locations.LocationManager _locMgr;

        private LinearLayout LLSFGrid;
        private LinearLayout LLFieldDmpChart;

        private LinearLayout LLFieldDmp4;
        private ProgressBar ProgBarFieldDmp;
        private TextView TxtDispNearActual;
        private TextView TxtDispFarActual;
        private TextView TxtDisNearInitial;
        private TextView TxtDisFarInitial;
        private TextView TxtPreActual;
        private TextView TxtPreInitial;
        private TextView TxtStopField;
        private ImageView ImgBFieldDmp;

        /// <summary>
        /// Point collections bound as ItemsSource of the two line series; replacing them requires
        /// InitializeChart to run again so the series bind to the new objects.
        /// </summary>
        private ObservableCollection<ChartDataItem> DataNear { get; set; }
        private ObservableCollection<ChartDataItem> DataFar { get; set; }
        private Com.Syncfusion.Charts.SfChart chart;
        private LineSeries LineSeriesNear;
        private LineSeries LineSeriesFar;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The license must be registered before the SfChart in the layout is inflated by
            // SetContentView.
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            SetContentView(Resource.Layout.CTLFieldDmpTestGoodManJack);

            mToolbar = FindViewById<V7Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.back32white);

            MyXml = new objXml();
            MyRounding = new ObjRounding("");
            MyCsv = new ObjCsv();
            MyMod = new DpModBus(this);
            MyAlarm = new ObjDmpAlarm(this, false, MyRounding, MyMod, MyXml, false);
            _gestureDetector = new GestureDetector(this);

            _locMgr = GetSystemService(Context.LocationService) as Android.Locations.LocationManager;


            ProgBarFieldDmp = FindViewById<ProgressBar>(Resource.Id.pgBarFieldDmp);
            TxtDispNearActual = FindViewById<TextView>(Resource.Id.TxtFieldNearActual);
            TxtDispFarActual = FindViewById<TextView>(Resource.Id.TxtFieldFarActual);
            TxtPreActual = FindViewById<TextView>(Resource.Id.TxtFieldPreActual);
            TxtDisNearInitial = FindViewById<TextView>(Resource.Id.TxtFieldNearInitial);
            TxtDisFarInitial = FindViewById<TextView>(Resource.Id.TxtFieldFarInitial);
            TxtPreInitial = FindViewById<TextView>(Resource.Id.TxtFieldPreInitial);
            LLFieldDmp4 = FindViewById<LinearLayout>(Resource.Id.LLFieldDmp4);
            TxtStopField = FindViewById<TextView>(Resource.Id.TxtStopField);
            ImgBFieldDmp = FindViewById<ImageView>(Resource.Id.ImgBFieldDmp);
            LLFieldDmpChart = FindViewById<LinearLayout>(Resource.Id.LLFieldDmpChart);
            LLSFGrid = FindViewById<LinearLayout>(Resource.Id.LLSFGrid);
            chart = FindViewById<Com.Syncfusion.Charts.SfChart>(Resource.Id.TestChart);



            // The progress bar maximum follows the configured test time, so a full bar stands for
            // the whole time.
            TimerMaxValue = MyXml.GetDMPTimer(false, true);
            ProgBarFieldDmp.Max = TimerMaxValue;

            // Failures here are ignored and leave the subtitle empty.
            try
            {
                mToolbar.Subtitle = "Test Id: " + MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true);
            }
            catch (System.Exception)
            {

            }

            // Saves a reading only after a first valid response has arrived (InitialReading false)
            // and the poll timer is running.
            LLFieldDmp4.Click += delegate
            {
                if ((InitialReading != true) && (TimerStarted == true))
                    SaveReading();
            };


            // The button's caption acts as its state: "Start Field Test" starts a test and "Stop
            // Field Test" asks for confirmation to stop. Taps are ignored until a box is
            // connected.
            ImgBFieldDmp.Click += delegate
            {
                try
                {
                    if (connected == true)
                    {
                        switch (TxtStopField.Text)
                        {
                            case ("Start Field Test"):
                                {
                                    StartFieldTestClick();
                                    break;
                                }
                            case ("Stop Field Test"):
                                {
                                    StopFieldTestClick();
                                    break;
                                }
                        }
                    }
                }
                catch (System.Exception)
                {

                }
            };


            // The timer is created disabled with a one-second interval; it is enabled only later,
            // by StartTimer through MyTimer, once a device is connected.
            try
            {
                _timer = new System.Timers.Timer();
                _timer.Interval = 1000;
                _timer.Elapsed += OnTimedEvent;
                _countSeconds = 0;
                _timer.Enabled = false;
                // The collections must exist before InitializeChart, which binds each series to
                // the current DataNear and DataFar.
                this.DataNear = new ObservableCollection<ChartDataItem>();
                this.DataFar = new ObservableCollection<ChartDataItem>();


                // InitMUnitsLabel runs before the grid is built because the grid takes the
                // displacement and pressure unit strings.
                InitializeChart(MyRounding.Axis);
                InitMUnitsLabel();
                MyGridDim = new GridDimensioner(this);
                MyGMJGrid = new InitGMJGrid(this, LLSFGrid, MyGridDim.heightInDp - 325, MyGridDim.widthInDp, 53, MyGridDim.Cellwidth4, DisplacementUnit, PressureUnit);

                this.Window.SetSoftInputMode(SoftInput.AdjustPan);
                // Starts the connection search last, after the chart, grid and timer it relies on
                // are ready.
                GetBtDpBox();
            }
            catch (System.Exception)
            {


            }

        }

        /// <summary>
        /// Location updates are requested again on every resume because OnPause removes them.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            InitGpsPositioning();
        }

        /// <summary>
        /// Requests location updates from the best enabled provider for fine accuracy, at most
        /// every 2000 ms or 1 m of movement. Errors, such as no provider being enabled, are logged
        /// through ObjError.
        /// </summary>
        private void InitGpsPositioning()
        {
            try
            {

                Criteria locationCriteria = new Criteria();
                locationCriteria.Accuracy = Accuracy.Fine;

                string locationProvider = _locMgr.GetBestProvider(locationCriteria, true);

                _locMgr.RequestLocationUpdates(locationProvider, 2000, 1, this);
            }
            catch (System.Exception error)
            {
                ObjError NewError = new ObjError();
                NewError.NewEntry("FieldTestDMP", "InitGpsPositioning", error.Message, error.Source);
            }

        }

        /// <summary>
        /// Stops location updates while the activity is not visible; OnResume requests them again.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            _locMgr.RemoveUpdates(this);
        }

        /// <summary>
        /// Stops polling and closes the socket and its streams when the activity is destroyed.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            StopTimer();
            resetConnection();
        }


        /// <summary>
        /// Keeps only the first fix after each request: it stores "latitude,longitude" and then
        /// removes updates, so a new fix is taken only after InitGpsPositioning runs again.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location location)
        {
            // The worker thread only posts the work; the field update and RemoveUpdates both run
            // on the UI thread.
            System.Threading.Thread thread = new System.Threading.Thread(() =>
                 RunOnUiThread(() =>
                 {
                     try
                     {

                         GPSLocation = location.Latitude + "," + location.Longitude;
                         _locMgr.RemoveUpdates(this);
                     }
                     catch (System.Exception error)
                     {
                         ObjError NewError = new ObjError();
                         NewError.NewEntry("FieldTestDMP", "OnlocationChanged", error.Message, error.Source);
                     }

                 }));
            thread.Start();

        }



        public void OnProviderDisabled(string provider)
        {

        }


        public void OnProviderEnabled(string provider)
        {

        }


        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {

        }


        /// <summary>
        /// Copies the unit names from MyRounding; they are used in the CSV header row, the grid and
        /// the axis titles.
        /// </summary>
        private void InitMUnitsLabel()
        {
            try
            {
                PressureUnit = MyRounding.PressureUnit;
                DisplacementUnit = MyRounding.DisplacementUnit;

            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Resets the countdown to the test time, shows the hourglass, and sends the program
        /// selection if MyMod reports it is not yet selected. It then enables the one-second poll
        /// timer.
        /// </summary>
        private void StartTimer()
        {
            try
            {
                _countSeconds = TimerMaxValue;

                // When a program is already selected, only the hourglass mode differs and nothing
                // is written to the socket.
                if (MyMod.CR300ProgSel)
                {
                    MyMod.hGlassShow(3);
                }
                else
                {
                    MyMod.hGlassShow(2);
                    MyMod.SelectCR300Prog(btSocket);
                }

                MyTimer(1000);
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Begins a new test: it switches the button to Stop, clears the chart, grid and GPS fix,
        /// and opens a new CSV with a header row and a units row. It resets the polling flags and
        /// InitialReading so the next valid response becomes the new initial reading, then restarts
        /// polling.
        /// </summary>
        private void StartFieldTestClick()
        {
            try
            {
                TxtStopField.Text = "Stop Field Test";
                ImgBFieldDmp.SetImageResource(Resource.Drawable.ic_stop);

                ProgBarFieldDmp.Progress = TimerMaxValue;
                GPSLocation = "";
                // Asks for a new fix so the location reflects where this test is run.
                InitGpsPositioning();

                // Series are cleared before InitializeChart adds the near and far series again;
                // without this each start would add two more series.
                this.chart.Series.Clear();
                DataNear = new ObservableCollection<ChartDataItem>();
                DataFar = new ObservableCollection<ChartDataItem>();

                MyGMJGrid.ClearDataGrid();


                // Rebinds the series to the collections created just above.
                InitializeChart(MyRounding.Axis);

                // Each write passes the test ID name again, so the file name depends on the
                // selected DP and probe at that moment.
                MyCsv.OpenFile("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), StrDpBoxSN);
                MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), "Timestamp;Displacement Near;Displacement Far;Pressure");
                MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), "yyyy-MM-dd HH:mm:ss;" + DisplacementUnit + ";" + DisplacementUnit + ";" + PressureUnit);
                DataSent = false;
                ConnectionChk = 0;
                // Clearing DataSent and ConnectionChk makes the first tick after the restart send
                // a new query instead of waiting on an old one.
                InitialReading = true;

                TimerMaxValue = _countSeconds;


                // StartTimer sets _countSeconds back to TimerMaxValue.
                StartTimer();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Asks for confirmation first; only the positive button calls StopFieldTest, and the
        /// negative button leaves the test running.
        /// </summary>
        private void StopFieldTestClick()
        {
            try
            {

                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                alert.SetMessage("This will End the Current Field Test");
                alert.SetPositiveButton("End Field Test", (senderAlert, args) =>
                {

                    StopFieldTest();
                });

                alert.SetNegativeButton("Continue Field Test", (senderAlert, args) =>
                {

                });
                alert.Create().Show();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Ends the test but keeps the activity: FieldTestExit(false) handles the CSV and test
        /// index, then the UI returns to the Start state with an empty chart, zeroed readouts and
        /// the progress bar refilled.
        /// </summary>
        private void StopFieldTest()
        {
            try
            {
                StopTimer();
                // Called after StopTimer and with false, so the file is kept or deleted without
                // leaving the activity.
                FieldTestExit(false);

                TxtStopField.Text = "Start Field Test";
                ImgBFieldDmp.SetImageResource(Resource.Drawable.ic_play_1);

                // A new series collection drops the old series before InitializeChart adds fresh
                // ones bound to the new empty collections.
                this.chart.Series = new ChartSeriesCollection();
                this.DataNear = new ObservableCollection<ChartDataItem>();
                this.DataFar = new ObservableCollection<ChartDataItem>();

                InitializeChart(MyRounding.Axis);

                DisplayFieldId();

                ReInitNumDIsplay();

                FirstReading = true;
                TestStarted = false;
                TimerStandard = false;
                ContactValChg = false;
                // The bar and counter go back to the full test time, ready for the next start.
                ProgBarFieldDmp.Progress = TimerMaxValue;
                _countSeconds = TimerMaxValue;
                MyMod.Symbole = "";
            }
            catch (System.Exception)
            {

            }
        }



        /// <summary>
        /// Clears the grid and sets all six readouts back to the zero pattern shown before any
        /// data.
        /// </summary>
        private void ReInitNumDIsplay()
        {
            try
            {
                MyGMJGrid.ClearDataGrid();
                TxtDisNearInitial.Text = "00.000";
                TxtDispNearActual.Text = "00.000";
                TxtDisFarInitial.Text = "00.000";
                TxtDispFarActual.Text = "00.000";
                TxtPreInitial.Text = "00.000";
                TxtPreActual.Text = "00.000";
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Passes the box battery value held by MyMod to the battery display. Before Connected has
        /// created MyBatt, the call throws and the exception is ignored.
        /// </summary>
        private void UpdateDPBoxBatt()
        {
            try
            {
                MyBatt.BattLevel(MyMod.DPBoxBatt);
            }
            catch (System.Exception)
            {

            }
        }

        private void DisplayFieldId()
        {
            try
            {

                mToolbar.Subtitle = "Test Id:" + MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true);
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Sets up legend, axes, two line series and zoom on the chart. AxisOrder "0" puts
        /// displacement on the primary axis and pressure on the secondary axis; any other value
        /// swaps them, matching the point order UpdateChart uses.
        /// </summary>
        private void InitializeChart(string AxisOrder)
        {
            try
            {
                chart.SetBackgroundColor(Color.White);

                chart.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;
                chart.Legend.DockPosition = ChartDock.Bottom;
                chart.Legend.ToggleSeriesVisibility = true;
                chart.Legend.LabelStyle.TextSize = 15;
                chart.Legend.LabelStyle.TextColor = Color.ParseColor("#000000");

                NumericalAxis primaryAxis = new NumericalAxis();
                NumericalAxis secondaryAxis = new NumericalAxis();
                // Only the titles differ between the branches; the same two axis objects are
                // assigned in both.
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


                LineSeriesNear = Gbl.InitLineSeries("", "xValue", "yValue", "#003c6f", "#FEBE17", "#003c6f", false);


                LineSeriesNear.LegendIcon = ChartLegendIcon.SeriesType;

                // The series shows whatever collection DataNear refers to at this moment; a later
                // reassignment of DataNear is not seen until this method runs again.
                LineSeriesNear.ItemsSource = DataNear;
                chart.Series.Add(LineSeriesNear);


                LineSeriesFar = Gbl.InitLineSeries("", "xValue", "yValue", "#800080", "#FEBE17", "#800080", false);


                LineSeriesFar.LegendIcon = ChartLegendIcon.SeriesType;

                LineSeriesFar.ItemsSource = DataFar;
                chart.Series.Add(LineSeriesFar);





                ChartZoomPanBehavior zoomPanBehavior = new ChartZoomPanBehavior();
                zoomPanBehavior.SelectionZoomingEnabled = true;
                zoomPanBehavior.ZoomingEnabled = true;
                // Behaviors are cleared first so repeated calls keep a single zoom and pan
                // behavior.
                chart.Behaviors.Clear();
                chart.Behaviors.Add(zoomPanBehavior);
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Takes an interval in milliseconds despite its parameter name, so StartTimer's 1000 means
        /// one tick per second. It also marks the timer as started for the save tap.
        /// </summary>
        private void MyTimer(double Seconds)
        {
            try
            {
                _timer.Interval = Seconds;
                _timer.Enabled = true;
                TimerStarted = true;
            }
            catch (System.Exception)
            {

            }

        }

        /// <summary>
        /// Clears TimerStarted first so taps on the readout panel stop saving even if stopping the
        /// timer fails.
        /// </summary>
        private void StopTimer()
        {
            try
            {
                TimerStarted = false;
                _timer.Stop();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Runs on the UI thread once a box is found: it creates the battery display on the stored
        /// menu, marks the link as connected, opens the CSV with its two header rows and starts
        /// polling right away.
        /// </summary>
        private void Connected()
        {
            try
            {
                // ObjBatt is given whatever menu OnCreateOptionsMenu has stored by now.
                MyBatt = new ObjBatt(ThisMenu, this);
                connected = true;
                MyMod.hGlassHide();

                MyCsv.OpenFile("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), StrDpBoxSN);
                MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), "Timestamp;Displacement Near;Displacement Far;Pressure");
                MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), "yyyy-MM-dd HH:mm:ss;" + DisplacementUnit + ";" + DisplacementUnit + ";" + PressureUnit);
                // Polling starts on connection, so live values show before a test is started.
                StartTimer();
            }
            catch (System.Exception)
            {

            }
        }


        /// <summary>
        /// Hides the hourglass, marks the link as down and offers "Try Again", which runs the whole
        /// search again through GetBtDpBox.
        /// </summary>
        private void NoDeviceFound()
        {
            try
            {
                MyMod.hGlassHide();
                connected = false;

                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                alert.SetMessage("No DP BOX found");
                alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {

                });

                alert.SetNegativeButton("Try Again", (senderAlert, args) =>
                {
                    GetBtDpBox();


                });
                alert.Create().Show();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Shows the hourglass and moves the Bluetooth work to a pool thread, so enabling the
        /// adapter and blocking socket connects do not freeze the UI.
        /// </summary>
        private void GetBtDpBox()
        {
            try
            {
                MyMod.hGlassShow(1);
                mBTA = BluetoothAdapter.DefaultAdapter;

                ThreadPool.QueueUserWorkItem(o => ToggleBlueTooth());

            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Runs on a pool thread: it turns the adapter on if needed, then searches. Any exception
        /// here is reported as no device found, on the UI thread.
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
            catch (System.Exception)
            {
                RunOnUiThread(() => NoDeviceFound());
            }
        }

        /// <summary>
        /// Tries GetBTDevice up to four times until it returns a "name-address" result. On success
        /// it takes the name part as the serial and calls Connected on the UI thread; otherwise it
        /// shows NoDeviceFound.
        /// </summary>
        private void GetBTDeviceChoice()
        {
            try
            {
                string Result = "";
                var NbrTry = 0;
                // Loop trace: the result starts empty, so at least one try is made; each "No
                // Device Found" adds a try, and after the fourth try (NbrTry = 4) the loop ends.
                while ((Result == "No Device Found" | Result == "") && NbrTry < 4)
                {
                    Result = GetBTDevice();
                    NbrTry += 1;
                }

                if (Result != "No Device Found" & Result != "")
                {
                    RunOnUiThread(() =>
                    {
                        // The result is name, "-", then address, so cutting at the last '-' keeps
                        // the name. A device named DP12 gives "DP12", and removing "DP" leaves
                        // "12".
                        string[] seg = { Result.Remove(Result.LastIndexOf('-')) };
                        StrDpBoxSN = seg[0].Replace("DP", "");
                        Connected();
                    });


                }
                else
                {
                    Result = "No Device Found";
                    RunOnUiThread(() =>
                    {
                        NoDeviceFound();
                    });


                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Writes the buffer to the current socket's output stream; write failures are ignored, and
        /// OnTimedEvent sends the query again after three ticks with no answer.
        /// </summary>
        private void writeData(byte[] msgBuffer)
        {
            try
            {
                outStream = btSocket.OutputStream;
                outStream.Write(msgBuffer, 0, msgBuffer.Length);
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Posts the grid update to the UI thread and scrolls so the newest row stays visible.
        /// </summary>
        private void UpdateGrid(string Timestamp, string Near, string Far, string Pressure)
        {
            try
            {
                RunOnUiThread(() =>
                {
                    MyGMJGrid.AddLine(Timestamp, Near, Far, Pressure);
                    MyGMJGrid.ScrollToBottom();
                });
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Stores the values MyMod holds at the moment of the tap: a semicolon-separated CSV row
        /// with the current time, a grid row and a chart point each. It then marks the test as
        /// having data and sounds a short tone as confirmation.
        /// </summary>
        private void SaveReading()
        {

            try
            {
                var Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var Near = MyMod.Near;
                var Far = MyMod.Far;
                var Pressure = MyMod.PressureReading;

                // Column order matches the header written at start: timestamp, near, far,
                // pressure.
                MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), Timestamp + ";" + Near + ";" + Far + ";" + Pressure);
                UpdateGrid(Timestamp, Near.ToString(), Far.ToString(), Pressure.ToString());
                UpdateChart(Near, Far, Pressure);
                // From now on, FieldTestExit keeps the file and advances the test index.
                TestStarted = true;
                ToneGenerator();
            }
            catch (System.Exception e)
            {
                var m = e.Message;
            }

        }

        /// <summary>
        /// Plays a 200 ms alert tone at volume 80 on the alarm stream and releases the generator
        /// after the same delay, so each save uses its own generator.
        /// </summary>
        private void ToneGenerator()
        {
            try
            {
                ToneGenerator toneGen1 = new ToneGenerator(Android.Media.Stream.Alarm, 80);
                toneGen1.StartTone(Android.Media.Tone.CdmaAlertCallGuard, 200);
                // Release is delayed by the tone length so the tone is not cut short.
                System.Threading.Tasks.Task.Delay(200).ContinueWith(t => toneGen1.Release());
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Goes through the bonded devices and connects to the first one whose name contains "DP"
        /// and whose Connect returns 1. It returns "name-address" for that device, or "No Device
        /// Found" if there is none or an error occurs.
        /// </summary>
        private string GetBTDevice()
        {
            try
            {
                ICollection<BluetoothDevice> pairedDevices;
                var TryConnect = 1;
                string Result = "No Device Found";

                pairedDevices = mBTA.BondedDevices;

                Java.Lang.Thread.Sleep(200);

                // After a successful connect TryConnect becomes 0, so later devices fail the name
                // test before Connect is called and the open socket is not replaced.
                foreach (BluetoothDevice device in pairedDevices)
                {
                    if ((device.Name != null && device.Name.Contains("DP") & TryConnect == 1) && (Connect(device.Address) == 1))
                    {
                        TryConnect = 0;
                        Result = device.Name + "-" + device.Address;
                    }
                }

                return Result;
            }
            catch (System.Exception)
            {
                return "No Device Found";
            }

        }

        /// <summary>
        /// Closes any existing socket and streams, then opens an RFCOMM socket to the given address
        /// with the fixed UUID. It returns 1 on success and 0 on any exception.
        /// </summary>
        public int Connect(string DPaddress)
        {
            try
            {
                // Resetting first means each attempt replaces the previous socket.
                resetConnection();
                mBTA = null; device = null; inStream = null; btSocket = null; outStream = null;

                mBTA = BluetoothAdapter.DefaultAdapter;
                device = mBTA.GetRemoteDevice(DPaddress);
                mBTA.CancelDiscovery();

                // Discovery is cancelled just before, as a blocking Connect is done while no
                // discovery is running.
                btSocket = device.CreateRfcommSocketToServiceRecord(MY_UUID);
                btSocket.Connect();

                return 1;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Closes the input stream, output stream and socket in that order, nulling each one; the
        /// first exception stops the rest.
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
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Fires on a timer thread every interval; all its work is posted to the UI thread because
        /// it touches views and the shared flags.
        /// </summary>
        private void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Each tick either checks for an answer or sends a query. On success the answer is
                // checked and a new query sent in the same tick, so data refreshes about once per
                // second. Without an answer, a tick sends, three ticks check, and the fourth tick
                // resets and sends again.
                RunOnUiThread(() =>
                {
                    try
                    {
                    // The view and alarm update only when data is verified, chart updates are not
                    // blocked and MyMod does not flag the values as invalid.
                    if (DataSent)
                    {
                        ConnectionChk++;
                        if (MyMod.VerifyIncomingData(btSocket))
                        {
                            if ((ChartNoUpdt != true) && (MyMod.NoValidData != true))
                            {
                                MyAlarm.AlarmCheck(false);
                                UpDateView();
                                InitialReading = false;
                            }
                            fDataCount = 0;
                            ConnectionChk = 0;
                            DataSent = false;
                        }
                        // Three checks with no verified data give up on the query, so the block
                        // below sends it again in this same tick.
                        if (ConnectionChk > 2)
                        {
                            ConnectionChk = 0;
                            DataSent = false;
                        }
                    }

                    // When MyMod is not yet ready for readings, the tick sends the program
                    // selection instead of the query, and retries later by the same rules.
                    if (!DataSent)
                    {
                        fDataCount = fDataCount + 1;
                        fDataCount = 0;
                        // The query bytes are a fixed frame written as is.
                        if (MyMod.GetReadings == true)
                        {
                            //send query string to the BT serial socket    
                            byte[] msgBuffer = new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x14, 0x45, 0xC5 };
                            writeData(msgBuffer);
                        }
                        else
                        {
                            MyMod.SelectCR300Prog(btSocket);
                        }
                        DataSent = true;
                    }
                    // A garbage collection is forced on every tick.
                    GC.Collect();
                    }
                    catch (System.Exception)
                    {

                    }
                });
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Shows the latest values from MyMod in the "Actual" fields and, while InitialReading is
        /// still true, copies them to the "Initial" fields. OnTimedEvent clears that flag right
        /// after this call, so the initial values come from the first valid response only.
        /// </summary>
        private void UpDateView()
        {
            try
            {
                TxtDispNearActual.Text = MyMod.Near.ToString();
                TxtDispFarActual.Text = MyMod.Far.ToString();
                TxtPreActual.Text = MyMod.PressureReading.ToString();

                // Only the first valid response after a start reaches this branch.
                if (InitialReading == true)
                {
                    TxtDisNearInitial.Text = MyMod.Near.ToString();
                    TxtDisFarInitial.Text = MyMod.Far.ToString();
                    TxtPreInitial.Text = MyMod.PressureReading.ToString();
                }
                UpdateDPBoxBatt();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Adds one point to each series in the same axis order InitializeChart used: with Axis "0"
        /// a point is (displacement, pressure); otherwise it is (pressure, displacement).
        /// </summary>
        private void UpdateChart(float Near, float Far, float Pressure)
        {
            try
            {
                // Reading MyRounding.Axis here keeps point order in step with the axis titles.
                if (MyRounding.Axis == "0")
                {
                    DataNear.Add(new ChartDataItem(Near, Pressure));
                    DataFar.Add(new ChartDataItem(Far, Pressure));
                }
                else
                {
                    DataNear.Add(new ChartDataItem(Pressure, Near));
                    DataFar.Add(new ChartDataItem(Pressure, Far));
                }
                UpdateDPBoxBatt();
            }
            catch (System.Exception e)
            {
                var m = e.Message;
            }
        }

        /// <summary>
        /// Handles the toolbar back arrow: with no test running it exits at once; during a test it
        /// asks first. Other items go to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {

                    case Android.Resource.Id.Home:
                        // The button caption shows whether a test is running.
                        if (TxtStopField.Text == "Start Field Test")
                        {
                            FieldTestExit();
                        }
                        else
                        {
                            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                            alert.SetMessage("This will End the Current FieldTest");
                            alert.SetPositiveButton("End FieldTest", (senderAlert, args) =>
                            {
                                FieldTestExit();
                            });

                            alert.SetNegativeButton("Continue FieldTest", (senderAlert, args) =>
                            {

                            });
                            alert.Create().Show();
                        }


                        return true;

                    default:
                        return base.OnOptionsItemSelected(item);
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }



        /// <summary>
        /// Stops polling, then keeps the CSV and advances the field test index if a reading was
        /// saved, or deletes this test's CSV if none was. With ExitActivity true it also drops the
        /// helpers and shows a dialog whose OK closes the socket, stops the timer and returns to
        /// TestMain.
        /// </summary>
        private void FieldTestExit(bool ExitActivity = true)
        {
            try
            {
                StopTimer();

                // The index is advanced only for tests with saved data, so an empty test's ID is
                // used again.
                if (TestStarted == true)
                {
                    MyXml.IncrementFieldTestIndex(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe());
                    TestStarted = false;
                }
                else
                {
                    try
                    {
                        // The path is built from the test ID name and MyCsv.StrDateNTime with
                        // colons removed.
                        File.Delete(Android.App.Application.Context.GetExternalFilesDir("").AbsolutePath + "/DpBoxFiles/ReadOut/Field/"
                            + MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true) + "_" + MyCsv.StrDateNTime.Replace(":", "") + ".csv");
                    }
                    catch (System.Exception)
                    {

                    }

                }
                GC.Collect();

                // StopFieldTest passes false to keep the activity, so this part runs only from the
                // back-arrow path.
                if (ExitActivity == true)
                {

                    MyXml = null;
                    MyCsv = null;
                    MyMod = null;
                    MyRounding = null;
                    MyAlarm = null;
                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                    alert.SetMessage(Resource.String.msgBluetoothIssue);
                    alert.SetPositiveButton("OK", (senderAlert, args) =>
                    {
                        try
                        {
                            btSocket.Close();
                        }
                        catch (System.Exception)
                        {

                        }

                        // The timer is stopped again here because the dialog can be confirmed some
                        // time after StopTimer ran.
                        _timer.Stop();
                        _timer.Enabled = false;

                        this.StartActivity(new Intent(this, typeof(TestMain)));
                        this.Finish();
                    });

                    alert.Create().Show();

                }

            }
            catch (System.Exception)
            {

            }

        }


        /// <summary>
        /// Touches are first dispatched to the views as usual, then passed to the gesture detector,
        /// whose result is returned.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            base.DispatchTouchEvent(ev);
            return this._gestureDetector.OnTouchEvent(ev);
        }

        public bool OnDown(MotionEvent e)
        {
            return false;
        }


        /// <summary>
        /// A mostly horizontal fling switches between the chart and the grid. It needs more than
        /// 550 px horizontally and less than 300 px vertically. With two panels, a fling in either
        /// direction switches to the other one.
        /// </summary>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            try
            {
                float deltaX = e1.GetX() - e2.GetX();
                var deltaXAbs = System.Math.Abs(deltaX);

                // Both coordinates are made absolute before subtracting, and the result is made
                // absolute again.
                var deltaYAbs = System.Math.Abs(System.Math.Abs(e1.GetY()) - System.Math.Abs(e2.GetY()));
                if ((deltaYAbs < 300) && (deltaXAbs > 550))
                {
                    if (deltaX > 0)
                    {

                        ScreenPosition += 1;

                    }
                    else
                    {
                        ScreenPosition -= 1;
                    }
                    // Wrap trace: at 0 a left-to-right fling gives -1, which becomes 1; at 1 a
                    // right-to-left fling gives 2, which becomes 0.
                    if (ScreenPosition == -1)
                        ScreenPosition = 1;
                    if (ScreenPosition == 2)
                        ScreenPosition = 0;

                    LLFieldDmpChart.Visibility = ViewStates.Gone;
                    LLSFGrid.Visibility = ViewStates.Gone;

                    switch (ScreenPosition)
                    {
                        case (0):
                            {
                                LLFieldDmpChart.Visibility = ViewStates.Visible;
                                break;
                            }
                        case (1):
                            {
                                LLSFGrid.Visibility = ViewStates.Visible;
                                break;
                            }
                    }

                }
                return true;
            }
            catch (System.Exception)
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
        /// A tap while the grid is shown calls the grid's Zoom; false is returned so the tap is not
        /// marked as handled.
        /// </summary>
        public bool OnSingleTapUp(MotionEvent e)
        {
            if (LLSFGrid.Visibility == ViewStates.Visible)
            {
                MyGMJGrid.Zoom();
            }

            return false;
        }



        /// <summary>
        /// The hardware back button does nothing; leaving goes through the toolbar arrow, so an
        /// open test is ended through FieldTestExit.
        /// </summary>
        public override void OnBackPressed()
        {

        }


        /// <summary>
        /// Only stores the menu for ObjBatt, which Connected creates later; no items are inflated
        /// here.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            ThisMenu = menu;
            return true;

        }

    }
}
