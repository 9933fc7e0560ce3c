/*
 * Shows the factory calibration values stored through objXml for the selected instrument,
 * read-only. OnCreate loads the layout, binds every view and then branches on the instrument type
 * string. For "DMP" it fills a three-by-five grid of D values and hides the volume-factor block.
 * For any other type it fills the two volume factors and hides the DMP block. The pressure factors
 * and serial number are shown in both cases. The factor row or its label opens Calib2, while
 * Cancel and the toolbar arrow return to CalibrationType and finish this activity.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Util;
using Android.Support.V4.Widget;
using Android.Support.V7.App;

namespace DpBoxReader
{
    /// <summary>
    /// Portrait-only activity; the label is the title the registered toolbar displays.
    /// </summary>
    [Activity(Label = "Review Factory Calibration", Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class Calib1 : AppCompatActivity
    {

        private Android.Support.V7.Widget.Toolbar mToolbar;
        /// <summary>
        /// Source of every value shown; a fresh instance is created in each OnCreate and is only
        /// read from here.
        /// </summary>
        private objXml MyXml;

        private TextView TxtSn;
        private TextView TxtPm;
        private TextView TxtPb;
        private TextView TxtVm;
        private TextView TxtVb;
        private TableRow TblrModFacSet;
        private Button BtCancel;
        private TextView TxtModFacSet;
        private TextView TxtSnLabel;

        /// <summary>
        /// Three rows (1 to 3) of five cells (a to e), filled one-to-one from the matching objXml D
        /// properties, and only for DMP.
        /// </summary>
        private TextView TxtD1a;
        private TextView TxtD1b;
        private TextView TxtD1c;
        private TextView TxtD1d;
        private TextView TxtD1e;
        private TextView TxtD2a;
        private TextView TxtD2b;
        private TextView TxtD2c;
        private TextView TxtD2d;
        private TextView TxtD2e;
        private TextView TxtD3a;
        private TextView TxtD3b;
        private TextView TxtD3c;
        private TextView TxtD3d;
        private TextView TxtD3e;

        /// <summary>
        /// Holds the DMP grid; hidden for every non-DMP instrument, while the volume-factor
        /// container below is hidden for DMP.
        /// </summary>
        private LinearLayout LLDMPCal1;
        private LinearLayout LLTexamFactors;

        /// <summary>
        /// Instrument type read once; it picks the visible block and prefixes the serial-number
        /// label.
        /// </summary>
        private string SelectedInstrument;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);            
            // Must run before any FindViewById, otherwise every lookup below returns null and the
            // first Text assignment throws.
            SetContentView(Resource.Layout.cal1);
            MyXml = new objXml();
           
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            // Registering the toolbar as the action bar routes its navigation arrow to
            // OnOptionsItemSelected as the Home item.
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.arrow_back_final);
            
            TxtSn = FindViewById<TextView>(Resource.Id.txt_sn);
            TxtPm = FindViewById<TextView>(Resource.Id.txt_pm);
            TxtPb = FindViewById<TextView>(Resource.Id.txt_pb);
            TxtVm = FindViewById<TextView>(Resource.Id.txt_vm);
            TxtVb = FindViewById<TextView>(Resource.Id.txt_vb);
            TblrModFacSet = FindViewById<TableRow>(Resource.Id.tbrl_calip2);
            BtCancel = FindViewById<Button>(Resource.Id.btn_drdCancel);
            TxtModFacSet = FindViewById<TextView>(Resource.Id.txt_calip2);
            TxtSnLabel = FindViewById<TextView>(Resource.Id.txt_snlabel);

            TxtD1a = FindViewById<TextView>(Resource.Id.txt_d1a);
            TxtD1b = FindViewById<TextView>(Resource.Id.txt_d1b);
            TxtD1c = FindViewById<TextView>(Resource.Id.txt_d1c);
            TxtD1d = FindViewById<TextView>(Resource.Id.txt_d1d);
            TxtD1e = FindViewById<TextView>(Resource.Id.txt_d1e);
            TxtD2a = FindViewById<TextView>(Resource.Id.txt_d2a);
            TxtD2b = FindViewById<TextView>(Resource.Id.txt_d2b);
            TxtD2c = FindViewById<TextView>(Resource.Id.txt_d2c);
            TxtD2d = FindViewById<TextView>(Resource.Id.txt_d2d);
            TxtD2e = FindViewById<TextView>(Resource.Id.txt_d2e);
            TxtD3a = FindViewById<TextView>(Resource.Id.txt_d3a);
            TxtD3b = FindViewById<TextView>(Resource.Id.txt_d3b);
            TxtD3c = FindViewById<TextView>(Resource.Id.txt_d3c);
            TxtD3d = FindViewById<TextView>(Resource.Id.txt_d3d);
            TxtD3e = FindViewById<TextView>(Resource.Id.txt_d3e);

            LLDMPCal1 = FindViewById<LinearLayout>(Resource.Id.ll_dmpcal1);
            LLTexamFactors = FindViewById<LinearLayout>(Resource.Id.linearLayoutTexamFact1);

            SelectedInstrument = MyXml.GetSelectedDPType();
            TxtSn.Text = MyXml.GetSelectedDP();
            // Exact, case-sensitive match: any other value, including an empty or null type, takes
            // the volume branch.
            if (SelectedInstrument == "DMP")
            {
                TxtD1a.Text =MyXml.D1a;
                TxtD1b.Text = MyXml.D1b;
                TxtD1c.Text = MyXml.D1c;
                TxtD1d.Text = MyXml.D1d;
                TxtD1e.Text = MyXml.D1e;

                TxtD2a.Text = MyXml.D2a;
                TxtD2b.Text = MyXml.D2b;
                TxtD2c.Text = MyXml.D2c;
                TxtD2d.Text = MyXml.D2d;
                TxtD2e.Text = MyXml.D2e;

                TxtD3a.Text = MyXml.D3a;
                TxtD3b.Text = MyXml.D3b;
                TxtD3c.Text = MyXml.D3c;
                TxtD3d.Text = MyXml.D3d;
                TxtD3e.Text = MyXml.D3e;

                LLTexamFactors.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                TxtVm.Text = MyXml.FieldVolumeM;
                TxtVb.Text = MyXml.FieldVolumeB;
                LLDMPCal1.Visibility = Android.Views.ViewStates.Gone;
            }
            TxtPm.Text = MyXml.FieldPressureM;
            TxtPb.Text = MyXml.FieldPressureB;
            // For example, a DMP selection gives the label "DMP S/N:".
            TxtSnLabel.Text = SelectedInstrument+" S/N:";

            // Row and label share one action; Calib1 is not finished here, so going back from
            // Calib2 returns to this screen.
            TblrModFacSet.Click += delegate (object e, EventArgs f) { GotoCal2(); };
            TxtModFacSet.Click += delegate (object e, EventArgs f) { GotoCal2(); };
            // Finishing after starting CalibrationType keeps this screen off the back stack, the
            // same as the Home case below.
            BtCancel.Click += delegate (object e, EventArgs f) { StartActivity(new Intent(this, typeof(CalibrationType))); this.Finish(); };
        }
        public void GotoCal2()
        {
            StartActivity(new Intent(this, typeof(Calib2)));
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Handled and reported as consumed; every other item goes to the base class.
                case Android.Resource.Id.Home:
                    StartActivity(new Intent(this, typeof(CalibrationType)));
                    this.Finish();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
