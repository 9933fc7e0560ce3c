/*
 * Builds and drives two Syncfusion grids stacked in a LinearLayout. The upper grid's header row
 * names each quantity with its unit. The lower grid holds the measurement rows from
 * viewModel.Info. Callers fill the lower grid with AddLine, which first overwrites the blank
 * placeholder row that ClearDataGrid leaves and then appends. They mark rows in the L column with
 * ModifyL, ContactGriDModified and RemoveAllC. Zoom turns pairs of quick taps into a three-step
 * size cycle that hides the upper grid while zoomed. Every method catches its exceptions and logs
 * them through ObjError instead of rethrowing.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Syncfusion.SfDataGrid;
using System;
using System.Linq;

namespace DpBoxReader
{
    internal class InitDMPGridAllI
    {
        /// <summary>
        /// True while Info holds only the blank placeholder row, so the next AddLine fills row 0
        /// instead of appending; ClearDataGrid sets it back to true.
        /// </summary>
        public bool GridEmpty = true;
        private int _CellWidth;
        private int _CellHeight;
        private DMPGridAllHeaderViewModel headerViewModel;
        public DMPGridAllViewModel viewModel;
        public SfDataGrid dataGridHeader;
        public SfDataGrid dataGrid;
        Context _ThisContext;
        /// <summary>
        /// Zoom steps taken since the last reset; Zoom moves it through 1 and 2 and returns it to 0
        /// on the third step.
        /// </summary>
        int zoomLevel;
        LinearLayout _LLGird;
        ObjError MyError;
        /// <summary>
        /// True means the next Zoom call only records the time; false means the next call is
        /// compared with that time to detect a double tap.
        /// </summary>
        bool FirstTap = true;
        /// <summary>
        /// Milliseconds from Environment.TickCount; the initial 500 is overwritten by the first
        /// Zoom call before it is ever compared.
        /// </summary>
        int TickCount = 500;
        /// <summary>
        /// Each zoom step adds 10 to this row height. It starts at 50, but a reset sets it to 53,
        /// so later cycles run 63 and 73 instead of 60 and 70.
        /// </summary>
        Double dblRowHeight = 50;
        /// <summary>
        /// Creates both grids, adds them to LLGrid and defines columns on each with the same
        /// MappingName values in the same order, so the two line up column by column. GridAll false
        /// leaves the L column out of both grids. An exception at any step is logged and leaves the
        /// grids partly built.
        /// </summary>
        public InitDMPGridAllI(Context ThisContext, LinearLayout LLGrid, int GridHeight, int GridWidth, int CellHeight, int CellWidth, String DisplacementUnit, String PressureUnit, bool GridAll=true)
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

                // The upper grid's height is read from dataGrid.HeaderRowHeight before that value
                // is set to CellHeight further down, so it takes the control's default at this
                // point.
                LLGrid.AddView(dataGridHeader, GridWidth, Convert.ToInt16(dataGrid.HeaderRowHeight));
                // The lower grid gets GridHeight minus one CellHeight and a further 200 pixels.
                LLGrid.AddView(dataGrid, GridWidth, GridHeight - CellHeight - 200);

                dataGridHeader.DefaultColumnWidth = CellWidth;
                dataGridHeader.HeaderRowHeight = CellHeight;
                dataGridHeader.SetBackgroundColor(Color.White);
                dataGridHeader.AutoGenerateColumns = false;

                // Parentheses are stripped so each unit is wrapped exactly once below; for example
                // "(kPa)" becomes "kPa" and the pressure header reads "P(kPa)". The header view
                // model also receives the stripped forms.
                PressureUnit = PressureUnit.Replace("(", "");
                PressureUnit = PressureUnit.Replace(")", "");
                DisplacementUnit = DisplacementUnit.Replace("(", "");
                DisplacementUnit = DisplacementUnit.Replace(")", "");

                GridTextColumn Linfo = new()
                {
                    MappingName = "Linfo",
                    HeaderText = "L"
                };

                GridTextColumn Pressior = new()
                {
                    MappingName = "Pressure",
                    HeaderText = "P(" + PressureUnit + ")"
                };

                GridTextColumn D1 = new()
                {
                    MappingName = "D1",
                    HeaderText = "D1(" + DisplacementUnit + ")"
                };

                GridTextColumn D2 = new()
                {
                    MappingName = "D2",
                    HeaderText = "D2(" + DisplacementUnit + ")"
                };

                GridTextColumn D3 = new()
                {
                    MappingName = "D3",
                    HeaderText = "D3(" + DisplacementUnit + ")"
                };

                GridTextColumn Avg = new()
                {
                    MappingName = "Avg",
                    HeaderText = "Avg(" + DisplacementUnit + ")"
                };

                GridTextColumn Timer = new()
                {
                    MappingName = "Timer",
                    HeaderText = "Timer"
                };

                GridTextColumn Temp = new()
                {
                    MappingName = "Temp",
                    HeaderText = "T°"
                };
                if (GridAll)
                    dataGridHeader.Columns.Add(Linfo);
                dataGridHeader.Columns.Add(Pressior);
                dataGridHeader.Columns.Add(D1);
                dataGridHeader.Columns.Add(D2);
                dataGridHeader.Columns.Add(D3);
                dataGridHeader.Columns.Add(Avg);
                dataGridHeader.Columns.Add(Timer);
                dataGridHeader.Columns.Add(Temp);

                // The upper grid shows rows from the header view model, built from the bare unit
                // strings, not measurement data.
                headerViewModel = new DMPGridAllHeaderViewModel(DisplacementUnit, PressureUnit);
                dataGridHeader.ItemsSource = headerViewModel.Info;
                dataGridHeader.RowHeight = 50;

                dataGrid.AutoGenerateColumns = false;
                dataGrid.HeaderRowHeight = CellHeight;
                dataGrid.DefaultColumnWidth = CellWidth;
                dataGrid.SetBackgroundColor(Color.White);

                // The lower grid reuses the same mapping names with short labels; the unit labels
                // sit in the upper grid above it.
                GridTextColumn cLinfo = new()
                {
                    MappingName = "Linfo",
                    HeaderText = ""
                };

                GridTextColumn cPressior = new()
                {
                    MappingName = "Pressure",
                    HeaderText = "Raw"
                };

                GridTextColumn cD1 = new()
                {
                    MappingName = "D1",
                    HeaderText = "D1"
                };

                GridTextColumn cD2 = new()
                {
                    MappingName = "D2",
                    HeaderText = "D2"
                };

                GridTextColumn cD3 = new()
                {
                    MappingName = "D3",
                    HeaderText = "D3"
                };

                GridTextColumn cAvg = new()
                {
                    MappingName = "Avg",
                    HeaderText = "Avg"
                };

                GridTextColumn cTimer = new()
                {
                    MappingName = "Timer",
                    HeaderText = "H:M:S"
                };

                GridTextColumn cTemp = new()
                {
                    MappingName = "Temp",
                    HeaderText = "C°"
                };

                if (GridAll)
                    dataGrid.Columns.Add(cLinfo);
                dataGrid.Columns.Add(cPressior);
                dataGrid.Columns.Add(cD1);
                dataGrid.Columns.Add(cD2);
                dataGrid.Columns.Add(cD3);
                dataGrid.Columns.Add(cAvg);
                dataGrid.Columns.Add(cTimer);
                dataGrid.Columns.Add(cTemp);

                // viewModel.Info is the one collection that every later method reads and changes;
                // the lower grid stays bound to it.
                viewModel = new DMPGridAllViewModel();
                dataGrid.ItemsSource = viewModel.Info;

                dataGrid.GridStyle = new CustomGridStyle(1);
            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitDmpGridAll", "Const", ex.Message, ex.Source);
            }
        }
        /// <summary>
        /// Passes Info.Count as the row index with ScrollToPosition.End, so that row is aligned to
        /// the bottom edge of the view.
        /// </summary>
        public void ScrollToBottom()
        {
            try
            {
                dataGrid.ScrollToRowIndex(viewModel.Info.Count, ScrollToPosition.End);
            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitDmpGridAll", "ScrolltoBottom", ex.Message, ex.Source);
            }
        }

        /// <summary>
        /// Called on each tap. The first call stores the time. A second call within 500 ms takes
        /// one zoom step and sets FirstTap again, so the next tap starts a new pair. Steps 1 and 2
        /// enlarge the lower grid and hide the upper one. Step 3 restores the base sizes and shows
        /// the upper grid again.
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
                    // A gap of 500 ms or more replaces the stored time, so the next tap is
                    // compared with this one rather than the first.
                    if (Math.Abs(Environment.TickCount - TickCount) < 500)
                    {
                        zoomLevel++;
                        // Third step: back to the base sizes, with text at 14 and column width at
                        // the CellWidth passed to the constructor.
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
                            // Each step adds 10 to row height and column width and 5 to text size.
                            // After a reset to 14, both cell and header text go to 19, then 24.
                            // Cell size is derived from header size, so the two stay equal.
                            dblRowHeight = dblRowHeight + D;
                            dataGrid.RowHeight = dblRowHeight;
                            dataGrid.DefaultColumnWidth = dataGrid.DefaultColumnWidth + 10;
                            for (int i = 0; i < dataGrid.Columns.Count; i++)
                            {
                                dataGrid.Columns[i].CellTextSize = dataGrid.Columns[i].HeaderCellTextSize + Z;
                                dataGrid.Columns[i].HeaderCellTextSize = dataGrid.Columns[i].HeaderCellTextSize + Z;
                            }
                            // Setting ItemsSource to null and back rebinds the grid, so rows are
                            // drawn again with the new sizes; the same pair follows each change in
                            // this class.
                            dataGrid.ItemsSource = null;
                            dataGrid.ItemsSource = viewModel.Info;
                            // Hidden while zoomed: the upper grid keeps CellWidth columns, which
                            // no longer match the wider columns below.
                            dataGridHeader.Visibility = ViewStates.Gone;
                        }
                        FirstTap = true;
                    }
                    else TickCount = Environment.TickCount;

                }

            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitDmpGridAll", "Zoom", ex.Message, ex.Source);
            }

        }
        /// <summary>
        /// Replaces the L text of the row at zero-based lineNumber and rebinds; an index outside
        /// Info is caught and logged, and no row changes.
        /// </summary>
        public void ModifyL(int lineNumber, String NewValue)
        {
            try
            {

                viewModel.Info[lineNumber].Linfo = NewValue;
                dataGrid.ItemsSource = null;
                dataGrid.ItemsSource = viewModel.Info;
            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitDmpGridAll", "ModifyL", ex.Message, ex.Source);
            }

        }
        /// <summary>
        /// The first row after ClearDataGrid overwrites the placeholder at index 0 and rebinds.
        /// Later rows are added to Info without resetting ItemsSource.
        /// </summary>
        public void AddLine(String L, String Pressure, String D1, String D2, String D3, String Avg, String Timer, String Temp)
        {
            try
            {
                if (GridEmpty)
                {

                    GridEmpty = false;
                    viewModel.Info[0].Linfo = L;
                    viewModel.Info[0].Pressure = Pressure;
                    viewModel.Info[0].D1 = D1;
                    viewModel.Info[0].D2 = D2;
                    viewModel.Info[0].D3 = D3;
                    viewModel.Info[0].Avg = Avg;
                    viewModel.Info[0].Timer = Timer;
                    viewModel.Info[0].Temp = Temp;
                    dataGrid.ItemsSource = null;
                    dataGrid.ItemsSource = viewModel.Info;
                }
                else
                {
                    DMPGridAllModel info = new DMPGridAllModel
                    {
                        Linfo = L,
                        Pressure = Pressure,
                        D1 = D1,
                        D2 = D2,
                        D3 = D3,
                        Avg = Avg,
                        Timer = Timer,
                        Temp = Temp
                    };
                    viewModel.Info.Add(info);
                }

            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitDmpGridAll", "AddLine", ex.Message, ex.Source);
            }
        }
        /// <summary>
        /// Turns every existing "C" into "*" and then marks with "C" the row whose Avg is nearest
        /// ContactValue, so exactly one row carries "C" at the end. Example: with ContactValue 1.0
        /// and Avg values 0.5, 1.2 and 0.9, the differences are -0.5, 0.2 and -0.1. Row 1 beats row
        /// 0, then row 2 wins. The strict comparison keeps the earliest row on a tie. An empty Info
        /// makes the final index 0 throw, which is logged.
        /// </summary>
        public void ContactGriDModified(float ContactValue)
        {

            try
            {
                int i;
                bool first = true;
                ObjRounding R;
                float Dif = 0;
                int IndiceC = 0;
                R = new ObjRounding("");
                for (i = 0; i < viewModel.Info.Count; i++)
                {
                    // Trim lets a padded " C " match too; RemoveAllC uses the same test.
                    if (viewModel.Info[i].Linfo.Trim() == "C")
                    {
                        viewModel.Info[i].Linfo = "*";
                    }
                    // The first row only seeds Dif; IndiceC stays 0, so that row wins unless a
                    // later one is strictly closer.
                    if (first)
                    {
                        Dif = R.CString2Float(viewModel.Info[i].Avg) - ContactValue;
                        first = false;
                    }
                    else
                    {

                        // Absolute differences treat values above and below ContactValue alike.
                        if (Math.Abs(Dif) > Math.Abs(R.CString2Float(viewModel.Info[i].Avg) - ContactValue))
                        {
                            Dif = R.CString2Float(viewModel.Info[i].Avg) - ContactValue;
                            IndiceC = i;
                        }
                    }


                }
                viewModel.Info[IndiceC].Linfo = "C";
                dataGrid.ItemsSource = null;
                dataGrid.ItemsSource = viewModel.Info;
            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitDmpGridAll", "ContactGridModified", ex.Message, ex.Source);
            }
        }
        /// <summary>
        /// Turns every "C" mark into "*" in place; unlike ContactGriDModified, it does not reset
        /// ItemsSource afterwards.
        /// </summary>
        public void RemoveAllC()
        {

            try
            {
                int i;
                for (i = 0; i < viewModel.Info.Count; i++)
                {
                    if (viewModel.Info[i].Linfo.Trim() == "C")
                    {
                        viewModel.Info[i].Linfo = "*";
                    }
                }
            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitDmpGridAll", "RemoveAllC", ex.Message, ex.Source);
            }
        }
        /// <summary>
        /// Empties Info and puts back one row of single spaces, so the grid still shows an empty
        /// line, and sets GridEmpty so the next AddLine overwrites that row instead of appending.
        /// </summary>
        public void ClearDataGrid()
        {

            try
            {
                viewModel.Info.Clear();
                GridEmpty = true;
                DMPGridAllModel info = new DMPGridAllModel
                {
                    Linfo = " ",
                    Pressure = " ",
                    D1 = " ",
                    D2 = " ",
                    D3 = " ",
                    Avg = " ",
                    Timer = " ",
                    Temp = " "
                };

                viewModel.Info.Add(info);
                dataGrid.ItemsSource = null;
                dataGrid.ItemsSource = viewModel.Info;

            }
            catch (Exception ex)
            {
                MyError.NewEntry("InitDmpGridAll", "ClearDataGrid", ex.Message, ex.Source);
            }
        }
    }

}
