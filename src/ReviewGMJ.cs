/*
 * Reviews a saved Goodman Jack test. The file named by the global ReviewFile value is read once
 * into FieldTestDetails. That data then fills three panels: the test's identifying fields, a
 * zoomable chart of near and far displacement against pressure, and a grid with one row per
 * reading. SetId must run first, because SetChart and SetGrid both iterate the readings it loads.
 * ScreenPos (1 for ID, 2 for chart, 3 for grid) picks the visible panel. The toolbar icons set it
 * directly, and a horizontal fling steps it with wrap-around.
 */
namespace DpBoxReader
{
    using System;
    using System.Collections.ObjectModel;

    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using Com.Syncfusion.Charts;
    using Java.Lang;
    using Syncfusion.Data;
    using Syncfusion.Licensing;
    using Syncfusion.SfDataGrid;
    
    using String = System.String;

    [Activity(Label = "Review Goodman Jack", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MyTheme")]
    public class ReviewGMJ : Android.Support.V7.App.AppCompatActivity, GestureDetector.IOnGestureListener
    {
        Android.Support.V7.Widget.Toolbar mToolbar;
        objXml MyXml;
        ObjCsv MyCsv;
        SfChart chart;
        GridView MainGrid;
        LineSeries lineSeries1;
        String FileName;
        String FileType;

        String StrDate;
        InitGMJGrid MyGMJGrid;
        GridDimensioner MyGridDim;
        String Axis;

        LinearLayout LLSFGrid;
        LinearLayout LLGrid;
        LinearLayout LLChart;
        LinearLayout LLCalID;

        TextView eTxtFldTstIdName;
        TextView TxtFldTstIProjectName;
        TextView eTxtFldTstIDLoc;
        TextView eTxtFldTstIDTd;
        TextView TxtFldTstDMP;
        TextView TxtFldTstIDPBox;
    
        TextView eTxtTubeLenght;
        TextView eTxtRvwIdTdp;
        TextView eTxtRvwIdMu;
        TextView eTxtRvwIdCoOp;
        TextView eTxtRvwIdNote;

        ImageView ImgId;
        ImageView ImgChart;
        ImageView ImgGrid;

        String VolumeUnit = "";
        String PressureUnit = "";

        private GestureDetector _gestureDetector;
        /// <summary>
        /// Starts at 2, but OnCreate never calls SwitchView, so the panel shown first is whichever
        /// one the layout leaves visible.
        /// </summary>
        int ScreenPos = 2;

        LineSeries LineSeriesNear, LineSeriesFar;

        /// <summary>
        /// Points for the near and far series; each reading adds one point to both.
        /// </summary>
        private ObservableCollection<ChartDataItem> DataNear { get; set; }
        private ObservableCollection<ChartDataItem> DataFar { get; set; }
        private ObservableCollection<ChartDataItem> Data { get; set; }

        FieldTestDetails FieldTestDetails;
        ObjRounding MyRounding;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            SetContentView(Resource.Layout.activity_reviewgmj);
            
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbarreviewgmj);
            SetSupportActionBar(mToolbar);
            chart = FindViewById<SfChart>(Resource.Id.chart);

            mToolbar.SetNavigationIcon(Resource.Drawable.back);

            LLSFGrid = FindViewById<LinearLayout>(Resource.Id.GMJLLSFGrid);
            LLGrid = FindViewById<LinearLayout>(Resource.Id.GMJLLGrid);
            LLChart = FindViewById<LinearLayout>(Resource.Id.GMJLLChart);
            LLCalID = FindViewById<LinearLayout>(Resource.Id.GMJLLCalID);

            eTxtFldTstIdName = FindViewById<TextView>(Resource.Id.eTxtFldTstIdName);
            TxtFldTstIProjectName = FindViewById<TextView>(Resource.Id.TxtFldTstIProjectName);
            eTxtFldTstIDLoc = FindViewById<TextView>(Resource.Id.eTxtFldTstIDLoc);
            eTxtFldTstIDTd = FindViewById<TextView>(Resource.Id.eTxtFldTstIDTd);
            TxtFldTstDMP = FindViewById<TextView>(Resource.Id.TxtFldTstDMP);
            TxtFldTstIDPBox = FindViewById<TextView>(Resource.Id.TxtFldTstIDPBox);
            eTxtTubeLenght = FindViewById<TextView>(Resource.Id.eTxtTubeLenght);
            eTxtRvwIdTdp = FindViewById<TextView>(Resource.Id.eTxtRvwIdTdp);
            eTxtRvwIdMu = FindViewById<TextView>(Resource.Id.eTxtRvwIdMu);
            eTxtRvwIdCoOp = FindViewById<TextView>(Resource.Id.eTxtRvwIdCoOp);
            eTxtRvwIdNote = FindViewById<TextView>(Resource.Id.eTxtRvwIdNote);
            ImgId = FindViewById<ImageView>(Resource.Id.ImgId);
            ImgChart = FindViewById<ImageView>(Resource.Id.ImgChart);
            ImgGrid = FindViewById<ImageView>(Resource.Id.ImgGrid);

            _gestureDetector = new GestureDetector(this);

            ObjXmlGlobal MyGlobal = new ObjXmlGlobal();
            FileName = MyGlobal.GetValue("ReviewFile");
            this.FileType = MyGlobal.GetValue("FileType");
            this.MyXml = new objXml();
            this.MyRounding = new ObjRounding("");

            // Order matters: SetId loads FieldTestDetails, which SetChart and SetGrid then read.
            SetId();
            SetChart();
            SetGrid();

            // Each icon sets the panel directly. SwitchView then hides every panel and shows the
            // chosen one.
            ImgId.Click += (e, f) => { ScreenPos = 1; SwitchView(); };
            ImgChart.Click += (e, f) => { ScreenPos = 2; SwitchView(); };
            ImgGrid.Click += (e, f) => { ScreenPos = 3; SwitchView(); };
        }

        private void SetId()
        {
            // Reads the test file into FieldTestDetails through ObjCsv, then copies its header
            // fields into the ID panel's text views as they are.
            this.MyCsv = new ObjCsv();
            this.FieldTestDetails = this.MyCsv.GetGMJFieldTestDetails(FileName);
            
            this.eTxtFldTstIdName.Text = this.FieldTestDetails.FieldTestID;
            this.TxtFldTstIProjectName.Text = this.FieldTestDetails.ProjectName;
            this.eTxtFldTstIDLoc.Text = this.FieldTestDetails.Location;
            this.eTxtFldTstIDTd.Text = this.FieldTestDetails.TestDate;
            this.TxtFldTstDMP.Text = this.FieldTestDetails.Instrument;
            this.TxtFldTstIDPBox.Text = this.FieldTestDetails.DpBox;
            this.eTxtTubeLenght.Text = this.FieldTestDetails.TubeLenght;
            this.eTxtRvwIdTdp.Text = this.FieldTestDetails.TestDepth;
            this.eTxtRvwIdMu.Text = this.FieldTestDetails.MesureUNit;
            this.eTxtRvwIdCoOp.Text = this.FieldTestDetails.CompNoperator;
            this.eTxtRvwIdNote.Text = this.FieldTestDetails.Note;
        }

        private void SetChart()
        {
            this.DataNear = new ObservableCollection<ChartDataItem>();
            this.DataFar = new ObservableCollection<ChartDataItem>();

            // With Axis "0", displacement goes on x and pressure on y; any other value swaps them.
            // So a reading with near 2.5 and pressure 100 plots at (2.5, 100) or at (100, 2.5).
            foreach (FieldTestReading TmpReading in this.FieldTestDetails.FieldTestReadings)
            {   
                if(MyRounding.Axis == "0") 
                {
                    DataNear.Add(new ChartDataItem(Convert.ToDouble(TmpReading.Near), Convert.ToDouble(TmpReading.Pressure)));
                    DataFar.Add(new ChartDataItem(Convert.ToDouble(TmpReading.Far), Convert.ToDouble(TmpReading.Pressure)));
                }
                else
                {
                    DataNear.Add(new ChartDataItem(Convert.ToDouble(TmpReading.Pressure), Convert.ToDouble(TmpReading.Near)));
                    DataFar.Add(new ChartDataItem(Convert.ToDouble(TmpReading.Pressure), Convert.ToDouble(TmpReading.Far)));
                }
            }

            // Passes the same Axis value that SetChart used, so the axis titles match how the
            // points were built.
            InitializeChart(MyRounding.Axis);
        }

        private void InitializeChart(String AxisOrder)
        {
            try
            {
                chart.SetBackgroundColor(Android.Graphics.Color.White);
                chart.Legend.Visibility = Visibility.Visible;
                chart.Legend.DockPosition = ChartDock.Right;
                // Tapping a legend entry hides or shows that series.
                chart.Legend.ToggleSeriesVisibility = true;
                chart.Legend.LabelStyle.TextSize = 15;
                chart.Legend.LabelStyle.TextColor = Android.Graphics.Color.ParseColor("#000000");
                
                NumericalAxis PrimaryAxis = new NumericalAxis();
                NumericalAxis SecondaryAxis = new NumericalAxis(); 
                
                // With AxisOrder "0", the horizontal axis is titled Displacement and the vertical
                // one Pressure; otherwise the titles swap. Units come from MyRounding.
                if(AxisOrder == "0")
                {
                    PrimaryAxis.Title.Text = "Displacement (" + MyRounding.DisplacementUnit + ")";
                    SecondaryAxis.Title.Text = "Pressure (" + MyRounding.PressureUnit + ")";
                    chart.PrimaryAxis = PrimaryAxis;
                    chart.SecondaryAxis = SecondaryAxis;
                }
                else
                {
                    PrimaryAxis.Title.Text = "Pressure (" + MyRounding.PressureUnit + ")";
                    SecondaryAxis.Title.Text = "Displacement (" + MyRounding.DisplacementUnit + ")";
                    chart.PrimaryAxis = PrimaryAxis;
                    chart.SecondaryAxis = SecondaryAxis;
                }

                // The near and far series are set up the same way apart from their colours. Both
                // read points through the xValue and yValue property names.
                LineSeriesNear = Gbl.InitLineSeries("", "xValue", "yValue", "#003c6f", "#FEBE17", "#003c6f", false);
                LineSeriesNear.LegendIcon = ChartLegendIcon.Circle;
                LineSeriesNear.ItemsSource = DataNear;
                chart.Series.Add(LineSeriesNear);

                LineSeriesFar = Gbl.InitLineSeries("", "xValue", "yValue", "#800080", "#FEBE17", "#800080", false);
                LineSeriesFar.LegendIcon = ChartLegendIcon.Circle;
                LineSeriesFar.ItemsSource = DataFar;
                chart.Series.Add(LineSeriesFar);

                // Enables pinch zoom, plus zooming to a rectangle dragged on the chart.
                ChartZoomPanBehavior ChartZoomPanBehavior = new ChartZoomPanBehavior();
                ChartZoomPanBehavior.SelectionZoomingEnabled = true;
                ChartZoomPanBehavior.ZoomingEnabled = true;
                chart.Behaviors.Add(ChartZoomPanBehavior);
            }
            catch (System.Exception)
            {
            }
        }

        private void SetGrid()
        {
            MyGridDim = new GridDimensioner(this);
            // Grid height is the screen pixel height less 200 (inside GridDimensioner) and a
            // further 325, so a 1920 px screen gives 1395. Each column is a quarter of the usable
            // width in dp.
            MyGMJGrid = new InitGMJGrid(this, LLSFGrid, MyGridDim.heightInDp - 325, MyGridDim.widthInDp, 53, MyGridDim.Cellwidth4, MyRounding.DisplacementUnit, MyRounding.PressureUnit); 
            
            // Rows are added in the same order as the readings in FieldTestDetails.
            foreach (FieldTestReading TmpReading in this.FieldTestDetails.FieldTestReadings)
            {
                MyGMJGrid.AddLine(TmpReading.Timestamp, TmpReading.Near, TmpReading.Far, TmpReading.Pressure);    
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var ItemID = item.ItemId;
            if (ItemID == Android.Resource.Id.Home)
            {
                // The toolbar's back icon returns to the data file list and finishes this
                // activity.
                this.StartActivity(new Intent(this, typeof(DataFiles)));
                this.Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // The base dispatch runs first, so child views still receive every touch. The gesture
            // detector then sees the same event, which lets a fling register even over the chart
            // or grid. The detector's result is what this method returns.
            base.DispatchTouchEvent(ev);
            return this._gestureDetector.OnTouchEvent(ev);
        }

        #region Gesture detecting dector 

        /// <summary>
        /// These callbacks do nothing; only OnFling acts on a gesture.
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

        public bool OnDown(MotionEvent e)
        {
            return false;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            // dX is positive when the finger moves left. dY is the vertical travel, whichever
            // direction it goes.
            float dX = e1.GetX() - e2.GetX();
            float dY = System.Math.Abs(System.Math.Abs(e1.GetY()) - System.Math.Abs(e2.GetY()));

            // A fling counts only when it is mostly horizontal: under 300 px vertically and over
            // 550 px horizontally. For example, a swipe from x 900 to x 200 with 50 px of vertical
            // drift gives dX 700 and moves to the next panel.
            if (dY < 300f && System.Math.Abs(dX) > 550f)
            {
                if (dX > 0)
                {
                    ScreenPos++;
                }
                else
                {
                    ScreenPos--;
                }

                SwitchView();
            }

            // Returns true even when the fling was too short or too vertical to switch panels.
            return true;
        }

        private void SwitchView()
        {
            // Keeps ScreenPos within 1 to 3 by wrapping. Stepping past the grid returns to the ID
            // panel, and stepping back from the ID panel goes to the grid.
            if (ScreenPos > 3)
            {
                ScreenPos = 1;
            }

            if (ScreenPos < 1)
            {
                ScreenPos = 3;
            }

            // All four layouts are hidden and all three icons reset to their unselected images
            // before the switch, so only the matching case makes a panel visible. LLGrid is shown
            // by none of the cases.
            LLChart.Visibility = ViewStates.Gone;
            LLGrid.Visibility = ViewStates.Gone;
            LLCalID.Visibility = ViewStates.Gone;
            LLSFGrid.Visibility = ViewStates.Gone;

            this.ImgId.SetImageResource(Resource.Drawable.nbc);
            this.ImgChart.SetImageResource(Resource.Drawable.ncc);
            this.ImgGrid.SetImageResource(Resource.Drawable.ncd);

            switch (ScreenPos)
            {
                case 1:
                    this.LLCalID.Visibility = ViewStates.Visible;
                    ImgId.SetImageResource(Resource.Drawable.rbc);
                    break;
                case 2:
                    this.LLChart.Visibility = ViewStates.Visible;
                    ImgChart.SetImageResource(Resource.Drawable.rcc);
                    break;
                case 3:
                    this.LLSFGrid.Visibility = ViewStates.Visible;
                    ImgGrid.SetImageResource(Resource.Drawable.rcd);
                    break;
            }
        }

        #endregion
    }
}
