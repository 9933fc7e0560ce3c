/*
 * Lets the user choose between the default date and time and a manually set one, then saves that
 * choice through objXml and returns to SettingsMain. At start the stored flag DateNTimeDefault
 * decides the first state. The radios and their table rows switch between HideDateNTime and
 * ShowDateNTime, and each of these sets both radios itself. After each switch, CheckSelectedState
 * compares the on-screen choice with the stored flag to set the bottom bar's look and text.
 * Tapping the bottom row writes the flag, plus the picker values for manual, then finishes.
 */
using System;
using System.Xml.Serialization;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Support.V4.Widget;
using Android.Views.InputMethods;
using Android.Graphics.Drawables;
using Android.App;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace DpBoxReader
{
    [Activity(Label = "Date and Time", Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DateNTime : AppCompatActivity
    {

        private Toolbar mToolbar;

        private Android.Widget.TimePicker mTime;
        private Android.Widget.DatePicker mDate;

        private RadioButton RdoDefault;
        private RadioButton RdoManual;

        private TableRow TblrDefault;
        private TableRow TblrManual;

        private TextView TxtBottom;
        private TableRow TblBottom;

        private objXml MyXml;

        private TextView TxtH;
        private TextView TxtM;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.DateNTime);

            mToolbar = FindViewById<Toolbar>(Resource.Id.toolbarDnT);

            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.Back1);

            mTime = FindViewById<Android.Widget.TimePicker>(Resource.Id.TpkTime);
            mDate = FindViewById<Android.Widget.DatePicker>(Resource.Id.DpkDt);

            RdoDefault = FindViewById<RadioButton>(Resource.Id.RdoDefault);
            RdoManual = FindViewById<RadioButton>(Resource.Id.RdoManual);

            TblrDefault = FindViewById<TableRow>(Resource.Id.DefRow);
            TblrManual = FindViewById<TableRow>(Resource.Id.ManRow);

            TxtBottom = FindViewById<TextView>(Resource.Id.TxtBottom);
            TblBottom = FindViewById<TableRow>(Resource.Id.RowBottom);

            TxtH = FindViewById<TextView>(Resource.Id.TxtH);
            TxtM = FindViewById<TextView>(Resource.Id.TxtM);

            MyXml = new objXml();
            MyXml.GetDateNTimeValues();

            // The stored flag picks the starting layout. Passing the same flag to
            // CheckSelectedState gives the matching, active bottom bar.
            if (MyXml.DateNTimeDefault)
            {
                HideDateNTime();
                CheckSelectedState(true);
            }
            else
            {
                ShowDateNTime();
                CheckSelectedState(false);
            }

            // The Checked guard stops a loop. HideDateNTime unchecks RdoManual, whose handler then
            // sees Checked false and does nothing.
            RdoDefault.CheckedChange += (object e, Android.Widget.CompoundButton.CheckedChangeEventArgs f) => {
                if (RdoDefault.Checked)
                {
                    HideDateNTime();
                    CheckSelectedState(MyXml.DateNTimeDefault);
                }
            };

            // Acting only when the default radio is not yet checked makes a tap on the row of the
            // current choice do nothing.
            TblrDefault.Click += (object e, EventArgs f) => {
                if (!(RdoDefault.Checked))
                {
                    HideDateNTime();
                    CheckSelectedState(MyXml.DateNTimeDefault);
                }
            };

            RdoManual.CheckedChange += (object e, Android.Widget.CompoundButton.CheckedChangeEventArgs f) => {
                if (RdoManual.Checked)
                {
                    ShowDateNTime();
                    CheckSelectedState(MyXml.DateNTimeDefault);
                }
            };

            // The guard matters more here, because ShowDateNTime reloads the stored values into
            // the pickers and would overwrite unsaved edits.
            TblrManual.Click += (object e, EventArgs f) => {
                if (!(RdoManual.Checked))
                {
                    ShowDateNTime();
                    CheckSelectedState(MyXml.DateNTimeDefault);
                }
            };

            TblBottom.Click += (object e, EventArgs f) => {            
                    MyXml = new objXml();

                    if (RdoDefault.Checked)
                    {
                        MyXml.SetDateNTimeDefault(true);
                    }
                    else
                    {
                        MyXml.SetDateNTimeDefault(false);

                        int TheMonth = mDate.Month;
                        // DatePicker.Month counts from zero, so the first month reads 0 and is
                        // stored as 1.
                        TheMonth = TheMonth + 1;

                        // Each part is stored as a plain string without padding, so hour 9 and
                        // minute 5 are saved as "9" and "5".
                        MyXml.SetDateNTimeValues(mDate.Year.ToString(), TheMonth.ToString(), mDate.DayOfMonth.ToString(), mTime.CurrentHour.ToString(), mTime.CurrentMinute.ToString());
                    }

                    // Finish after starting SettingsMain takes this screen off the back stack.
                    StartActivity(new Intent(this, typeof(SettingsMain)));
                    this.Finish();
            };


        }
        
        /// <summary>
        /// The toolbar's back icon arrives as the Home id and leaves the same way as saving, but
        /// writes nothing.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                StartActivity(new Intent(this, typeof(SettingsMain)));
                this.Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Invisible keeps the pickers' layout space, so the rows below do not move when manual is
        /// chosen again.
        /// </summary>
        private void HideDateNTime()
        {
            RdoDefault.Checked = true;
            RdoManual.Checked = false;
            mTime.Visibility = ViewStates.Invisible;
            mDate.Visibility = ViewStates.Invisible;

            TxtH.Visibility = ViewStates.Invisible;
            TxtM.Visibility = ViewStates.Invisible;
        }
        /// <summary>
        /// Each call reloads stored values into the pickers, so switching back to manual drops
        /// edits that were not saved. Convert.ToDateTime parses the year-month-day string;
        /// Convert.ToInt16 turns "14" into 14 and throws on text that is not a number.
        /// </summary>
        private void ShowDateNTime()
        {
            RdoManual.Checked = true;
            RdoDefault.Checked = false;
            MyXml = new objXml();
            MyXml.GetDateNTimeValues();

            mDate.DateTime = Convert.ToDateTime(MyXml.DnTYear + "-" + MyXml.DnTMonth + "-" + MyXml.DnTDay);

            Int16 MyCurrHour = Convert.ToInt16(MyXml.DnTHour);
            Int16 MyCurrMin = Convert.ToInt16(MyXml.DnTMinute);

            mTime.CurrentHour = Java.Lang.Integer.ValueOf(MyCurrHour);
            mTime.CurrentMinute = Java.Lang.Integer.ValueOf(MyCurrMin);

            mTime.Visibility = ViewStates.Visible;
            mDate.Visibility = ViewStates.Visible;

            TxtH.Visibility = ViewStates.Visible;
            TxtM.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Views are looked up again on each call; the local TxtBottom hides the field of the same
        /// name.
        /// </summary>
        private void ActivateBottomButt()
        {
            ImageView ImgBottom = FindViewById<ImageView>(Resource.Id.ImgBottom);
            TextView TxtBottom = FindViewById<TextView>(Resource.Id.TxtBottom);

            ImgBottom.SetImageResource(Resource.Drawable.goto_icon);
            int _textActiveColor = ContextCompat.GetColor(this, Resource.Color.ActiveTextColor);
            Android.Graphics.Color _activeTextColor = new Android.Graphics.Color(_textActiveColor);
            TxtBottom.SetTextColor(_activeTextColor);

        }

        private void DeActivateBottomButt()
        {
            ImageView ImgBottom = FindViewById<ImageView>(Resource.Id.ImgBottom);
            TextView TxtBottom = FindViewById<TextView>(Resource.Id.TxtBottom);

            ImgBottom.SetImageResource(Resource.Drawable.goto_icon_gray);
            TxtBottom.SetTextColor(Android.Graphics.Color.Red);

        }

        /// <summary>
        /// The bar is active only when the on-screen choice equals the stored flag. Example: stored
        /// default with the manual radio checked gives the gray icon, red text and "Save".
        /// </summary>
        private void CheckSelectedState(bool TabletDefault)
        {

            if ( (TabletDefault && RdoDefault.Checked) || (!TabletDefault && RdoManual.Checked) ){ ActivateBottomButt(); }

            else { DeActivateBottomButt(); }

            SetBottomText(TabletDefault);

        }

        /// <summary>
        /// The four cases cover every pairing of radio and stored flag. Default on both gives
        /// "Default Date and Time Selected", manual on both gives "Custom Date and Time Selected",
        /// and either mismatch gives "Save".
        /// </summary>
        private void SetBottomText(bool DefaultDnT)
        {
            if (RdoDefault.Checked)
            {
                if (DefaultDnT == true) { TxtBottom.Text = "Default Date and Time Selected"; }
                //if its default and default is true its all set.
            }
            if (!RdoDefault.Checked)
            {
                if (DefaultDnT == true) { TxtBottom.Text = "Save"; }
                //if its Manual but you have to save it for the defaul to go off.
            }
            if (!RdoDefault.Checked && !DefaultDnT) { TxtBottom.Text = "Custom Date and Time Selected"; }
            //if default and custom time were both off, you are good
            if (RdoDefault.Checked && !DefaultDnT) { TxtBottom.Text = "Save"; }
            //if Default is on, and its set to custom time, have to save to turn it off.  
        }

    }
}
