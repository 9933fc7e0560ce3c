/*
 * Holds one display entry: a count and a title, both stored as strings, plus a color. The
 * constructor sets all three, and each one stays writable afterwards through its public setter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Android.Support.V4.Content;
using Android.Graphics;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;




namespace DpBoxReader
{
    public class ActiveDp
    {

        public string NumberOfDps { get; set; }
        public string Title { get; set; }
        public Color Color { get; set; }

        public ActiveDp(string numberOfDps, string title, Color color)
        {
            NumberOfDps = numberOfDps;
            Title = title;
            Color = color;

        }

    }
}
