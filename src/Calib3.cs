/*
 * Android screen for viewing and editing the factory calibration factors of the selected
 * instrument, read from and saved through objXml. OnCreate binds every view and fills the pressure
 * fields, then fills either the fifteen D factors (DMP) or the volume fields (any other type),
 * hiding the other group. Each field edit and each radio click re-runs VerifyForm, which lights
 * the bottom button and sets BottomReady only when Yes is checked and the fields for this
 * instrument type parse as numbers. A tap on the bottom row then saves every field through
 * ModFieldFactoryCalibration and opens CalibrationType, while the toolbar back arrow opens
 * CalibrationType and finishes this screen.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Text;

namespace DpBoxReader
{
    /// <summary>
    /// Orientation is fixed to portrait for this screen.
    /// </summary>
    [Activity(Label = "Change Factory Calibration", Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class Calib3 : AppCompatActivity
    {
        private Android.Support.V7.Widget.Toolbar mToolbar;
        /// <summary>
        /// Written only by ActivateBottomButt and DeActivateBottomButt, so it mirrors the bottom
        /// image; it starts false, so a tap saves nothing until VerifyForm has passed at least
        /// once.
        /// </summary>
        private bool BottomReady;
        private objXml MyXml;
        private TextView TxtSn;
        private EditText VareTxtPressM;
        private EditText VareTxtPressB;
        private EditText VareTxtVolM;
        private EditText VareTxtVolB;
        private LinearLayout LLRdoYesNo;
        private RadioButton RdoCal3Yes;
        private RadioButton RdoCal3No;
        private TableRow BtTblRowBItem;
        private TextView TxtSnLabel;
        /// <summary>
        /// Compared only against "DMP"; any other value, null included, takes the volume (TEXAM)
        /// path in OnCreate and CheckPara.
        /// </summary>
        private string SelectedInstrument;
        private LinearLayout LLDMPFactors;
        private LinearLayout LLTexamFactors;
        private EditText TxtD1a;
        private EditText TxtD1b;
        private EditText TxtD1c;
        private EditText TxtD1d;
        private EditText TxtD1e;

        private EditText TxtD2a;
        private EditText TxtD2b;
        private EditText TxtD2c;
        private EditText TxtD2d;
        private EditText TxtD2e;

        private EditText TxtD3a;
        private EditText TxtD3b;
        private EditText TxtD3c;
        private EditText TxtD3d;
        private EditText TxtD3e;



        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.calib3);

            //Code that allows to show the upper toolbar and navigation arrow
            mToolbar = (Android.Support.V7.Widget.Toolbar)FindViewById(Resource.Id.mToolBarCal3);
            // The toolbar must be set as the action bar before the icon is applied, so that taps
            // on the arrow reach OnOptionsItemSelected as the Home item.
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.ic_arrow_back_24dp);

            TxtSn = (TextView)FindViewById(Resource.Id.TxtCalDMPSn);

            VareTxtPressM = (EditText)FindViewById(Resource.Id.TxtFieldPressM);
            VareTxtPressB = (EditText)FindViewById(Resource.Id.TxtFieldPressB);
            VareTxtVolM = (EditText)FindViewById(Resource.Id.TxtFieldVolM);
            VareTxtVolB = (EditText)FindViewById(Resource.Id.TxtFieldVolB);

            LLRdoYesNo = (LinearLayout)FindViewById(Resource.Id.ChLayoutCal3);
            RdoCal3Yes = (RadioButton)FindViewById(Resource.Id.RdoCal3Yes);
            RdoCal3No = (RadioButton)FindViewById(Resource.Id.RdoCal3No);

            BtTblRowBItem = (TableRow)FindViewById(Resource.Id.BtnRowBottom);

            TxtSnLabel = (TextView)FindViewById(Resource.Id.TxtSnLabel);

            TxtD1a = (EditText)FindViewById(Resource.Id.TxtD1a);
            TxtD1b = (EditText)FindViewById(Resource.Id.TxtD1b);
            TxtD1c = (EditText)FindViewById(Resource.Id.TxtD1c);
            TxtD1d = (EditText)FindViewById(Resource.Id.TxtD1d);
            TxtD1e = (EditText)FindViewById(Resource.Id.TxtD1e);

            TxtD2a = (EditText)FindViewById(Resource.Id.TxtD2a);
            TxtD2b = (EditText)FindViewById(Resource.Id.TxtD2b);
            TxtD2c = (EditText)FindViewById(Resource.Id.TxtD2c);
            TxtD2d = (EditText)FindViewById(Resource.Id.TxtD2d);
            TxtD2e = (EditText)FindViewById(Resource.Id.TxtD2e);

            TxtD3a = (EditText)FindViewById(Resource.Id.TxtD3a);
            TxtD3b = (EditText)FindViewById(Resource.Id.TxtD3b);
            TxtD3c = (EditText)FindViewById(Resource.Id.TxtD3c);
            TxtD3d = (EditText)FindViewById(Resource.Id.TxtD3d);
            TxtD3e = (EditText)FindViewById(Resource.Id.TxtD3e);

            LLDMPFactors = (LinearLayout)FindViewById(Resource.Id.LLCal3DMPFactors);
            LLTexamFactors = (LinearLayout)FindViewById(Resource.Id.LLCal3TexamFactors);


            // Values read below come from this instance, and the save in OnBottomClick goes
            // through it too.
            MyXml = new objXml();

            //Load the current configuration type

            SelectedInstrument = MyXml.GetSelectedDPType();

            TxtSn.Text = MyXml.GetSelectedDP();
            VareTxtPressM.Text = MyXml.FieldPressureM;
            VareTxtPressB.Text = MyXml.FieldPressureB;
            // Only the group for this instrument type is filled; the hidden group keeps its layout
            // text, yet its fields are still passed on save.
            if (SelectedInstrument == "DMP")
            {
                TxtD1a.Text = MyXml.D1a;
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

                LLTexamFactors.Visibility = ViewStates.Gone;
            }
            else //TEXAM CALIB
            {
                VareTxtVolM.Text = MyXml.FieldVolumeM;
                VareTxtVolB.Text = MyXml.FieldVolumeB;
                LLDMPFactors.Visibility = ViewStates.Gone;
            }

            // For example, a DMP selection shows "DMP S/N:".
            TxtSnLabel.Text = SelectedInstrument + " S/N:";

            // The whole table row is the tap target, not just the image inside it.
            BtTblRowBItem.Click += delegate { OnBottomClick(); };


            // Handlers are attached after the fields are filled, so the loaded values do not
            // trigger VerifyForm; the button stays inactive until the user edits a field or clicks
            // a radio button.
            VareTxtPressM.TextChanged += delegate { VerifyForm(); };
            VareTxtPressB.TextChanged += delegate { VerifyForm(); };
            VareTxtVolM.TextChanged += delegate { VerifyForm(); };
            VareTxtVolB.TextChanged += delegate { VerifyForm(); };

            TxtD1a.TextChanged += (sender, e) => { VerifyForm(); };
            TxtD1b.TextChanged += (sender, e) => { VerifyForm(); };
            TxtD1c.TextChanged += (sender, e) => { VerifyForm(); };
            TxtD1d.TextChanged += (sender, e) => { VerifyForm(); };
            TxtD1e.TextChanged += (sender, e) => { VerifyForm(); };

            TxtD2a.TextChanged += (sender, e) => { VerifyForm(); };
            TxtD2b.TextChanged += (sender, e) => { VerifyForm(); };
            TxtD2c.TextChanged += (sender, e) => { VerifyForm(); };
            TxtD2d.TextChanged += (sender, e) => { VerifyForm(); };
            TxtD2e.TextChanged += (sender, e) => { VerifyForm(); };

            TxtD3a.TextChanged += (sender, e) => { VerifyForm(); };
            TxtD3b.TextChanged += (sender, e) => { VerifyForm(); };
            TxtD3c.TextChanged += (sender, e) => { VerifyForm(); };
            TxtD3d.TextChanged += (sender, e) => { VerifyForm(); };
            TxtD3e.TextChanged += (sender, e) => { VerifyForm(); };


            // Each click clears the other button so at most one stays checked, then re-validates,
            // because the choice alone can enable or disable saving.
            RdoCal3Yes.Click += delegate { RdoCal3No.Checked = false; VerifyForm(); };
            RdoCal3No.Click += delegate { RdoCal3Yes.Checked = false; VerifyForm(); };
        }

        private void OnBottomClick()
            //Execute Activity change if Ready to Move on (all info is filled and correct)
        {
            // True only if, at the last VerifyForm, Yes was checked and every required field
            // parsed.
            if (BottomReady == true)
            {
                // Passes 21 values in a fixed order: type, serial, pressure M and B, volume M and
                // B, then D1a to D3e; for DMP the volume texts and for other types the D texts are
                // sent as they stand.
                MyXml.ModFieldFactoryCalibration(SelectedInstrument, TxtSn.Text, VareTxtPressM.Text, VareTxtPressB.Text, VareTxtVolM.Text, VareTxtVolB.Text, TxtD1a.Text, TxtD1b.Text, TxtD1c.Text, TxtD1d.Text, TxtD1e.Text, TxtD2a.Text, TxtD2b.Text, TxtD2c.Text, TxtD2d.Text, TxtD2e.Text, TxtD3a.Text, TxtD3b.Text, TxtD3c.Text, TxtD3d.Text, TxtD3e.Text);
                // Unlike the back arrow, this path does not call Finish, so this screen stays on
                // the back stack.
                var Act3 = new Intent(this, typeof(CalibrationType));
                StartActivity(Act3);
            }
            else if (RdoCal3Yes.Checked)
            {

                // Reached only when Yes is checked but a required value failed to parse; with No
                // checked, or neither checked, a tap does nothing.
                var ConfirmFactor = new Android.App.AlertDialog.Builder(this);
                ConfirmFactor.SetMessage("Please verify calibration values");
                ConfirmFactor.SetPositiveButton("OK", (s, e) => { });
                ConfirmFactor.Create().Show();
            }

        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            // Home is the id the toolbar navigation arrow reports once it is the support action
            // bar.
            if (id == Android.Resource.Id.Home)
            {
                var Act3 = new Intent(this, typeof(CalibrationType));
                StartActivity(Act3);
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        void VerifyForm()
        {
            // Saving is allowed only after an explicit Yes; No, or no choice at all, always
            // disables the button.
            if (RdoCal3Yes.Checked)
            {
                if (CheckPara() == true)
                {
                    ActivateBottomButt();
                }
                else
                {
                    DeActivateBottomButt();
                }
            }
            else
            {
                DeActivateBottomButt();
            }
        }

        bool CheckPara()
        {
            bool ParaOk = false;

            // DMP needs 17 numeric fields (the 15 D factors plus pressure M and B); any other type
            // needs only pressure and volume M and B, so the hidden group is never checked.
            if (SelectedInstrument == "DMP")
            {
                if (IsNumeric(TxtD1a.Text) && (IsNumeric(TxtD1b.Text)) && (IsNumeric(TxtD1c.Text)) && (IsNumeric(TxtD1d.Text)) && (IsNumeric(TxtD1e.Text)) &&
                   (IsNumeric(TxtD2a.Text)) && (IsNumeric(TxtD2b.Text)) && (IsNumeric(TxtD2c.Text)) && (IsNumeric(TxtD2d.Text)) && (IsNumeric(TxtD2e.Text)) &&
                    (IsNumeric(TxtD3a.Text)) && (IsNumeric(TxtD3b.Text)) && (IsNumeric(TxtD3c.Text)) && (IsNumeric(TxtD3d.Text)) && (IsNumeric(TxtD3e.Text)) &&
                    (IsNumeric(VareTxtPressM.Text)) && (IsNumeric(VareTxtPressB.Text)))
                {
                    ParaOk = true;
                }
            }
            else

            {
                if (IsNumeric(VareTxtPressM.Text) && (IsNumeric(VareTxtPressB.Text)) && (IsNumeric(VareTxtVolM.Text)) && (IsNumeric(VareTxtVolB.Text)))
                {
                    ParaOk = true;
                }
            }

            return ParaOk;
        }

        void ActivateBottomButt()
        //If secure that the entries were ok then activate bottom buttons
        {
            ImageView ImgBottomButton = (ImageView)FindViewById(Resource.Id.BtImgBottomImg);
            // The image swap is the only visible sign of readiness; the row itself stays clickable
            // either way.
            ImgBottomButton.SetImageResource(Resource.Drawable.cal_btn_dw_ok_2);
            BottomReady = true;
        }

        void DeActivateBottomButt()
        {
            ImageView ImgBottomButton = (ImageView)FindViewById(Resource.Id.BtImgBottomImg);
            // Called on every failing edit, so one bad field after a valid form immediately blocks
            // saving again.
            ImgBottomButton.SetImageResource(Resource.Drawable.cal_btn_dw_2);
            BottomReady = false;
        }

        private static bool IsNumeric(object Expression)
        {
            double Num;
            // NumberStyles.Any with invariant culture accepts more than plain digits: "1e3" gives
            // 1000, "(2)" gives -2, and "1,5" gives 15 because the comma is read as a group
            // separator; an empty or blank string fails.
            bool isNum = double.TryParse(Convert.ToString(Expression), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out Num);
            return isNum;
        }

    }

}
