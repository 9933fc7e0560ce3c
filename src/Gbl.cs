/*
 * Builds a chart LineSeries with a fixed style: a straight-line legend icon, stroke width 1 and
 * tooltips on. The marker colors are always parsed with Color.ParseColor, which throws on an
 * unknown string. The line color is applied only when LineColor is not empty, otherwise the series
 * keeps its default.
 */
using Com.Syncfusion.Charts;
using Grphs = Android.Graphics;

namespace DpBoxReader
{
	public static class Gbl
   {
		public static LineSeries InitLineSeries(string Label, string XBindingPath, string YBindingPath, string LineColor, string MarkerColor, string MarkerStrokeColor, bool ShowMarker)
		{
			var LineSeries 						= new LineSeries();
			LineSeries.Label 					= Label;
			LineSeries.XBindingPath				= XBindingPath;
			LineSeries.YBindingPath				= YBindingPath;
			LineSeries.DataMarker.ShowMarker	= ShowMarker;	//show marker
			LineSeries.DataMarker.MarkerColor 	= Grphs.Color.ParseColor(MarkerColor);	//fill color of marker
			LineSeries.DataMarker.MarkerStrokeColor	= Grphs.Color.ParseColor(MarkerStrokeColor);	//stroke color of marker
			LineSeries.LegendIcon				= ChartLegendIcon.StraightLine;
			LineSeries.StrokeWidth				= 1;
			LineSeries.TooltipEnabled			= true;
			if ( LineColor != string.Empty ) 	{ LineSeries.Color			= Grphs.Color.ParseColor(LineColor);	}
			return LineSeries;
		}
	}
}
