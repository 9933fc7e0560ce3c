/*
 * Builds and drives a read-only table of timestamp, volume, pressure and temperature rows using
 * two Syncfusion SfDataGrid views stacked in a LinearLayout. The upper grid is a header strip with
 * plain column names, and the lower grid shows unit-labelled headers and the rows held in
 * viewModel.Info. AddLine and ClearDataGrid share the GridEmpty flag: clearing leaves one blank
 * placeholder row, and the next AddLine writes over it instead of appending. Zoom steps the row
 * height, column width and text size on quick double taps and restores them on every third step.
 * Every method catches its own exceptions and logs them through ObjError.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Syncfusion.SfDataGrid;
using System;

namespace DpBoxReader
{
    class InitTexamGrid
    {
        LinearLayout _LLGird;
        int _CellWidth;
        int _CellHeight;
        TexamViewModel headerViewModel;
        public TexamViewModel viewModel;
        public SfDataGrid dataGridHeader;
        public SfDataGrid dataGrid;
        Context _ThisContext;
        int zoomLevel;
        /// <summary>
        /// True while Info holds only the blank placeholder row, so the next AddLine overwrites row
        /// 0 rather than adding a row.
        /// </summary>
        public bool GridEmpty = true;
        /// <summary>
        /// FirstTap and TickCount let Zoom tell apart two taps less than 500 ms apart.
        /// </summary>
        bool FirstTap = true;
        int TickCount = 500;

        ObjError MyError;

        public InitTexamGrid(Context ThisContext, LinearLayout LLGrid, int GridHeight, int GridWidth, int CellHeight, int CellWidth, string StrDate, string VolumeUnit, string PressureUnit)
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
                // The strip takes its height from dataGrid.HeaderRowHeight before that value is
                // set to CellHeight further down, so it uses the grid's default header height.
                LLGrid.AddView(dataGridHeader, GridWidth, Convert.ToInt16(dataGrid.HeaderRowHeight));
                // The data grid gets the space left under one cell row plus 200 pixels. For
                // example, GridHeight 1200 and CellHeight 60 give 940.
                LLGrid.AddView(dataGrid, GridWidth, GridHeight - CellHeight - 200);
                dataGridHeader.DefaultColumnWidth = CellWidth;
                dataGridHeader.HeaderRowHeight = CellHeight;
                dataGridHeader.SetBackgroundColor(Android.Graphics.Color.White);
                dataGridHeader.AutoGenerateColumns = false;
                // Brackets are removed and then added back in the headers, so "(kPa)" and "kPa"
                // both end up as "(kPa)".
                PressureUnit = PressureUnit.Replace("(", "");
                PressureUnit = PressureUnit.Replace(")", "");
                VolumeUnit = VolumeUnit.Replace("(", "");
                VolumeUnit = VolumeUnit.Replace(")", "");

                GridTextColumn zoomTimeStampColumn = new GridTextColumn();
                zoomTimeStampColumn.MappingName = "TimeStamp";
                zoomTimeStampColumn.HeaderText = "Timestamp";

                GridTextColumn zoomVolumeColumn = new GridTextColumn();
                zoomVolumeColumn.MappingName = "Volume";
                zoomVolumeColumn.HeaderText = "Volume";

                GridTextColumn zoomPressureColumn = new GridTextColumn();
                zoomPressureColumn.MappingName = "Pressure";
                zoomPressureColumn.HeaderText = "Pressure";

                GridTextColumn zoomTempColumn = new GridTextColumn();
                zoomTempColumn.MappingName = "Temp";
                zoomTempColumn.HeaderText = "Temp";

                dataGridHeader.Columns.Add(zoomTimeStampColumn);
                dataGridHeader.Columns.Add(zoomVolumeColumn);
                dataGridHeader.Columns.Add(zoomPressureColumn);
                dataGridHeader.Columns.Add(zoomTempColumn);

                // The header strip is bound to its own TexamViewModel, separate from viewModel,
                // which AddLine fills.
                headerViewModel = new TexamViewModel();
                dataGridHeader.ItemsSource = headerViewModel.Info;
                // dblRowHeight is set to 50 by its field initializer, which runs before this
                // constructor body.
                dataGridHeader.RowHeight = dblRowHeight;

                dataGrid.AutoGenerateColumns = false;
                dataGrid.HeaderRowHeight = CellHeight;
                dataGrid.DefaultColumnWidth = CellWidth;
                dataGrid.SetBackgroundColor(Android.Graphics.Color.White);

                GridTextColumn TimeStampColumn = new GridTextColumn();
                TimeStampColumn.MappingName = "TimeStamp";
                TimeStampColumn.HeaderText = StrDate;

                GridTextColumn VolumeColumn = new GridTextColumn();
                VolumeColumn.MappingName = "Volume";
                VolumeColumn.HeaderText = "(" + VolumeUnit + ")";

                GridTextColumn PressureColumn = new GridTextColumn();
                PressureColumn.MappingName = "Pressure";
                PressureColumn.HeaderText = "(" + PressureUnit + ")";

                GridTextColumn TempColumn = new GridTextColumn();
                TempColumn.MappingName = "Temp";
                TempColumn.HeaderText = "Celcius";

                dataGrid.Columns.Add(TimeStampColumn);
                dataGrid.Columns.Add(VolumeColumn);
                dataGrid.Columns.Add(PressureColumn);
                dataGrid.Columns.Add(TempColumn);
                viewModel = new TexamViewModel();
                dataGrid.ItemsSource = viewModel.Info;
                dataGrid.GridStyle = new CustomGridStyle(1);
            }
            catch (Exception ex)
            {
                // A failure here is only logged, so fields assigned after the failing step stay
                // null.
                MyError.NewEntry("InitTexam", "Const", ex.Message, ex.Source);
            }
        }

        double dblRowHeight = 50;

        /// <summary>
        /// Counts one call per tap. A tap that comes less than 500 ms after the previous recorded
        /// tap is a double tap and moves zoomLevel forward. A slower tap only restarts the timing.
        /// </summary>
        public void Zoom()
        {
            try
            {
                double Increment = 10;
                float TextIncrement = 5;

                if (FirstTap == true)
                {
                    // The first tap of a pair only stamps the time.
                    TickCount = Environment.TickCount;
                    FirstTap = false;
                }
                else if (Math.Abs(Environment.TickCount - TickCount) < 500)
                {
                    zoomLevel++;
                    // The third zoom step wraps back to level 0. Row height goes to 53, column
                    // width to the original CellWidth, text to 14, and the header strip is shown
                    // again.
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

                        // Detaching and reattaching the source makes the grid rebuild its rows
                        // with the new sizes.
                        dataGrid.ItemsSource = null;
                        dataGrid.ItemsSource = viewModel.Info;
                    }
                    else
                    {

                        // Each step adds 10 to the row height and 10 to the column width. From the
                        // start, row height goes 50, then 60, then 70, and then the reset gives
                        // 53.
                        dblRowHeight = dblRowHeight + Increment;
                        dataGrid.RowHeight = dblRowHeight;
                        dataGrid.DefaultColumnWidth = dataGrid.DefaultColumnWidth + 10;

                        for (int i = 0; i < dataGrid.Columns.Count; i++)
                        {
                            // Both sizes are based on the header text size plus 5. A header size
                            // of 14 gives 19 for both, and the next step gives 24.
                            dataGrid.Columns[i].CellTextSize = dataGrid.Columns[i].HeaderCellTextSize + TextIncrement;
                            dataGrid.Columns[i].HeaderCellTextSize = dataGrid.Columns[i].HeaderCellTextSize + TextIncrement;
                        }

                        dataGrid.ItemsSource = null;
                        dataGrid.ItemsSource = viewModel.Info;

                        // The header strip is hidden while zoomed in, giving the larger rows more
                        // room.
                        dataGridHeader.Visibility = ViewStates.Gone;
                    }
                    // After a zoom step the next tap starts a new pair, so three quick taps make
                    // only one step.
                    FirstTap = true;
                }
                else
                {
                    // The gap was 500 ms or more, so this tap becomes the new first tap of a
                    // possible pair.
                    TickCount = Environment.TickCount;
                }
            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitTexamGrid", "Zoom", ex.Message, ex.Source);
            }
        }

        public void AddLine(string TimeStamp, string Volume, string Pressure, string Temp)
        {
            try
            {
                // While GridEmpty is set, the values are written into Info[0], which must already
                // exist (ClearDataGrid supplies it). If it is missing, the exception is logged and
                // GridEmpty has already been cleared.
                if (GridEmpty == true)
                {
                    GridEmpty = false;
                    viewModel.Info[0].TimeStamp = TimeStamp;
                    viewModel.Info[0].Volume = Volume;
                    viewModel.Info[0].Pressure = Pressure;
                    viewModel.Info[0].Temp = Temp;
                    // Row 0 was changed in place, so the source is reattached to make the grid
                    // show the new values.
                    dataGrid.ItemsSource = null;
                    dataGrid.ItemsSource = viewModel.Info;
                }
                else
                {
                    TexamGridModel p = new TexamGridModel() { TimeStamp = TimeStamp, Volume = Volume, Pressure = Pressure, Temp = Temp };
                    // Later rows are appended to Info without rebinding the grid.
                    viewModel.Info.Add(p);
                }

            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitTexamGrid", "AddLine", ex.Message, ex.Source);
            }
        }

        public void ScrollToBottom()
        {
            try
            {
                // Passes Info.Count as the row index and puts that row at the start of the visible
                // area.
                dataGrid.ScrollToRowIndex(viewModel.Info.Count, Syncfusion.SfDataGrid.ScrollToPosition.Start);
            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitDmpGridAll", "ScrolltoBottom", ex.Message, ex.Source);
            }
        }

        public void ClearDataGrid()
        {
            try
            {
                viewModel.Info.Clear();
                // A row of single spaces keeps one visible empty line, and GridEmpty tells AddLine
                // to overwrite it.
                TexamGridModel p = new TexamGridModel() { TimeStamp = " ", Volume = " ", Pressure = " ", Temp = " " };
                GridEmpty = true;
                viewModel.Info.Add(p);
                dataGrid.ItemsSource = null;
                dataGrid.ItemsSource = viewModel.Info;
            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitTexamGrid", "ClearDataGrid", ex.Message, ex.Source);
            }
        }

    }
}
