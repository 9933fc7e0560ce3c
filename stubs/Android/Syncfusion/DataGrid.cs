// Stand-in for Syncfusion's Android data grid (Syncfusion.SfDataGrid): the grid keeps its columns, ItemsSource and
// settings as plain properties; Describe() lets the stand-in phone print its rows. Also Syncfusion.Licensing, which
// only keeps the key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Syncfusion.SfDataGrid
{
    public enum ScrollToPosition { Start, End }

    public class SfDataGrid : View, IDescribed
    {
        public SfDataGrid(Context context) : base(context) { }
        public Columns Columns { get; } = new Columns();
        public object ItemsSource { get; set; }
        public bool AutoGenerateColumns { get; set; } = true;
        public double HeaderRowHeight { get; set; } = 50;
        public double RowHeight { get; set; } = 50;
        public double DefaultColumnWidth { get; set; } = 100;
        public DataGridStyle GridStyle { get; set; } = new DataGridStyle();

        /// <summary>
        /// Does nothing here, where the real grid scrolls to the given row.
        /// </summary>
        public void ScrollToRowIndex(int rowIndex, ScrollToPosition position) { }

        // stand-in only: each row's values in column order, read from ItemsSource by MappingName
        public List<List<string>> Rows()
        {
            var rows = new List<List<string>>();
            if (!(ItemsSource is IEnumerable items)) return rows;
            foreach (var item in items.Cast<object>().ToList())
                rows.Add(Columns.Select(c => item.GetType().GetProperty(c.MappingName ?? "")?.GetValue(item)?.ToString() ?? "").ToList());
            return rows;
        }

        public IEnumerable<string> Describe()
        {
            yield return "grid columns: " + string.Join(" | ", Columns.Select(c => c.HeaderText));
            var rows = Rows();
            for (int i = 0; i < rows.Count; i++)
                yield return "grid row " + i + ": " + string.Join(" | ", rows[i]);
        }
    }

    public class Columns : ObservableCollection<GridColumn> { }

    public class GridColumn : Java.Lang.Object
    {
        public string MappingName { get; set; }
        public string HeaderText { get; set; }
        public float CellTextSize { get; set; } = 14;
        public float HeaderCellTextSize { get; set; } = 14;
    }

    public class GridTextColumn : GridColumn { }

    public class DataGridStyle : Java.Lang.Object
    {
        public virtual Color GetAlternatingRowBackgroundColor() => Color.White;
    }
}

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static string LicenseKey { get; private set; }
        public static void RegisterLicense(string licenseKey) { LicenseKey = licenseKey; }
    }
}
