/*
 * Serves as the app's launcher screen with four tiles that open Settings, Calibration, Test and
 * Data Files. OnCreate binds the tiles and starts a runtime permission check. MainInit runs only
 * once the permissions are settled, either straight away or from OnRequestPermissionsResult.
 * MainInit deletes two temporary config files and sets the tile captions in the stored language
 * through objXml. If the user refuses to review missing permissions, PermissionLock is set and
 * every tile shows the permission dialog again instead of opening its screen. Touch events go to a
 * GestureDetector whose callbacks do nothing.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using System;
using Android.Content.PM;
using System.Threading.Tasks;
using System.IO;

namespace DpBoxReader
{
    [Activity(Label = "DpBoxReader", Theme = "@style/MyTheme", MainLauncher = true, Icon ="@drawable/icon2",ScreenOrientation =ScreenOrientation.Portrait)]
    public class MainActivity : Activity, GestureDetector.IOnGestureListener
    {

        TextView TxtSettings;
        TextView TxtCalibration;
        TextView TxtTest;
        TextView TxtDataFiles;
        TextView TxtSn;
        GestureDetector _gestureDetector;
        objXml MyXml;
        /// <summary>
        /// Set to true only when the user answers No in the permission dialog. It is reset to false
        /// each time CheckWrites runs.
        /// </summary>
        bool PermissionLock;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_main);
            try
            {
                
                TxtSettings = FindViewById<TextView>(Resource.Id.TxtBSettings);
                TxtCalibration = FindViewById<TextView>(Resource.Id.TxtBCalibration);
                TxtTest = FindViewById<TextView>(Resource.Id.TxtBTest);
                TxtDataFiles = FindViewById<TextView>(Resource.Id.TxtBDataFiles);
                TxtSn = FindViewById<TextView>(Resource.Id.TxtSn);
                TxtSn.Text = "Version 5.3.5";

                _gestureDetector = new GestureDetector(this);
                ImageView ImgBSettings = FindViewById<ImageView>(Resource.Id.ImgBSettings);
                ImageView ImgBCalibration = FindViewById<ImageView>(Resource.Id.ImgBCalibration);
                ImageView ImgBTest = FindViewById<ImageView>(Resource.Id.ImgBTest);
                ImageView ImgBDataFiles = FindViewById<ImageView>(Resource.Id.ImgBDataFiles);

                ImgBSettings.Click += delegate { btSettingsClick(); };
                ImgBCalibration.Click += delegate { btCalibrationClick(); };
                ImgBTest.Click += delegate { btTestClick(); };
                ImgBDataFiles.Click += delegate { btDataFilesClick(); };

                // Starts the permission flow. MyXml and the translated captions are set up later,
                // by MainInit.
                CheckWrites();
            }
            catch(Exception ex)
            {
                ObjError MyError = new ObjError();
                MyError.NewEntry("MainActivity", "Oncreate", ex.Message, ex.Source);
            }
        }


        void MainInit()
        {
            // MyXml must be created before XmlInit, which reads the language id and strings from
            // it.
            MyXml = new objXml();
            ObjXmlUpdater MyXmlUpd = new ObjXmlUpdater(this);
            // Temporary files are removed before any other screen can open from the tiles.
            ClearTempFiles();
            XmlInit();

        }


        async void CheckWrites()
        {
            // Clearing the lock here means answering Yes in the dialog unlocks the tiles while
            // permissions are asked for again.
            PermissionLock = false;
            await VerifyReadWritePremission();
        }

        async Task VerifyReadWritePremission()
        {
            // Full list sent in the request. It includes BatteryStats, which the grant check below
            // does not test.
            String[] PermissionALL = {
                                            Manifest.Permission.Bluetooth,
                                            Manifest.Permission.BluetoothAdmin,
                                            Android.Manifest.Permission.BluetoothConnect,
                                            Android.Manifest.Permission.BluetoothScan,
                                            Manifest.Permission.BatteryStats,
                                            Manifest.Permission.Camera,
                                            Manifest.Permission.WakeLock,
                                            Android.Manifest.Permission.AccessFineLocation,
                                            Android.Manifest.Permission.AccessCoarseLocation,
                                            Android.Manifest.Permission.ReadExternalStorage,
                                            Android.Manifest.Permission.WriteExternalStorage,
                                            Android.Manifest.Permission.ManageDocuments
                                      };

            // Below API 23 permissions are granted at install time, so initialisation goes ahead
            // without asking.
            if ((int)Build.VERSION.SdkInt < 23)
            {
                MainInit();
                return;
            }

            // MainInit runs only when all eleven tested permissions are already granted. If any is
            // missing, even one the result handler later excuses, the full request is made.
            if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.Bluetooth) == (int)Android.Content.PM.Permission.Granted && 
                ContextCompat.CheckSelfPermission(this, Manifest.Permission.BluetoothAdmin) == (int)Android.Content.PM.Permission.Granted && 
                ContextCompat.CheckSelfPermission(this, Manifest.Permission.Camera) == (int)Android.Content.PM.Permission.Granted &&
                ContextCompat.CheckSelfPermission(this, Manifest.Permission.WakeLock) == (int)Android.Content.PM.Permission.Granted && 
                ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) == (int)Android.Content.PM.Permission.Granted && 
                ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessCoarseLocation) == (int)Android.Content.PM.Permission.Granted && 
                ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadExternalStorage) == (int)Android.Content.PM.Permission.Granted && 
                ContextCompat.CheckSelfPermission(this, Manifest.Permission.WriteExternalStorage) == (int)Android.Content.PM.Permission.Granted && 
                ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.BluetoothConnect) == (int)Android.Content.PM.Permission.Granted &&
                ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.BluetoothScan) == (int)Android.Content.PM.Permission.Granted &&
                ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ManageDocuments) == (int)Android.Content.PM.Permission.Granted )
            {
                MainInit();
                return;
            }
            else
            {
                // Request code 0 is not examined in OnRequestPermissionsResult, which handles
                // every result the same way.
                ActivityCompat.RequestPermissions(this, PermissionALL, 0);
            }
        }

        public override async void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // A denied permission clears PermiOK unless it is excused. For example, BluetoothScan
            // denied on API 30 is excused, and ReadExternalStorage denied on API 33 is excused,
            // but Camera denied on any level clears PermiOK.
            Boolean PermiOK = true;
            for (int i = 0; i < grantResults.Length; i++)
            {
                if (grantResults[i] != Android.Content.PM.Permission.Granted)
                {
                    // Android denies, unasked, what it cannot grant: BLUETOOTH_CONNECT/SCAN before 12 (API 31), the storage permissions from 13 (API 33)
                    if ((permissions[i] != Manifest.Permission.ManageDocuments) && (permissions[i] != Manifest.Permission.BatteryStats) &&
                        ((int)Build.VERSION.SdkInt >= 31 || ((permissions[i] != Android.Manifest.Permission.BluetoothConnect) && (permissions[i] != Android.Manifest.Permission.BluetoothScan))) &&
                        ((int)Build.VERSION.SdkInt < 33 || ((permissions[i] != Manifest.Permission.ReadExternalStorage) && (permissions[i] != Manifest.Permission.WriteExternalStorage))))
                    {
                        PermiOK = false;
                    }
                }
            }

            // MainInit runs when everything that matters is granted. Otherwise the dialog offers
            // to ask again.
            if (PermiOK == true)
            {
                MainInit();
            }
            else
            {
                PermissionLockMsg();
            }
        }

        void ClearTempFiles()
        {
            try
            {
                // Both paths are under the app-specific external files directory, in
                // DpBoxFiles/ConfigFile.
                String TempSensorFilePath = Application.Context.GetExternalFilesDir("").AbsolutePath + "/DpBoxFiles/ConfigFile/SensorsTemp.xml";
                String TempProbeFilePath = Application.Context.GetExternalFilesDir("").AbsolutePath + "/DpBoxFiles/ConfigFile/ProbeTemp.xml";

                if (System.IO.File.Exists(TempSensorFilePath))
                    System.IO.File.Delete(TempSensorFilePath);
                if (System.IO.File.Exists(TempProbeFilePath))
                    System.IO.File.Delete(TempProbeFilePath);
                

            }
            catch (Exception ex)
            {
                ObjError MyError = new ObjError();
                MyError.NewEntry("MainActivity", "CreateTempFiles", ex.Message, ex.Source);
            }
        }

        private void btSettingsClick()
        {
            // The four tile handlers behave the same way: while locked they show the permission
            // dialog, and otherwise they open their screen.
            if (PermissionLock)
            {
                PermissionLockMsg();
            }
            else
            {
                var activity2 = new Intent(this, typeof(SettingsMain));
                StartActivity(activity2);
            }
        }

        private void btCalibrationClick()
        {
            if (PermissionLock)
            {
                PermissionLockMsg();
            }
            else
            {
                var activity3 = new Intent(this, typeof(CalibrationMain));
                StartActivity(activity3);
            }
        }

        private void btTestClick()
        {
            if (PermissionLock)
            {
                PermissionLockMsg();
            }
            else
            {
                var activity1 = new Intent(this, typeof(TestMain));
                StartActivity(activity1);
            }
        }

        private void btDataFilesClick()
        {
            if (PermissionLock)
            {
                PermissionLockMsg();
            }
            else
            {
                var activity4 = new Intent(this, typeof(DataFiles));
                StartActivity(activity4);
            }
        }


        /// <summary>
        /// Yes runs the check again through CheckWrites and clears the lock. No sets
        /// PermissionLock, so later tile taps bring this dialog back.
        /// </summary>
        private void PermissionLockMsg()
        {
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
            builder.SetMessage("Not all Android permission(s) have been granted, DpBoxReader can not operate without them. Do you wish to review permission(s) ?");
            builder.SetPositiveButton("Yes", (s, e) => { CheckWrites(); });
            builder.SetNegativeButton("No", (s, e) => { PermissionLock = true; });
            builder.Create().Show();
        }

        //*********************************************************************

        private void XmlInit()
        {
            try
            {
                // Each caption is looked up with the stored language id, parsed to a number, and
                // the app's resource string for that tile. A non-numeric id throws, and the
                // exception is logged.
                TxtSettings.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), Resources.GetString(Resource.String.Settings));
                TxtCalibration.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), Resources.GetString(Resource.String.Calibration));
                TxtTest.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), Resources.GetString(Resource.String.Test));
                TxtDataFiles.Text = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), Resources.GetString(Resource.String.DataFiles));
                
            }
            catch (Exception ex)
            {
                ObjError MyError = new ObjError();
                MyError.NewEntry("MainActivity", "XmlInit", ex.Message, ex.Source);
            }

        }

        //*********************************************************************
        public override bool OnTouchEvent(MotionEvent e)
        {
            // The event is passed to the detector, and false is returned so the activity does not
            // treat the touch as handled.
            _gestureDetector.OnTouchEvent(e);
            return false;
        }

 
        /// <summary>
        /// These gesture callbacks do no work. OnFling reports the fling as handled, and the others
        /// report nothing handled.
        /// </summary>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            return true;
        }

        public bool OnDown(MotionEvent e)
        {
            return false;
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

        public bool OnSingleTapUp(MotionEvent e)
        {
            return false;
        }

    }




}
