/*
 * Adapter for a single-line list whose rows show an item's FileName beside a radio button set from
 * RadioValue. It reads the caller's list directly, so the count follows that list.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace DpBoxReader
{
    class CstLstAdptOption1L : BaseAdapter
    {

        Activity context;
        public List<CstLstAdptOptionItem1L> items;

        public CstLstAdptOption1L(Activity context, List<CstLstAdptOptionItem1L> ListItems) : base()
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
        /// Gives back the position; the item itself comes from GetItemAtPosition.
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

            // Inflates ListAdapterDpDetailUpDownDir only when no recycled row is offered. The text
            // and the radio state are both rewritten on every call, so a reused row carries
            // nothing over.
            var view = (convertView ??
                    context.LayoutInflater.Inflate(
                    Resource.Layout.ListAdapterDpDetailUpDownDir,
                    parent,
                    false)) as RelativeLayout;

            var textMainView = view.FindViewById(Resource.Id.CstAdpTVMainText) as TextView;
            var radioButton = view.FindViewById(Resource.Id.radioButton1) as RadioButton;

            textMainView.SetText(item.FileName, TextView.BufferType.Normal);
            radioButton.Checked = item.RadioValue;

            return view;
        }

        public CstLstAdptOptionItem1L GetItemAtPosition(int position)
        {
            return items[position];
        }
    }
}
