/*
 * Shows a review of one stored DMP record, either a calibration or a field test, chosen through
 * the global values "FileType" and "ReviewFile". OnCreate loads the record's rows into DataList,
 * turns the qualifying rows into four chart point collections, fills the header panel and records
 * the pressure and displacement units, then builds and fills two grid views. Eight icons and
 * horizontal flings switch among eight views through ChangeViewPosition, and both share
 * ViewPosition. FillID must run before the grid helpers are built, because it sets the unit
 * strings they receive.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using Android.Support.V7.App;
using Android.Content;
using Com.Syncfusion.Charts;
using Java.Net;
using Android.Support.V7.Widget;
using Android.Content.PM;

namespace DpBoxReader
{
    /// <summary>
    /// Locked to portrait; the activity is its own gesture listener, so OnFling and OnSingleTapUp
    /// receive the gestures detected in DispatchTouchEvent.
    /// </summary>
    [Activity(Label = "Review DMP", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ReviewDMP : AppCompatActivity, GestureDetector.IOnGestureListener
    {
        #region toolbar
        /// <summary>
        /// Its subtitle is set to the reviewed file name in FillID, and its navigation icon raises
        /// the Home item handled in OnOptionsItemSelected.
        /// </summary>
        Android.Support.V7.Widget.Toolbar mToolbar;
        #endregion

        #region General
        /// <summary>
        /// Setup order matters: helpers, then views, then the data load, then the point
        /// collections, header and chart axes, and finally the grids, which need the units FillID
        /// stores.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Registered before SetContentView, so the license is in place when the layout
            // containing the SfChart is inflated.
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");

            SetContentView(Resource.Layout.reviewdmp);
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.Home);


            // Passing the activity as listener routes detected gestures to the IOnGestureListener
            // methods below; the detector is fed only from DispatchTouchEvent.
            _gestureDetector = new GestureDetector(this);

            #region Init Data
            MyXml = new objXml();
            MyGlobal = new ObjXmlGlobal();
            MyCsv = new ObjCsv();
            // The rounding helper is used for string-to-float conversion of CSV cells and supplies
            // the Axis value read in InitChartDefault.
            MyRounding = new ObjRounding("");
            #endregion

            #region Find View By ID

            LLCalibrationID = FindViewById<LinearLayout>(Resource.Id.RvwCalIdDmpLL);
            eTxtRvwCalIdDmpName = FindViewById<TextView>(Resource.Id.eTxtRvwCalIdDmpName);
            TxtDateNTime = FindViewById<TextView>(Resource.Id.TxtDateNTime);
            TxtInstrument = FindViewById<TextView>(Resource.Id.TxtInstrument);
            TxtCTimer = FindViewById<TextView>(Resource.Id.TxtCTimer);
            TxtTimer = FindViewById<TextView>(Resource.Id.TxtTimer);
            TxtCalType = FindViewById<TextView>(Resource.Id.TxtCalType);
            eTxtCalIdDmpTubeId = FindViewById<TextView>(Resource.Id.eTxtCalIdDmpTubeId);
            eTxtCalIdDmpTubeOd = FindViewById<TextView>(Resource.Id.eTxtCalIdDmpTubeOd);
            eTxtCalIdDmpTubeTl = FindViewById<TextView>(Resource.Id.eTxtCalIdDmpTubeTl);
            eTxtCalIdDmpOp = FindViewById<TextView>(Resource.Id.eTxtCalIdDmpOp);
            eTxtCalIdDmpNote = FindViewById<TextView>(Resource.Id.eTxtCalIdDmpNote);

            LLFieldTestID = FindViewById<LinearLayout>(Resource.Id.LLReviewFieldTestID);
            eTxtFldTstIdName = FindViewById<TextView>(Resource.Id.eTxtFldTstIdName);
            TxtFldTstIProjectName = FindViewById<TextView>(Resource.Id.TxtFldTstIProjectName);
            eTxtFldTstIDLoc = FindViewById<TextView>(Resource.Id.eTxtFldTstIDLoc);
            eTxtFldTstIDTd = FindViewById<TextView>(Resource.Id.eTxtFldTstIDTd);
            TxtFldTstDMP = FindViewById<TextView>(Resource.Id.TxtFldTstDMP);
            TxtFldTstIDPBox = FindViewById<TextView>(Resource.Id.TxtFldTstIDPBox);
            eTxtRvwIdTdp = FindViewById<TextView>(Resource.Id.eTxtRvwIdTdp);
            eTxtRvwIdHaG = FindViewById<TextView>(Resource.Id.eTxtRvwIdHaG);
            TxtRvwIdCtcInt = FindViewById<TextView>(Resource.Id.TxtRvwIdCtcInt);
            TxtRvwIdTstInt = FindViewById<TextView>(Resource.Id.TxtRvwIdTstInt);
            eTxtRvwIdMu = FindViewById<TextView>(Resource.Id.eTxtRvwIdMu);
            eTxtRvwIdCoOp = FindViewById<TextView>(Resource.Id.eTxtRvwIdCoOp);
            eTxtRvwIdNote = FindViewById<TextView>(Resource.Id.eTxtRvwIdNote);

            LLChart = FindViewById<LinearLayout>(Resource.Id.RvwCalIdDmpLLChart);
            TxtChartTitle = FindViewById<TextView>(Resource.Id.TxtChartTitle);
            sfChart1 = FindViewById<SfChart>(Resource.Id.sfChart1);

            LLGrid = FindViewById<LinearLayout>(Resource.Id.RvwCalIdDmpLLGrid);
            DmpGrid = FindViewById<GridView>(Resource.Id.DmpGrid);
            LLGridAll = FindViewById<LinearLayout>(Resource.Id.RvwCalIdDmpLLGridAll);
            LLSFGrid = FindViewById<LinearLayout>(Resource.Id.LLRvwCalDmpGrid);
            LLSFGridAll = FindViewById<LinearLayout>(Resource.Id.LLRvwCalDmpGridAll);
            DmpGridAll = FindViewById<GridView>(Resource.Id.DmpGridAll);
            GrdPreUnit = FindViewById<TextView>(Resource.Id.GrdPreUnit);
            GrdDispUnit = FindViewById<TextView>(Resource.Id.GrdDispUnit);
            GrdAllPreUnit = FindViewById<TextView>(Resource.Id.GrdAllPreUnit);
            GrdAllDispUnit = FindViewById<TextView>(Resource.Id.GrdAllDispUnit);
            TxtDate = FindViewById<TextView>(Resource.Id.TxtDate);


            ImgDmpI = FindViewById<ImageView>(Resource.Id.ImgDmpI);
            ImgDmpAvg = FindViewById<ImageView>(Resource.Id.ImgDmpAvg);
            ImgDmpAll = FindViewById<ImageView>(Resource.Id.ImgDmpAll);
            ImgDmpD1 = FindViewById<ImageView>(Resource.Id.ImgDmpD1);
            ImgDmpD2 = FindViewById<ImageView>(Resource.Id.ImgDmpD2);
            ImgDmpD3 = FindViewById<ImageView>(Resource.Id.ImgDmpD3);
            ImgDmpGrid = FindViewById<ImageView>(Resource.Id.ImgDmpGrid);
            ImgDmpGridAll = FindViewById<ImageView>(Resource.Id.ImgDmpGridAll);

            TblRvwCalIdDmp1c = FindViewById<TableLayout>(Resource.Id.TblRvwCalIdDmp1c);
            TblRvwCalIdDmp2 = FindViewById<TableLayout>(Resource.Id.TblRvwCalIdDmp2);
            TblRvwCalIdDmp3 = FindViewById<TableLayout>(Resource.Id.TblRvwCalIdDmp3);
            #endregion

            #region Init grid
            // GridView spacing is in pixels, so cells sit one pixel apart in both directions.
            DmpGrid.SetVerticalSpacing(1);
            DmpGrid.SetHorizontalSpacing(1);

            DmpGridAll.SetVerticalSpacing(1);
            DmpGridAll.SetHorizontalSpacing(1);
            #endregion

            #region Events

            // Each icon maps to a fixed view position from 0 to 7, the same numbering used by
            // ChangeViewPosition, ShowChart and OnFling.
            ImgDmpI.Click += delegate
            {
                ChangeViewPosition(0);
            };
            ImgDmpAvg.Click += delegate
            {
                ChangeViewPosition(1);
            };

            ImgDmpAll.Click += delegate
            {
                ChangeViewPosition(2);
            };

            ImgDmpD1.Click += delegate
            {
                ChangeViewPosition(3);
            };
            ImgDmpD2.Click += delegate
            {
                ChangeViewPosition(4);
            };
            ImgDmpD3.Click += delegate
            {
                ChangeViewPosition(5);
            };
            ImgDmpGrid.Click += delegate
            {
                ChangeViewPosition(6);
            };

            ImgDmpGridAll.Click += delegate
            {
                ChangeViewPosition(7);
            };


            #endregion

            // Besides picking the loader below, this value decides which header panel ShowID shows
            // and how FillID reads the detail list.
            FileType = MyGlobal.GetValue("FileType");

            // Replaced on either branch below; the empty list is only the value before loading.
            DataList = new List<List<string>>();

            if (FileType == "FieldTest")
            {
                // Both loaders are asked for "DMP" data and return rows of string columns; column
                // 0 marks the row kind and columns 1 to 5 hold the plotted values.
                DataList = MyCsv.ReviewFieldTestData(MyGlobal.GetValue("ReviewFile"), "DMP");
            }
            else
            {
                DataList = MyCsv.ReviewCalibrationData(MyGlobal.GetValue("ReviewFile"), "DMP");
            }

            // The point collections depend on DataList, and ShowID makes the ID panel visible at
            // start, matching the initial ViewPosition of 0.
            FillObservableArrayList();
            ShowID();
            FillID();
            InitChartDefault();

            // Built after FillID so DisplacementUnit and PressureUnit already hold the units read
            // from the record.
            MyGridDim = new GridDimensioner(this);
            // The single grid and the all grid differ in host layout, cell width and the final
            // flag.
            MyDmpGrid = new InitDMPGridAllI(this, LLSFGrid, MyGridDim.heightInDp, MyGridDim.widthInDp, 53, MyGridDim.Cellwidth7, DisplacementUnit, PressureUnit, false);
            MyDmpGridAll = new InitDMPGridAllI(this, LLSFGridAll, MyGridDim.heightInDp, MyGridDim.widthInDp, 53, MyGridDim.CellWidth8, DisplacementUnit, PressureUnit, true);

            // Fills both grid helpers from the same rows; the filler object itself is not kept.
            new FillDMPGrid(this, DataList, MyDmpGridAll, MyDmpGrid);

        }
        /// <summary>
        /// Points of the average curve, taken from column 5 of each qualifying row; DataD1 to
        /// DataD3 take columns 2, 3 and 4, and all four pair their value with column 1.
        /// </summary>
        private ObservableCollection<ChartDataItem> Data { get; set; }
        private ObservableCollection<ChartDataItem> DataD1 { get; set; }
        private ObservableCollection<ChartDataItem> DataD2 { get; set; }
        private ObservableCollection<ChartDataItem> DataD3 { get; set; }
        /// <summary>
        /// Reads the selected measurement unit from XML so MyXml.Axis is current, then walks
        /// DataList and adds one point per qualifying row to each of the four collections. A row
        /// qualifies only if its first column, trimmed, is "*" or "C", and it must then have at
        /// least six columns or the indexer throws. Example: row ["*", "100", "0.5", "0.6", "0.7",
        /// "0.6"] with Axis "0" gives Data (0.6, 100) and DataD1 (0.5, 100); with any other Axis
        /// they become (100, 0.6) and (100, 0.5).
        /// </summary>
        private void FillObservableArrayList()
        {
            string CurMunit = MyXml.GetSelectMUnits();
            // Called for its effect on MyXml, which is where the Axis read next comes from.
            MyXml.GetMUnitsDetail(CurMunit);

            Axis = MyXml.Axis;

            Data = new ObservableCollection<ChartDataItem>();
            DataD1 = new ObservableCollection<ChartDataItem>();
            DataD2 = new ObservableCollection<ChartDataItem>();
            DataD3 = new ObservableCollection<ChartDataItem>();

            for (int i = 0; i < DataList.Count; i++)
            {

                string C = DataList[i][0];
                // Trimming lets cells such as " * " or "C " still count as data rows.
                C = C.Trim();
                if ((C == "*") || (C == "C"))
                {
                    if (Axis == "0")
                    {
                        Data.Add(new ChartDataItem(MyRounding.CString2Float(DataList[i][5]), MyRounding.CString2Float(DataList[i][1])));
                        DataD1.Add(new ChartDataItem(MyRounding.CString2Float(DataList[i][2]), MyRounding.CString2Float(DataList[i][1])));
                        DataD2.Add(new ChartDataItem(MyRounding.CString2Float(DataList[i][3]), MyRounding.CString2Float(DataList[i][1])));
                        DataD3.Add(new ChartDataItem(MyRounding.CString2Float(DataList[i][4]), MyRounding.CString2Float(DataList[i][1])));
                    }
                    else
                    {
                        // Changing Axis:
                        Data.Add(new ChartDataItem(MyRounding.CString2Float(DataList[i][1]), MyRounding.CString2Float(DataList[i][5])));
                        DataD1.Add(new ChartDataItem(MyRounding.CString2Float(DataList[i][1]), MyRounding.CString2Float(DataList[i][2])));
                        DataD2.Add(new ChartDataItem(MyRounding.CString2Float(DataList[i][1]), MyRounding.CString2Float(DataList[i][3])));
                        DataD3.Add(new ChartDataItem(MyRounding.CString2Float(DataList[i][1]), MyRounding.CString2Float(DataList[i][4])));
                    }

                }

            }
        }
        #endregion

        #region Change View Poscition
        /// <summary>
        /// Records the position for OnFling, resets all eight icons to their unselected images and
        /// hides every panel, then the matching case shows exactly one view and marks its icon.
        /// Positions: 0 header, 1 average chart, 2 all sensors, 3 to 5 single sensors, 6 single
        /// grid, 7 all grid. A value outside 0 to 7 leaves every panel hidden.
        /// </summary>
        private void ChangeViewPosition(int NextPosition)
        {
            ViewPosition = NextPosition;

            #region normal state
            ImgDmpI.SetImageResource(Resource.Drawable.information);
            ImgDmpAvg.SetImageResource(Resource.Drawable.signal_bars);
            ImgDmpAll.SetImageResource(Resource.Drawable.signal_bars2);
            ImgDmpD1.SetImageResource(Resource.Drawable.counterclockwise);
            ImgDmpD2.SetImageResource(Resource.Drawable.counterclockwise2);
            ImgDmpD3.SetImageResource(Resource.Drawable.counterclockwise3);
            ImgDmpGrid.SetImageResource(Resource.Drawable.grid);
            ImgDmpGridAll.SetImageResource(Resource.Drawable.grid2);

            LLCalibrationID.Visibility = ViewStates.Gone;
            LLFieldTestID.Visibility = ViewStates.Gone;
            LLChart.Visibility = ViewStates.Gone;
            LLGrid.Visibility = ViewStates.Gone;
            LLGridAll.Visibility = ViewStates.Gone;
            LLSFGrid.Visibility = ViewStates.Gone;
            // LLGrid and LLGridAll are hidden here but no case shows them; the grid cases show
            // LLSFGrid and LLSFGridAll instead.
            LLSFGridAll.Visibility = ViewStates.Gone;

            #endregion

            switch (NextPosition)
            {
                case 0:
                    {
                        ImgDmpI.SetImageResource(Resource.Drawable.information2);

                        // Re-shows whichever header panel matches FileType, since the reset above
                        // hid both.
                        ShowID();
                    }
                    break;

                case 1:
                    {
                        #region  
                        ImgDmpAvg.SetImageResource(Resource.Drawable.signal_bars3);

                        ShowChart(1);
                        #endregion
                    }
                    break;
                case 2:
                    {
                        #region  
                        ImgDmpAll.SetImageResource(Resource.Drawable.bars3);

                        ShowChart(2);
                        #endregion

                    }
                    break;
                case 3:
                    {
                        #region  
                        ShowChart(3);

                        ImgDmpD1.SetImageResource(Resource.Drawable.counterclockwise1);
                        #endregion

                    }
                    break;
                case 4:
                    {
                        #region  
                        ShowChart(4);

                        ImgDmpD2.SetImageResource(Resource.Drawable.counterclockwise3);
                        #endregion

                    }
                    break;
                case 5:
                    {
                        #region  
                        ShowChart(5);

                        ImgDmpD3.SetImageResource(Resource.Drawable.counterclockwise2);
                        #endregion

                    }
                    break;
                case 6:
                    {
                        #region  
                        // Showing this layout is also what makes OnSingleTapUp zoom the single
                        // grid.
                        LLSFGrid.Visibility = ViewStates.Visible;
                        ImgDmpGrid.SetImageResource(Resource.Drawable.grid1);
                        #endregion

                    }
                    break;
                case 7:
                    {
                        #region  
                        // Likewise makes OnSingleTapUp zoom the all grid.
                        LLSFGridAll.Visibility = ViewStates.Visible;
                        ImgDmpGridAll.SetImageResource(Resource.Drawable.grid__1_);
                        #endregion
                    }
                    break;

            }
        }

        /// <summary>
        /// Shows the chart container, sets its title and rebuilds the series for positions 1 to 5;
        /// any other value only shows the container with whatever series it already holds. The axes
        /// and zoom behaviour set in InitChartDefault stay across these rebuilds.
        /// </summary>
        private void ShowChart(int Position)
        {
            LLChart.Visibility = ViewStates.Visible;

            switch (Position)
            {
                case 1:
                    {
                        TxtChartTitle.Text = "Average of all Displacement Sensors";
                        InitAvgChart();
                    }
                    break;
                case 2:
                    {
                        TxtChartTitle.Text = "All Displacement Sensors";
                        InitAllChart();
                    }
                    break;
                case 3:
                    {
                        TxtChartTitle.Text = "Displacement Sensor 1";
                        InitSingleChart(1);
                    }
                    break;
                case 4:
                    {
                        TxtChartTitle.Text = "Displacement Sensor 2";
                        InitSingleChart(2);
                    }
                    break;
                case 5:
                    {
                        TxtChartTitle.Text = "Displacement Sensor 3";
                        InitSingleChart(3);
                    }
                    break;
            }


        }
        #endregion

        #region Chart
        /// <summary>
        /// With Visible true the legend docks at the bottom with 15-size labels, and tapping an
        /// entry toggles that series on or off; TextColor must be a string Android's
        /// Color.ParseColor accepts, such as "#000000". With false the legend collapses and
        /// TextColor is ignored.
        /// </summary>
        private void SetLegendVisible(bool Visible, string TextColor = "#000000")
        {
            if (Visible)
            {

                sfChart1.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;

                sfChart1.Legend.DockPosition = Com.Syncfusion.Charts.ChartDock.Bottom;
                sfChart1.Legend.ToggleSeriesVisibility = true;
                sfChart1.Legend.LabelStyle.TextSize = 15;
                sfChart1.Legend.LabelStyle.TextColor = Android.Graphics.Color.ParseColor(TextColor);

            }
            else
            {
                sfChart1.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Collapsed;
            }

        }
        /// <summary>
        /// Sets a white background, two numeric axes and zooming once for the chart's lifetime.
        /// When MyRounding.Axis is "0" the x axis is titled Displacement and the y axis Pressure,
        /// otherwise the titles swap; the titles come from MyRounding.Axis while point orientation
        /// comes from MyXml.Axis in FillObservableArrayList.
        /// </summary>
        private void InitChartDefault()
        {
            sfChart1.SetBackgroundColor(Android.Graphics.Color.White);
            NumericalAxis pri = new NumericalAxis();
            NumericalAxis sec = new NumericalAxis();
            if (MyRounding.Axis == "0")
            {
                pri.Title.Text = "Displacement " + MyCsv.Displacement;
                sec.Title.Text = "Pressure " + MyCsv.Pressure;
                sfChart1.PrimaryAxis = pri;
                sfChart1.SecondaryAxis = sec;
            }
            else
            {
                pri.Title.Text = "Pressure " + MyCsv.Pressure;
                sec.Title.Text = "Displacement " + MyCsv.Displacement;
                sfChart1.PrimaryAxis = pri;
                sfChart1.SecondaryAxis = sec;

            }

            // Added once here rather than per series rebuild; each further call of this method
            // would add another zoom behaviour to the same chart.
            ChartZoomPanBehavior zoomPanBehavior2 = new ChartZoomPanBehavior();
            zoomPanBehavior2.SelectionZoomingEnabled = true;
            // Enables both selection zooming and pinch zooming on the chart.
            zoomPanBehavior2.ZoomingEnabled = true;

            sfChart1.Behaviors.Add(zoomPanBehavior2);

        }
        /// <summary>
        /// Clears the chart, hides the legend and adds one line series for sensor 1, 2 or 3, each
        /// with its own collection and colour. Any other number leaves ItemsSource unset, so an
        /// empty series is added. Markers are off, stroke width is 3 and tooltips are on.
        /// </summary>
        private void InitSingleChart(int SensorNumber)
        {
            sfChart1.Series.Clear();
            SetLegendVisible(false, "#000000");
            lineSeries1 = new LineSeries();
            // Binding paths name the properties of ChartDataItem that the chart reads for each
            // point's x and y.
            lineSeries1.XBindingPath = "xValue";
            lineSeries1.YBindingPath = "yValue";

            switch (SensorNumber)
            {
                case 1:
                    {
                        lineSeries1.ItemsSource = DataD1;
                        lineSeries1.Color = Android.Graphics.Color.ParseColor("#FF0000");

                    }
                    break;

                case 2:
                    {
                        lineSeries1.ItemsSource = DataD2;
                        lineSeries1.Color = Android.Graphics.Color.ParseColor("#4579B9");


                    }
                    break;

                case 3:
                    {
                        lineSeries1.ItemsSource = DataD3;
                        lineSeries1.Color = Android.Graphics.Color.ParseColor("#F79646");

                    }
                    break;
            }
            lineSeries1.DataMarker.ShowMarker = false;
            lineSeries1.StrokeWidth = 3;
            lineSeries1.TooltipEnabled = true;

            sfChart1.Series.Add(lineSeries1);
        }
        /// <summary>
        /// One series from the average points; the legend stays hidden since there is nothing to
        /// tell apart. Colours and binding come from Gbl.InitLineSeries.
        /// </summary>
        private void InitAvgChart()
        {
            sfChart1.Series.Clear();
            SetLegendVisible(false, "#000000");


            // lineSeries1 is shared with InitSingleChart; each call replaces it, and Series.Clear
            // above removes the previous one from the chart.
            lineSeries1 = Gbl.InitLineSeries("", "xValue", "yValue", "#ff0000", "#FEBE17", "#ff0000", false);
            lineSeries1.ItemsSource = Data;
            sfChart1.Series.Add(lineSeries1);
        }

        /// <summary>
        /// Three series, one per sensor collection in order 1 to 3, each with its own colour; the
        /// legend is shown so each sensor can be toggled from it.
        /// </summary>
        private void InitAllChart()
        {
            sfChart1.Series.Clear();
            SetLegendVisible(true, "#000000");

            D1 = Gbl.InitLineSeries("", "xValue", "yValue", "#003c6f", "#FEBE17", "#003c6f", false);
            D1.ItemsSource = DataD1;
            sfChart1.Series.Add(D1);

            D2 = Gbl.InitLineSeries("", "xValue", "yValue", "#800080", "#FEBE17", "#800080", false);
            D2.ItemsSource = DataD2;
            sfChart1.Series.Add(D2);

            D3 = Gbl.InitLineSeries("", "xValue", "yValue", "#FFA500", "#FEBE17", "#FFA500", false);
            D3.ItemsSource = DataD3;
            sfChart1.Series.Add(D3);
        }

        #endregion

        #region Show / Fill ID
        /// <summary>
        /// Only FileType "Calibration" shows the calibration panel; any other value shows the
        /// field-test panel.
        /// </summary>
        private void ShowID()
        {
            if (FileType == "Calibration")
            {
                LLCalibrationID.Visibility = ViewStates.Visible;
            }
            else
            {
                LLFieldTestID.Visibility = ViewStates.Visible;
            }
        }
        /// <summary>
        /// Fills the header panel from the record's detail list and copies the unit strings for the
        /// grids. The calibration list's layout depends on its type at index 1: "Pressure
        /// Calibration" uses indexes 2 to 7, 9 and 10, while other types use 3 to 9, 11 and 12 and
        /// also fill TxtCTimer. A list too short for its layout throws, which the catch below
        /// absorbs.
        /// </summary>
        private void FillID()
        {
            // DMP
            try
            {
                string RvwFleNme = MyGlobal.GetValue("ReviewFile");

                // Set for both file types before any list access, so it survives a failure further
                // down.
                mToolbar.Subtitle = RvwFleNme;

                if (FileType == "Calibration")
                {

                    List<string> MyL = new List<string>();
                    MyL = MyCsv.GetCalibrationDetails(RvwFleNme);

                    // Replace removes every ".csv" in the name, not only a trailing one.
                    eTxtRvwCalIdDmpName.Text = RvwFleNme.Replace(".csv", "");

                    TxtCalType.Text = MyL[1];

                    // DMP / DMP + Probe
                    if (MyL[1] == "Pressure Calibration")
                    {

                        // Pressure Calibration hides these three tables, which stay visible for
                        // other calibration types.
                        TblRvwCalIdDmp1c.Visibility = ViewStates.Gone;

                        TxtDateNTime.Text = MyL[5];
                        TxtInstrument.Text = MyL[6];
                        TxtTimer.Text = MyL[7];

                        eTxtCalIdDmpTubeId.Text = MyCsv.CsvValueNoMesurementUnit(MyL[2]);
                        eTxtCalIdDmpTubeOd.Text = MyCsv.CsvValueNoMesurementUnit(MyL[3]);
                        eTxtCalIdDmpTubeTl.Text = MyCsv.CsvValueNoMesurementUnit(MyL[4]);
                        eTxtCalIdDmpOp.Text = MyL[9];
                        eTxtCalIdDmpNote.Text = MyL[10];

                        TblRvwCalIdDmp2.Visibility = ViewStates.Gone;
                        TblRvwCalIdDmp3.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        TxtDateNTime.Text = MyL[6];
                        TxtInstrument.Text = MyL[7];
                        TxtCTimer.Text = MyL[8];
                        TxtTimer.Text = MyL[9];
                        eTxtCalIdDmpTubeId.Text = MyCsv.CsvValueNoMesurementUnit(MyL[3]);
                        eTxtCalIdDmpTubeOd.Text = MyCsv.CsvValueNoMesurementUnit(MyL[4]);
                        eTxtCalIdDmpTubeTl.Text = MyCsv.CsvValueNoMesurementUnit(MyL[5]);
                        eTxtCalIdDmpOp.Text = MyL[11];
                        eTxtCalIdDmpNote.Text = MyL[12];
                    }

                }
                else
                {
                    List<string> MyL = new List<string>();
                    MyL = MyCsv.GetFieldTestDetails(RvwFleNme);

                    eTxtFldTstIdName.Text = MyL[0];
                    TxtFldTstIProjectName.Text = MyL[1];
                    eTxtFldTstIDLoc.Text = MyL[2];
                    eTxtFldTstIDTd.Text = MyL[3];
                    TxtFldTstDMP.Text = MyL[4];
                    // PBox is read from the last element whatever the list length, unlike the
                    // fixed indexes around it.
                    TxtFldTstIDPBox.Text = MyL[MyL.Count - 1];
                    eTxtRvwIdTdp.Text = MyL[5];
                    eTxtRvwIdHaG.Text = MyL[6];
                    TxtRvwIdCtcInt.Text = MyL[8];
                    TxtRvwIdTstInt.Text = MyL[9];
                    // Fixed text, not taken from the file.
                    eTxtRvwIdMu.Text = "ISO 22476-5";
                    eTxtRvwIdCoOp.Text = MyL[11];
                    eTxtRvwIdNote.Text = MyL[12];



                }

                // Grid header labels for both grids, built from the units held by MyCsv after the
                // detail load.
                GrdPreUnit.Text = "P " + MyCsv.Pressure;
                GrdDispUnit.Text = "Displacement " + MyCsv.Displacement;
                GrdAllPreUnit.Text = "P " + MyCsv.Pressure;
                GrdAllDispUnit.Text = "Displacement " + MyCsv.Displacement;

                // These fields feed the grid helpers created in OnCreate after this method
                // returns.
                PressureUnit = MyCsv.Pressure;
                DisplacementUnit = MyCsv.Displacement;
            }
            catch (Exception)
            {
                // Any exception above is swallowed; fields filled before the failure keep their
                // text, the rest stay as laid out, but the units are still copied so the grids get
                // them.
                PressureUnit = MyCsv.Pressure;
                DisplacementUnit = MyCsv.Displacement;
            }
        }
        #endregion

        #region Backbutton
        /// <summary>
        /// The toolbar navigation icon arrives as Android.Resource.Id.Home; it opens DataFiles and
        /// finishes this activity so it leaves the back stack. Other items go to the base handler.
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
        /// The base dispatch runs first so views such as the chart and grids still get every touch;
        /// the return value is the gesture detector's, not the base dispatch's.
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
        /// Turns a clear horizontal swipe into a step through the views. A fling counts only if it
        /// moves more than 550 pixels sideways and less than 300 up or down; others are consumed
        /// without effect. A left swipe moves forward and jumps from 3 to 6, skipping the
        /// single-sensor charts; a right swipe moves back and lands on 2 from any of 3 to 5.
        /// Positions wrap: 7 forward gives 0, 0 back gives 7. Example: at 2 a left swipe gives 3,
        /// then 6; at 6 a right swipe gives 5, then 2.
        /// </summary>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            float x1 = e1.GetX() - e2.GetX();
            // Vertical travel as an absolute difference; MotionEvent coordinates are in pixels, as
            // are both thresholds below.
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
                if ((ViewPosition == 3) || (ViewPosition == 4) || (ViewPosition == 5))
                {
                    ViewPosition = 6;
                }
            }
            else
            {
                // e2 is on the right from e1 
                ViewPosition--;
                if ((ViewPosition == 3) || (ViewPosition == 4) || (ViewPosition == 5))
                {
                    ViewPosition = 2;
                }

            }

            // Wraps below the first view to the last grid.
            if (ViewPosition == -1)
            {
                ViewPosition = 7;
            }

            // Wraps past the last grid to the header view.
            if (ViewPosition == 8)
            {
                ViewPosition = 0;
            }

            // ChangeViewPosition stores the value again and redraws icons and panels.
            ChangeViewPosition(ViewPosition);

            return true;
        }




        /// <summary>
        /// Intentionally empty; IOnGestureListener requires the member.
        /// </summary>
        public void OnLongPress(MotionEvent e)
        {

        }

        /// <summary>
        /// Returns false so scrolling is left unhandled by the activity.
        /// </summary>
        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return false;
        }

        public void OnShowPress(MotionEvent e)
        {

        }

        /// <summary>
        /// Calls Zoom on the grid helper whose layout is visible; ChangeViewPosition shows at most
        /// one of them, so at most one is zoomed per tap. Returns false.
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
        #endregion

        #region private variables
        /// <summary>
        /// Helpers created in OnCreate: XML settings, global key values, CSV access and number
        /// conversion.
        /// </summary>
        objXml MyXml;
        ObjXmlGlobal MyGlobal;
        ObjCsv MyCsv;
        ObjRounding MyRounding;
        private LinearLayout LLCalibrationID;
        private TextView eTxtRvwCalIdDmpName;
        private TextView TxtDateNTime;
        private TextView TxtInstrument;
        private TextView TxtCTimer;
        private TextView TxtTimer;
        private TextView TxtCalType;
        private TextView eTxtCalIdDmpTubeId;
        private TextView eTxtCalIdDmpTubeOd;
        private TextView eTxtCalIdDmpTubeTl;
        private TextView eTxtCalIdDmpOp;
        private TextView eTxtCalIdDmpNote;
        private LinearLayout LLFieldTestID;
        private TextView eTxtFldTstIdName;
        private TextView TxtFldTstIProjectName;
        private TextView eTxtFldTstIDLoc;
        private TextView eTxtFldTstIDTd;
        private TextView TxtFldTstDMP;
        private TextView TxtFldTstIDPBox;
        private TextView eTxtRvwIdTdp;
        private TextView eTxtRvwIdHaG;
        private TextView TxtRvwIdCtcInt;
        private TextView TxtRvwIdTstInt;
        private TextView eTxtRvwIdMu;
        private TextView eTxtRvwIdCoOp;
        private TextView eTxtRvwIdNote;
        private LinearLayout LLChart;
        private TextView TxtChartTitle;
        private SfChart sfChart1;
        /// <summary>
        /// Rows from the review loader, each a list of string columns; column 0 marks the row kind
        /// and columns 1 to 5 are plotted.
        /// </summary>
        private List<List<String>> DataList;
        /// <summary>
        /// Series reused by the single-sensor and average charts.
        /// </summary>
        private LineSeries lineSeries1;
        LineSeries D1;
        LineSeries D2;
        LineSeries D3;
        /// <summary>
        /// Copied from MyXml in FillObservableArrayList; "0" pairs column 1 as y, any other value
        /// as x.
        /// </summary>
        string Axis;
        private LinearLayout LLGrid;
        private GridView DmpGrid;
        private LinearLayout LLGridAll;
        private LinearLayout LLSFGrid;
        private LinearLayout LLSFGridAll;
        private GridView DmpGridAll;
        private TextView GrdPreUnit;
        private TextView GrdDispUnit;
        private TextView GrdAllPreUnit;
        private TextView GrdAllDispUnit;
        private TextView TxtDate;
        private ImageView ImgDmpI;
        private ImageView ImgDmpAvg;
        private ImageView ImgDmpAll;
        private ImageView ImgDmpD1;
        private ImageView ImgDmpD2;
        private ImageView ImgDmpD3;
        private ImageView ImgDmpGrid;
        private ImageView ImgDmpGridAll;
        private TableLayout TblRvwCalIdDmp1c;
        private TableLayout TblRvwCalIdDmp2;
        private TableLayout TblRvwCalIdDmp3;
        /// <summary>
        /// Current view from 0 to 7, shared by ChangeViewPosition and OnFling; 0 matches the header
        /// shown at start.
        /// </summary>
        int ViewPosition = 0;
        /// <summary>
        /// Read from the global store in OnCreate.
        /// </summary>
        string FileType;

        private GestureDetector _gestureDetector;

        /// <summary>
        /// Grid helpers for the single and all grids, built in OnCreate and zoomed by
        /// OnSingleTapUp.
        /// </summary>
        InitDMPGridAllI MyDmpGrid;
        InitDMPGridAllI MyDmpGridAll;
        private GridDimensioner MyGridDim;
        /// <summary>
        /// Unit strings set by FillID, on success or failure, and passed to both grid helpers.
        /// </summary>
        string PressureUnit;
        string DisplacementUnit;

        #endregion
    }
}
