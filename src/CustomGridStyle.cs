/*
 * Syncfusion data grid style that picks one fixed color from a number and returns it as the
 * alternating row background.
 */
using Android.Graphics;
using Android.Widget;
using Syncfusion.Data;
using Syncfusion.SfDataGrid;

namespace DpBoxReader
{
    public class CustomGridStyle : Syncfusion.SfDataGrid.DataGridStyle
    {

        private Color RowColor;

        public CustomGridStyle(int MyColor)
        { 

            // Values 1 to 10 each pick a color; for example, 3 gives Coral. Any other value,
            // including 0, leaves RowColor at the default Color struct value.
            switch (MyColor)
            {
                default: break;
                case 1: RowColor = Color.AliceBlue; break;
                case 2: RowColor = Color.Beige; break;
                case 3: RowColor = Color.Coral; break;
                case 4: RowColor = Color.Fuchsia; break;
                case 5: RowColor = Color.Gainsboro; break;
                case 6: RowColor = Color.Gray; break;
                case 7: RowColor = Color.Green; break;
                case 8: RowColor = Color.Yellow; break;
                case 9: RowColor = Color.Violet; break;
                case 10: RowColor = Color.Orange; break;

            }
         
        }
        /// <summary>
        /// Returns the same color on every call, fixed when the style was constructed.
        /// </summary>
        public override Color GetAlternatingRowBackgroundColor()
        {

                return RowColor;
        }






    }
}
