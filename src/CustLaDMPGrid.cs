/*
 * Adapter that shows each string of an array as one text cell, inflating ListAdapterDMPGrid for
 * rows that are not recycled. It holds the caller's array, so Count is that array's length.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;

using Android.Graphics;
using Android.Views;
using Android.Widget;
using System.Linq;

namespace DpBoxReader
{
    class CustLaDMPGrid : BaseAdapter
    {

        Activity context;
        public string[] items;

        public CustLaDMPGrid(Activity context, string[] ListItem) : base()
        {
            this.context = context;
            this.items = ListItem;
        }

        public override int Count
        {
            get
            {
                return items.Count();
            }
        }

        /// <summary>
        /// Returns the position rather than the string. This class has no GetItemAtPosition, so
        /// callers index items themselves.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = items[position];

            // The layout root must be a LinearLayout. A recycled view simply gets the new string
            // written over its text.
            var view = (convertView ??
                    context.LayoutInflater.Inflate(
                    Resource.Layout.ListAdapterDMPGrid,
                    parent,
                    false)) as LinearLayout;

            var textMainView = view.FindViewById(Resource.Id.textView9645) as TextView;

            textMainView.SetText(item, TextView.BufferType.Normal);

            return view;
        }

    }
}
