// Stand-in for Syncfusion's Android chart (Com.Syncfusion.Charts): the chart keeps its axes, series, title,
// legend and behaviors as data; Describe() lets the stand-in phone print each series' points.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Com.Syncfusion.Charts
{
    public enum Visibility { Visible, Collapsed }

    public enum ChartDock { Right, Bottom }

    public enum ChartLegendIcon { SeriesType, StraightLine, Circle, MediumRectangle }

    /// <summary>
    /// Nothing is drawn: unlike Syncfusion's SfChart, which renders its series on screen, this view
    /// only keeps its settings and exposes the series as text through Describe.
    /// </summary>
    public class SfChart : View, IDescribed
    {
        public SfChart(Context context) : base(context) { }
        public ChartTitle Title { get; } = new ChartTitle();
        public ChartLegend Legend { get; set; } = new ChartLegend();
        public ChartAxis PrimaryAxis { get; set; }
        public ChartAxis SecondaryAxis { get; set; }
        public ChartSeriesCollection Series { get; set; } = new ChartSeriesCollection();
        public ChartBehaviorCollection Behaviors { get; } = new ChartBehaviorCollection();

        // stand-in only: the chart as the phone prints it
        public IEnumerable<string> Describe()
        {
            yield return "chart \"" + Title.Text + "\" x: \"" + PrimaryAxis?.Title.Text + "\" y: \"" + SecondaryAxis?.Title.Text + "\"";
            for (int i = 0; i < Series.Count; i++)
                yield return "series " + i + " \"" + Series[i].Label + "\": " + string.Join(" ", Series[i].Points().Select(p => "(" + p.X.ToString(CultureInfo.InvariantCulture) + ", " + p.Y.ToString(CultureInfo.InvariantCulture) + ")"));
        }
    }

    public class ChartTitle : Java.Lang.Object
    {
        public string Text { get; set; } = "";
        public float TextSize { get; set; }
    }

    public class ChartLegend : Java.Lang.Object
    {
        public Visibility Visibility { get; set; } = Visibility.Collapsed;
        public ChartDock DockPosition { get; set; } = ChartDock.Bottom;
        public bool ToggleSeriesVisibility { get; set; }
        public ChartLegendLabelStyle LabelStyle { get; } = new ChartLegendLabelStyle();
    }

    public class ChartLegendLabelStyle : Java.Lang.Object
    {
        public float TextSize { get; set; }
        public Color TextColor { get; set; }
    }

    public class ChartAxis : Java.Lang.Object
    {
        public ChartAxisTitle Title { get; } = new ChartAxisTitle();
    }

    public class ChartAxisTitle : Java.Lang.Object
    {
        public string Text { get; set; } = "";
    }

    public class NumericalAxis : ChartAxis { }

    public class ChartSeriesCollection : ObservableCollection<ChartSeries> { }

    public class ChartSeries : Java.Lang.Object
    {
        public IEnumerable ItemsSource { get; set; }
        public string XBindingPath { get; set; }
        public string YBindingPath { get; set; }
        public string Label { get; set; } = "";
        public Color Color { get; set; }
        public ChartLegendIcon LegendIcon { get; set; }
        public bool TooltipEnabled { get; set; }
        public ChartDataMarker DataMarker { get; } = new ChartDataMarker();

        // stand-in only: the points, read from ItemsSource by XBindingPath/YBindingPath
        public List<(double X, double Y)> Points()
        {
            var points = new List<(double X, double Y)>();
            if (ItemsSource == null || XBindingPath == null || YBindingPath == null) return points;
            foreach (var item in ItemsSource.Cast<object>().ToList())
                points.Add((Convert.ToDouble(item.GetType().GetProperty(XBindingPath)?.GetValue(item)), Convert.ToDouble(item.GetType().GetProperty(YBindingPath)?.GetValue(item))));
            return points;
        }
    }

    public class LineSeries : ChartSeries
    {
        public float StrokeWidth { get; set; } = 1;
    }

    public class ChartDataMarker : Java.Lang.Object
    {
        public bool ShowMarker { get; set; }
        public Color MarkerColor { get; set; }
        public Color MarkerStrokeColor { get; set; }
    }

    public class ChartBehavior : Java.Lang.Object { }

    public class ChartBehaviorCollection : ObservableCollection<ChartBehavior> { }

    public class ChartZoomPanBehavior : ChartBehavior
    {
        public bool ZoomingEnabled { get; set; } = true;
        public bool SelectionZoomingEnabled { get; set; }
    }
}
