using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using Android.Support.V7.App;
using Android.Content;
using Com.Syncfusion.Charts;
using Android.Content.PM;

namespace DpBoxReader
{
    /// <summary>
    /// Activity for one review file, with three positions: 0 the identity panel, 1 the line chart,
    /// 2 the grid. Icon taps and horizontal swipes move between them.
    /// </summary>
    [Activity(Label = "Review Chart", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ReviewChart : AppCompatActivity, GestureDetector.IOnGestureListener
    {
        #region toolbar
        Android.Support.V7.Widget.Toolbar mToolbar;
        #endregion

        #region General
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The licence is registered before SetContentView inflates the layout, because the
            // layout contains the SfChart and Syncfusion controls check the licence when they are
            // created.
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");

            SetContentView(Resource.Layout.reviewchart);
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.Home);

            // Every touch reaches this detector through DispatchTouchEvent, so swipes and taps are
            // seen even when they start over the chart or grid.
            _gestureDetector = new GestureDetector(this);

            #region Init Data
            MyGlobal = new ObjXmlGlobal();
            MyCsv = new ObjCsv();
            MyRounding = new ObjRounding("");
            #endregion

            #region Find View By ID
            LLID = FindViewById<LinearLayout>(Resource.Id.LLCalID);
            TblRvwCalId1 = FindViewById<TableLayout>(Resource.Id.TblRvwCalId1);
            eTxtRvwCalIdName = FindViewById<TextView>(Resource.Id.eTxtRvwCalIdName);
            TxtCalType = FindViewById<TextView>(Resource.Id.TxtCalType);
            TblRvwId1 = FindViewById<TableLayout>(Resource.Id.TblRvwId1);
            eTxtRvwIdName = FindViewById<TextView>(Resource.Id.eTxtRvwIdName);
            eTxtRvwIdpName = FindViewById<TextView>(Resource.Id.eTxtRvwIdpName);
            eTxtRvwIdLoc = FindViewById<TextView>(Resource.Id.eTxtRvwIdLoc);
            eTxtRvwIdTd = FindViewById<TextView>(Resource.Id.eTxtRvwIdTd);
            eTxtRvwIdInst = FindViewById<TextView>(Resource.Id.eTxtRvwIdInst);
            TblRvwId3 = FindViewById<TableLayout>(Resource.Id.TblRvwId3);
            eTxtRvwIdPrbT = FindViewById<TextView>(Resource.Id.eTxtRvwIdPrbT);
            eTxtRvwIdTl = FindViewById<TextView>(Resource.Id.eTxtRvwIdTl);
            TblRvwId4 = FindViewById<TableLayout>(Resource.Id.TblRvwId4);
            eTxtRvwIdTdp = FindViewById<TextView>(Resource.Id.eTxtRvwIdTdp);
            TblRvwId5 = FindViewById<TableLayout>(Resource.Id.TblRvwId5);
            eTxtRvwIdHaG = FindViewById<TextView>(Resource.Id.eTxtRvwIdHaG);
            eTxtRvwIdFld = FindViewById<TextView>(Resource.Id.eTxtRvwIdFld);
            eTxtRvwIdTmI = FindViewById<TextView>(Resource.Id.eTxtRvwIdTmI);
            eTxtRvwIdMu = FindViewById<TextView>(Resource.Id.eTxtRvwIdMu);
            eTxtRvwIdCoOp = FindViewById<TextView>(Resource.Id.eTxtRvwIdCoOp);
            eTxtRvwIdNote = FindViewById<TextView>(Resource.Id.eTxtRvwIdNote);

            LLChart = FindViewById<LinearLayout>(Resource.Id.LLRvChrt1);
            sfChart1 = FindViewById<SfChart>(Resource.Id.sfChart1);

            LLSFGrid = FindViewById<LinearLayout>(Resource.Id.LLRvwData1);

            ImgId = FindViewById<ImageView>(Resource.Id.ImgCId);
            ImgChart = FindViewById<ImageView>(Resource.Id.ImgCChrt);
            ImgGrid = FindViewById<ImageView>(Resource.Id.ImgCGrd);
            #endregion

            #region Events
            ImgId.Click += delegate
            {
                ChangeViewPosition(0);
            };
            ImgChart.Click += delegate
            {
                ChangeViewPosition(1);
            };
            ImgGrid.Click += delegate
            {
                ChangeViewPosition(2);
            };
            #endregion

            FileType = MyGlobal.GetValue("FileType");
            RvwFleNme = MyGlobal.GetValue("ReviewFile");

            // Any FileType other than "FieldTest" loads calibration rows here. FillID makes its
            // own choice by testing for "Calibration".
            if (FileType == "FieldTest")
            {
                DataList = MyCsv.ReviewFieldTestData(RvwFleNme);
                MyCsv.ReviewFieldTestDataStrArr(RvwFleNme);
            }
            else
            {
                DataList = MyCsv.ReviewCalibrationData(RvwFleNme);
                MyCsv.ReviewCalibrationDataStrArr(RvwFleNme);
            }

            // FillObservableArrayList must run before InitChart, because InitChart binds the
            // series to Data. The grid is filled from the same DataList afterwards.
            FillID();
            FillObservableArrayList();
            InitChart();

            MyGridDim = new GridDimensioner(this);
            MyTexamGrid = new InitTexamGrid(this, LLSFGrid, MyGridDim.heightInDp, MyGridDim.widthInDp, 53, MyGridDim.Cellwidth4, MyCsv.TestDate, MyCsv.Volume, MyCsv.Pressure);

            new FillTexamGrid(this, DataList, MyTexamGrid);

            // Starts on the identity panel. ChangeViewPosition hides the chart and grid panels.
            ChangeViewPosition(0);
        }
        private ObservableCollection<ChartDataItem> Data { get; set; }
        /// <summary>
        /// Builds chart points from columns 1 and 2 of each DataList row, so every row needs at
        /// least three entries. With Axis "0", column 1 is x and column 2 is y; any other value
        /// swaps them, matching the swapped titles in InitChart.
        /// </summary>
        private void FillObservableArrayList()
        {
            Data = new ObservableCollection<ChartDataItem>();

            for (int i = 0; i < DataList.Count; i++)
            {
                if (MyRounding.Axis == "0")
                {
                    Data.Add(new ChartDataItem(MyRounding.CString2Float(DataList[i][1]), MyRounding.CString2Float(DataList[i][2])));
                }
                else
                {
                    // Changing Axis:
                    Data.Add(new ChartDataItem(MyRounding.CString2Float(DataList[i][2]), MyRounding.CString2Float(DataList[i][1])));
                }
            }
        }
        #endregion

        #region Change View Poscition
        /// <summary>
        /// Resets all three icons and hides all three panels before showing the chosen one. Exactly
        /// one panel is visible for 0, 1 or 2, and none for any other value. ViewPosition is stored
        /// first so that OnFling continues from it.
        /// </summary>
        private void ChangeViewPosition(int NextPosition)
        {
            ViewPosition = NextPosition;

            #region normal state
            ImgId.SetImageResource(Resource.Drawable.information);
            ImgChart.SetImageResource(Resource.Drawable.signal_bars);
            ImgGrid.SetImageResource(Resource.Drawable.grid);

            LLID.Visibility = ViewStates.Gone;
            LLChart.Visibility = ViewStates.Gone;
            LLSFGrid.Visibility = ViewStates.Gone;
            #endregion

            switch (NextPosition)
            {
                case 0:
                    {
                        ImgId.SetImageResource(Resource.Drawable.information2);
                        LLID.Visibility = ViewStates.Visible;
                    }
                    break;
                case 1:
                    {
                        ImgChart.SetImageResource(Resource.Drawable.signal_bars3);
                        LLChart.Visibility = ViewStates.Visible;
                    }
                    break;
                case 2:
                    {
                        ImgGrid.SetImageResource(Resource.Drawable.grid1);
                        LLSFGrid.Visibility = ViewStates.Visible;
                    }
                    break;
            }
        }
        #endregion

        #region Chart
        /// <summary>
        /// Called once from OnCreate. The axis titles use the same Axis test as
        /// FillObservableArrayList, so the Volume title always sits on the axis that carries column
        /// 1.
        /// </summary>
        private void InitChart()
        {
            sfChart1.SetBackgroundColor(Android.Graphics.Color.White);
            NumericalAxis pri = new NumericalAxis();
            NumericalAxis sec = new NumericalAxis();
            if (MyRounding.Axis == "0")
            {
                pri.Title.Text = "Volume " + MyCsv.Volume;
                sec.Title.Text = "Pressure " + MyCsv.Pressure;
            }
            else
            {
                pri.Title.Text = "Pressure " + MyCsv.Pressure;
                sec.Title.Text = "Volume " + MyCsv.Volume;
            }
            sfChart1.PrimaryAxis = pri;
            sfChart1.SecondaryAxis = sec;

            lineSeries1 = Gbl.InitLineSeries("", "xValue", "yValue", "#0000CC", "#FEBE17", "#FEBE17", true);
            lineSeries1.ItemsSource = Data;
            sfChart1.Series.Add(lineSeries1);

            // SelectionZoomingEnabled allows zooming into a selected region, and ZoomingEnabled
            // allows pinch zoom.
            ChartZoomPanBehavior zoomPanBehavior2 = new ChartZoomPanBehavior();
            zoomPanBehavior2.SelectionZoomingEnabled = true;
            zoomPanBehavior2.ZoomingEnabled = true;

            sfChart1.Behaviors.Add(zoomPanBehavior2);
        }
        #endregion

        #region Fill ID
        /// <summary>
        /// Fills the identity panel from the details list of RvwFleNme. Calibration lists are read
        /// at 0, 1 and 4 to 7; field-test lists at 0 to 9. PROBEX lists carry fewer entries, so
        /// their indexes differ and the tables for the absent values are hidden.
        /// </summary>
        private void FillID()
        {
            // TEXAM / PROBEX
            try
            {
                mToolbar.Subtitle = RvwFleNme;

                // The last seven entries of either list follow the fixed order named below. They
                // are read from the end so that the PROBEX and non-PROBEX heads, which differ in
                // length, do not move them. For a 15-entry list the four fields come from indexes
                // 8 to 11.
                List<string> MyL = new List<string>();

                if (FileType == "Calibration")
                {
                    MyL = MyCsv.GetCalibrationDetails(RvwFleNme);

                    TblRvwId1.Visibility = ViewStates.Gone;
                    TblRvwId4.Visibility = ViewStates.Gone;
                    TblRvwId5.Visibility = ViewStates.Gone;

                    eTxtRvwCalIdName.Text = MyL[0];
                    TxtCalType.Text = MyL[1];
                    eTxtRvwIdTl.Text = MyL[4];
                    eTxtRvwIdTd.Text = MyL[5];
                    eTxtRvwIdInst.Text = MyL[6];

                    // The instrument name at index 6 decides the layout. A PROBEX calibration has
                    // no value read from index 7, and its table is hidden.
                    if (MyL[6].Contains("PROBEX"))
                    {
                        TblRvwId3.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        eTxtRvwIdPrbT.Text = MyL[7];
                    }
                }
                else
                {
                    MyL = MyCsv.GetFieldTestDetails(RvwFleNme);

                    TblRvwCalId1.Visibility = ViewStates.Gone;

                    eTxtRvwIdName.Text = MyL[0];
                    eTxtRvwIdpName.Text = MyL[1];
                    eTxtRvwIdLoc.Text = MyL[2];
                    eTxtRvwIdTd.Text = MyL[3];
                    eTxtRvwIdInst.Text = MyL[4];

                    // For PROBEX, index 5 goes to eTxtRvwIdTl and index 6 to eTxtRvwIdTdp.
                    // Otherwise eTxtRvwIdPrbT takes index 5, those two move to 6 and 7, and the
                    // list needs at least ten entries.
                    if (MyL[4].Contains("PROBEX"))
                    {
                        TblRvwId3.Visibility = ViewStates.Gone;
                        TblRvwId5.Visibility = ViewStates.Gone;
                        eTxtRvwIdTl.Text = MyL[5];
                        eTxtRvwIdTdp.Text = MyL[6];
                    }
                    else
                    {
                        eTxtRvwIdPrbT.Text = MyL[5];
                        eTxtRvwIdTl.Text = MyL[6];
                        eTxtRvwIdTdp.Text = MyL[7];
                        eTxtRvwIdHaG.Text = MyL[8];
                        eTxtRvwIdFld.Text = MyL[9];
                    }
                }

                // Time Interval; Mesurement Units; Operator; Note; Volume; Pressure; DP BOX
                eTxtRvwIdTmI.Text = MyL[MyL.Count - 7];
                eTxtRvwIdMu.Text = MyL[MyL.Count - 6];
                eTxtRvwIdCoOp.Text = MyL[MyL.Count - 5];
                eTxtRvwIdNote.Text = MyL[MyL.Count - 4];
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Backbutton
        /// <summary>
        /// Home opens DataFiles and finishes this activity, so it is not left on the back stack.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                this.StartActivity(new Intent(this, typeof(DataFiles)));
                this.Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        #endregion

        #region OnTouch and Zoom

        /// <summary>
        /// The base dispatch runs first so the chart, grid and icons still receive the event. The
        /// value returned is the detector's result, not the base result.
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
        /// A swipe counts only when vertical travel is under 300 px and horizontal travel over 550
        /// px; anything else is consumed with no change. A leftward swipe (x1 &gt; 0) advances the
        /// position and a rightward one goes back, wrapping within 0 to 2. Example: e1.X = 900 and
        /// e2.X = 200 give x1 = 700, so position 2 becomes 3 and wraps to 0.
        /// </summary>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            float x1 = e1.GetX() - e2.GetX();
            float y1 = Math.Abs(Math.Abs(e1.GetY()) - Math.Abs(e2.GetY()));
            float xx = Math.Abs(x1);
            float yy = Math.Abs(y1);

            if ((yy >= 300) || (xx <= 550))
            {
                return true;
            }
            else if (x1 > 0)
            {
                // e2 is on the left from e1 
                ViewPosition++;
            }
            else
            {
                // e2 is on the right from e1 
                ViewPosition--;
            }

            if (ViewPosition == -1)
            {
                ViewPosition = 2;
            }

            if (ViewPosition == 3)
            {
                ViewPosition = 0;
            }

            ChangeViewPosition(ViewPosition);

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
        /// The tap reaches the grid's Zoom only while the grid panel is showing. The false result
        /// is what DispatchTouchEvent returns for this event.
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

        #region private variables
        ObjXmlGlobal MyGlobal;
        ObjCsv MyCsv;
        ObjRounding MyRounding;
        private LinearLayout LLID;
        private TableLayout TblRvwCalId1;
        private TextView eTxtRvwCalIdName;
        private TextView TxtCalType;
        private TableLayout TblRvwId1;
        private TextView eTxtRvwIdName;
        private TextView eTxtRvwIdpName;
        private TextView eTxtRvwIdLoc;
        private TextView eTxtRvwIdTd;
        private TextView eTxtRvwIdInst;
        private TableLayout TblRvwId3;
        private TextView eTxtRvwIdPrbT;
        private TextView eTxtRvwIdTl;
        private TableLayout TblRvwId4;
        private TextView eTxtRvwIdTdp;
        private TableLayout TblRvwId5;
        private TextView eTxtRvwIdHaG;
        private TextView eTxtRvwIdFld;
        private TextView eTxtRvwIdTmI;
        private TextView eTxtRvwIdMu;
        private TextView eTxtRvwIdCoOp;
        private TextView eTxtRvwIdNote;
        private LinearLayout LLChart;
        private SfChart sfChart1;
        private LinearLayout LLSFGrid;
        private ImageView ImgId;
        private ImageView ImgChart;
        private ImageView ImgGrid;
        private List<List<String>> DataList;
        private LineSeries lineSeries1;
        int ViewPosition = 0;
        string FileType;
        string RvwFleNme;

        private GestureDetector _gestureDetector;

        InitTexamGrid MyTexamGrid;
        private GridDimensioner MyGridDim;

        #endregion
    }
}
