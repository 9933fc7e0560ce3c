/*
 * Finds a paired Bluetooth device whose name contains "DPBOX", opens an RFCOMM socket to it and
 * shows its battery voltage once a second. Start-up runs off the UI thread: GetBtDpBox queues
 * ToggleBlueTooth, which enables the adapter and queues GetBTDeviceChoice, which makes up to four
 * connection passes through GetBTDevice and Connect. On success the UI thread shows the device
 * name, sends SelectCR300Prog and starts the timer. Each timer tick runs on the UI thread and
 * shares btSocket, DataSent and ConnectionChk with the request methods. OnDestroy and the home
 * dialog stop the timer and close the socket.
 */
using Android;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using AlertDialog = Android.App.AlertDialog;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Java.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Timers;
using Android.Graphics;


namespace DpBoxReader
{
	[Activity(Label = "Battery", Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class Battery : AppCompatActivity
	{
		private BluetoothAdapter mBTA = null;
		private BluetoothDevice device = null;
		private BluetoothSocket btSocket = null;
		private static UUID MY_UUID = UUID.FromString ("00001101-0000-1000-8000-00805F9B34FB");
		private Stream outStream = null;
		/// <summary>
		/// Ticks allowed without valid data before a request is resent. With 2: the first tick
		/// sends; ticks two and three count 1 and 2; tick four reaches 3, clears DataSent and sends
		/// again.
		/// </summary>
		private int ConnectionChkMax = 2;
		private int ConnectionChk = 0;
		/// <summary>
		/// True while a request is outstanding, so each tick sends at most one request.
		/// </summary>
		private bool DataSent = false;
		/// <summary>
		/// Makes a write failure show a single dialog and stop the timer once.
		/// </summary>
		private bool ErrorMessage = false;
      	private System.Timers.Timer _timer = null;

		//BOTTOM TOOLBAR
		Android.Support.V7.Widget.Toolbar mToolbar;
		
		DpModBus MyMod = null;		
		TextView TxtDpBoxName, TxtBatteryVoltage;
		ImageView imgBAtt;
		
		/// <summary>
		/// Flipped on every low-voltage update to alternate the icon and the text.
		/// </summary>
		bool BatteryFlash = false;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.Battery);
			mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(mToolbar);
			mToolbar.SetNavigationIcon(Resource.Drawable.back);

           	MyMod = new DpModBus(this);
			
			TxtDpBoxName = FindViewById<TextView>(Resource.Id.TxDpBox);
			TxtBatteryVoltage = FindViewById<TextView>(Resource.Id.txtBVolt);	
			imgBAtt = FindViewById<ImageView>(Resource.Id.imgBatt);
			
			string BtSock = Intent.GetStringExtra("BluetoothSocKet") ?? "";
			string DevName = Intent.GetStringExtra("DeviceName") ?? "";
			btSocket = (BluetoothSocket)Newtonsoft.Json.JsonConvert.DeserializeObject(BtSock);
					
			GetBtDpBox();//Never remove without checking all activities	
		}
		
		protected override void OnDestroy()
		{
			// The timer and socket are created late in start-up, so either may still be null here.
			base.OnDestroy();
			if (_timer != null)
				_timer.Stop();
			if (btSocket != null)
				btSocket.Close();
		}
		
				
		private void GetBtDpBox(){
			// The hourglass stays up until valid data arrives, the search fails or an exception is
			// caught.
			MyMod.hGlassShow(1);
			
			mBTA = BluetoothAdapter.DefaultAdapter;
			//  Spawn a new thread to avoid blocking the GUI one 
			System.Threading.ThreadPool.QueueUserWorkItem(o => ToggleBlueTooth());
		}
				
		
		
	//************************** BLUETOOTH *******************************************************
			private void ToggleBlueTooth(){
				// Enable only asks the adapter to turn on; the later search retries give it time
				// to come up.
				if (!mBTA.IsEnabled) { mBTA.Enable();}
				
				RunOnUiThread (() =>
				{
					//  Spawn a new thread to avoid blocking the GUI one 
					System.Threading.ThreadPool.QueueUserWorkItem(o => GetBTDeviceChoice());
				});
			}
			
			private void GetBTDeviceChoice(){
				try{
					ObjXmlGlobal MyGlobal = new ObjXmlGlobal();
					string MyBtName = MyGlobal.GetValue("BtName");
					string MyBtAdd = MyGlobal.GetValue("BtAdd");
					
					string DeviceInfo = "";
					
					int i = 0;
					// Up to four full passes over the bonded devices, stopping at the first that
					// connects.
					while ((DeviceInfo == "No Selected Device" || DeviceInfo == "") && i < 4){
						DeviceInfo = GetBTDevice();						
						i++;
					}

	 				if((DeviceInfo != "No Selected Device") && DeviceInfo != "" ){
						
						
	
						RunOnUiThread(() => {	
							// The text before the last '-' is the device name. Addresses use
							// colons, so "DPBOX-12-AA:BB:CC:DD:EE:FF" shows "DPBOX-12".
							TxtDpBoxName.Text = "DP BOX SN: " + DeviceInfo.Substring(0, DeviceInfo.LastIndexOf('-'));	
												
							MyMod.SelectCR300Prog(btSocket);
							MyMod.hGlassShow(2);
							
							//start main function
							_timer = new System.Timers.Timer();
						   	_timer.Interval = 1000; // 1000 ms is one second
		               		_timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
		               		_timer.Enabled = true;
						});
					}
					else{
						RunOnUiThread(() => {
							MyMod.hGlassHide();
							AlertDialog.Builder AlertMsg5 = new AlertDialog.Builder (this);
							AlertMsg5.SetMessage ("No DP BOX found");					
							AlertMsg5.SetPositiveButton ("Ok", delegate{
							});
							// Try Again restarts the whole search from GetBtDpBox.
							AlertMsg5.SetNegativeButton("Try Again", delegate{GetBtDpBox();});
							AlertMsg5.Create().Show();	
						});
					}
												
				}catch(Exception e){
					RunOnUiThread(() => {
						MyMod.hGlassHide();
						new AlertDialog.Builder (this).SetMessage (e.Message).SetPositiveButton ("OK", delegate{}).Create().Show();
					});
				}
			}					
			
			private string GetBTDevice(){
				int Gotit = 1;
				
				string BTDevice = "No Selected Device";
				ICollection<BluetoothDevice> BondedDevices = mBTA.BondedDevices;
				Java.Lang.Thread.Sleep(200);	
				
				foreach (BluetoothDevice Btdevice in BondedDevices){
					// The first bonded device whose name contains "DPBOX" and that connects wins;
					// later matches are skipped.
					if(Btdevice.Name != null && Btdevice.Name.Contains("DPBOX") & Gotit == 1){	
						if(Connect(Btdevice.Address) == 1){
							Gotit = 0;
							BTDevice = Btdevice.Name + "-" + Btdevice.Address ;
							break;
						}
					}
				}
				
				
				return BTDevice;				
			}
			
			//// connect back with select address ///////////
			private string GetKnownBTDevice(string BtAddress, string BtName){
				// Returns the same "name-address" form as GetBTDevice, or the failure text.
				string BTDevice = "No Selected Device";
						
				if (Connect(BtAddress) == 1){
					BTDevice = BtName + "-" + BtAddress;
				}
				
				return BTDevice;
			}
			//// connect back with select address ///////////
			
			
			public int Connect(string DPaddress)
			{				
				try{
					// All connection fields are cleared first, so every attempt builds a new
					// device and socket.
					mBTA = null;
					device = null;
					btSocket = null;					
					outStream = null;
					
					mBTA = BluetoothAdapter.DefaultAdapter;
					device = mBTA.GetRemoteDevice(DPaddress);				
							
					// Discovery is cancelled before the blocking Connect, since a running
					// discovery slows connection attempts.
					mBTA.CancelDiscovery();					
							
					btSocket = device.CreateRfcommSocketToServiceRecord(MY_UUID);
							
					btSocket.Connect();
					// Returns 1 on success and 0 on any exception, after closing a partly opened
					// socket.
					return 1;
				}catch (Exception){if (btSocket != null){try{btSocket.Close();}catch (Exception){}} return 0;}
			}

		//*********************************************************
		//
		// Loops the selected DP BOX
		//
		//*********************************************************
			private void OnTimedEvent(object sender, ElapsedEventArgs e)
		   	{
				try{						
					RunOnUiThread(() => {
						ConnectionChk++;
						// Success needs both valid incoming data and a voltage above zero. It
						// clears the pending request and the miss counter.
						if (MyMod.VerifyIncomingData(btSocket) && MyMod.DPBoxBatt > 0 ){	
							MyMod.hGlassHide();
							DataSent = false;
							ConnectionChk = 0;
							TxtBatteryVoltage.Text = MyMod.DPBoxBatt.ToString()  + " Volt" ;	
							BatteryIconSel(MyMod.DPBoxBatt);
						}
						
						// Too many ticks without data: the request is treated as lost and resent
						// below.
						if (ConnectionChk > ConnectionChkMax) {					
							ConnectionChk = 0;
							DataSent = false;
						}
						
						if(!DataSent){		
							// GetReadings decides whether the readings request or SelectCR300Prog
							// is sent.
							if(MyMod.GetReadings){
								GetReadings();
							}else{
								MyMod.SelectCR300Prog(btSocket);
							}
							DataSent = true;
						}
					});
				}catch(Exception){}
		   }
			
			
			//*********************************************************
			//
			// Get DP Box Reading
			//
			//*********************************************************
			private void GetReadings(){
				try{
					// Fixed eight-byte request written unchanged.
					byte[] msg = new byte[8]{1, 3, 0,0,0,20,69,197}; 
					writeData(msg);
					DataSent = true;
				}catch (Exception){}
			}
			
			//---------------------------------------------------------------
			//
			// Write Data
			//
			//---------------------------------------------------------------
			private void writeData(byte[] msgBuffer)
			{
				try
				{
					// Called from the UI-thread tick, so the dialogs below can be built directly.
					outStream = btSocket.OutputStream;
					outStream.Write (msgBuffer,0,msgBuffer.Length);
				}
				catch (Exception e5)
				{
					if (!ErrorMessage) {
						AlertDialog.Builder AlertMsg5 = new AlertDialog.Builder (this);
						// A "Broken pipe" message is shown as a lost connection; any other error
						// shows its own message.
						if (e5.Message.Trim() == "Broken pipe"){
							AlertMsg5.SetMessage ("Connection to DP BOX lost");
									
							AlertMsg5.SetPositiveButton ("OK", delegate{
							});
							AlertMsg5.Create().Show();
						}									
						else{
							AlertMsg5.SetMessage (e5.Message);					
							AlertMsg5.SetPositiveButton ("OK", delegate{
							});
							AlertMsg5.Create().Show();
						}
						
						// Stops polling after the first write failure; the user has to leave and
						// reopen the screen to reconnect.
						_timer.Stop();
						ErrorMessage = true;
					}
				}
			}
			
			public override bool OnOptionsItemSelected (IMenuItem item)
				{
					switch (item.ItemId) {  
					case Android.Resource.Id.Home:  
						AlertDialog.Builder AlertMsg1 = new AlertDialog.Builder (this);
						// Home asks for confirmation first; only OK disconnects, stops the timer
						// and returns to SettingsMain.
						AlertMsg1.SetMessage (Resource.String.DisconnectMsg);					
						AlertMsg1.SetPositiveButton ("OK", delegate{
							try{
								btSocket.Close();
							}catch (Exception){
								
							}
							if (_timer != null){
								_timer.Stop();
				                _timer.Enabled = false;
							}
							StartActivity (new Intent(this, typeof(SettingsMain)));
							Finish ();
							});

						AlertMsg1.Create().Show();
							
						 return true;
					default:
						 return base.OnOptionsItemSelected (item);
					}
				}
			
			private void BatteryIconSel(float BatteryVoltage)
			{		
				int col2 = ContextCompat.GetColor (this, Resource.Color.colorSecondary);
				Android.Graphics.Color Fgclr2 = new Android.Graphics.Color(col2);
				
				// At or above 11.5 V both views are shown and the normal colour is restored,
				// ending any low-battery flashing.
				if (BatteryVoltage >= 11.5){
					TxtBatteryVoltage.Visibility = Android.Views.ViewStates.Visible;
					imgBAtt.Visibility = Android.Views.ViewStates.Visible;						
					TxtBatteryVoltage.SetTextColor(Fgclr2);						
				}
				
				
				// Icon bands: 12.5 V and up is full, 12.25–12.5 is 667, 12–12.25 is 500, 11.75–12
				// is 333 and 11.5–11.75 is almost empty. For example 12.3 V shows battery667.
				if (BatteryVoltage >= 12.5){
					//if >= 12.5 v 
						imgBAtt.SetImageResource(Resource.Drawable.full_battery24);
				}else if (BatteryVoltage < 12.5 & BatteryVoltage >= 12.25){
						imgBAtt.SetImageResource(Resource.Drawable.battery667);
				}else if (BatteryVoltage < 12.25 & BatteryVoltage >= 12){
						imgBAtt.SetImageResource(Resource.Drawable.battery500);
				}else if (BatteryVoltage < 12 & BatteryVoltage >= 11.75){
						imgBAtt.SetImageResource(Resource.Drawable.battery333);
				}else if (BatteryVoltage < 11.75 & BatteryVoltage >= 11.5){
						imgBAtt.SetImageResource(Resource.Drawable.batteryAlmostEmpty24);
				}else{
						// less than 11.5 
						TxtBatteryVoltage.SetTextColor(Android.Graphics.Color.Red);		
						// The voltage text is rewritten on every valid tick before this call, so
						// the prefix does not pile up.
						TxtBatteryVoltage.Text = "LOW BATT: " + TxtBatteryVoltage.Text + " CHARGE UNIT BEFORE USING";
						// Each tick swaps which view is visible, so the empty icon and the warning
						// text blink in turn.
						if (BatteryFlash){
							BatteryFlash = false;
							imgBAtt.Visibility = Android.Views.ViewStates.Invisible;
							TxtBatteryVoltage.Visibility = Android.Views.ViewStates.Visible;	
						}else{
							BatteryFlash = true;
							imgBAtt.Visibility = Android.Views.ViewStates.Visible;
							TxtBatteryVoltage.Visibility = Android.Views.ViewStates.Invisible;	
						}
						imgBAtt.SetImageResource(Resource.Drawable.batteryempty24);
				}
			}
	}
}
