/*
 * Runs a timed calibration session against a Bluetooth box. It logs volume and pressure readings
 * to a CSV file, a grid and a two-series chart. OnCreate builds the views and queues a thread-pool
 * search for a bonded device whose name contains "DP". The first one whose RFCOMM socket connects
 * leads, on the UI thread, to Connected, which opens the CSV file and starts a one-second
 * System.Timers.Timer. Each tick in OnTimedEvent alternates between sending a request through
 * writeData and checking for a reply through MyMod, and feeds the reply to UpdateChart. A separate
 * countdown, started by tapping TimerClick, ends in TakeReading. The button's label text ("Start
 * Calibration" or "Stop Calibration") is the session state, and CalibrationExit either keeps the
 * file (adding GPS and the next index) or deletes it.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;

using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;

using System.Collections.Generic;
using System.Threading;
using System.IO;

using Android.Media;
using Android.Runtime;

using Android.Bluetooth;

using Java.IO;
using Java.Util;
using Android.Locations;

using System.Collections.ObjectModel;

using Syncfusion.Data;

using Com.Syncfusion.Charts;

using System.Timers;

namespace DpBoxReader
{
    /// <summary>
    /// Locked to portrait. The gesture listener lets a horizontal swipe switch between chart and
    /// grid, and the location listener takes a single GPS fix per session.
    /// </summary>
    [Activity(Label = "Calibration", Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class Calibration : AppCompatActivity, Android.Views.GestureDetector.IOnGestureListener, Android.Locations.ILocationListener
    {
        /// <summary>
        /// Copied from MyRounding in OnCreate and reused in the top labels, the axis titles and the
        /// second CSV header row.
        /// </summary>
        String PressureUnit = "";
        String VolumeUnit = "";

        /// <summary>
        /// Set by GetTimeStamp as "date time". TimeStamp_Date and TimeStamp_Time are the two halves
        /// split at the space.
        /// </summary>
        String TimeStamp;
        String TimeStamp_Time;
        String TimeStamp_Date;

        /// <summary>
        /// Seconds elapsed in the current countdown. When it equals TimerMaxValue the countdown is
        /// idle. For example, with TimerMaxValue 30, a tap on TimerClick sets it to 0, and after 30
        /// ticks it is 30 again and TakeReading runs.
        /// </summary>
        int _countSeconds = 0;

        ObjError err;
        objXml MyXml;
        ObjCsv MyCsv;

        ObjRounding MyRounding;

        DpModBus MyMod;

        /// <summary>
        /// Bluetooth objects are replaced by Connect and closed and nulled by resetConnection, so
        /// at most one socket is held at a time.
        /// </summary>
        private BluetoothAdapter mBTA = null;
        private BluetoothDevice device = null;
        private BluetoothSocket btSocket = null;

        private System.IO.Stream outStream = null;
        private System.IO.Stream inStream = null;

        /// <summary>
        /// Service UUID passed to CreateRfcommSocketToServiceRecord in Connect.
        /// </summary>
        private static UUID MY_UUID = Java.Util.UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");
        /// <summary>
        /// Serial derived from the connected device's name in GetBTDeviceChoice and passed to
        /// MyCsv.OpenCalFile.
        /// </summary>
        String StrDpBoxSN = "";

        /// <summary>
        /// Countdown length read from XML. It is the progress bar maximum and the value shown while
        /// idle.
        /// </summary>
        int TimerMaxValue;

        /// <summary>
        /// Set true by TakeReading. CalibrationExit uses it to decide between keeping the CSV file
        /// (with GPS and index update) and deleting it.
        /// </summary>
        bool TestStarted = false;
        /// <summary>
        /// Keeps a tap on TimerClick from restarting a countdown that is already running. It is
        /// cleared when the countdown's TakeReading runs.
        /// </summary>
        bool TimerStarted = false;

        Android.Support.V7.Widget.Toolbar mToolbar;

        ObjBatt MyBatt;

        GridDimensioner MyGridDim;
        InitTexamGrid MyTexamGrid;

        ProgressBar PrgbCal;

        private GestureDetector _gestureDetector;
        SfChart chart;

        /// <summary>
        /// Data holds the points of taken readings, and dataTemp holds the live points since the
        /// last taken reading. Both are bound as ItemsSource in InitializeChart, so replacing
        /// either collection needs a new InitializeChart call to show up on the chart.
        /// </summary>
        private ObservableCollection<ChartDataItem> Data { get; set; }
        private ObservableCollection<ChartDataItem> dataTemp { get; set; }
        
        LineSeries lineSeries1, TempSeries1;

        /// <summary>
        /// Counts ticks spent waiting for a reply after a request. Above 2 the request is given up
        /// and sent again.
        /// </summary>
        private int ConnectionChk = 0;

        private System.Timers.Timer _timer;

        /// <summary>
        /// Raised while TakeReading clears dataTemp so that a timer tick skips UpdateChart in that
        /// window.
        /// </summary>
        bool ChartNoUpdt = false;

        LinearLayout LLFielCal1;
        LinearLayout LLSFGrid;

        /// <summary>
        /// Set by Connected. Until then the start/stop button does nothing.
        /// </summary>
        bool connected = false;
        /// <summary>
        /// True while a request is outstanding. OnTimedEvent checks for a reply while it is set and
        /// sends a new request once it is cleared.
        /// </summary>
        bool DataSent = false;
        /// <summary>
        /// Re-entry guard so a tick that arrives while the previous one is still running does
        /// nothing.
        /// </summary>
        Boolean Processing;
        /// <summary>
        /// The first valid reply of a session triggers the "save as initial values" prompt in
        /// UpdateChart, and this flag is then cleared.
        /// </summary>
        bool InitialReading = true;
        /// <summary>
        /// Holds "latitude,longitude" once a fix arrives, otherwise empty. CalibrationExit writes
        /// it only when non-empty.
        /// </summary>
        string GPSLocation = "";
        /// <summary>
        /// Captured in OnCreateOptionsMenu and handed to ObjBatt in Connected.
        /// </summary>
        IMenu ThisMenu;
        private LocationManager _locMgr;

        RelativeLayout TimerClick;

        TableLayout TblCalTWrn1;

        TextView txtProbCal, TxtCalType, TxtCalId, TxtCalLabel,
            TxtTopVolumeLbl, TxtTopPressureLbl, TxtVolumeVal, TxtPressureVal,
            TxtCalWrn1, TxtCalWrn2, TxtCalWrn3, TxtCalDate,
            TxtTblVolHeader2, TxtTblPreHeader2;

        ImageView StopCalibration;

        /// <summary>
        /// Wires views and handlers, reads the countdown length and units, builds the chart and
        /// grid, and starts the Bluetooth search. The timer stays disabled until Connected or
        /// StartCalibrationClick enables it.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Create your application here

            //Register Syncfusion license

            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            

            SetContentView(Resource.Layout.calibration);

            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbarCal);
            SetSupportActionBar(mToolbar);

            mToolbar.SetNavigationIcon(Resource.Drawable.ic_action_back_arrow);

            //Init Classes
            MyXml = new objXml();
            MyCsv = new ObjCsv();

            //Update DpBox / DxBox functions
            MyMod = new DpModBus(this);

            MyRounding = new ObjRounding("");

            //Init Gesture Detector
            _gestureDetector = new GestureDetector(this);

            _locMgr = GetSystemService(Context.LocationService) as LocationManager;

            //Init Chart Data        
            Data = new ObservableCollection<ChartDataItem>();
            dataTemp = new ObservableCollection<ChartDataItem>();


            

            err = new ObjError();
            
            PrgbCal = FindViewById<ProgressBar>(Resource.Id.PrgbCal);

            txtProbCal = FindViewById<TextView>(Resource.Id.txtProbCal);
            chart = FindViewById<SfChart>(Resource.Id.chart);


            StopCalibration = FindViewById<ImageView>(Resource.Id.imgBtStopCalibration);

            TxtCalType = FindViewById<TextView>(Resource.Id.TxtCalType);
            TxtCalId = FindViewById<TextView>(Resource.Id.TxtCalId);

            TxtCalLabel = FindViewById<TextView>(Resource.Id.TxtCalLabel);


            TxtTopVolumeLbl = FindViewById<TextView>(Resource.Id.TxtTopVolumeLbl);
            TxtTopPressureLbl = FindViewById<TextView>(Resource.Id.TxtTopPressureLbl);

            TxtVolumeVal = FindViewById<TextView>(Resource.Id.TxtVolumeVal);
            TxtPressureVal = FindViewById<TextView>(Resource.Id.TxtPressureVal);

            TblCalTWrn1 = FindViewById<TableLayout>(Resource.Id.tblCalTWrn1);

            TxtCalWrn1 = FindViewById<TextView>(Resource.Id.TxtCalWrn1);
            TxtCalWrn2 = FindViewById<TextView>(Resource.Id.TxtCalWrn2);
            TxtCalWrn3 = FindViewById<TextView>(Resource.Id.TxtCalWrn3);


            TxtCalDate = FindViewById<TextView>(Resource.Id.TxtCalDate);

            TimerClick = FindViewById<RelativeLayout>(Resource.Id.TimerClick);


            LLFielCal1 = FindViewById<LinearLayout>(Resource.Id.LLFielCal1);
            LLSFGrid = FindViewById<LinearLayout>(Resource.Id.LLSFGrid);

            TxtTblVolHeader2 = FindViewById<TextView>(Resource.Id.TxtTblVolHeader2);
            TxtTblPreHeader2 = FindViewById<TextView>(Resource.Id.TxtTblPreHeader2);

            // The label text decides the action. Taps are ignored until a device has connected.
            StopCalibration.Click += delegate
            {
                if (connected == true)
                {
                    switch (TxtCalLabel.Text)
                    {
                        case "Start Calibration":
                            StartCalibrationClick();
                            break;
                        case "Stop Calibration":
                            StopCalibrationClick();
                            break;                       
                    }
                }

            };


            //------------------------------------------------------
            TimerClick.Click += delegate
            {

                // The countdown can start only during a session and only when none is running.
                // Resetting the bar to 0 lets it fill one step per tick.
                if (TxtCalLabel.Text == "Stop Calibration" && TimerStarted == false)
                {
                    TimerStarted = true;

                    PrgbCal.Progress = 0;
                    _countSeconds = 0;
                }
            };


            //----------------------------
            //Cal init
            //----------------------------
            TimerMaxValue = MyXml.GetCalTimerValue();

            // Shows the full countdown length while idle.
            txtProbCal.Text = TimerMaxValue.ToString();

            TxtCalType.Text = MyXml.GetCalibrationType("TEXAM");

            DisplayCalId();

            PressureUnit = MyRounding.PressureUnit;
            VolumeUnit = MyRounding.VolumeUnit;

            TxtTopPressureLbl.Text = "Pressure (" + PressureUnit + ")";
            TxtTopVolumeLbl.Text = "Volume (" + VolumeUnit + ")";

            InitializeChart(MyRounding.Axis);


            // The bar starts full. A countdown restarts it from 0.
            PrgbCal.Max = TimerMaxValue;
            PrgbCal.Progress = TimerMaxValue;

            // Elapsed runs on a thread-pool thread, so the handler posts every view change through
            // RunOnUiThread.
            _timer = new System.Timers.Timer();

            _timer.Interval = 1000;

            _timer.Elapsed += new ElapsedEventHandler(OnTimedEvent);

            _countSeconds = 0;

            // Left disabled. Connected or StartCalibrationClick turns it on through StartTimer.
            _timer.Enabled = false;


            GetTimeStamp();

            MyGridDim = new GridDimensioner(this);

            MyTexamGrid = new InitTexamGrid(this, LLSFGrid, (MyGridDim.heightInDp - 230), (MyGridDim.widthInDp), 53, MyGridDim.Cellwidth4, TimeStamp_Date, VolumeUnit, PressureUnit);


            //Connect to DpBox
            GetBtDpBox();

        } //End of OnCreate


        /// <summary>
        /// Starts a new session on an open connection. It opens a fresh CSV file with two header
        /// rows, clears the chart and grid, resets the request/reply state and restarts the timer
        /// with a cleared chart. The countdown is left idle (_countSeconds equals TimerMaxValue),
        /// so readings are only taken after TimerClick is tapped.
        /// </summary>
        private void StartCalibrationClick()
        {
            String seltype = MyXml.GetSelectedDP();
            String selprobe = MyXml.GetSelectedProbe();

            DisplayCalId();

            TxtCalLabel.Text = "Stop Calibration";
            StopCalibration.SetImageResource(Resource.Drawable.ic_action_stop_object);

            txtProbCal.Text = "0";

            PrgbCal.Progress = 0;


            // Utilization is counted once per started session, only for the TEXAM type.
            if (MyXml.GetSelectedDPType() == "TEXAM")
            {
                MyXml.IncrementUtilization(selprobe);
            }


            // The file is named from the calibration id for the selected DP and probe, with the
            // box serial passed along.
            MyCsv.OpenCalFile(MyXml.GetFieldCalIDName(seltype, selprobe, true), StrDpBoxSN);
            MyCsv.WriteLine("Calibration", MyXml.GetFieldCalIDName(seltype, selprobe, true), "Timestamp;Volume;Pressure;CR300 Temperature");
            MyCsv.WriteLine("Calibration", MyXml.GetFieldCalIDName(seltype, selprobe, true), "YYYY-MM-DD HH:MM:SS;" + VolumeUnit + ";" + PressureUnit + ";Celcius");

            GPSLocation = "";

            InitGpsPositioning();

            // This rebinds the old Data and dataTemp. StartTimer(true) below creates new
            // collections and rebinds them again.
            chart.Series.Clear();

            InitializeChart(MyRounding.Axis);

            MyTexamGrid.ClearDataGrid();

            DataSent = false;
            ConnectionChk = 0;

            // The first reply of this session will bring up the save-initial-values prompt again.
            InitialReading = true;

            TimerStarted = false;
            _countSeconds = TimerMaxValue;

            Data = new ObservableCollection<ChartDataItem>();
            dataTemp = new ObservableCollection<ChartDataItem>();

            StartTimer(true);
        }//End of StartCalibrationClick

        /// <summary>
        /// Asks before ending. Ending stops the timer and resets the chart, then calls
        /// CalibrationExit(false) so the file is finalised or deleted while the activity and
        /// connection stay open.
        /// </summary>
        private void StopCalibrationClick()
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);

            alert.SetMessage("This will End the Current Calibration");

            alert.SetPositiveButton("End Calibration", (s, e) =>
            {
                StopTimer();

                TxtCalLabel.Text = "Start Calibration";
                StopCalibration.SetImageResource(Resource.Drawable.ic_action_play);
                chart.Series.Clear();
                InitializeChart(MyRounding.Axis);

                CalibrationExit(false);

                TestStarted = false;

            });

            alert.SetNegativeButton("Continue Calibration", (s, e) =>
            {
            });

            alert.Show();
        }//End of StopCalibrationClick

        /// <summary>
        /// Shows the calibration id for the selected DP and probe in both the toolbar subtitle and
        /// the header text.
        /// </summary>
        private void DisplayCalId()
        {
            mToolbar.Subtitle = MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true);
            TxtCalId.Text = MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true);
        }

        /// <summary>
        /// Passes MyMod.DPBoxBatt to the battery icon. Any exception is ignored, so a failure here
        /// does not stop UpdateChart.
        /// </summary>
        void UpdateDPBoxBatt()
        {
            try
            {
                MyBatt.BattLevel(MyMod.DPBoxBatt);
            }
            catch (Exception e)
            {
            }

        }

        /// <summary>
        /// The base dispatch still delivers the touch to views, but its result is dropped and the
        /// gesture detector's result is returned instead.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            base.DispatchTouchEvent(ev);
            // let the gesture detector handle the various events
            return _gestureDetector.OnTouchEvent(ev);
        } // End of DispatchTouchEvent

        /// <summary>
        /// Re-finds the chart, sets its axis titles, and adds the two series bound to the current
        /// Data and dataTemp plus a zoom behaviour. Callers clear chart.Series first so the series
        /// are not duplicated.
        /// </summary>
        private void InitializeChart(string AxisOrder)
        {
            chart = FindViewById<SfChart>(Resource.Id.chart);
            chart.Title.Text = "";

            chart.Title.TextSize = 15;

            chart.SetBackgroundColor(Android.Graphics.Color.White);

            chart.Legend.Visibility = Visibility.Visible;
            chart.Legend.DockPosition = ChartDock.Right;
            chart.Legend.ToggleSeriesVisibility = true;

            NumericalAxis PrimaryAxis = new NumericalAxis();
            NumericalAxis SecondaryAxis = new NumericalAxis();

            // "0" puts volume on the primary (x) axis, and any other value puts pressure there.
            // TakeReading and UpdateChart build ChartDataItem in the same order.
            if (AxisOrder == "0")
            {
                PrimaryAxis.Title.Text = "Volume (" + VolumeUnit + ")";
                SecondaryAxis.Title.Text = "Pressure (" + PressureUnit + ")";

                chart.PrimaryAxis = PrimaryAxis;
                chart.SecondaryAxis = SecondaryAxis;
            }
            else
            {
                PrimaryAxis.Title.Text = "Pressure (" + PressureUnit + ")";
                SecondaryAxis.Title.Text = "Volume (" + VolumeUnit + ")";

                chart.PrimaryAxis = PrimaryAxis;
                chart.SecondaryAxis = SecondaryAxis;
            }

            // The first series plots taken readings (Data) and the second plots the live points
            // (dataTemp).
            lineSeries1 = Gbl.InitLineSeries("", "xValue", "yValue", "#0000CC", "#FEBE17", "#FEBE17", true);

            lineSeries1.ItemsSource = Data;
            lineSeries1.LegendIcon = ChartLegendIcon.MediumRectangle;

            chart.Series.Add(lineSeries1);

            TempSeries1 = Gbl.InitLineSeries("", "xValue", "yValue", "#0000CC", "#0000CC", "#0000CC", false);

            TempSeries1.ItemsSource = dataTemp;
            TempSeries1.LegendIcon = ChartLegendIcon.MediumRectangle;


            chart.Series.Add(TempSeries1);

            ChartZoomPanBehavior Behavior = new ChartZoomPanBehavior();
            Behavior.SelectionZoomingEnabled = true;
            Behavior.ZoomingEnabled = true;

            chart.Behaviors.Add(Behavior);
        }//End of InitializeChart


        /// <summary>
        /// GPS updates are requested while visible and removed in OnPause.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            InitGpsPositioning();
        }//End OnResume

        /// <summary>
        /// Asks the best enabled fine-accuracy provider for updates every 2000 ms or 1 m to this
        /// listener. OnLocationChanged unsubscribes after the first fix. Any exception is logged
        /// through ObjError rather than thrown.
        /// </summary>
        void InitGpsPositioning()
        {
            try
            {
                Criteria locationCriteria = new Criteria();
                locationCriteria.Accuracy = Accuracy.Fine;
                string locationProvider = _locMgr.GetBestProvider(locationCriteria, true);

                _locMgr.RequestLocationUpdates(locationProvider, 2000, 1, this);

            }
            catch (Exception e)
            {
                
                ObjError Err = new ObjError();
                Err.NewEntry("Calibration", "InitGpsPositioning", e.Message, e.Source);
            }

        } //InitGpsPositioning
        

        protected override void OnPause()
        {
            base.OnPause();
            _locMgr.RemoveUpdates(this);
        }//End OnPause

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _timer.Stop();
            resetConnection();
        }//End OnDestroy

        /// <summary>
        /// Stores the first fix as "latitude,longitude" using ToString on each coordinate, then
        /// stops updates. The worker thread only posts the work to the UI thread.
        /// </summary>
        public void OnLocationChanged(Location location)
        {
            new Thread(() =>
            {
                RunOnUiThread(() =>
                {
                    try
                    {
                        GPSLocation = (location.Latitude.ToString() + "," + location.Longitude.ToString());
                        _locMgr.RemoveUpdates(this);
                        
                    }
                    catch (Exception e)
                    {
                        ObjError Err = new ObjError();
                        Err.NewEntry("Calibration", "OnlocationChanged", e.Message, e.Source);
                    }
                });
            }).Start();
        }//End of OnlocationChanged

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }

        //Bt Routines from here

        //************* Main Bt Routine ********************

        void GetBtDpBox()
        {
            // Shows the hourglass and runs ToggleBlueTooth on the thread pool, because the connect
            // attempts block. The result comes back on the UI thread as Connected or
            // NoDeviceFound.
            try
            {
                MyMod.hGlassShow(1);

                mBTA = BluetoothAdapter.DefaultAdapter;

                ThreadPool.QueueUserWorkItem(o => ToggleBlueTooth());

            }
            catch (Exception e)
            {
            }

        }//End of GetBtDpBox

        /// <summary>
        /// Runs on the UI thread once a socket is open. It creates the battery helper, marks the
        /// activity connected, opens the CSV file with its two header rows and counts TEXAM
        /// utilization. StartTimer(false) then keeps the existing chart and sends the program
        /// selection if it has not been made.
        /// </summary>
        void Connected()
        {
            try {
                String seltype = MyXml.GetSelectedDP();
                String selprobe = MyXml.GetSelectedProbe();

                MyBatt = new ObjBatt(ThisMenu, this);

                connected = true;


                MyCsv.OpenCalFile(MyXml.GetFieldCalIDName(seltype, selprobe, true), StrDpBoxSN);
                MyCsv.WriteLine("Calibration", MyXml.GetFieldCalIDName(seltype, selprobe, true), "Timestamp;Volume;Pressure;CR300 Temperature");
                MyCsv.WriteLine("Calibration", MyXml.GetFieldCalIDName(seltype, selprobe, true), "YYYY-MM-DD HH:MM:SS;" + VolumeUnit + ";" + PressureUnit + ";Celcius");

                if (MyXml.GetSelectedDPType() == "TEXAM")
                {
                    MyXml.IncrementUtilization(selprobe);
                }

                StartTimer(false);
            }
            catch(Exception e)
            {
            }

        }//End of Connected

        /// <summary>
        /// Hides the hourglass and reports failure. "Try Again" reruns the whole search from
        /// GetBtDpBox.
        /// </summary>
        void NoDeviceFound()
        {
            try
            {
                MyMod.hGlassHide();
                
                connected = false;

                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                alert.SetMessage("No DP BOX found");

                alert.SetPositiveButton("Ok", (s, e) =>
                {

                });

                alert.SetNegativeButton("Try Again", (s, e) =>
                {
                    GetBtDpBox();
                });

                alert.Show();
            }
            catch(Exception e)
            {
            }

        }//End of NoDeviceFound

        void GetBTDeviceChoice()
        {
            try
            {
                // Up to 4 scans are made, stopping at the first result that is neither empty nor
                // "No Device Found". If the first two fail and the third connects, the fourth is
                // not tried.
                String Result = "";
                
                for (int i = 0; (Result == "No Device Found" || Result == "") && i < 4; i++)
                {
                    Result = GetBTDevice();
                }
                
                if (Result != "No Device Found" && Result != "")
                {
                    try
                    {
                        RunOnUiThread(() =>
                        {
                            // Cuts at the last '-' (the one GetBTDevice puts before the address)
                            // and removes "DP". A result of "DP1234-00:11:22:33:44:55" gives
                            // "1234".
                            StrDpBoxSN = Result.Remove(Result.LastIndexOf('-')).Replace("DP", "");


                            Connected();
                        });
                    }
                    catch (Exception e)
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
                    catch (Exception e)
                    {

                    }
                }
            }
            catch(Exception e)
            {
            }

        }//End of GetBTDeviceChoice





        // Bt Routines


        string GetKnownBTDevice(String BtAddress, String BtName)
        {
            // Tries one given address and returns "name-address" on success, in the same format as
            // GetBTDevice, or "No Device Found" on failure or exception.
            try
            {
                string returnString = "No Device Found";
                if (Connect(BtAddress) == 1)
                {
                    returnString = BtName + "-" + BtAddress;
                }
                return returnString;
            }
            catch (Exception e)
            {
                return "No Device Found";
            }

        }//End of GetKnownBTDevice


        string GetBTDevice()
        {
            try
            {
                // Only bonded devices are considered; no discovery is done.
                ICollection<BluetoothDevice> devices = mBTA.BondedDevices;

                int NoDeviceFound = 1;
                
                String Result = "No Device Found";

                Java.Lang.Thread.Sleep(200);

                foreach (BluetoothDevice btDevice in devices)
                {
                    // Only the first bonded "DP" device that connects is used. The flag stops
                    // later matches from calling Connect, which would close the socket that has
                    // just opened.
                    if (btDevice.Name != null && btDevice.Name.Contains("DP"))
                    {
                        if ( NoDeviceFound == 1 && Connect(btDevice.Address) == 1)
                        {
                            NoDeviceFound = 0;

                            Result = btDevice.Name + "-" + btDevice.Address;
                        }
                    }
                }

                return Result;
            }
            catch (Exception e)
            {
                return "No Device Found";
            }

        }//End of GetBTDevice

        /// <summary>
        /// Closes and clears any existing streams and socket, then opens an RFCOMM socket to the
        /// given address and returns 1 on success or 0 if creating or connecting the socket throws.
        /// Exceptions from GetRemoteDevice or CancelDiscovery are outside the try and reach the
        /// caller, where GetBTDevice and GetKnownBTDevice turn them into "No Device Found".
        /// </summary>
        public int Connect(string DPaddress)
        {
            resetConnection();

            mBTA = null;
            device = null;

            inStream = null;
            btSocket = null;
            outStream = null;

            

            mBTA = BluetoothAdapter.DefaultAdapter;

            device = mBTA.GetRemoteDevice(DPaddress);

            // Cancel discovery to speed up connection
            mBTA.CancelDiscovery();

            // Establish connection
            try
            {
                // Create a socket interface with the service id - 1101 is used for SPP
                btSocket = device.CreateRfcommSocketToServiceRecord(MY_UUID);

                btSocket.Connect();

                return 1;
            }
            catch (Exception e)
            {
                return 0;
            }

        }//End of Connect

        /// <summary>
        /// Runs on the thread pool. It asks for the adapter to be enabled if it is off and then
        /// searches. An exception shows NoDeviceFound on the UI thread.
        /// </summary>
        void ToggleBlueTooth()
        {
            try
            {
                if (!mBTA.IsEnabled)
                {
                    mBTA.Enable();
                }


                GetBTDeviceChoice();

            }
            catch (Exception e)
            {
                RunOnUiThread(() => NoDeviceFound());
            }

        } //End of ToggleBlueTooth

        /// <summary>
        /// With ClearChart set, it zeroes the readings, replaces both collections and rebinds the
        /// chart. With AppTimerOn the countdown starts at once; otherwise it stays idle, with the
        /// hourglass shown and the CR300 program selected on the socket first if it is not already
        /// selected. The timer is then enabled at one tick per second.
        /// </summary>
        private void StartTimer(bool ClearChart, bool AppTimerOn = false)
        {
            try
            {
                if (ClearChart)
                {
                    chart.Series.Clear();

                    MyMod.VolumeReading = 0;
                    MyMod.PressureReading = 0;

                    Data = new ObservableCollection<ChartDataItem>();

                    dataTemp = new ObservableCollection<ChartDataItem>();

                    InitializeChart(MyRounding.Axis);
                    PrgbCal.Progress = TimerMaxValue;

                }

                if (AppTimerOn)
                {
                    _countSeconds = 0;
                }
                else
                {
                    if (MyMod.CR300ProgSel == true)
                    {
                        _countSeconds = TimerMaxValue;
                        MyMod.hGlassShow(3);
                    }
                    else
                    {
                        MyMod.hGlassShow(2);
                        MyMod.SelectCR300Prog(btSocket);
                        _countSeconds = TimerMaxValue;
                    }
                }

                MyTimer(1000);
            }
            catch(Exception e)
            {
            }

        }//End of StartTimer

        /// <summary>
        /// Stops ticking and turns the button back into "Start Calibration".
        /// </summary>
        void StopTimer()
        {
            _timer.Stop();
            ResetBottomStart();
        }//End of StopTimer

        /// <summary>
        /// The argument goes to Timer.Interval, which is in milliseconds, so 1000 gives one tick
        /// per second.
        /// </summary>
        private void MyTimer(double Seconds)
        {
            _timer.Interval = Seconds;
            _timer.Enabled = true;
        }//End of _timer

        /// <summary>
        /// Each tick has three phases in order: advance the countdown, check for a reply to an
        /// outstanding request, then send a new request if none is outstanding. Ticks that arrive
        /// while Processing is set do nothing.
        /// </summary>
        private void OnTimedEvent(Object sender, System.Timers.ElapsedEventArgs e)
        {
            if (!Processing)
            {
                Processing = true;
                
                

                //Data sync check data periodically from dp box that reading is available
                bool Reading = MyMod.GetReadings;   

                // Runs only while a countdown is active. With TimerMaxValue 30 and _countSeconds
                // 29, it becomes 30, "0" is shown and the bar takes its last step, then
                // TakeReading runs and the display returns to "30".
                if (_countSeconds != TimerMaxValue)
                {
                    _countSeconds = _countSeconds + 1;

                    string TimerValue = (TimerMaxValue - _countSeconds).ToString();

                    RunOnUiThread(() =>
                    {

                        this.txtProbCal.Text = TimerValue;
                        txtProbCal.RefreshDrawableState();
                        
                        PrgbCal.IncrementProgressBy(1);
                        PrgbCal.RefreshDrawableState();

                    });


                    if (_countSeconds == TimerMaxValue)
                    {
                        RunOnUiThread(() =>
                        {
                            TakeReading();
                            TimerStarted = false;
                            txtProbCal.Text = TimerMaxValue.ToString();
                        });
                    }

                }


                // When VerifyIncomingData succeeds, the chart is updated unless ChartNoUpdt or
                // MyMod.NoValidData says otherwise, and the request state is cleared. Without a
                // reply, ConnectionChk reaches 3 on the third tick after sending, and the request
                // is dropped and sent again in the same tick.
                if (DataSent == true)
                {
                    ConnectionChk++;

                    if (MyMod.VerifyIncomingData(btSocket) == true)
                    {

                        if (ChartNoUpdt == false  && !MyMod.NoValidData)
                        {
                            RunOnUiThread(() =>
                            {
                                //Display at least reading
                                UpdateChart(InitialReading);


                                // Cleared after the first successful update, so the save prompt
                                // appears once per session.
                                if (InitialReading)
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


                // If MyMod reports readings are available, the fixed request frame is sent.
                // Otherwise the CR300 program is selected again. Either way the tick waits for a
                // reply next time.
                if (DataSent == false)
                {
                    if (MyMod.GetReadings)
                    {
                        byte[] msgBuffer = { 0x01, 0x03, 0x00, 0x00, 0x00, 0x14, 0x45, 0xC5 };

                        writeData(msgBuffer);

                    }
                    else
                    {
                        MyMod.SelectCR300Prog(btSocket);
                    }
                    DataSent = true;
                }

                Processing = false;
            }
            // Runs on every tick, including ticks skipped by the Processing guard.
            GC.Collect();
        }//End of _timer_Elapsed

        /// <summary>
        /// Builds "year-month-day hour:minute:second", passing each field except the year through
        /// MyCsv.Add02Minute, and splits it at the single space into the date and time parts used
        /// by the grid and GPS record.
        /// </summary>
        void GetTimeStamp()
        {
            DateTime dt = DateTime.Now;

            String minuteResult = MyCsv.Add02Minute(dt.Minute.ToString());
            String secondResult = MyCsv.Add02Minute(dt.Second.ToString());

            TimeStamp = dt.Year + "-" + MyCsv.Add02Minute(dt.Month.ToString()) + "-" + MyCsv.Add02Minute(dt.Day.ToString()) + " " + MyCsv.Add02Minute(dt.Hour.ToString()) + ":" + minuteResult + ":" + secondResult;

            String[] tmpStr = TimeStamp.Split(' ');

            TimeStamp_Date = tmpStr[0];
            TimeStamp_Time = tmpStr[1];

        }//End of GetTimeStamp


        /// <summary>
        /// Records the current readings only when neither is NaN. It beeps for 200 ms and releases
        /// the tone afterwards, appends a CSV row and a grid line, and sets TestStarted. With
        /// Initial set (from the save prompt) the chart is left alone. Otherwise the live series is
        /// emptied and the point is added to both series, so the taken-readings line grows by one
        /// point. Exceptions are logged through err.
        /// </summary>
        void TakeReading(bool Initial = false)
        {
            try
            {
            if (!(float.IsNaN(MyMod.VolumeReading)) && !(float.IsNaN(MyMod.PressureReading)))
            {
                ToneGenerator tg = new ToneGenerator(Android.Media.Stream.Alarm, 100);

                tg.StartTone(Tone.CdmaAlertCallGuard, 200);
                System.Threading.Tasks.Task.Delay(200).ContinueWith(t => tg.Release());

                GetTimeStamp();

                MyCsv.WriteLine("Calibration", MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true),
                    TimeStamp + ";" + MyMod.VolumeReading.ToString() + ";" + MyMod.PressureReading.ToString() + ";" + MyMod.Temperature.ToString());

             
                MyTexamGrid.AddLine(TimeStamp_Time, MyMod.VolumeReading.ToString(), MyMod.PressureReading.ToString(), MyMod.Temperature.ToString());
                MyTexamGrid.ScrollToBottom();
                
                if (Initial == false)
                {
                    // Raised around the clear so a concurrent tick does not add a live point into
                    // dataTemp while it is being emptied.
                    ChartNoUpdt = true;

                    if (dataTemp == null)
                    {
                        dataTemp = new ObservableCollection<ChartDataItem>();
                    }
                    else
                    {
                        dataTemp.Clear();
                    }

                    ChartNoUpdt = false;

                    // Same axis order as InitializeChart, so x and y match the axis titles.
                    if (MyRounding.Axis == "0")
                    {
                        Data.Add(new ChartDataItem(MyMod.VolumeReading, MyMod.PressureReading));
                        dataTemp.Add(new ChartDataItem(MyMod.VolumeReading, MyMod.PressureReading));
                    }
                    else
                    {
                        Data.Add(new ChartDataItem(MyMod.PressureReading, MyMod.VolumeReading));
                        dataTemp.Add(new ChartDataItem(MyMod.PressureReading, MyMod.VolumeReading));

                    }

                }
                
                TestStarted = true;

            }
            }
            catch(Exception e)
            {
                
                err.NewEntry("Calibration", "TakeReading", e.Message, e.Source);
                
            }
       
        }//End of Take Reading
        
        //Bt routines no 2
        private void resetConnection()
        {
            // Closes the input stream, output stream and socket in that order. Close errors are
            // ignored, and each field is nulled so the next Connect starts clean.
            if (inStream != null)
            {
                try { inStream.Close(); }
                catch (Exception e)
                {

                }
                inStream = null;
            }

            if (outStream != null)
            {
                try { outStream.Close(); }
                catch (Exception e)
                {

                }
                outStream = null;
            }

            if (btSocket != null)
            {
                try { btSocket.Close(); }
                catch (Exception e)
                {

                }
                btSocket = null;
            }

        }//End of resetConnection


        void writeData(byte[] msgBuffer)
        {
            try
            {
                // The output stream is fetched from the current socket on each call. A failed
                // write is ignored, and the caller's ConnectionChk retry sends the request again
                // after three ticks.
                outStream = btSocket.OutputStream;
                outStream.Write(msgBuffer, 0, msgBuffer.Length);
            }
            catch(Exception e)
            {
            }

        }//End of writeData

        private void ResetBottomStart()
        {
            TxtCalLabel.Text = "Start Calibration";
            StopCalibration.SetImageResource(Resource.Drawable.ic_action_play);

        }//End of ResetBottomStart

        /// <summary>
        /// Shows the latest volume and pressure and refreshes the battery icon. On the initial
        /// reading it instead hides the hourglass and offers to save the values, where "Save" calls
        /// TakeReading(true). Otherwise it appends a live point to dataTemp in the configured axis
        /// order.
        /// </summary>
        void UpdateChart(bool initialReading = false)
        {
            try
            {
                RunOnUiThread(() =>
                {
                    this.TxtVolumeVal.Text = MyMod.VolumeReading.ToString();
                    TxtVolumeVal.RefreshDrawableState();

                    this.TxtPressureVal.Text = MyMod.PressureReading.ToString();
                    TxtPressureVal.RefreshDrawableState();
                    
                    UpdateDPBoxBatt();

                });                


                if (initialReading == true)
                {
                    RunOnUiThread(() =>
                    {
                        MyMod.hGlassHide();

                        Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                        alert.SetMessage("Save Current Readings as Initial Values?");

                        alert.SetPositiveButton("Save", (s, e) =>
                        {
                            TakeReading(true);

                        });

                        alert.SetNegativeButton("Do Not Save", (s, e) =>
                        {

                        });

                        alert.Show();
                    });
                }
                else if (MyRounding.Axis == "0")
                {
                    dataTemp.Add(new ChartDataItem(MyMod.VolumeReading, MyMod.PressureReading));
                }
                else
                {
                    dataTemp.Add(new ChartDataItem(MyMod.PressureReading, MyMod.VolumeReading));
                }
            }
            catch(Exception e)
            {
            }


        }//End of UpdateChart

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            int id = item.ItemId;

            // The toolbar back arrow leaves at once when no session is running and asks for
            // confirmation while one is.
            if (id == Android.Resource.Id.Home)
            {
                if (TxtCalLabel.Text == "Start Calibration")
                {
                    CalibrationExit();
                }
                else
                {

                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);

                    alert.SetMessage("This will End the Current Calibration");

                    alert.SetPositiveButton("End Calibration", (s, e) =>
                    {

                        CalibrationExit();


                    });

                    alert.SetNegativeButton("Continue Calibration", (s, e) =>
                    {

                    });

                    alert.Show();

                }


                return true;
            }

            return base.OnOptionsItemSelected(item);
        }//End of OnOptionsItemSelected

        /// <summary>
        /// Stops the timer and resets the button. If a reading was taken it records the GPS fix
        /// (when one exists) and increments the calibration index; otherwise it deletes the
        /// session's CSV file. With ExitActivity it then releases the helpers and, after the user
        /// confirms, closes the socket and returns to CalibrationMain.
        /// </summary>
        void CalibrationExit(bool ExitActivity = true)
        {


            StopTimer();

            if (TestStarted)
            {
                //Add GPS
                if (GPSLocation != "")
                {
                    MyCsv.UpdateGpsPosition(MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true), GPSLocation, TimeStamp_Date,MyTexamGrid.viewModel.Info , true);
                }

                MyXml.IncrementCalIndex(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe());

                TestStarted = false;

            }
            else
            {
                //Delete Text File as no actual measures were taken
                try
                {
                    // The path is rebuilt from the calibration id and MyCsv.StrDateNTime with its
                    // colons removed. Any failure of the delete is ignored.
                    System.IO.File.Delete(Application.Context.GetExternalFilesDir("").AbsolutePath + "/DpBoxFiles/ReadOut/Calibration/" + MyXml.GetFieldCalIDName(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), true) + "_" + MyCsv.StrDateNTime.Replace(":", "") + ".csv");
                }
                catch (Exception e)
                {

                }
            }

            GC.Collect();

            if (ExitActivity)
            {
                // Helpers are released before the dialog. The OK handler only uses the socket, the
                // timer and the intent.
                MyXml = null;
                MyCsv = null;
                MyMod = null;
                MyRounding = null;

                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);

                alert.SetMessage(Resource.String.CalDisconnect_alert);

                // Closing the socket, stopping the timer and finishing happen only on OK. A close
                // error is ignored so navigation still goes ahead.
                alert.SetPositiveButton("OK", (s, e) =>
                {
                    try
                    {
                        btSocket.Close();
                    }
                    catch (Exception ece)
                    {


                    }
                    _timer.Stop();
                    _timer.Enabled = false;


                    StartActivity(new Intent(this, typeof(CalibrationMain)));
                    this.Finish();

                });

                alert.Show();

            }



        }//End of CalibrationExit

        #region ****************Implemented Abstract Methods - Gesture detector ***************
        public bool OnDown(MotionEvent e)
        {
            return false;
        }//End of OnDown

        /// <summary>
        /// A swipe counts when the horizontal travel exceeds 550 and the vertical travel is under
        /// 300, and it toggles between chart and grid. A fling with dX 600 and dY 100 toggles the
        /// view; one with dY 350 does not.
        /// </summary>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {

            float dX = e1.GetX() - e2.GetX();
            float dYa = System.Math.Abs(e1.GetY());
            float dYb = System.Math.Abs(e2.GetY());
            float dY = System.Math.Abs(dYa - dYb);


            if (dY < 300 && System.Math.Abs(dX) > 550)
            {
                if (chart.Visibility == ViewStates.Gone)
                {
                    this.chart.Visibility = ViewStates.Visible;
                    this.LLSFGrid.Visibility = ViewStates.Gone;
                }
                else
                {
                    this.chart.Visibility = ViewStates.Gone;
                    this.LLSFGrid.Visibility = ViewStates.Visible;
                }
            }

            return true;
        }//End of OnFling

        public void OnLongPress(MotionEvent e)
        {

        }//End of OnLongPress

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return false;
        }//End of OnScroll

        public void OnShowPress(MotionEvent e)
        {

        }//End of OnShowPress

        public bool OnSingleTapUp(MotionEvent e)
        {
            // A single tap zooms the grid. Returning false leaves the tap unconsumed.
            MyTexamGrid.Zoom();
            return false;
        }//End of OnSingleTapUp

        #endregion

        //Back button override
        public override void OnBackPressed()
        {
            // Back is ignored, so leaving goes through the toolbar arrow, which asks for
            // confirmation during a session and always runs CalibrationExit.
            return;

        }

        //Set ThisMenu as a the default menu so that Batt icon can be accessed in the future
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Keeps the menu for ObjBatt's battery icon. It returns true without inflating
            // anything here.
            ThisMenu = menu;
            return true;
        }//End of OnCreateOptionsMenu



    }
}
