/*
 * Runs a portrait screen that finds a paired Bluetooth device whose name contains "DP", connects
 * to it over RFCOMM, and, once Quick Read is pressed, polls it every second while showing elapsed
 * time, battery and readings. OnCreate wires the views and handlers and sets up the layout for the
 * selected unit type. Initiate then queues device search on the thread pool, and the search result
 * is posted to TxtConMsg, whose TextChanged handler sets Connected. Timer ticks are moved onto the
 * UI thread, where they check replies through MyMod, refresh the screen and re-send requests. The
 * socket, Connected, DataSent and ConnectionChk are shared by the search thread, the timer and the
 * UI handlers.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Timers;
using System.IO;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Content;
using Android.Views;
using Android.Bluetooth;
using Android.Text;
using Android.Content.PM;

using Java.Util;
using Java.IO;


namespace DpBoxReader
{
    /// <summary>
    /// Fixed to portrait. The Home toolbar item returns to SettingsMain after the user confirms.
    /// </summary>
    [Activity(Label = "Quick Reading", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]

    public class QkRead : AppCompatActivity
    {
        /// <summary>
        /// Besides navigation, the toolbar subtitle shows the connected device's name, which
        /// GetBTDeviceChoice sets through SetSubTitle.
        /// </summary>
        private Android.Support.V7.Widget.Toolbar mToolbar;

        
        
        /// <summary>
        /// The same MyXml, MyRounding and MyMod instances are passed to MyAlarml, so alarm checks
        /// see the readings and units this screen displays.
        /// </summary>
        private objXml MyXml;
        private ObjRounding MyRounding;
        /// <summary>
        /// MyMod holds the last parsed device values that UpdateScreen displays, along with the
        /// GetReadings, NoValidData and CR300ProgSel flags that steer polling.
        /// </summary>
        private DpModBus MyMod;
        private ObjDmpAlarm MyAlarml;



        private Button BtQkRead;
        private Button BtStop;

        /// <summary>
        /// These five fields describe the single live connection. Connect and resetConnection close
        /// and null them together before a new socket is made.
        /// </summary>
        private BluetoothAdapter mBTA;
        private BluetoothDevice device;
        private BluetoothSocket btSocket;
        private Stream outStream;
        private Stream inStream;
        /// <summary>
        /// True once a request has gone out in the current cycle. It is cleared when a reply
        /// verifies or when ConnectionChk passes ConnectionChkMax, so that the next tick sends
        /// again.
        /// </summary>
        private bool DataSent;
        /// <summary>
        /// Counts timer ticks since the last verified reply. Every unit-type branch in OnCreate
        /// sets ConnectionChkMax to 2, so a request is repeated after three silent ticks.
        /// </summary>
        private int ConnectionChk;
        private int ConnectionChkMax;
        /// <summary>
        /// Read once in OnCreate. It selects the UpdateScreen case, and a value matching no case
        /// leaves only the battery updated.
        /// </summary>
        private string StrUnitType;

        private TextView TxtPressure;
        private TextView TxtVolume;
        private TextView TxtCounter;
        /// <summary>
        /// Serves as a signal between threads. Search results are written here as text, and its
        /// TextChanged handler turns "ConLost", "No Device Found" or a device address into
        /// connection state.
        /// </summary>
        private TextView TxtConMsg;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so OnTimedEvent moves its
        /// work onto the UI thread.
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// Set to true only when TxtConMsg receives a non-failure text. It is cleared by the
        /// failure texts and by a failed write.
        /// </summary>
        private bool Connected;
        private int _countSeconds;
        private int _countMinutes;


        //Text Exam and Probex
        private TableLayout TblQkDRef;

        //DMP
        private TableLayout TblQkR3DMP;

        //Goodman Jack
        private TableLayout TblQkR3Volume;


      

        private TextView TxtDref;
        private TextView TxtD1;
        private TextView TxtD2;
        private TextView TxtD3;

        private LinearLayout LLQkrAlarm;
        private ImageView ImgAlarmQkr;

        /// <summary>
        /// Ensures writeData shows at most one error dialog. It is re-armed only when TxtConMsg
        /// reports a successful connection again.
        /// </summary>
        private bool ErrorMessage;



        
      
     

        /// <summary>
        /// Captured in OnCreateOptionsMenu and handed to ObjBatt when a read starts. It stays null
        /// if the menu has not been created yet.
        /// </summary>
        private IMenu ThisMenu;

        private ObjBatt MyBatt;

        /// <summary>
        /// The service record UUID passed to CreateRfcommSocketToServiceRecord in Connect.
        /// </summary>
        private static UUID MY_UUID = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");

        
        protected override void OnCreate(Bundle savedInstanceState)
        {

            
            base.OnCreate(savedInstanceState);


            SetContentView(Resource.Layout.QkRead);
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.QkReadToolbar);  // Attaching the layout to the toolbar object  
            SetSupportActionBar(mToolbar); // Setting toolbar as the ActionBar with setSupportActionBar() call  
            mToolbar.SetNavigationIcon(Resource.Mipmap.ic_back); // Setting an icon on the left  

            #region Instantiate Glob Var

            //General Settings
            MyXml = new objXml();
            MyRounding = new ObjRounding("");
            MyMod = new DpModBus(this);

            MyAlarml = new ObjDmpAlarm(this, true, MyRounding, MyMod, MyXml, true);


            // Read a single time, so UpdateScreen keeps using the type that was selected when the
            // activity was created.
            StrUnitType = MyXml.GetSelectedDPType();


            //Common
            BtQkRead = FindViewById<Button>(Resource.Id.btn_qkr_ask);
            BtStop = FindViewById<Button>(Resource.Id.btn_qkr_stop);

            //TextExam and Probex
            TxtPressure = FindViewById<TextView>(Resource.Id.tv_qkr_rdg_pressure);
            TxtVolume = FindViewById<TextView>(Resource.Id.tv_qkr_rdg_volume);



            
            //Common            
            TxtCounter = FindViewById<TextView>(Resource.Id.tv_qkr_timer);
            TxtConMsg = FindViewById<TextView>(Resource.Id.tv_qkr_ConMsg);

            //DMP
            TxtDref = FindViewById<TextView>(Resource.Id.tv_qkr_rdg_dref);
            TxtD1 = FindViewById<TextView>(Resource.Id.tv_qkr_rdg_d1);
            TxtD2 = FindViewById<TextView>(Resource.Id.tv_qkr_rdg_d2);
            TxtD3 = FindViewById<TextView>(Resource.Id.tv_qkr_rdg_d3);
           
            //TextExam and Probex
            TblQkDRef = FindViewById<TableLayout>(Resource.Id.tbl_qkr_dref);

            //DMP
            TblQkR3DMP = FindViewById<TableLayout>(Resource.Id.tbl_qkr_r3_dmp);

            //Goodman Jack
            TblQkR3Volume = FindViewById<TableLayout>(Resource.Id.tbl_qkr_r3_volume);


            LLQkrAlarm = FindViewById<LinearLayout>(Resource.Id.ll_qkr_alarms);
            ImgAlarmQkr = FindViewById<ImageView>(Resource.Id.img_qkr_alarmbackground);


            // Placeholders shown until the first verified reply reaches UpdateScreen.
            TxtPressure.Text = "--";
            TxtVolume.Text = "--";
            TxtCounter.Text = "00 Min 00 Sec";

            #endregion






            // Only the exact strings "ConLost" and "No Device Found" count as failures. Any other
            // text, such as the address written by GetBTDeviceChoice, is treated as a live
            // connection.
            TxtConMsg.TextChanged += delegate
            {


                // A new builder is made on every text change, but it is shown only in the two
                // failure branches.
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);

                if (TxtConMsg.Text == "ConLost")
                {

                    try
                    {

                        MyMod.hGlassHide();
                        Connected = false;
                        alert.SetMessage("Connection with DP BOX Lost Lost");

                        alert.SetPositiveButton("OK", (senderAlert, args) =>
                            {

                            });




                        Dialog dialog = alert.Create();
                        dialog.Show();
                    }
                    catch (Exception objE)
                    {

                    }
                }
                else if (TxtConMsg.Text == "No Device Found")
                {
                    try
                    {
                        MyMod.hGlassHide();
                        Connected = false;
                        alert.SetMessage("No DP BOX found");

                        alert.SetPositiveButton("Ok", (senderAlert, args) =>
                        {

                        });

                        // Try Again repeats the whole search: the hourglass, the thread-pool job
                        // and up to four rounds of GetBTDevice.
                        alert.SetNegativeButton("Try Again", (senderAlert, args) =>
                        {
                            GetBtDpBox();
                        });




                        Dialog dialog = alert.Create();
                        dialog.Show();
                    }
                    catch (Exception objE)
                    {
                    }

                }
                else
                {

                    
                    // A successful connection also clears ErrorMessage, so a later write failure
                    // can show its dialog again.
                    try
                    {
                        MyMod.hGlassHide();
                        Connected = true;
                        ErrorMessage = false;
                    }
                    catch (Exception objE)
                    {

                    }

                }
            };



            // Starting a read requires Connected. Clearing DataSent and ConnectionChk makes the
            // first tick send a request at once.
            BtQkRead.Click += (sender, e) =>
            {


               
                try
                {


                   if (Connected)
                    {
                        _countSeconds = 0;
                        _countMinutes = 0;
                        DataSent = false;
                        ConnectionChk = 0;

                        // A new ObjBatt is built on each start from the captured menu.
                        // UpdateScreen relies on it, and it is non-null once a read has begun.
                        MyBatt = new ObjBatt(ThisMenu, this);

                        StartTimer();
                    }
                    else if (!Connected)
                    {
                        // Writing the failure text lets the TextChanged handler show the "No DP
                        // BOX found" dialog with its Try Again option.
                        TxtConMsg.Text = "No Device Found";
                    }




                }
                catch (Exception objE)
                {
                }





            };


            // Stop only disables the timer. The socket stays open, and Quick Read later restarts
            // the clock from zero.
            BtStop.Click += (sender, e) =>
            {

                try
                {
                    _timer.Stop(); 
                }
                catch(Exception objE)
                {

                }
            };

             //DMP Referance Data
            if(MyXml.GetSelectedDPType() == "DMP")
            {
                try
                {
                     TblQkR3Volume.Visibility = ViewStates.Gone;
                     ConnectionChkMax = 2;

                    if(MyRounding.DisplacementUnit == "Hz")
                    {
                        TblQkDRef.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        TblQkDRef.Visibility = ViewStates.Visible;
                    }

                    
                }
                catch(Exception objE)
                {
                }
            }
            else if (MyXml.GetSelectedDPType() == "GOODMAN JACK") //Goodman Jack
            {
                //Displacement
                TxtD1.Text = "Near: ";
                TxtD2.Text = "Far: ";

                //R3
                TblQkR3Volume.Visibility = ViewStates.Gone;

                //DRef
                TableLayout tblDRef = FindViewById<TableLayout>(Resource.Id.tbl_qkr_dref);
                tblDRef.Visibility = ViewStates.Gone;

                //Third  Reading
                TableRow trDMPReading = FindViewById<TableRow>(Resource.Id.tbl_qkr_d3);
                trDMPReading.Visibility = ViewStates.Gone;




                ConnectionChkMax = 2;

            }

            else
            {

                try
                {
                    TblQkDRef.Visibility = ViewStates.Gone;
                    TblQkR3DMP.Visibility = ViewStates.Gone;
                    ConnectionChkMax = 2;
                }
                catch(Exception objE)
                {
                }

            }


            try
            {
                


                // Search starts last, after every view and the TxtConMsg handler exist, because
                // its results are posted to TxtConMsg.
                Initiate();

            }
            catch (Exception objE)
            {
            }

        }




        private void Initiate()
        {


            try
            {
                // The timer is created disabled with a 1000 ms interval. Ticks begin only when
                // StartTimer enables it.
                _timer = new System.Timers.Timer();
                _timer.Interval = 1000;
                _timer.Elapsed += OnTimedEvent;
                _countSeconds = 0;
                _countMinutes = 0;
                _timer.Enabled = false;

                GetBtDpBox();
            }
            catch (Exception objE)
            {
            }
        }


        /// <summary>
        /// Runs on a thread pool thread, started by ToggleBlueTooth.
        /// </summary>
        private void GetBTDeviceChoice()
        {

            string Result;
            try
            {

                Result = "";


                //Error Checking
                for (int intI = 0; (Result == "No Device Found" || Result == "") && intI < 4; intI++)
                {
                    Result = GetBTDevice();
                }


                if (Result != "No Device Found" && Result != "")
                {
                    try
                    {
                        
                        // Splits at the last '-', so a name that itself contains '-' stays whole.
                        // The address follows that dash, and the name comes before it.
                        string [] StBTAddress = { Result.Substring(0, Result.LastIndexOf('-')), Result.Substring(Result.LastIndexOf('-') + 1) };

                        // Writing the address to TxtConMsg drives the handler that sets Connected.
                        // SelectCR300Prog is then sent over the newly opened socket.
                        RunOnUiThread(() =>
                        {
                            DisplayDev(StBTAddress[1]);
                            SetSubTitle(StBTAddress[0]);
                            MyMod.SelectCR300Prog(btSocket);
                        });
                    }
                    catch (Exception objE)
                    {
                    }
                }
                else
                {
                    // An empty result is normalised to the failure text, so the TextChanged
                    // handler recognises it.
                    Result = "No Device Found";

                   

                    try
                    {

                   
                        RunOnUiThread(() =>
                        {
                            DisplayDev(Result);
                        });

                    }
                    catch (Exception objE)
                    {
                    }

                }

            }
            catch (Exception objE)
            {
            }

        }


        /// <summary>
        /// Every caller reaches this through RunOnUiThread, because changing TxtConMsg runs its UI
        /// handler.
        /// </summary>
        private void DisplayDev(string Result)
        {
            try
            {
                TxtConMsg.Text = Result;
            }
            catch (Exception objE)
            {
            }

        }



        private void SetSubTitle(string Subtitle)
        {
            try
            {
                mToolbar.Subtitle = Subtitle;
            }
            catch (Exception objE)
            {
            }

        }




        /// <summary>
        /// Returns "Name-Address" after a successful Connect, the same format that
        /// GetBTDeviceChoice splits. Any failure yields "No Device Found".
        /// </summary>
        private string GetKnownBTDevice(string BtAddress, string BtName)
        {

            try
            {
                var result = "No Device Found";


                if (Connect(BtAddress) == 1)
                {
                    result = BtName + "-" + BtAddress;
                }


                return result;

            }
            catch (Exception objE)
            {
                return "No Device Found";
            }
        }




        /// <summary>
        /// Reports the outcome as 1 or 0 rather than throwing. A failure leaves btSocket either
        /// null or holding an unconnected socket.
        /// </summary>
        public int Connect(string DPaddress)
        {
            try
            {
 
                //Reset Bluetooth
                resetConnection();


                //Reset Var
                mBTA = null;
                device = null;
                inStream = null;
                btSocket = null;
                outStream = null;



                mBTA = BluetoothAdapter.DefaultAdapter;



                
                //Get the Device from its Address
                device = mBTA.GetRemoteDevice(DPaddress);

                //Stop Discovery to preserve battery
                mBTA.CancelDiscovery();


                    
                // The socket is created for the service record identified by MY_UUID.
                btSocket = device.CreateRfcommSocketToServiceRecord(MY_UUID);

                    
                // BluetoothSocket.Connect blocks until connected or failed, which is why this path
                // runs on the thread pool and not the UI thread.
                btSocket.Connect();
                    


                return 1;

            }
            catch (Exception objE)
            {

                return 0; //Connection Failure
            }
        }




        /// <summary>
        /// Each close has its own try, so a failure on one stream does not keep the others open.
        /// Every field is nulled whether or not its close succeeded.
        /// </summary>
        private void resetConnection()
        {


           

            try
            {

            


                if ((inStream != null))
                {
                    try
                    {
                        inStream.Close();
                    }
                    catch (Exception objE)
                    {
                    }

                    inStream = null;
                }

                if ((outStream != null))
                {
                    try
                    {
                        outStream.Close();
                    }
                    catch (Exception objE)
                    {
                    }

                    outStream = null;
                }

                if ((btSocket != null))
                {
                    try
                    {
                        btSocket.Close();
                    }
                    catch (Exception objE)
                    {
                    }

                    btSocket = null;
                }
            }
            catch (Exception objE)
            {
            }
        }





        //This retrieve the device ready for communication



        private string GetBTDevice()
        {

            try
            {
                // Depends on mBTA, which GetBtDpBox set before the thread-pool job began.
                ICollection<BluetoothDevice> pairedDevices;






                // Becomes 0 after the first successful Connect. Later "DP" devices are still
                // iterated but no longer connected to, so the first connectable match wins.
                int NoDevice = 1;
                string Result = "No Device Found";
                pairedDevices = mBTA.BondedDevices;


                Java.Lang.Thread.Sleep(200);// milliseconds


                //Get Paired Devices
                    foreach (BluetoothDevice device in pairedDevices)
                    {

                        //DP Devices
                        if (device.Name != null && device.Name.Contains("DP"))
                        {
                        //Must find DP BOX and be able to connect
                        if (NoDevice == 1)
                        {
                            // A failed Connect has already discarded the previous socket, so each
                            // attempt starts clean.
                            if (Connect(device.Address) == 1)
                            {
                                NoDevice = 0;
                                Result = device.Name + "-" + device.Address;
                            }
                        }

                        }
                    }







                return Result;
            }
            catch (Exception objE)
            {
                return "No Device Found";
            }
        }

 

        #region Repeating Timer Code Interface


        /// <summary>
        /// The hourglass is shown only while MyMod reports that the CR300 program is not yet
        /// selected.
        /// </summary>
        private void StartTimer()
        {
            try
            {
                if (!MyMod.CR300ProgSel)
                {
                    MyMod.hGlassShow(2);
                }
                MyTimer(1000);
            }
            catch (Exception objE)
            {
            }
        }


        /// <summary>
        /// Despite the parameter name, the value is in milliseconds. The 1000 passed by StartTimer
        /// gives one tick per second.
        /// </summary>
        private void MyTimer(double Seconds)
        {
            try
            {
                _timer.Interval = Seconds;  //In milliseconds
                _timer.Enabled = true;
            }
            catch (Exception objE)
            {
            }
        }




        #endregion

        protected override void OnResume()
        {
            base.OnResume();

            
        }

        /// <summary>
        /// Stops further ticks, then closes the streams and socket this screen opened.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (_timer != null)
                _timer.Stop();
            resetConnection();
        }

        #region Timer Stuff


        /// <summary>
        /// The hourglass is shown on the UI thread. Enabling the adapter and connecting are queued
        /// on the thread pool, since Connect blocks.
        /// </summary>
        private void GetBtDpBox()
        {




            try
            {
                MyMod.hGlassShow(1);
                mBTA = BluetoothAdapter.DefaultAdapter;

                System.Threading.ThreadPool.QueueUserWorkItem(o => ToggleBlueTooth());
                 



            }
            catch (Exception objE)
            {
            }


        }


        /// <summary>
        /// Any exception on this path, including a null adapter on hardware without Bluetooth, is
        /// reported through TxtConMsg as "No Device Found".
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
            catch (Exception objE)
            {
                RunOnUiThread(() => DisplayDev("No Device Found"));
            }

        }
        private void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            try
            {
                // All of the tick's work runs on the UI thread, so the counter, socket reads and
                // writes, and view updates do not overlap one another.
                RunOnUiThread(() =>
                {
                    _countSeconds++;
                    // At 00:59 the next tick makes seconds 60, which rolls over to "01 Min 00
                    // Sec".
                    if (_countSeconds == 60 )
                    {
                        _countSeconds = 0; _countMinutes++;
                    }
                    TxtCounter.Text = FormatMinSec(_countMinutes.ToString()) + " Min " + FormatMinSec(_countSeconds.ToString()) + " Sec";


                    // Incremented before the reply check, so a tick with no verified reply still
                    // moves toward the re-send threshold.
                    ConnectionChk++;
                    // Only the true case is handled. A false result falls through to the timeout
                    // and re-send checks below.
                    switch (MyMod.VerifyIncomingData(btSocket))
                    {
                        case true:
                            DataSent = false;
                            ConnectionChk = 0;
                            if (!MyMod.NoValidData)
                            {


                                // The first reference reading is captured once, only while it is
                                // still 0 and the current Dref is a number above 50000.
                                if(MyMod.DrefFirstReading == 0 && !float.IsNaN(MyMod.Dref) && MyMod.Dref > 50000)
                                {
                                    MyMod.DrefFirstReading = MyMod.Dref;
                                }

                                UpdateScreen();
                            }


                            break;
                    }

                    // With ConnectionChkMax 2, the count runs 1, 2, 3 over silent ticks. On the
                    // third tick it resets, and the request is sent again.
                    if (ConnectionChk > ConnectionChkMax)
                    {

                        ConnectionChk = 0;
                        DataSent = false;

                    }

                    // Runs right after a verified reply, or after a timeout. Either the reading
                    // request or the CR300 program selection is sent, depending on
                    // MyMod.GetReadings.
                    if (!DataSent)  //Force something to start as something is buggy with the CR300 sometimes, redundancy, just send another message, should work
                    {

                        if (MyMod.GetReadings)
                        {
                            GetReadings();

                        }
                        else
                        {

                            MyMod.SelectCR300Prog(btSocket);

                        }

                        DataSent = true;

                    }

                    return;






                });

            }
            catch (Exception objE)
            {
            }
        }
        #endregion

       

       


        private void UpdateScreen()
        {
            try
            {
                    // The battery level is refreshed for every unit type before the type-specific
                    // fields.
                    MyBatt.BattLevel(MyMod.DPBoxBatt);
                    switch (StrUnitType)
                    {
                        // TEXAM and PROBEX show the same two values, pressure and volume, in the
                        // units held by MyRounding.
                        case "TEXAM":
                            
                            try
                            {

                                TxtPressure.Text = System.Convert.ToString(MyMod.PressureReading) + " " + MyRounding.PressureUnit;
                                TxtVolume.Text = System.Convert.ToString(MyMod.VolumeReading) + " " + MyRounding.VolumeUnit;
                                
                            }
                            catch(Exception objE)
                            {
                            }

                            break;
                        case "PROBEX":

                            try
                            {

                                TxtPressure.Text = System.Convert.ToString(MyMod.PressureReading) + " " + MyRounding.PressureUnit;
                                TxtVolume.Text = System.Convert.ToString(MyMod.VolumeReading) + " " + MyRounding.VolumeUnit;

                            }
                            catch(Exception objE)
                            {
                            }

                            break;
                        case "GOODMAN JACK":


                            try
                            {

                                //Alarm Reset for GJ
                                MyAlarml.AlarmCheck(false);

                                TxtPressure.Text = MyMod.PressureReading.ToString() + " " + MyRounding.PressureUnit;

                                TxtD1.Text = "Near: " + MyMod.Near.ToString() + " " + MyRounding.DisplacementUnit;

                                TxtD2.Text = "Far: " + MyMod.Far.ToString() + " " + MyRounding.DisplacementUnit;

                            }
                            catch(Exception objE)
                            {
                            }



                            break;
                        case "DMP":

                        try
                        {



                            MyAlarml.AlarmCheck(true);

                            TxtPressure.Text = MyMod.PressureReading.ToString() + " " + MyRounding.PressureUnit;

                            // The reference value is always labelled Hz, whatever the displacement
                            // unit is.
                            TxtDref.Text = MyMod.Dref.ToString() + " Hz";

                            TxtD1.Text = "D1: " + MyMod.D1.ToString() + " " + MyRounding.DisplacementUnit;
                            TxtD2.Text = "D2: " + MyMod.D2.ToString() + " " + MyRounding.DisplacementUnit;
                            TxtD3.Text = "D3: " + MyMod.D3.ToString() + " " + MyRounding.DisplacementUnit;

                        }
                        catch(Exception objE)
                        {
                        }
                            break;

                    }


            }
            catch (Exception objE)
            {
            }
        }

        private void GetReadings()
        {
            try
            {


                // A fixed eight-byte request, sent exactly as written.
                byte[] msgBuffer = { 0x01, 0x03, 0x00, 0x00, 0x00, 0x14, 0x45, 0xC5 };

                writeData(msgBuffer);
                DataSent = true;








            }
            catch (Exception objE)
            {
            }
        }
        /// <summary>
        /// Called from the timer's UI-thread work, so it can build and show a dialog directly in
        /// its catch.
        /// </summary>
        private void writeData(byte[] msgBuffer)
        {
            try
            {
                // The output stream is taken from the current socket on each write, so it always
                // belongs to the latest connection.
                outStream = btSocket.OutputStream;

                outStream.Write(msgBuffer, 0, msgBuffer.Length);
            }
            catch (Exception objE)
            {
                // Only the first failure after a successful connection shows a dialog. It also
                // stops polling and marks the screen as disconnected.
                if (!ErrorMessage)
                {
                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);

                    // The "Broken pipe" message becomes a plainer lost-connection text. Any other
                    // error message is shown as it is.
                    if (objE.Message.Trim() == "Broken pipe")
                    {


                        alert.SetMessage("Connection to DP BOX lost");
                        alert.SetPositiveButton("OK", (senderAlert, args) =>
                        {

                        });
                    }
                    else
                    {
                        alert.SetMessage(objE.Message);
                        alert.SetPositiveButton("OK", (senderAlert, args) =>
                        {

                        });
                    }

                    Connected = false;
                    _timer.Stop();



                    Dialog dialog = alert.Create();
                    dialog.Show();

                    ErrorMessage = true;

                }


            }
        }







        //Whole Action Bar Itself
        public override bool OnOptionsItemSelected(IMenuItem item)
        {




            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:

                    // Polling stops before the user confirms. There is no cancel button, so
                    // dismissing the dialog leaves the timer stopped.
                    _timer.Stop();

                    

                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);

                    alert.SetMessage(Resource.String.ExitReading);
                    alert.SetPositiveButton("OK", (senderAlert, args) =>
                    {

                        // Closing the socket is best-effort, because it can be null when no device
                        // was found.
                        try
                        {
                            
                            btSocket.Close();
                        }
                        catch(Exception objE)
                        {}
                        _timer.Stop();
                        _timer.Enabled = false;

                        StartActivity(new Intent(this, typeof(SettingsMain)));
                        Finish();

                    });





                    Dialog dialog = alert.Create();
                    dialog.Show();



                    return true;


            }


            return base.OnOptionsItemSelected(item);
        }




        /// <summary>
        /// Pads single digits to two characters, so "7" becomes "07" while "12" stays unchanged.
        /// The counter's values are never negative, so this covers every case it produces.
        /// </summary>
        private string FormatMinSec(string Value)
        {
            try
            {
                int ValueLen = Value.Length;

                if (ValueLen == 1)
                {
                    Value = "0" + Value;
                }



                return Value;
            }
            catch (Exception objE)
            {
                return "00";
            }


        }


        /// <summary>
        /// Keeps the menu so that ObjBatt can be built from it when a read starts. Returning true
        /// lets the menu be displayed.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.ThisMenu = menu;
            return true;
        }
    }
}
