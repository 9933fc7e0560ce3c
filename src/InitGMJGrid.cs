/*
 * Builds and drives two Syncfusion grids stacked in a LinearLayout for rows of timestamp, near and
 * far displacement, and pressure. The upper grid's header row carries the quantity names, and the
 * lower grid holds the rows of viewModel.Info under unit headings. It follows the same pattern as
 * InitDMPGridAllI. The first AddLine after ClearDataGrid fills a blank placeholder row, later rows
 * are appended, and a double-tap Zoom cycles through three sizes. Every method catches its
 * exceptions and logs them through ObjError.
 */
using System;
using System.Linq;
using Android.Widget;
using Android.Runtime;
using Android.Content;
using Android.Views;
using Android.Graphics;
using Syncfusion.SfDataGrid;

namespace DpBoxReader
{
    public class InitGMJGrid
    {
        /// <summary>
        /// True while Info holds only the placeholder row; AddLine then overwrites row 0 instead of
        /// appending.
        /// </summary>
        public bool GridEmpty=true;
        private int _CellWidth;
        private int _CellHeight;
        private GMJGridHeaderViewModel headerViewModel;
        public GMJGridViewModel viewModel;
        public SfDataGrid dataGridHeader;
        public SfDataGrid dataGrid;
        Context _ThisContext;
        /// <summary>
        /// Counts zoom steps and wraps to 0 on the third.
        /// </summary>
        int zoomLevel;
        LinearLayout _LLGird;
        ObjError MyError;
        /// <summary>
        /// With TickCount, makes Zoom act on two calls that come within 500 ms; the first call of a
        /// pair only stores the time.
        /// </summary>
        bool FirstTap = true;
        int TickCount = 500;
        /// <summary>
        /// Row height grown by each zoom step: 60 and 70 on the first cycle, then 63 and 73 after a
        /// reset to 53.
        /// </summary>
        Double dblRowHeight = 50;
        /// <summary>
        /// Creates both grids, adds them to LLGrid and gives each the same four mapping names in
        /// the same order, so their columns align. An exception is logged and may leave the grids
        /// partly built.
        /// </summary>
        public InitGMJGrid(Context ThisContext, LinearLayout LLGrid, int GridHeight,int GridWidth, int CellHeight,int CellWidth, String DisplacementUnit, String PressureUnit)
        {
            try
            {

                MyError = new ObjError();
                _LLGird = LLGrid;
                _CellWidth = CellWidth;
                _CellHeight = CellHeight;
                _ThisContext = ThisContext;
                dataGridHeader = new SfDataGrid(ThisContext);
                dataGrid = new SfDataGrid(ThisContext);

                // Uses dataGrid's default header height, read before that height is set to
                // CellHeight below.
                LLGrid.AddView(dataGridHeader, GridWidth, Convert.ToInt16(dataGrid.HeaderRowHeight));
                // The lower grid takes GridHeight less CellHeight and another 200 pixels.
                LLGrid.AddView(dataGrid, GridWidth, GridHeight - CellHeight-200);

                dataGridHeader.DefaultColumnWidth = CellWidth;
                dataGridHeader.HeaderRowHeight = CellHeight;
                dataGridHeader.SetBackgroundColor(Color.White);
                dataGridHeader.AutoGenerateColumns = false;

                // The stripped units become the lower grid's headings as they are; for example
                // "(mm)" shows as "mm". The header view model gets the same bare strings.
                PressureUnit = PressureUnit.Replace("(", "");
                PressureUnit = PressureUnit.Replace(")", "");
                DisplacementUnit = DisplacementUnit.Replace("(", "");
                DisplacementUnit = DisplacementUnit.Replace(")", "");
                GridTextColumn Timestamp = new()
                {
                    MappingName = "Timestamp",
                    HeaderText = "Timestamp"
                };

                GridTextColumn Near = new()
                {
                    MappingName = "Near",
                    HeaderText = "Displacement1 Near"
                };

                GridTextColumn Far = new()
                {
                    MappingName = "Far",
                    HeaderText = "Displacement Far"
                };

                GridTextColumn Pressure = new()
                {
                    MappingName = "Pressure",
                    HeaderText = "Pressure" 
                };


                dataGridHeader.Columns.Add(Timestamp);
                dataGridHeader.Columns.Add(Near);
                dataGridHeader.Columns.Add(Far);
                dataGridHeader.Columns.Add(Pressure);



                // The upper grid's rows come from the header view model, not from the measurement
                // data.
                headerViewModel = new GMJGridHeaderViewModel(DisplacementUnit,PressureUnit);
                dataGridHeader.ItemsSource = headerViewModel.Info;
                dataGridHeader.RowHeight = 50;

                dataGrid.AutoGenerateColumns = false; 
                dataGrid.HeaderRowHeight = CellHeight;
                dataGrid.DefaultColumnWidth = CellWidth;
                dataGrid.SetBackgroundColor(Color.White);

                // The lower grid's timestamp heading shows a date-time pattern rather than a name.
                GridTextColumn cTimestamp = new()
                {
                    MappingName = "Timestamp",
                    HeaderText = "yyyy-MM-dd HH:mm:ss"
                };
                

                GridTextColumn cNear = new()
                {
                    MappingName = "Near",
                    HeaderText = DisplacementUnit 
                };

                GridTextColumn cFar = new()
                {
                    MappingName = "Far",
                    HeaderText = DisplacementUnit 
                };

                GridTextColumn cPressure = new()
                {
                    MappingName = "Pressure",
                    HeaderText = PressureUnit
                };
   
                dataGrid.Columns.Add(cTimestamp);
                dataGrid.Columns.Add(cNear);
                dataGrid.Columns.Add(cFar);
                dataGrid.Columns.Add(cPressure);

                viewModel = new GMJGridViewModel();
                dataGrid.ItemsSource = viewModel.Info;

                dataGrid.GridStyle = new CustomGridStyle(1);
            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitGMJGrid","Const", ex.Message,ex.Source);
            }
        }
        /// <summary>
        /// Scrolls so the row at index Info.Count sits at the bottom edge of the view; errors are
        /// logged.
        /// </summary>
        public void ScrollToBottom()
        {
            try
            {
                dataGrid.ScrollToRowIndex(viewModel.Info.Count, ScrollToPosition.End);
            }
            catch(Exception ex)
            {
                MyError.NewEntry("InitGMJGrid", "ScrolltoBottom", ex.Message, ex.Source);
            }
        }
        /// <summary>
        /// Leaves Info with one row of single spaces and sets GridEmpty, so the next AddLine
        /// overwrites that row; the grid is rebound to show the change.
        /// </summary>
        public void ClearDataGrid()
        {

            try
            {
                viewModel.Info.Clear();
                GridEmpty = true;
                GMJGridModel info = new GMJGridModel
                {
                    Timestamp = " ",
                    Near = " ",
                    Far = " ",
                    Pressure = " "
                };

                viewModel.Info.Add(info);
                dataGrid.ItemsSource = null;
                dataGrid.ItemsSource = viewModel.Info;

            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitGMJGrid", "ClearDataGrid", ex.Message, ex.Source);
            }
        }
        /// <summary>
        /// Same double-tap cycle as InitDMPGridAllI.Zoom. A call within 500 ms of the stored time
        /// takes one step; a slower call restarts the timer. Steps 1 and 2 add 10 to row height and
        /// column width and 5 to text size, and hide the upper grid. Step 3 restores row height 53,
        /// CellWidth and text size 14.
        /// </summary>
        public void Zoom()
        {
            try
            {

                Double D = 10;
                float Z = 5;
                if (FirstTap)
                {
                    TickCount = Environment.TickCount;
                    FirstTap = false;
                }
                else
                {
                    // Environment.TickCount is in milliseconds, so 500 is half a second between
                    // the two taps.
                    if (Math.Abs(Environment.TickCount - TickCount) < 500)
                    {
                        zoomLevel++;
                        if (zoomLevel == 3)
                        {
                            zoomLevel = 0;
                            dblRowHeight = 53;
                            dataGrid.RowHeight = dblRowHeight;
                            dataGrid.DefaultColumnWidth = _CellWidth;
                            for (int i = 0; i < dataGrid.Columns.Count; i++)
                            {
                                dataGrid.Columns[i].CellTextSize = 14;
                                dataGrid.Columns[i].HeaderCellTextSize = 14;
                            }
                            dataGridHeader.Visibility = ViewStates.Visible;
                            dataGrid.ItemsSource = null;
                            dataGrid.ItemsSource = viewModel.Info;
                        }
                        else
                        {
                            // From text size 14, the steps give 19 and then 24. Cell size is set
                            // from header size, so both match.
                            dblRowHeight = dblRowHeight + D;
                            dataGrid.RowHeight = dblRowHeight;
                            dataGrid.DefaultColumnWidth = dataGrid.DefaultColumnWidth + 10;
                            for (int i = 0; i < dataGrid.Columns.Count; i++)
                            {
                                dataGrid.Columns[i].CellTextSize = dataGrid.Columns[i].HeaderCellTextSize + Z;
                                dataGrid.Columns[i].HeaderCellTextSize = dataGrid.Columns[i].HeaderCellTextSize + Z;
                            }
                            // Rebinding after the size change makes the grid draw its rows again.
                            dataGrid.ItemsSource = null;
                            dataGrid.ItemsSource = viewModel.Info;
                            // The upper grid keeps its original column width, so it is hidden
                            // while the lower grid is enlarged.
                            dataGridHeader.Visibility = ViewStates.Gone;
                        }
                        FirstTap = true;
                    }
                    else TickCount = Environment.TickCount;

                }

            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitGMJGrid", "Zoom", ex.Message, ex.Source);
            }

        }

        /// <summary>
        /// The first call after ClearDataGrid fills placeholder row 0 and rebinds. Later calls
        /// append a new row without resetting ItemsSource.
        /// </summary>
        public void AddLine(String Timestamp, String Near, String Far,String Pressure)
        {
            try
            {
                if (GridEmpty)
                {
                    GridEmpty = false;
                    viewModel.Info[0].Timestamp = Timestamp;
                    viewModel.Info[0].Near = Near;
                    viewModel.Info[0].Far = Far;
                    viewModel.Info[0].Pressure = Pressure;
                    dataGrid.ItemsSource = null;
                    dataGrid.ItemsSource = viewModel.Info;
                }
                else
                {
                    GMJGridModel info = new GMJGridModel
                    {
                        Timestamp = Timestamp,
                        Near = Near,
                        Far = Far,
                        Pressure = Pressure
                    };
                    viewModel.Info.Add(info);
                }

            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitGMJGrid", "AddLine", ex.Message, ex.Source);
            }
        }

    }

}
