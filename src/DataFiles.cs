/*
 * Lists calibration or field-test data files as a single-choice list and opens the chosen file in
 * a review screen. The file type is read from the global XML store at start, and "None" is treated
 * as "Calibration". Switching type with either icon or a horizontal fling rebuilds the list
 * through SetFileTypeBt and FillLstView. FillLstView clears selectedFromList through
 * DeActivateBottom, so every switch drops the current selection. Tapping a row checks only that
 * row and stores its file name. The bottom icon then saves ReviewFile and FileType to the global
 * store and starts the review activity chosen by the file's detected kind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Content;
using Android.Support.V7.Widget;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace DpBoxReader
{
    [Activity(Label = "Data File List", Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DataFiles : AppCompatActivity, Android.Views.GestureDetector.IOnGestureListener
    {
        /// <summary>
        /// Inside this class the simple name ContextCompat resolves to this property, not the
        /// support library class, so colour lookups here spell out
        /// Android.Support.V4.Content.ContextCompat in full.
        /// </summary>
        public object ContextCompat { get; private set; }

        private ListView mListView;
        private ArrayAdapter<string> ListAdapter;
        private ImageView ImgBottomIcon;
        private TextView mTxtDataFilesBottom;
        private Toolbar mToolbar;
        private MyActionBarDrawerToggle mDrawerToggle;
        private DrawerLayout mDrawerLayout;
        private ListView mLeftDrawer;
        private ListView mRightDrawer;
        private ArrayAdapter mRightAdapter;
        private List<string> mRightDataSet;
        /// <summary>
        /// Title of the last tapped left drawer entry; the navigation switch works on it.
        /// </summary>
        string MySelection;

        private ImageView ImgCal;
        private ImageView ImgField;

        /// <summary>
        /// Holds "Calibration" or "FieldTest"; FillLstView and SetFileTypeBt treat any value other
        /// than "FieldTest" as calibration.
        /// </summary>
        private string FileType;

        private objXml MyXml;
        private ObjXmlGlobal MyGlobal;

        /// <summary>
        /// MainAdapter and Mainitems are always replaced together in FillLstView, and the click
        /// handler edits Mainitems in place before asking the adapter to redraw.
        /// </summary>
        private CstLstAdptOption1L MainAdapter;
        private List<CstLstAdptOptionItem1L> Mainitems;
        /// <summary>
        /// Flips on each press of the toolbar home button and is changed nowhere else.
        /// </summary>
        private bool IsOpen;

        protected override void OnCreate(Bundle savedInstanceState)

        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Data_Files);

            MyXml = new objXml();

            mToolbar = FindViewById<Toolbar>(Resource.Id.toolbar); 
            mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout); 
            mLeftDrawer = FindViewById<ListView>(Resource.Id.left_drawer); 
            mRightDrawer = FindViewById<ListView>(Resource.Id.right_drawer);

            ImgCal = FindViewById<ImageView>(Resource.Id.imgCal);
            ImgField = FindViewById<ImageView>(Resource.Id.imgField);

            mLeftDrawer.Tag = 0;
            mRightDrawer.Tag = 1;

            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.ic_reorder_white_48dp);

            List<CustomListAdapterItem> LeftMenuItems = new List<CustomListAdapterItem>();

            CustomListAdapterItem ObjMenHome = new CustomListAdapterItem("Home", Resource.Drawable.Home1);
            CustomListAdapterItem ObjMenSetting = new CustomListAdapterItem("Setting", Resource.Drawable.Setting1);
            CustomListAdapterItem ObjMenCal = new CustomListAdapterItem("Calibration", Resource.Drawable.Calibrate);
            CustomListAdapterItem ObjMenTest = new CustomListAdapterItem("Test", Resource.Drawable.Test);
            CustomListAdapterItem ObjMenData = new CustomListAdapterItem("Data List", Resource.Drawable.Spreadsheet);
            CustomListAdapterItem ObjMenInst = new CustomListAdapterItem("Instrument List", Resource.Drawable.InstrumentList);
            // Read before the menu is built so the Probe List entry can be left out for DMP and
            // PROBEX instruments.
            string SelectedInst = MyXml.GetSelectedDPType();
            CustomListAdapterItem ObjMenProbs = new CustomListAdapterItem("Probe List", Resource.Drawable.Probe);
            CustomListAdapterItem ObjMenQRead = new CustomListAdapterItem("Quick Reading", Resource.Drawable.Quickread);

            LeftMenuItems.Add(ObjMenHome);
            LeftMenuItems.Add(ObjMenSetting);
            LeftMenuItems.Add(ObjMenCal);
            LeftMenuItems.Add(ObjMenTest);
            LeftMenuItems.Add(ObjMenData);
            LeftMenuItems.Add(ObjMenInst);
            // Because Probe List may be missing, later entries shift position, so the drawer click
            // handler matches on titles rather than positions.
            if (SelectedInst != "DMP" && SelectedInst != "PROBEX") { LeftMenuItems.Add(ObjMenProbs); }
            LeftMenuItems.Add(ObjMenQRead);

            CustomListAdapter Leftadapter= new CustomListAdapter(this, LeftMenuItems);

            mLeftDrawer.Adapter = Leftadapter;

            mRightDataSet = new List<string>();
            mRightDataSet.Add("Right Item 1");
            mRightDataSet.Add("Right Item 2");
            mRightAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, mRightDataSet);
            mRightDrawer.Adapter = mRightAdapter;

            // Ties the drawer layout to the toolbar's home icon. SyncState here and again in
            // OnPostCreate sets the icon to the drawer's current open or closed state.
            mDrawerToggle = new MyActionBarDrawerToggle(
                this, mDrawerLayout, 
                Resource.String.openDrawer,
                Resource.String.closeDrawer
            );

            mDrawerLayout.SetDrawerListener(mDrawerToggle);

            this.SupportActionBar.SetHomeButtonEnabled(true);
            this.SupportActionBar.SetDisplayShowTitleEnabled(true);
            mDrawerToggle.SyncState();

            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);


            mListView = FindViewById<ListView>(Resource.Id.lstDataFiles);
            mTxtDataFilesBottom = FindViewById<TextView>(Resource.Id.txtDataFilesBottom);

            ImgBottomIcon = FindViewById<ImageView>(Resource.Id.imgDataFilesBottom);
            ImgBottomIcon.Clickable = true;
            ImgBottomIcon.Focusable = true;
            // The click goes through ImgBottomIconClick, which checks whether a file has been
            // chosen.
            ImgBottomIcon.Click += (object e, EventArgs f) => { ImgBottomIconClick(); };

            MyGlobal = new ObjXmlGlobal();
            // A stored value of "None" means no type was saved, so the list opens on calibration
            // files.
            FileType = MyGlobal.GetValue("FileType");
            if (FileType == "None") { FileType = "Calibration"; }
            SetFileTypeBt(FileType);

            // Besides filling the list, this resets the bottom bar to its inactive look with no
            // file chosen.
            FillLstView(FileType);

            mListView.ItemClick += (sender, e) =>
            {
                // e.Position is the tapped row; FileSelected is -1 until the first tap.
                FileSelected = e.Position; //save for reselect purposes
                // Clearing every flag before setting the tapped one keeps exactly one row checked;
                // NotifyDataSetChanged then redraws all rows.
                for (int i = 0; i < Mainitems.Count; i++) { Mainitems[i].RadioValue = false; }

                Mainitems[e.Position].RadioValue = true;
                MainAdapter.NotifyDataSetChanged();

                ImgBottomIcon.SetImageResource(Resource.Drawable.goto_icon);

                // The file name read back from the adapter is what ImgBottomIconClick later passes
                // to ObjCsv.FileType.
                selectedFromList = MainAdapter.GetItemAtPosition(FileSelected).FileName;

                int _textActiveColor = Android.Support.V4.Content.ContextCompat.GetColor(this, Resource.Color.ActiveTextColor);
                Android.Graphics.Color _activeTextColor = new Android.Graphics.Color(_textActiveColor);
                mTxtDataFilesBottom.SetTextColor(_activeTextColor);

            };

            // Tapping an icon rebuilds the list even when that type is already shown, which clears
            // the current selection.
            ImgCal.Click += (object e, EventArgs f) => {
                FileType = "Calibration";
                SetFileTypeBt(FileType);
                FillLstView(FileType);
            };

            ImgField.Click += (object e, EventArgs f) => {
                FileType = "FieldTest";
                SetFileTypeBt(FileType);
                FillLstView(FileType);
            };

            // Each case string must match a title created above exactly, or the tap does nothing.
            // "Data List" starts a new instance of this activity. The two list screens first get a
            // "DataList" back marker in the global store.
            mLeftDrawer.ItemClick += (sender, e) =>
            {
                var item = Leftadapter.GetItemAtPosition(e.Position);
                MySelection = item.Title;
                switch (MySelection)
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
                        MyGlobal.SetValue("SnsrBack", "DataList");
                        StartActivity(new Intent(this, typeof(DpList)));
                        break;
                    case "Probe List":
                        MyGlobal.SetValue("PrbBack", "DataList");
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


            // The detector gets its events from DispatchTouchEvent and reports flings to OnFling
            // on this activity.
            _gestureDetector = new GestureDetector(this);

        }

        /// <summary>
        /// An empty selectedFromList is the "no file" marker that ImgBottomIconClick tests; the
        /// gray icon and red text show the bar as inactive.
        /// </summary>
        private void DeActivateBottom()
        {
            selectedFromList = "";
            ImgBottomIcon.SetImageResource(Resource.Drawable.goto_icon_gray);
            mTxtDataFilesBottom.SetTextColor(Android.Graphics.Color.Red);
        }

        /// <summary>
        /// The progress dialog is dismissed on both branches before any navigation or alert. With a
        /// file chosen, ReviewFile and FileType are written to the global store first.
        /// ObjCsv.FileType then picks the screen: TEXAM and PROBEX open ReviewChart, DMP opens
        /// ReviewDMP, GOODMAN JACK opens ReviewGMJ. Without a file, only an alert is shown.
        /// </summary>
        private void ImgBottomIconClick()
        {
            ProgressDialog pd = new ProgressDialog(this);
            pd.Indeterminate = true;
            pd.SetMessage("Loading file...");
            pd.Show();

            if (selectedFromList != "")
            {
                ObjCsv MyCSV = new ObjCsv();

                // This local MyGlobal hides the field of the same name for the rest of the block.
                ObjXmlGlobal MyGlobal = new ObjXmlGlobal();
                MyGlobal.SetValue("ReviewFile", selectedFromList);
                MyGlobal.SetValue("FileType", FileType);

                
                pd.Dismiss();
                switch (MyCSV.FileType(selectedFromList, FileType))
                {
                    case "TEXAM":
                        StartActivity(new Intent(this, typeof(ReviewChart))); break;
                    case "DMP":
                        StartActivity(new Intent(this, typeof(ReviewDMP))); break;
                    case "GOODMAN JACK":
                        StartActivity(new Intent(this, typeof(ReviewGMJ))); break;
                    case "PROBEX":
                        StartActivity(new Intent(this, typeof(ReviewChart))); break;
                    // Any other detected kind returns without opening a screen, but the two values
                    // written above stay stored.
                    default:
                        return;
                }

                return;
            }
            else
            {
                pd.Dismiss();

                Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
                builder.SetPositiveButton("OK", (sender, args) =>
                {
                    return;
                });
                builder.SetMessage("Please select a file first");
                builder.SetTitle("No file selected");
                builder.Show();
            }

        }

        /// <summary>
        /// The FileType parameter hides the field of the same name. Each call builds new unchecked
        /// items and a new adapter from ObjCsv's listing. Any earlier checked row is lost, and
        /// DeActivateBottom clears selectedFromList. An empty listing gives an empty list.
        /// </summary>
        private void FillLstView(string FileType)
        {
            string[] ItemArry;

            List<string> DataList = new List<string>();

            ObjCsv MyFile = new ObjCsv();

            DeActivateBottom();

            if (FileType == "FieldTest")
            {
                DataList = MyFile.GetFieldTestFileListing();
                ItemArry = DataList.ToArray();
                mToolbar.Subtitle = "Field Test File(s)";
            }
            else
            {
                DataList = MyFile.GetCalibrationListing();
                ItemArry = DataList.ToArray(); 
                mToolbar.Subtitle = "Field Calibration File(s)";
            }

            Mainitems = new List<CstLstAdptOptionItem1L>();

            for (int i = 0; i < ItemArry.Length; i++)
            {
                Mainitems.Add(new CstLstAdptOptionItem1L(ItemArry[i], false));
            }

            MainAdapter = new CstLstAdptOption1L(this, Mainitems);
            mListView.Adapter = MainAdapter;

        }

        /// <summary>
        /// Swaps both icons between two image pairs, one for "FieldTest" and one for any other
        /// type, so the pair shows which list is current.
        /// </summary>
        private void SetFileTypeBt(string FileType)
        {
            
                if (FileType == "FieldTest")
                {
                    ImgCal.SetImageResource(Resource.Drawable.Calibration1);
                    ImgField.SetImageResource(Resource.Drawable.Field41);
                }
                else
                {
                    ImgCal.SetImageResource(Resource.Drawable.Calibration);
                    ImgField.SetImageResource(Resource.Drawable.Field4);
                }
           
        }

        /// <summary>
        /// "" means no file is chosen; ImgBottomIconClick refuses to navigate while it is empty.
        /// </summary>
        string selectedFromList = "";
        int FileSelected = -1;

        /// <summary>
        /// The Home case closes the right drawer, lets the toggle open or close the left one, and
        /// flips IsOpen. The homeAsUp case toggles the right drawer and closes the left.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch(item.ItemId) 
            {
                case Android.Resource.Id.Home:
                    mDrawerLayout.CloseDrawer(mRightDrawer);
                    mDrawerToggle.OnOptionsItemSelected(item);
                    if (this.IsOpen) { this.IsOpen = false; } else { this.IsOpen = true; }
                    return true;
                case Resource.Id.homeAsUp: 
                    if (mDrawerLayout.IsDrawerOpen(mRightDrawer)) 
                        mDrawerLayout.CloseDrawer(mRightDrawer); 
                    else
                    {
                        mDrawerLayout.OpenDrawer(mRightDrawer); 
                        mDrawerLayout.CloseDrawer(mLeftDrawer); 
                    }
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Only the left drawer's state is written, as "Opened" or "Closed" under the key
            // "DrawerState".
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
        /// Syncing after the base restore lets the toggle icon match a drawer state restored by the
        /// framework.
        /// </summary>
        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
            mDrawerToggle.SyncState();

        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // Forwarded so the toggle can adjust its icon to the new configuration.
            mDrawerToggle.OnConfigurationChanged(newConfig);
        }

        private GestureDetector _gestureDetector;
        /// <summary>
        /// The base call runs first so views still receive every touch. The detector's result is
        /// then returned in place of the base result.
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
        /// Direction is ignored, so a fling either way toggles the type. Example: X from 600 to 300
        /// gives deltaX 300, above 200; Y from 800 to 900 gives deltaY 100, below 500, so the list
        /// switches. A flick of 150 pixels sideways switches nothing. True is returned for every
        /// fling.
        /// </summary>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            float deltaX = e1.GetX() - e2.GetX();
            float deltaY = Math.Abs(Math.Abs(e1.GetY())-Math.Abs(e2.GetY()));
            if (deltaY < 500 && Math.Abs(deltaX) > 200) {
                if (FileType != "Calibration")
                {
                    FileType = "Calibration";
                    SetFileTypeBt(FileType);
                    FillLstView(FileType);
                }
                else
                {
                    FileType = "FieldTest";
                    SetFileTypeBt(FileType);
                    FillLstView(FileType);
                }
            }
            return true;
        }
        /// <summary>
        /// The remaining gesture callbacks do nothing, and those that return a value return false.
        /// </summary>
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
