/*
 * Derives grid sizes from the screen. The cell widths split the screen width, less 10 pixels and
 * converted to dp, into 8, 7 or 4 columns using integer division.
 */
namespace DpBoxReader
{
    using System;
    using Android.Content;

    class GridDimensioner
    {
        public Int32 widthInDp;
        public Int32 heightInDp;
        public Int32 CellWidth8;
        public Int32 Cellwidth7;
        public Int32 Cellwidth4;                        

        private Int32 CellWidth;
        Context _ThisContext;

        public GridDimensioner(Context ThisContext)
        {
            this._ThisContext = ThisContext;
            Android.Util.DisplayMetrics displayMetrics = ThisContext.Resources.DisplayMetrics;
            // Example: 1080 px at density 3.0 gives (1080-10)/3, truncated to 356 dp. That yields
            // CellWidth8 44, Cellwidth7 50 and Cellwidth4 89.
            CellWidth = ConvertPixelsToDp(displayMetrics.WidthPixels - 10);
            
            // Unlike the cell widths, these two stay in raw pixels, with 10 and 200 removed.
            widthInDp = (displayMetrics.WidthPixels) - 10;
            heightInDp = (displayMetrics.HeightPixels) - 200;

            CellWidth8 = CellWidth / 8;
            Cellwidth7 = CellWidth / 7;
            Cellwidth4 = CellWidth / 4;
        }

        private Int32 ConvertPixelsToDp(float pixelValue)
        {
            var dp = (Int32)(pixelValue / this._ThisContext.Resources.DisplayMetrics.Density);
            return dp;
        }
    }
}
