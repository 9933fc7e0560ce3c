/*
 * Shows the languages known to objXml as a single-choice list and saves the chosen one.
 * FillLanguageList fills the list and checks the stored language id. A tap stores the row
 * position, and the confirm image writes that position as the new language id before going back to
 * SettingsMain. The toolbar back arrow leaves without saving.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace DpBoxReader
{
    [Activity(Label = "Language Selection", Theme = "@style/MyTheme", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]
    public class Languages : AppCompatActivity
    {
        Android.Support.V7.Widget.Toolbar mToolbar;
        ArrayAdapter<string> ListAdapter;
        objXml MyXml;
        string selectedFromList;
        ListView LstLng;
        ImageView ImgBLng;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.UserLayoutLng);
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.ic_arrow_back_black_24dp);
            LstLng = FindViewById<ListView>(Resource.Id.LstLng);
            ImgBLng = FindViewById<ImageView>(Resource.Id.ImgBLng);
            MyXml = new objXml();

            LstLng.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
            {
                // The list position is kept as a string, the same form GetLanguageId returns, so a
                // position is used as a language id.
                selectedFromList = e.Position.ToString();
            };

            ImgBLng.Click += delegate
            {
                // If no row was tapped, selectedFromList still holds the id loaded by
                // FillLanguageList, so confirming saves the current language again.
                MyXml.SetLanguageId(selectedFromList,this);
                StartActivity(new Intent(this, typeof(SettingsMain)));
                Finish();
            };

            FillLanguageList();
        }

        //*******************************************************************

        private void FillLanguageList()
        {
            string[] LanguageList;
            List<string> tempList = new List<string>();
            // Ids match list order: the row at position n is saved as id n, so this order must
            // agree with the ids objXml stores.
            tempList = MyXml.GetLanguagesList();
            LanguageList = tempList.ToArray();
            ListAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItemSingleChoice, LanguageList);
            LstLng.Adapter = ListAdapter;
            // Setting selectedFromList here gives the confirm button the stored id as its default
            // before any tap.
            selectedFromList = MyXml.GetLanguageId();
            // The stored id is parsed as a row index, so "2" checks the third row. A null id gives
            // 0, and text that is not a number throws.
            LstLng.SetItemChecked(Convert.ToInt16(selectedFromList), true);
        }

        //*******************************************************************
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                StartActivity(new Intent(this, typeof(SettingsMain)));
                Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
