/*
 * Runs a timed field test against a paired Bluetooth device whose name contains "DP", logging
 * pressure and three displacement channels to a CSV file, two grids and two charts. OnCreate wires
 * the views and starts a thread-pool search for the device; once a socket connects, Connected
 * opens the CSV and starts a one-second System.Timers.Timer. Each tick is handled on the UI
 * thread. It advances the elapsed clock and the countdown, and takes a reading when the countdown
 * completes. It also alternates between sending a request and checking for a response through
 * MyMod. MyMod is the shared store for live readings, the Old* snapshot of the last reading and
 * the pending CSV symbol, while flags such as TestStarted, FirstReading, TimerStarted and
 * TimerStandard tie the buttons, the timer and the exit path together.
 */
using System;
using Android.App;
using Android.Bluetooth;
using Android.OS;
using Android.Widget;
using Android.Support.V7.App;
using Android.Graphics;
using Android.Views;
using Syncfusion.Licensing;
using System.Timers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.Runtime;
using Android.Locations;
using Android.Content;
using Android.Views.InputMethods;
using Android.Media;
using System.Threading;
using Android.Support.V4.Content;
using Com.Syncfusion.Charts;
using AlertDialog = Android.App.AlertDialog;

namespace DpBoxReader
{
    [Activity(Label = "FieldTest DMP", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/MyTheme")]


    public class FieldTestDMP : AppCompatActivity, GestureDetector.IOnGestureListener, ILocationListener
    {
        #region VariableDeclaration
        /// <summary>
        /// Reassigned both in GetBtDpBox and on every Connect call, so it always refers to the
        /// default adapter of the latest attempt.
        /// </summary>
        private BluetoothAdapter mBTA = null;
        private BluetoothDevice device;
        /// <summary>
        /// Created by Connect and closed by resetConnection; writeData and the MyMod calls in the
        /// tick read and write through it.
        /// </summary>
        private BluetoothSocket btSocket = null;
        private System.IO.Stream outStream;
        private System.IO.Stream inStream;
        /// <summary>
        /// Set true only by Connected and false by NoDeviceFound; the start/stop image ignores
        /// clicks until it is true.
        /// </summary>
        private bool connected = false;
        /// <summary>
        /// Tick state: true after a request has gone out and a response is awaited, false when the
        /// next tick should send a request.
        /// </summary>
        private bool DataSent = false;
        /// <summary>
        /// Allows the "Save Current Readings as Initial Values?" prompt once per test;
        /// StartFieldTestClick re-arms it.
        /// </summary>
        private bool InitialReading = true;
        /// <summary>
        /// While true, an unmarked TakeReading only snapshots and shows the values, because no
        /// earlier reading is pending to be written to the CSV.
        /// </summary>
        private bool FirstReading = true;
        /// <summary>
        /// Set by every TakeReading; FieldTestExit uses it to choose between finishing the CSV and
        /// deleting it.
        /// </summary>
        private bool TestStarted;
        private string DisplacementUnit;
        private string PressureUnit;
        /// <summary>
        /// Elapsed time as "HH:MM:SS", copied from the clock text on each valid response and stored
        /// with the next snapshot.
        /// </summary>
        private string TimeStamp = "00:00:00";
        /// <summary>
        /// Device name with everything from its last '-' removed and every "DP" stripped; passed to
        /// MyCsv.OpenFile.
        /// </summary>
        private string StrDpBoxSN = "";
        /// <summary>
        /// Counts valid responses in a row whose reference-coil value is NaN; after 60 of them
        /// every further one sounds an alarm tone.
        /// </summary>
        private int RefCoilErrTimer = 0;
        /// <summary>
        /// Current page 0 to 3, moved by horizontal flings and wrapped at both ends.
        /// </summary>
        private int ScreenPosition;
        /// <summary>
        /// Countdown progress. While it equals TimerMaxValue the countdown is parked; TimerClick
        /// sets it to 0 to start counting up.
        /// </summary>
        private int _countSeconds = 0;
        /// <summary>
        /// Countdown length in ticks, read from MyXml.GetDMPTimer; which of the two durations is
        /// used depends on TimerStandard.
        /// </summary>
        private int TimerMaxValue;
        private int fDataCount = 0;
        /// <summary>
        /// Number of ticks spent waiting for a response; above 2, the request is sent again.
        /// </summary>
        private int ConnectionChk = 0;
        /// <summary>
        /// True while the countdown runs; it selects the Start or Stop branch of TimerClick.
        /// </summary>
        private bool TimerStarted = false;
        private List<List<float>> DataPoint;
        /// <summary>
        /// When true, valid responses are still acknowledged but do not update the alarm, the view
        /// or the reference-coil checks.
        /// </summary>
        private bool ChartNoUpdt = false;
        /// <summary>
        /// False for the duration read with GetDMPTimer(false, true), true for GetDMPTimer(false,
        /// false); set only through SetTimer.
        /// </summary>
        private bool TimerStandard;
        /// <summary>
        /// Passed to MyCsv.UpdateCalContactValue with the contact value, then cleared after each
        /// update.
        /// </summary>
        private bool ContactValChg;
        /// <summary>
        /// "latitude,longitude" of the first fix after each location request; empty until one
        /// arrives.
        /// </summary>
        private string GPSLocation = "";
        List<List<float>> DtPntD1;
        List<List<float>> DtPntD2;
        List<List<float>> DtPntD3;
        private Android.Support.V7.Widget.Toolbar mToolbar;
        private objXml MyXml;
        private ObjRounding MyRounding;
        private ObjCsv MyCsv;
        private DpModBus MyMod;
        private ObjDmpAlarm MyAlarm;
        private GridDimensioner MyGridDim;
        /// <summary>
        /// Grid of marked readings only (filled by UpdateGrid); MyDmpGridAll below holds every
        /// reading, and its rows can carry a symbol.
        /// </summary>
        private InitDMPGridAllI MyDmpGrid;
        private InitDMPGridAllI MyDmpGridAll;
        private bool RefCoilErrBool;
        /// <summary>
        /// Elapsed fires on a thread-pool thread, so OnTimedEvent posts all of its work to the UI
        /// thread.
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// Captured in OnCreateOptionsMenu and handed to ObjBatt when the device connects.
        /// </summary>
        private IMenu ThisMenu;
        private ObjBatt MyBatt;
        private GestureDetector _gestureDetector;
        private LocationManager _locMgr;

        RelativeLayout TimerClick;
        LinearLayout LLSFGrid;
        LinearLayout LLSFGridAll;
        LinearLayout LLbContact;
        LinearLayout LLFieldDmpChart;
        LinearLayout LLFieldDmpGrid;
        LinearLayout LLFieldDmpChartExt;
        LinearLayout LLFieldDmpGridAll;
        ProgressBar ProgBarFieldDmp;
        TextView TxtDispActual;
        TextView TxtPreActual;
        TextView TxtDisInitial;
        TextView TxtPreInitial;
        TextView TxtProbField;
        TextView TxtProbFieldB;
        TextView TxtGridPressureULabel;
        TextView TxtGridDisplacementULabel;
        TextView TxtGridAllPressureULabel;
        TextView TxtGridAllDisplacementULabel;
        TextView TxtD1UBLabel;
        TextView TxtD2UBLabel;
        TextView TxtD3UBLabel;
        TextView TxtContactULabel;
        TextView TxtD1b;
        TextView TxtD2b;
        TextView TxtD3b;
        TextView TxtD1bini;
        TextView TxtD2bini;
        TextView TxtD3bini;
        TextView TxtbTime;
        TextView TxtStopField;
        TextView TxtTitle;
        TextView TxtBtMsgCntr;
        EditText eTxtContactVal;
        ImageView ImgBFieldDmp;
        ImageView ImgFieldSwitch;
        /// <summary>
        /// Shows average displacement against pressure; ChartExt shows D1, D2 and D3 against
        /// pressure.
        /// </summary>
        private SfChart chart;
        private SfChart ChartExt;
        private LineSeries lineSeries1;
        private LineSeries D1;
        private LineSeries D2;
        private LineSeries D3;
        /// <summary>
        /// Bound as ItemsSource of the chart series. Series keep the collection they were bound to,
        /// so after these are replaced the series must be rebuilt to show new points.
        /// </summary>
        private ObservableCollection<ChartDataItem> Data { get; set; }
        private ObservableCollection<ChartDataItem> DataD1 { get; set; }
        private ObservableCollection<ChartDataItem> DataD2 { get; set; }
        private ObservableCollection<ChartDataItem> DataD3 { get; set; }
        #endregion

        #region Called Events
        /// <summary>
        /// Builds the screen, the helpers, the timer, the charts and the grids, then starts the
        /// Bluetooth search. Nothing is polled until a device connects.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Registers the chart library license before SetContentView inflates the layout that
            // holds the SfChart views.
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            SetContentView(Resource.Layout.FieldTestDMP);
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.Maintoolbar);
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.action_bar_home);
            MyXml = new objXml();
            MyRounding = new ObjRounding("");
            MyCsv = new ObjCsv();
            // MyMod holds the live readings, the Old* snapshot and the pending symbol, and it
            // sends or verifies traffic on the socket.
            MyMod = new DpModBus(this);

            // The alarm shares the same rounding, MyMod and XML objects, so it checks the readings
            // that MyMod has just parsed.
            MyAlarm = new ObjDmpAlarm(this, false, MyRounding, MyMod, MyXml, false);
            DataPoint = new List<List<float>>();
            DtPntD1 = new List<List<float>>();
            DtPntD2 = new List<List<float>>();
            DtPntD3 = new List<List<float>>();
            _gestureDetector = new GestureDetector(this);
            _locMgr = GetSystemService("location") as LocationManager;
            ImgFieldSwitch = FindViewById<ImageView>(Resource.Id.imageViewFieldSwitch);
            ProgBarFieldDmp = FindViewById<ProgressBar>(Resource.Id.progressBarFieldDmp);
            TxtDispActual = FindViewById<TextView>(Resource.Id.eTxtDispActual);
            TxtPreActual = FindViewById<TextView>(Resource.Id.eTxtpreActual);
            TxtDisInitial = FindViewById<TextView>(Resource.Id.eTxtDispToContact);
            TxtPreInitial = FindViewById<TextView>(Resource.Id.eTxtPreToContact);
            TxtProbField = FindViewById<TextView>(Resource.Id.TxtProbField);
            TxtProbFieldB = FindViewById<TextView>(Resource.Id.TxtProbFieldB);
            TxtD1b = FindViewById<TextView>(Resource.Id.TxtD1b);
            TxtD2b = FindViewById<TextView>(Resource.Id.TxtD2b);
            TxtD3b = FindViewById<TextView>(Resource.Id.TxtD3b);
            TxtD1bini = FindViewById<TextView>(Resource.Id.TxtD1bini);
            TxtD2bini = FindViewById<TextView>(Resource.Id.TxtD2bini);
            TxtD3bini = FindViewById<TextView>(Resource.Id.TxtD3bini);
            TxtbTime = FindViewById<TextView>(Resource.Id.TxtbTime);
            TxtStopField = FindViewById<TextView>(Resource.Id.TxtStopField);
            TxtBtMsgCntr = FindViewById<TextView>(Resource.Id.TxtBtMsgCntr);
            TxtTitle = FindViewById<TextView>(Resource.Id.textttitle);
            eTxtContactVal = FindViewById<EditText>(Resource.Id.eTxtContactVal);
            ImgBFieldDmp = FindViewById<ImageView>(Resource.Id.imageViewBFieldDmp);
            TimerClick = FindViewById<RelativeLayout>(Resource.Id.TimerClick);
            LLbContact = FindViewById<LinearLayout>(Resource.Id.LLbContact);
            LLFieldDmpChart = FindViewById<LinearLayout>(Resource.Id.LLFieldDmpChart);
            LLFieldDmpGrid = FindViewById<LinearLayout>(Resource.Id.LLFieldDmpGrid);
            LLSFGrid = FindViewById<LinearLayout>(Resource.Id.LLSFGrid);
            LLSFGridAll = FindViewById<LinearLayout>(Resource.Id.LLSFGridAll);
            LLFieldDmpChartExt = FindViewById<LinearLayout>(Resource.Id.LLFieldDmpChartExt);
            LLFieldDmpGridAll = FindViewById<LinearLayout>(Resource.Id.LLFieldDmpGridAll);
            chart = FindViewById<SfChart>(Resource.Id.fieldtestschart);
            ChartExt = FindViewById<SfChart>(Resource.Id.fieldtestschartExt);
            TxtGridPressureULabel = FindViewById<TextView>(Resource.Id.TxtGridPressureULabel);
            TxtGridDisplacementULabel = FindViewById<TextView>(Resource.Id.TxtGridDisplacementULabel);
            TxtGridAllPressureULabel = FindViewById<TextView>(Resource.Id.TxtGridAllPressureULabel);
            TxtGridAllDisplacementULabel = FindViewById<TextView>(Resource.Id.TxtGridAllDisplacementULabel);
            TxtD1UBLabel = FindViewById<TextView>(Resource.Id.TxtD1UBLabel);
            TxtD2UBLabel = FindViewById<TextView>(Resource.Id.TxtD2UBLabel);
            TxtD3UBLabel = FindViewById<TextView>(Resource.Id.TxtD3UBLabel);
            TxtContactULabel = FindViewById<TextView>(Resource.Id.textViewContactULabel);
            // These are the same arguments SetTimer uses for the non-standard mode, so the screen
            // opens in that mode with a full progress bar.
            TimerMaxValue = MyXml.GetDMPTimer(false, true);
            TxtProbField.Text = TimerMaxValue.ToString();
            ProgBarFieldDmp.Max = TimerMaxValue;

            try
            {
                // If the test ID cannot be built, the exception is swallowed and the subtitle
                // stays unset.
                mToolbar.Subtitle = "Test Id: " + MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true);
            }
            catch (System.Exception)
            {
                //Empty Catch
            }

            // Works only while a test runs in non-standard mode. It marks the latest all-readings
            // row as the contact ("C"), enables manual editing of the contact value and switches
            // to the standard duration. SetTimer then parks the countdown, so Start must be
            // pressed again. Only StopFieldTest switches back.
            ImgFieldSwitch.Click += delegate (object e, System.EventArgs f)
            {
                try
                {
                    if ((!TimerStandard) && TestStarted)
                    {
                        eTxtContactVal.Enabled = true;
                        ContactValChg = true;
                        TakeReading("C");
                        TimerStandard = true;
                        SetTimer(TimerStandard);
                    }
                }
                catch (System.Exception)
                {
                    //Empty Catch
                }
            };
            // Acts only while a test is running. Start records the live values as initial values,
            // takes an unmarked reading and lets the countdown run from 0. Stop marks the latest
            // reading with "*" and parks the counter at TimerMaxValue, where OnTimedEvent stops
            // counting.
            TimerClick.Click += delegate (object e, System.EventArgs f)
            {
                try
                {
                    if (TxtStopField.Text == "Stop Field Test")
                    {
                        if (!TimerStarted)
                        {
                            TimerStarted = true;
                            ProgBarFieldDmp.Progress = 0;
                            _countSeconds = 0;
                            TxtProbFieldB.Text = "Stop";
                            TxtProbFieldB.SetTextColor(Color.Red);
                            TxtDisInitial.Text = MyMod.DAvg.ToString();
                            TxtPreInitial.Text = MyMod.PressureReading.ToString();
                            TxtD1bini.Text = MyMod.D1.ToString();
                            TxtD2bini.Text = MyMod.D2.ToString();
                            TxtD3bini.Text = MyMod.D3.ToString();
                            TakeReading();
                        }
                        else
                        {
                            TakeReading("*");
                            TimerStarted = false;
                            ProgBarFieldDmp.Progress = TimerMaxValue;
                            _countSeconds = TimerMaxValue;
                            TxtProbFieldB.Text = "Start";
                            TxtProbFieldB.SetTextColor(Color.Green);
                        }
                    }
                }
                catch (System.Exception)
                {
                    //Empty Catch
                }


            };
            // On Done, any text other than "0.00" is parsed and pushed into the all-readings grid
            // as the contact value and flagged for the CSV; the keyboard is hidden in either case.
            eTxtContactVal.EditorAction += (sender, e) =>
            {
                try
                {
                    if (e.ActionId == ImeAction.Done)
                    {
                        if (eTxtContactVal.Text != "0.00")
                        {
                            ContactValChg = true;
                            MyDmpGridAll.ContactGriDModified(MyRounding.CString2Float(eTxtContactVal.Text));
                        }
                        InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                        inputManager.HideSoftInputFromWindow(eTxtContactVal.WindowToken, HideSoftInputFlags.None);
                    }
                }
                catch (System.Exception)
                {
                    //Empty Catch
                }
            };
            // The label text doubles as the test state: "Start Field Test" means idle and "Stop
            // Field Test" means running.
            ImgBFieldDmp.Click += delegate (object e, System.EventArgs f)
            {
                try
                {
                    if (connected)
                        switch (TxtStopField.Text)
                        {
                            case "Start Field Test":
                                StartFieldTestClick();
                                break;
                            case "Stop Field Test":
                                StopFieldTestClick();
                                break;
                        }
                }
                catch (System.Exception)
                {
                    //Empty Catch
                }
            };

            // The timer is created disabled and only starts in StartTimer. InitMUnitsLabel must
            // run before the grids are built, because it fills DisplacementUnit and PressureUnit,
            // which both grid constructors receive.
            try
            {
                _timer = new System.Timers.Timer();
                _timer.Interval = 1000;
                _timer.Elapsed += OnTimedEvent;
                _countSeconds = 0;
                _timer.Enabled = false;
                InitializeChart(MyRounding.Axis);
                InitializeChartExt(MyRounding.Axis);
                InitMUnitsLabel();
                MyGridDim = new GridDimensioner(this);
                MyDmpGrid = new InitDMPGridAllI(this, LLSFGrid, MyGridDim.heightInDp - 325, MyGridDim.widthInDp, 53, MyGridDim.Cellwidth7, DisplacementUnit, PressureUnit, false);
                MyDmpGridAll = new InitDMPGridAllI(this, LLSFGridAll, MyGridDim.heightInDp - 325, MyGridDim.widthInDp, 53, MyGridDim.CellWidth8, DisplacementUnit, PressureUnit, true);
                Window.SetSoftInputMode(SoftInput.AdjustPan);
                // Starts the asynchronous search; the rest of the startup continues in Connected
                // or NoDeviceFound on the UI thread.
                GetBtDpBox();
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        /// <summary>
        /// Location updates are requested again on every resume and removed in OnPause.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            InitGpsPositioning();

        }
        /// <summary>
        /// Asks for the best enabled provider with fine accuracy, with updates every 2000 ms or 1 m
        /// of movement; failures are logged through ObjError instead of being thrown.
        /// </summary>
        private void InitGpsPositioning()
        {
            try
            {
                Criteria criteriaForLocationService = new Criteria
                {
                    Accuracy = Accuracy.Fine
                };
                string bestProvider = _locMgr.GetBestProvider(criteriaForLocationService, true);
                _locMgr.RequestLocationUpdates(bestProvider, 2000, 1, this);
            }
            catch (System.Exception ex)
            {
                ObjError MyError = new ObjError();
                MyError.NewEntry("FieldTestDMP", "InitGpsPositioning", ex.Message, ex.Source);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            _locMgr.RemoveUpdates(this);

        }

        /// <summary>
        /// Stops the tick and closes any open streams and the socket.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            StopTimer();
            resetConnection();
        }

        /// <summary>
        /// The new thread only posts back to the UI thread. Updates are removed after the first
        /// fix, so GPSLocation holds the first position after each InitGpsPositioning call.
        /// </summary>
        public void OnLocationChanged(Location location)
        {
            (new Thread(new ThreadStart(() =>
            {
                RunOnUiThread(() =>
                {
                    try
                    {
                        GPSLocation = location.Latitude.ToString() + "," + location.Longitude.ToString();
                        _locMgr.RemoveUpdates(this);
                    }
                    catch (System.Exception ex)
                    {
                        ObjError MyError = new ObjError();
                        MyError.NewEntry("FieldTestDMP", "OnlocationChanged", ex.Message, ex.Source);
                    }
                });
            }))).Start();
        }

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
        }
        #endregion

        #region Field Event
        /// <summary>
        /// Copies the unit strings from MyRounding and puts them into the D1, D2, D3 and contact
        /// labels.
        /// </summary>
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
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        /// <summary>
        /// Parks the countdown at its maximum, so only polling runs until the user presses Start.
        /// If the CR300 program is not selected yet, it is selected over the socket before the
        /// timer is enabled.
        /// </summary>
        private void StartTimer()
        {
            try
            {
                _countSeconds = TimerMaxValue;
                if (MyMod.CR300ProgSel)
                {
                    // The hourglass mode differs depending on whether the program still has to be
                    // selected; MyMod handles both modes.
                    MyMod.hGlassShow(3);
                }
                else
                {
                    MyMod.hGlassShow(2);
                    MyMod.SelectCR300Prog(btSocket);
                }
                // The argument becomes Timer.Interval, which is in milliseconds, so 1000 gives one
                // tick per second.
                MyTimer(1000);
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        /// <summary>
        /// Resets every display and store for a new test, opens a fresh CSV with its two header
        /// rows, asks for a new GPS fix and starts the timer.
        /// </summary>
        private void StartFieldTestClick()
        {
            try
            {
                TxtStopField.Text = "Stop Field Test";
                ImgBFieldDmp.SetImageResource(Resource.Drawable.StopIcono);
                eTxtContactVal.Text = "0.00";
                TxtProbFieldB.Text = "Start";
                TxtProbFieldB.SetTextColor(Color.Green);
                TxtProbField.Text = TimerMaxValue.ToString();
                ProgBarFieldDmp.Progress = TimerMaxValue;
                GPSLocation = "";
                InitGpsPositioning();
                // The data collections are replaced before InitializeChart and InitExtChartSeries
                // run, so the rebuilt series bind to the new, empty collections.
                DataPoint.Clear();
                DtPntD1.Clear();
                DtPntD2.Clear();
                DtPntD3.Clear();
                // InitializeChart adds its series without clearing, so the old series are removed
                // first to avoid duplicates.
                chart.Series.Clear();
                Data = new ObservableCollection<ChartDataItem>();
                DataD1 = new ObservableCollection<ChartDataItem>();
                DataD2 = new ObservableCollection<ChartDataItem>();
                DataD3 = new ObservableCollection<ChartDataItem>();
                MyDmpGrid.ClearDataGrid();
                MyDmpGridAll.ClearDataGrid();
                InitializeChart(MyRounding.Axis);
                ChartExt.Series.Clear();
                InitExtChartSeries();
                MyCsv.OpenFile("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), StrDpBoxSN);
                // First header row names the columns in the order WriteOld writes them; the second
                // row, starting with "L", holds the units.
                MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), ";Pressure;D1;D2;D3;D Average;Timestamp;CR300 Temperature");
                MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), "L;" + MyRounding.PressureUnit + ";(" + MyRounding.DisplacementUnit + ");(" + MyRounding.DisplacementUnit + ");(" + MyRounding.DisplacementUnit + ");(" + MyRounding.DisplacementUnit + ");HH:MM:SS;Celcius");
                DataSent = false;
                ConnectionChk = 0;
                InitialReading = true;
                TimerMaxValue = _countSeconds;
                // The contact value stays locked until the contact switch enables it.
                eTxtContactVal.Enabled = false;
                StartTimer();
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        /// <summary>
        /// Confirms before ending. "Continue Field Test" just closes the dialog and leaves the test
        /// running.
        /// </summary>
        private void StopFieldTestClick()
        {
            try
            {
                AlertDialog.Builder alertconnect = new AlertDialog.Builder(this);
                alertconnect.SetMessage("This will End the Current Field Test");
                alertconnect.SetPositiveButton("End Field Test", (s, e) =>
                {
                    StopFieldTest();
                });
                alertconnect.SetNegativeButton("Continue Field Test", (s, e) =>
                {
                    return;
                });
                alertconnect.Create().Show();
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        /// <summary>
        /// Ends the test but stays on the screen, returning every flag and view to the idle state.
        /// </summary>
        private void StopFieldTest()
        {
            try
            {
                StopTimer();
                // Runs while TestStarted is still true, so the pending CSV row, the contact update
                // and the test index increment happen before the flags below are reset.
                FieldTestExit(false);
                TxtProbFieldB.Text = "Start";
                TxtProbFieldB.SetTextColor(Color.Green);
                TxtStopField.Text = "Start Field Test";
                ImgBFieldDmp.SetImageResource(Resource.Drawable.PlayIcono);
                // New series collections drop the old series before the charts are rebuilt around
                // the fresh data collections.
                chart.Series = new ChartSeriesCollection();
                ChartExt.Series = new ChartSeriesCollection();
                Data = new ObservableCollection<ChartDataItem>();
                DataD1 = new ObservableCollection<ChartDataItem>();
                DataD2 = new ObservableCollection<ChartDataItem>();
                DataD3 = new ObservableCollection<ChartDataItem>();
                InitializeChart(MyRounding.Axis);
                InitializeChartExt(MyRounding.Axis);
                // Called after the index increment in FieldTestExit, so the subtitle shows the
                // next test ID.
                DisplayFieldId();
                ReInitNumDIsplay();
                FirstReading = true;
                TestStarted = false;
                TimerStarted = false;
                TimerStandard = false;
                ContactValChg = false;
                // Returns to the non-standard duration and parks the countdown.
                SetTimer(TimerStandard);
                ProgBarFieldDmp.Progress = TimerMaxValue;
                _countSeconds = TimerMaxValue;
                // Clears the pending symbol so the next test does not start with a leftover mark.
                MyMod.Symbole = "";
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        /// <summary>
        /// Clears both grids and puts every numeric field back to its zero text.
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
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        /// <summary>
        /// MyBatt only exists after Connected, so calls made before that end in the swallowed
        /// exception.
        /// </summary>
        private void UpdateDPBoxBatt()
        {
            try
            {
                MyBatt.BattLevel(MyMod.DPBoxBatt);
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        /// <summary>
        /// Same subtitle text as in OnCreate; shows the ID that MyXml currently reports for the
        /// selected DP and probe.
        /// </summary>
        private void DisplayFieldId()
        {
            try
            {
                mToolbar.Subtitle = "Test Id:" + MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true);
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        #endregion
        #region Chart
        /// <summary>
        /// With AxisOrder "0", displacement is on the primary (x) axis and pressure on the
        /// secondary (y); any other value swaps them. UpdateChart uses the same rule for its
        /// points.
        /// </summary>
        private void InitializeChart(string AxisOrder)
        {
            try
            {
                chart.SetBackgroundColor(Color.White);
                chart.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;
                chart.Legend.DockPosition = ChartDock.Right;
                chart.Legend.ToggleSeriesVisibility = true;
                chart.Legend.LabelStyle.TextSize = 15;
                chart.Legend.LabelStyle.TextColor = Color.ParseColor("#000000");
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
                // The red average series is bound to whatever Data holds at this moment, which is
                // null before the first test starts.
                lineSeries1 = Gbl.InitLineSeries("", "xValue", "yValue", string.Empty, "#FF0000", "#FF0000", false);
                lineSeries1.LegendIcon = ChartLegendIcon.SeriesType;
                lineSeries1.ItemsSource = Data;
                chart.Series.Add(lineSeries1);
                ChartZoomPanBehavior zoomPanBehavior = new ChartZoomPanBehavior();
                zoomPanBehavior.SelectionZoomingEnabled = true;
                zoomPanBehavior.ZoomingEnabled = true;
                // Behaviors are cleared first, so repeated calls keep a single zoom behavior.
                chart.Behaviors.Clear();
                chart.Behaviors.Add(zoomPanBehavior);
            }
            catch (System.Exception)
            {
                //EMpty Catch
            }
        }//InitializeChart
        /// <summary>
        /// Same axis rule as InitializeChart, applied to the chart of the three displacement
        /// channels.
        /// </summary>
        private void InitializeChartExt(string AxisOrder)
        {
            try
            {
                ChartExt.SetBackgroundColor(Color.White);
                ChartExt.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;
                ChartExt.Legend.DockPosition = ChartDock.Right;
                ChartExt.Legend.ToggleSeriesVisibility = true;
                ChartExt.Legend.LabelStyle.TextSize = 15;
                ChartExt.Legend.LabelStyle.TextColor = Color.ParseColor("#000000");
                NumericalAxis primaryAxis = new NumericalAxis();
                NumericalAxis secondaryAxis = new NumericalAxis();
                if (AxisOrder == "0")
                {
                    primaryAxis.Title.Text = "Displacement (" + MyRounding.DisplacementUnit + ")";
                    secondaryAxis.Title.Text = "Pressure (" + MyRounding.PressureUnit + ")";
                    ChartExt.PrimaryAxis = primaryAxis;
                    ChartExt.SecondaryAxis = secondaryAxis;
                }
                else
                {
                    primaryAxis.Title.Text = "Pressure (" + MyRounding.PressureUnit + ")";
                    secondaryAxis.Title.Text = "Displacement (" + MyRounding.DisplacementUnit + ")";
                    ChartExt.PrimaryAxis = primaryAxis;
                    ChartExt.SecondaryAxis = secondaryAxis;
                }
                InitExtChartSeries();
                ChartZoomPanBehavior zoomPanBehavior = new ChartZoomPanBehavior();
                zoomPanBehavior.SelectionZoomingEnabled = true;
                zoomPanBehavior.ZoomingEnabled = true;
                ChartExt.Behaviors.Clear();
                ChartExt.Behaviors.Add(zoomPanBehavior);
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }

        /// <summary>
        /// Adds the D1, D2 and D3 series bound to the current DataD1 to DataD3; the caller clears
        /// ChartExt.Series first when these are rebuilt.
        /// </summary>
        private void InitExtChartSeries()
        {
            try
            {
                D1 = Gbl.InitLineSeries("", "xValue", "yValue", "#003c6f", "#FEBE17", "#003c6f", false);
                D1.LegendIcon = ChartLegendIcon.SeriesType;
                D1.ItemsSource = DataD1;
                ChartExt.Series.Add(D1);
                D2 = Gbl.InitLineSeries("", "xValue", "yValue", "#800080", "#FEBE17", "#800080", false);
                D2.LegendIcon = ChartLegendIcon.SeriesType;
                D2.ItemsSource = DataD2;
                ChartExt.Series.Add(D2);
                D3 = Gbl.InitLineSeries("", "xValue", "yValue", "#FFA500", "#FEBE17", "#FFA500", false);
                D3.LegendIcon = ChartLegendIcon.SeriesType;
                D3.ItemsSource = DataD3;
                ChartExt.Series.Add(D3);
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        #endregion
        #region Time Relative Events
        /// <summary>
        /// Switches between the two countdown durations, swapping the switch icon and the progress
        /// bar drawable, and leaves the countdown parked and labelled Start.
        /// </summary>
        private void SetTimer(bool Standard)
        {
            try
            {
                _countSeconds = TimerMaxValue;
                if (!Standard)
                {
                    ImgFieldSwitch.SetImageResource(Resource.Drawable.nottimer);
                    ProgBarFieldDmp.ProgressDrawable = ContextCompat.GetDrawable(this, Resource.Drawable.horizontalprogressbar);
                    // The second argument selects the duration: true for the non-standard mode,
                    // false for the standard one.
                    TimerMaxValue = MyXml.GetDMPTimer(false, true);
                    TimerStandard = false;
                }
                else
                {
                    ImgFieldSwitch.SetImageResource(Resource.Drawable.timer);
                    ProgBarFieldDmp.ProgressDrawable = ContextCompat.GetDrawable(this, Resource.Drawable.horizontalprogressbar2);
                    TimerMaxValue = MyXml.GetDMPTimer(false, false);
                    TimerStandard = true;
                }
                // Set again after TimerMaxValue is reloaded, so the countdown is parked at the new
                // maximum and not the old one.
                _countSeconds = TimerMaxValue;
                TxtProbField.Text = TimerMaxValue.ToString();
                ProgBarFieldDmp.Max = TimerMaxValue;
                ProgBarFieldDmp.Progress = TimerMaxValue;
                TimerStarted = false;
                TxtProbFieldB.Text = "Start";
                TxtProbFieldB.SetTextColor(Color.Green);
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }

        /// <summary>
        /// Sets the interval and enables the timer; calling it again while enabled keeps a single
        /// timer running.
        /// </summary>
        private void MyTimer(double Seconds)
        {
            try
            {
                _timer.Interval = Seconds;
                _timer.Enabled = true;
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }

        /// <summary>
        /// Disables the tick; a later MyTimer call restarts it.
        /// </summary>
        private void StopTimer()
        {
            try
            {
                _timer.Stop();
            }
            catch (System.Exception)
            {
                //Empty Catch
            }

        }
        #endregion
        #region BlueTooth

        /// <summary>
        /// Runs on the UI thread after a socket has connected. It creates the battery display,
        /// opens the CSV with its headers and starts polling, so ticks never run before a socket
        /// exists.
        /// </summary>
        private void Connected()
        {
            try
            {
                MyBatt = new ObjBatt(ThisMenu, this);
                connected = true;
                MyMod.hGlassHide();
                MyCsv.OpenFile("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), StrDpBoxSN);
                MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), ";Pressure;D1;D2;D3;D Average;Timestamp;CR300 Temperature");
                MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), "L;" + MyRounding.PressureUnit + ";(" + MyRounding.DisplacementUnit + ");(" + MyRounding.DisplacementUnit + ");(" + MyRounding.DisplacementUnit + ");(" + MyRounding.DisplacementUnit + ");HH:MM:SS;Celcius");
                StartTimer();
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        /// <summary>
        /// Offers a retry. "Try Again" restarts the whole search, and "Ok" leaves the screen
        /// unconnected, with the start button inactive.
        /// </summary>
        private void NoDeviceFound()
        {
            try
            {
                MyMod.hGlassHide();
                connected = false;
                AlertDialog.Builder alertconnect = new AlertDialog.Builder(this);
                alertconnect.SetMessage("No DP BOX found");
                alertconnect.SetPositiveButton("Ok", (s, e) =>
                {
                    return;
                });

                alertconnect.SetNegativeButton("Try Again", (s, e) =>
                {
                    GetBtDpBox();
                });
                alertconnect.Create().Show();
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        /// <summary>
        /// The search runs on the thread pool because enabling the adapter and the socket
        /// connections block.
        /// </summary>
        private void GetBtDpBox()
        {
            try
            {
                MyMod.hGlassShow(1);
                mBTA = BluetoothAdapter.DefaultAdapter;
                ThreadPool.QueueUserWorkItem((o) => { ToggleBlueTooth(); });
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        /// <summary>
        /// Enable returns before the adapter is fully on; the scan passes in GetBTDeviceChoice
        /// follow right away. Any exception, for example a missing adapter, ends in NoDeviceFound.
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
        /// Makes up to four passes over the paired devices until one connects. The result is
        /// "name-address"; cutting at the last '-' leaves the name. For example, "DP0042-" followed
        /// by the address gives "DP0042", then the serial "0042".
        /// </summary>
        private void GetBTDeviceChoice()
        {
            try
            {
                string Result = "";
                for (int i = 0; (Result == "No Device Found" || Result=="") && i < 4; i++)
                {
                    Result = GetBTDevice();
                }
                if (Result != "No Device Found" && Result != "")
                {
                    RunOnUiThread(() =>
                    {
                        // The address part contains no '-', so the last '-' is always the
                        // separator GetBTDevice inserted.
                        var split = new[] { Result.Remove(Result.LastIndexOf('-')) };
                        StrDpBoxSN = split[0].Replace("DP", "");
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
                //Empty Catch
            }
        } //Choose Device from scanned

        /// <summary>
        /// Takes the output stream from the current socket on every write. Failures are swallowed,
        /// so a dropped link shows up only as missing responses in the tick.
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
                //Empty Catch
            }
        }
        #endregion
        #region TakeReading
        /// <summary>
        /// Symbols as used here: "" is a periodic reading, "I" the initial values, "C" the contact
        /// and "*" a manual stop. A reading's CSV row is written only when the next unmarked
        /// reading arrives, so a symbol set in the meantime ends up in that row.
        /// </summary>
        private void TakeReading(string Symbole = "")
        {
            try
            {
                if (Symbole == "")
                {
                    // Nothing is pending yet, so the reading is only snapshotted and added to the
                    // all-readings grid.
                    if (FirstReading)
                    {
                        BackUpCurrentVal();
                        UpdateGridAll("");
                        FirstReading = false;
                    }
                    else
                    {
                        // Writes the previous snapshot with whatever symbol it collected, takes a
                        // new snapshot and clears the symbol so the new row starts unmarked.
                        WriteOld(MyMod.Symbole);
                        BackUpCurrentVal();
                        MyMod.Symbole = "";
                        UpdateGridAll("");
                        MyMod.Symbole = "";
                    }
                }
                else
                {
                    if (Symbole == "I")
                    {
                        // Adds the current values as a new row and then marks it "I", so the
                        // initial reading becomes the pending row. Dref at this moment is kept as
                        // the first-reading reference.
                        BackUpCurrentVal();
                        UpdateGridAll("");
                        UpdateGridAll("I");
                        FirstReading = false;
                        MyMod.DrefFirstReading = MyMod.Dref;
                    }
                    else
                    {
                        // The symbol is applied to the snapshot already pending; nothing new is
                        // read. The check uses the previous symbol, so a reading already marked
                        // "*" is not added to the marked grid and the chart a second time.
                        if (MyMod.Symbole != "*")
                        {
                            UpdateGrid();
                            UpdateChart();
                        }
                        UpdateGridAll(Symbole);

                    }
                    // Stored as the pending symbol, which WriteOld writes in front of the row on
                    // the next unmarked reading or at exit.
                    MyMod.Symbole = Symbole;
                }
                TestStarted = true;
                ToneGenerator();
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }

        /// <summary>
        /// Appends the pending snapshot, not the live values, to the marked-readings grid and
        /// scrolls to it.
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
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        /// <summary>
        /// An empty symbol appends the snapshot as a new row. Any other symbol marks the last row.
        /// "C" first removes earlier contact marks and copies the last row's average into the
        /// contact box, so only one row carries "C".
        /// </summary>
        private void UpdateGridAll(string Symbol)
        {
            try
            {
                if (Symbol == "")
                {
                    RunOnUiThread(() =>
                    {
                        MyDmpGridAll.AddLine(" ", MyMod.OldPressureReading.ToString(), MyMod.OldD1.ToString(), MyMod.OldD2.ToString(), MyMod.OldD3.ToString(), MyMod.OldDAvg.ToString(), MyMod.OldTimeStamp, MyMod.OldTemperature.ToString());
                    });
                }
                else
                {
                    if (Symbol == "C")
                    {
                        RunOnUiThread(() =>
                        {
                            MyDmpGridAll.RemoveAllC();
                            eTxtContactVal.Text = MyDmpGridAll.viewModel.Info[MyDmpGridAll.viewModel.Info.Count - 1].Avg;
                        });
                    }
                    RunOnUiThread(() =>
                    {
                        MyDmpGridAll.ModifyL(MyDmpGridAll.viewModel.Info.Count - 1, Symbol);
                    });
                }
                RunOnUiThread(() =>
               {
                   MyDmpGridAll.ScrollToBottom();
               });
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }

        /// <summary>
        /// Freezes the live values with the current TimeStamp into MyMod's Old* fields; the grids,
        /// chart and CSV all read from this snapshot.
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
            catch (System.Exception)
            {
                //Empty Catch
            }
        }

        /// <summary>
        /// Column order matches the header written at test start: symbol, pressure, D1, D2, D3,
        /// average, timestamp, temperature.
        /// </summary>
        private void WriteOld(string Sybole)
        {
            try
            {
                MyCsv.WriteLine("Field", MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), Sybole + ";" + MyMod.OldPressureReading.ToString() + ";" + MyMod.OldD1.ToString() + ";" + MyMod.OldD2.ToString() + ";" + MyMod.OldD3.ToString() + ";" + MyMod.OldDAvg.ToString() + ";" + MyMod.OldTimeStamp + ";" + MyMod.OldTemperature.ToString());
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }

        /// <summary>
        /// Short 200 ms beep on the alarm stream; the generator is released after the same delay on
        /// a background task.
        /// </summary>
        private void ToneGenerator()
        {
            try
            {
                ToneGenerator toneGen1 = new ToneGenerator(Stream.Alarm, 80);
                toneGen1.StartTone(Tone.CdmaAlertCallGuard, 200);
                System.Threading.Tasks.Task.Delay(200).ContinueWith(t => toneGen1.Release());
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        /// <summary>
        /// Adds one second to a "Time: HH:MM:SS" string. For example, "Time: 00:59:59" becomes
        /// second 60, then minute 60, giving "Time: 01:00:00". Hours have no upper limit. Text that
        /// does not parse restarts the clock at zero.
        /// </summary>
        private string UptdateTime(string Timestring)
        {
            try
            {
                Timestring = Timestring.Replace("Time: ", "");
                int Hour, Minute, Second;
                var Stringsp = Timestring.Split(':');
                Hour = System.Convert.ToInt16(Stringsp[0]);
                Minute = System.Convert.ToInt16(Stringsp[1]);
                Second = System.Convert.ToInt16(Stringsp[2]);
                Second++;
                if (Second > 59)
                {
                    Second = 0;
                    Minute++;
                }
                if (Minute > 59)
                {
                    Minute = 0;
                    Hour++;
                }
                Timestring = "Time: " + MyCsv.Add02Minute(Hour.ToString()) + ":" + MyCsv.Add02Minute(Minute.ToString()) + ":" + MyCsv.Add02Minute(Second.ToString());
                return Timestring;
            }
            catch (System.Exception)
            {
                return "Time: 00:00:00";
            }
        }

        /// <summary>
        /// Returns "name-address" for the first paired device whose name contains "DP" and that
        /// accepts a connection. Once one has connected, the flag stops any further Connect
        /// attempts, which would close that socket again.
        /// </summary>
        private string GetBTDevice()
        {
            try
            {
                ICollection<BluetoothDevice> pairedDevices = null;
                int thefirsttry = 1;
                string qresult = "No Device Found";
                pairedDevices = mBTA.BondedDevices;
                Java.Lang.Thread.Sleep(200);
                foreach (BluetoothDevice dev in pairedDevices)
                {
                    if (dev.Name != null && dev.Name.Contains("DP") && (thefirsttry == 1) && (Connect(dev.Address) == 1))
                    {
                        thefirsttry = 0;
                        qresult = dev.Name + "-" + dev.Address;
                    }
                }
                return qresult;
            }
            catch (System.Exception)
            {
                return "No Device Found";
            }
        }

        /// <summary>
        /// Tries one given address and reports it in the same "name-address" form as GetBTDevice.
        /// </summary>
        private string GetKnownBTDevice(string BtAddress, string BtName)
        {
            try
            {
                string qresult = "No Device Found";
                if (Connect(BtAddress) == 1)
                {
                    qresult = BtName + "-" + BtAddress;
                }
                return qresult;
            }
            catch (System.Exception)
            {
                return "No Device Found";
            }
        }// Not Used

        /// <summary>
        /// Closes any previous connection and opens a blocking RFCOMM connection to the address. It
        /// returns 1 on success and 0 on any failure, leaving btSocket set to the failed socket or
        /// null.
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
                // Discovery is cancelled before connecting because a running scan competes with
                // the connection attempt on the same adapter.
                mBTA.CancelDiscovery();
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
        /// Closes both streams and then the socket, nulling each so later calls see no connection;
        /// an exception part way leaves the rest open.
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
                //Empty Catch
            }
        }
        /// <summary>
        /// Runs once per second. It updates the clock and countdown, takes a reading when the
        /// countdown ends, and then either checks the last request or sends a new one. Everything
        /// runs on the UI thread, so it never overlaps with button handlers.
        /// </summary>
        private void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            try
            {
                RunOnUiThread(() =>
                {
                    try
                    {
                    TxtbTime.Text = UptdateTime(TxtbTime.Text);
                    // Counting up only while off the maximum. For example, with TimerMaxValue 60
                    // and Start pressed, ticks 1 to 59 show 59 down to 1; tick 60 takes a reading
                    // and resets to 0, so a reading is taken every 60 ticks.
                    if (_countSeconds != TimerMaxValue)
                    {
                        _countSeconds += 1;
                        string TimerValue = (TimerMaxValue - _countSeconds).ToString();
                        TxtProbField.Text = TimerValue;
                        TxtProbField.RefreshDrawableState();
                        ProgBarFieldDmp.IncrementProgressBy(1);
                        ProgBarFieldDmp.RefreshDrawableState();
                        if (_countSeconds == TimerMaxValue)
                        {
                            TxtProbField.Text = TimerMaxValue.ToString();
                            _countSeconds = 0;
                            ProgBarFieldDmp.Progress = 0;
                            TakeReading();
                        }
                    }
                    // A request is outstanding; each tick without a verified response counts
                    // toward the resend limit.
                    if (DataSent)
                    {
                        ConnectionChk++;
                        if (MyMod.VerifyIncomingData(btSocket))
                        {

                            if (!ChartNoUpdt && !(MyMod.NoValidData))
                            {
                                // The timestamp is taken only from valid responses, so a snapshot
                                // carries the time of the last good data.
                                TimeStamp = TxtbTime.Text.Replace("Time: ", "");
                                MyAlarm.AlarmCheck(true);
                                UpDateView();

                                AlertDialog.Builder alertRefErr = new AlertDialog.Builder(this);

                                // A NaN Dref means the reference coil could not be read; any other
                                // value counts as a valid reading here.
                                if (!float.IsNaN(MyMod.Dref))
                                {
                                    // After an error period, a value above 50000 is announced once
                                    // as a recovery.
                                    if (RefCoilErrBool && MyMod.Dref > 50000)
                                    {
                                        alertRefErr.SetMessage("New valid ref Coil reading, compensation value is updated");
                                        alertRefErr.SetPositiveButton("Ok", (s, f) =>
                                        {
                                            return;
                                        });
                                        alertRefErr.Create().Show();
                                    }
                                    RefCoilErrTimer = 0;
                                    RefCoilErrBool = false;

                                    // Asked once per test, on the first Dref above 50000;
                                    // InitialReading is cleared whatever the answer, and only
                                    // "Save" records the "I" reading.
                                    if (InitialReading && MyMod.Dref > 50000)
                                    {
                                        alertRefErr.SetMessage("Save Current Readings as Initial Values?");
                                        alertRefErr.SetPositiveButton("Save", (s, f) =>
                                        {

                                            TakeReading("I");
                                        });

                                        alertRefErr.Create().Show();
                                        InitialReading = false;
                                    }

                                }
                                else
                                {
                                    // Only the first NaN of a run shows the dialog; later ones
                                    // just count, and above 60 each one beeps until a non-NaN Dref
                                    // resets the count.
                                    if (!RefCoilErrBool)
                                    {
                                        alertRefErr.SetMessage("Unable to read the reference coil, last valid reading will be used for compensation");
                                        alertRefErr.SetPositiveButton("Ok", (s, f) =>
                                        {
                                            return;
                                        });
                                        alertRefErr.Create().Show();
                                        RefCoilErrBool = true;
                                    }
                                    RefCoilErrTimer++;
                                    if (RefCoilErrTimer > 60)
                                    {

                                        ToneGenerator toneGen1 = new ToneGenerator(Stream.Alarm, 75);
                                        toneGen1.StartTone(Tone.CdmaEmergencyRingback, 250);
                                        System.Threading.Tasks.Task.Delay(250).ContinueWith(t => toneGen1.Release());
                                    }
                                }

                            }
                            // Any verified response, even one flagged NoValidData, clears the
                            // wait, so this tick also sends the next request below.
                            fDataCount = 0;
                            ConnectionChk = 0;
                            DataSent = false;
                        }
                        // For example, after a request on tick 0 and no response on ticks 1, 2 and
                        // 3, the count reaches 3 on tick 3, DataSent is cleared and the request is
                        // resent in that same tick.
                        if (ConnectionChk > 2)
                        {
                            ConnectionChk = 0;
                            DataSent = false;
                        }
                    }
                    if (!DataSent)
                    {
                        fDataCount++;
                        fDataCount = 0;
                        // While readings are enabled, a fixed request buffer is written; otherwise
                        // the CR300 program is selected again, and that also counts as the
                        // outstanding request.
                        if (MyMod.GetReadings)
                        {
                            Byte[] msgBuffer = { 1, 3, 0, 0, 0, 20, 69, 197 };
                            writeData(msgBuffer);
                        }
                        else
                        {
                            MyMod.SelectCR300Prog(btSocket);
                        }
                        DataSent = true;
                    }
                    GC.Collect();
                    }
                    catch (System.Exception)
                    {
                        //Empty Catch
                    }
                });
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        #endregion
        #region ContactBtn
        /// <summary>
        /// Sends the contact text, every row of the all-readings grid, the change flag and the GPS
        /// position to MyCsv, then clears the flag.
        /// </summary>
        private void UpDateContact()
        {
            try
            {
                MyCsv.UpdateCalContactValue(MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), eTxtContactVal.Text, MyDmpGridAll.viewModel.Info, ContactValChg, GPSLocation, false);
                ContactValChg = false;

            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        #endregion
        #region UpdateStats
        /// <summary>
        /// Shows the live values, not the snapshot, and refreshes the battery display.
        /// </summary>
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
            catch (System.Exception)
            {
                //Empty Catch
            }
        }

        /// <summary>
        /// Adds the pending snapshot to all four bound collections, so both charts grow by one
        /// point; the axis order follows the same rule as InitializeChart.
        /// </summary>
        private void UpdateChart()
        {
            try
            {
                if (MyRounding.Axis == "0")
                {
                    Data.Add(new ChartDataItem(MyMod.OldDAvg, MyMod.OldPressureReading));
                    DataD1.Add(new ChartDataItem(MyMod.OldD1, MyMod.OldPressureReading));
                    DataD2.Add(new ChartDataItem(MyMod.OldD2, MyMod.OldPressureReading));
                    DataD3.Add(new ChartDataItem(MyMod.OldD3, MyMod.OldPressureReading));
                }
                else
                {
                    Data.Add(new ChartDataItem(MyMod.OldPressureReading, MyMod.OldDAvg));
                    DataD1.Add(new ChartDataItem(MyMod.OldPressureReading, MyMod.OldD1));
                    DataD2.Add(new ChartDataItem(MyMod.OldPressureReading, MyMod.OldD2));
                    DataD3.Add(new ChartDataItem(MyMod.OldPressureReading, MyMod.OldD3));
                }
                UpdateDPBoxBatt();
            }
            catch (System.Exception)
            {
                //Empty Catch
            }
        }
        #endregion
        #region GUI Events
        /// <summary>
        /// Home exits directly when no test is running and asks first otherwise; returning true
        /// marks the item as handled.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                int id = item.ItemId;
                if (id == Android.Resource.Id.Home)
                {
                    if (TxtStopField.Text == "Start Field Test")
                    {
                        FieldTestExit(true);
                    }
                    else
                    {
                        AlertDialog.Builder alertconnect = new AlertDialog.Builder(this);
                        alertconnect.SetMessage("This will End the Current FieldTest");
                        alertconnect.SetPositiveButton("End FieldTest", (s, e) =>
                        {
                            FieldTestExit(true);
                        });
                        alertconnect.SetNegativeButton("Continue FieldTest", (s, e) =>
                        {
                            return;
                        });
                        alertconnect.Create().Show();
                    }
                    return true;
                }
                return base.OnOptionsItemSelected(item);
            }
            catch (System.Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// Finishes or discards the current test and optionally leaves the screen. A started test
        /// gets its pending CSV row, contact data and index increment. An unstarted one has its
        /// CSV, named from the test ID and MyCsv.StrDateNTime with colons removed, deleted from the
        /// Field folder.
        /// </summary>
        private void FieldTestExit(bool ExitActivity = true)
        {
            try
            {
                StopTimer();
                if (TestStarted)
                {
                    WriteOld(MyMod.Symbole);
                    UpDateContact();
                    MyXml.IncrementFieldTestIndex(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe());
                    TestStarted = false;
                }
                else
                {
                    try
                    {
                        System.IO.File.Delete(System.IO.Path.Combine(Application.Context.GetExternalFilesDir("").AbsolutePath + System.IO.Path.DirectorySeparatorChar + "DpBoxFiles" + System.IO.Path.DirectorySeparatorChar + "ReadOut" + System.IO.Path.DirectorySeparatorChar + "Field" + System.IO.Path.DirectorySeparatorChar, MyXml.GetFieldTestIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true) + "_" + MyCsv.StrDateNTime.Replace(":", "") + ".csv"));
                    }
                    catch (System.Exception)
                    {
                        //Empty Catch
                    }
                }
                System.GC.Collect();
                // The helpers are released before the dialog appears; only "OK" closes the socket,
                // stops the timer and goes to TestMain.
                if (ExitActivity)
                {
                    MyXml = null;
                    MyCsv = null;
                    MyMod = null;
                    MyRounding = null;
                    MyAlarm = null;
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetMessage(Resource.String.Close_Connectionmngs);
                    alert.SetPositiveButton("OK", (s, e) =>
                    {
                        try
                        {
                            btSocket.Close();
                        }
                        catch (System.Exception)
                        {
                            //Empty Catch
                        }
                        _timer.Stop();
                        _timer.Enabled = false;
                        StartActivity(new Intent(this, typeof(TestMain)));
                        Finish();
                    });
                    alert.Create().Show();
                }
            }
            catch (System.Exception)
            {
                //Empty Catch
            }


        }
        /// <summary>
        /// Views get the event first, then the gesture detector sees it; the detector's result is
        /// returned.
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
        /// Horizontal swipes only: less than 300 px vertical and more than 550 px horizontal
        /// travel. A right-to-left swipe (dx &gt; 0) moves to the next page. For example, on page 3
        /// a right-to-left swipe gives 4, which wraps to 0.
        /// </summary>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            try
            {
                float dx = e1.GetX() - e2.GetX();
                float dy = Java.Lang.Math.Abs(Java.Lang.Math.Abs(e1.GetY()) - Java.Lang.Math.Abs(e2.GetY()));
                if (dy < 300 && Java.Lang.Math.Abs(dx) > 550)
                {
                    if (dx > 0)
                        ScreenPosition++;
                    else
                        ScreenPosition--;
                    if (ScreenPosition == -1)
                        ScreenPosition = 3;
                    if (ScreenPosition == 4)
                        ScreenPosition = 0;
                    // All six containers are hidden first, so exactly one of the four pages stays
                    // visible afterwards.
                    LLFieldDmpChart.Visibility = ViewStates.Gone;
                    LLFieldDmpChartExt.Visibility = ViewStates.Gone;
                    LLFieldDmpGrid.Visibility = ViewStates.Gone;
                    LLFieldDmpGridAll.Visibility = ViewStates.Gone;
                    LLSFGrid.Visibility = ViewStates.Gone;
                    LLSFGridAll.Visibility = ViewStates.Gone;
                    switch (ScreenPosition)
                    {
                        case 0:
                            LLFieldDmpChart.Visibility = ViewStates.Visible;
                            break;
                        case 1:
                            LLFieldDmpChartExt.Visibility = ViewStates.Visible;
                            break;
                        case 2:
                            LLSFGrid.Visibility = ViewStates.Visible;
                            break;
                        case 3:
                            LLSFGridAll.Visibility = ViewStates.Visible;
                            break;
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
        /// A tap zooms whichever grid page is visible; returning false leaves the tap unconsumed.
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
        /// The back key does nothing, so the screen can only be left through the toolbar home path
        /// that finishes or discards the CSV.
        /// </summary>
        public override void OnBackPressed() { }

        /// <summary>
        /// Keeps the menu for ObjBatt, which Connected creates later; returning true lets the menu
        /// be shown.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            ThisMenu = menu;
            return true;
        }
        #endregion

        #region Field

        /// <summary>
        /// Service record UUID used by Connect to open the RFCOMM socket.
        /// </summary>
        static Java.Util.UUID MY_UUID = Java.Util.UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");
        #endregion

    }
}
