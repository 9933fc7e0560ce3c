/*
 * Adapter for a list in which each row shows a main text, a secondary text, a utilization text and
 * a radio button, all read from the matching CstLstAdpProbeItem. It works on the list the caller
 * passed, which stays reachable through the public items field.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace DpBoxReader
{
    class CstLstAdpProbe : BaseAdapter
    {

        Activity context;
        public List<CstLstAdpProbeItem> items;

        public CstLstAdpProbe(Activity context, List<CstLstAdpProbeItem> ListItems) : base()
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
        /// Returns the position instead of the item; use GetItemAtPosition to get the
        /// CstLstAdpProbeItem.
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

            // A recycled row is reused as it is; otherwise ListAdapterCstProbe is inflated
            // unattached. Every row, new or recycled, has all four views overwritten, so no text
            // or radio state carries over between positions.
            var view = (convertView ??
                    context.LayoutInflater.Inflate(
                    Resource.Layout.ListAdapterCstProbe,
                    parent,
                    false)) as RelativeLayout;

            var textMainView = view.FindViewById(Resource.Id.CstPrAdpTVMainText) as TextView;
            var textSecondaryView = view.FindViewById(Resource.Id.CstPrAdpTVSecondaryText) as TextView;
            var textUtilizView = view.FindViewById(Resource.Id.CstPrAdpTVUtilization) as TextView;

            var radioButton = view.FindViewById(Resource.Id.radioButton1) as RadioButton;

            textMainView.SetText(item.MainText, TextView.BufferType.Normal);
            textSecondaryView.SetText(item.SecondaryText, TextView.BufferType.Normal);
            textUtilizView.SetText(item.Utilization, TextView.BufferType.Normal);

            radioButton.Checked = item.RadioValue;

            return view;
        }

        public CstLstAdpProbeItem GetItemAtPosition(int position)
        {
            return items[position];
        }
    }
}
