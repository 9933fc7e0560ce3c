/*
 * Adapter for a list whose rows pair an image resource and a title from CustomListAdapterItem,
 * inflating ListViewCustomLayout when no row is recycled. It keeps the caller's list, which stays
 * visible through the public items field.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace DpBoxReader
{
    public class CustomListAdapter : BaseAdapter
    {

        Activity context;
        public List<CustomListAdapterItem> items;

        public CustomListAdapter(Activity context, List<CustomListAdapterItem> ListItems) : base()
        {
            this.context = context;
            this.items = ListItems;

            
        }

        public override int Count
        {
            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// Returns the position, not the item; GetItemAtPosition gives the CustomListAdapterItem.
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

            // The layout root must be a LinearLayout. The image and title are set on every call,
            // so a recycled row shows only the current item.
            var view = (convertView ??
                    context.LayoutInflater.Inflate(
                    Resource.Layout.ListViewCustomLayout,
                    parent,
                    false)) as LinearLayout;

            var imageView = view.FindViewById(Resource.Id.image) as ImageView;
            var textView = view.FindViewById(Resource.Id.Itemtext) as TextView;

            imageView.SetImageResource(item.Image);
            textView.SetText(item.Title, TextView.BufferType.Normal);

            return view;
        }

        public CustomListAdapterItem GetItemAtPosition(int position)
        {
            return items[position];
        }

    }
}
