/*
 * Runs an Android screen for entering a new instrument, or editing an existing one, before
 * returning to the DpList screen. OnCreate binds the views and starts with only LLAnI1 shown.
 * Every input is wired so that each edit reruns CheckForm, which validates the serial number and
 * the numeric fields the selected instrument needs, then colours the bottom row green or red
 * through ActivateBottomButt and DeActivateBottomButt. Choosing an instrument goes through
 * RGroupSelChange, which records the choice that CheckForm reads. Tapping the bottom row saves
 * through objXml only if the last CheckForm passed, then opens DpList and finishes this activity.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Android.Graphics;
using Java.IO;
using AlertDialog = Android.App.AlertDialog;
using Android.Support.V4.Content;


namespace DpBoxReader
{
	/// <summary>
	/// Portrait orientation is fixed, so rotation never recreates the activity and never resets the
	/// form state that lives only in these fields.
	/// </summary>
	[Activity(Label = "Add a New Instrument", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class AddNewInstrument : AppCompatActivity
	{
		private Android.Support.V7.Widget.Toolbar mToolbar;

		/// <summary>
		/// Created fresh in OnCreate and used both to detect edit mode and to write the entered
		/// values back.
		/// </summary>
		private objXml MyXml;
        private TableRow ScanQrCode;
        private RadioGroup rGroup;
        /// <summary>
        /// Set to true by RGroupSelChange on the first selection and never cleared afterwards.
        /// Until then CheckForm can never pass.
        /// </summary>
        private bool InstSelected = false;
        private EditText TxtSn;
        /// <summary>
        /// Mirrors the result of the last CheckForm: ActivateBottomButt sets it and
        /// DeActivateBottomButt clears it. BtTblRowBItemClick saves only while it is true.
        /// </summary>
        private bool Add2DpList = false;
        private TableRow BtTblRowBItem;
        /// <summary>
        /// Holds the checked radio button's text. CheckForm branches on it, and "None" only means
        /// that nothing has been chosen yet.
        /// </summary>
        private string InstrumentType = "None";

        //Vare Fields
        private EditText VareTxtPressM;
		private EditText VareTxtPressB;
		private EditText VareTxtVolM;
		private EditText VareTxtVolB;
        //Field Bmg8800 fields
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
        private TextView TxtLblDMP;
        private TextView TxtLblProbex;
        private TextView TxtLblTexam;
        private TextView TxtINstrument;

        /// <summary>
        /// Five panels whose visibility is switched as a group. The instrument choice, or edit
        /// mode, decides which ones are shown.
        /// </summary>
        private LinearLayout LLAnI1;
        private LinearLayout LLAnI2;
        private LinearLayout LLAnI3;
        private LinearLayout LLAnI4;
        private LinearLayout LLAnI5;

        protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.AddNewInstrument);

            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar_AnI);
			SetSupportActionBar(mToolbar);			
			mToolbar.SetNavigationIcon(Resource.Mipmap.ic_arrow_back);

			// Edit mode is detected from this freshly constructed object, not from Intent extras.
			MyXml = new objXml();

            TxtSn = FindViewById<EditText>(Resource.Id.TxySnAnI);

            ScanQrCode = FindViewById<TableRow>(Resource.Id.TblRSetup);
            //Normal Field Serial Numbers
            VareTxtPressM = FindViewById<EditText>(Resource.Id.VareTxtPressMAnI);
			VareTxtPressB = FindViewById<EditText>(Resource.Id.VareTxtPressBAnI);
			VareTxtVolM = FindViewById<EditText>(Resource.Id.VareTxtVolMAnI);
			VareTxtVolB = FindViewById<EditText>(Resource.Id.VareTxtVolBAnI);
            //Field Bmg8800 fields
            TxtD1a = FindViewById<EditText>(Resource.Id.TxtD1aAnI);
            TxtD1b = FindViewById<EditText>(Resource.Id.TxtD1bAnI);
            TxtD1c = FindViewById<EditText>(Resource.Id.TxtD1cAnI);
            TxtD1d = FindViewById<EditText>(Resource.Id.TxtD1dAnI);
            TxtD1e = FindViewById<EditText>(Resource.Id.TxtD1eAnI);
            TxtD2a = FindViewById<EditText>(Resource.Id.TxtD2aAnI);
            TxtD2b = FindViewById<EditText>(Resource.Id.TxtD2bAnI);
            TxtD2c = FindViewById<EditText>(Resource.Id.TxtD2cAnI);
            TxtD2d = FindViewById<EditText>(Resource.Id.TxtD2dAnI);
            TxtD2e = FindViewById<EditText>(Resource.Id.TxtD2eAnI);
            TxtD3a = FindViewById<EditText>(Resource.Id.TxtD3aAnI);
            TxtD3b = FindViewById<EditText>(Resource.Id.TxtD3bAnI);
            TxtD3c = FindViewById<EditText>(Resource.Id.TxtD3cAnI);
            TxtD3d = FindViewById<EditText>(Resource.Id.TxtD3dAnI);
            TxtD3e = FindViewById<EditText>(Resource.Id.TxtD3eAnI);
            TxtLblDMP = FindViewById<TextView>(Resource.Id.TxtLblDMPAnI);
            TxtLblProbex = FindViewById<TextView>(Resource.Id.TxtLblProbexAnI);
            TxtLblTexam = FindViewById<TextView>(Resource.Id.TxtLblTexamAnI);
            TxtINstrument =FindViewById<TextView>(Resource.Id.TxtSelectedInstrumentAnI);
            //Instrument LinearLayouts
            LLAnI1 = FindViewById<LinearLayout>(Resource.Id.LLAnI1);
            LLAnI2 = FindViewById<LinearLayout>(Resource.Id.LLAnI2);
            LLAnI3 = FindViewById<LinearLayout>(Resource.Id.LLAnI3);
            LLAnI4 = FindViewById<LinearLayout>(Resource.Id.LLAnI4);
            LLAnI5 = FindViewById<LinearLayout>(Resource.Id.LLAnI5);

            // Before any choice, only the first panel is visible; all the others stay hidden until
            // the radio group changes.
            LLAnI1.Visibility = ViewStates.Visible;
            LLAnI2.Visibility = ViewStates.Gone;
            LLAnI3.Visibility = ViewStates.Gone;
            LLAnI4.Visibility = ViewStates.Gone;
            LLAnI5.Visibility = ViewStates.Gone;

            ScanQrCode.Click += delegate
            {

                QrCodeClick();

            };

            rGroup = FindViewById<RadioGroup>(Resource.Id.instruments);
            // Runs whenever the checked radio button changes, including calls to rGroup.Check from
            // the label taps and from setRadioGroup. RGroupSelChange must run first, so that
            // TxtINstrument.Text already holds the new choice when the comparisons below read it.
            rGroup.CheckedChange += (sender, e) =>
            {

                RGroupSelChange();
                LLAnI1.Visibility = ViewStates.Gone;
                LLAnI2.Visibility = ViewStates.Visible;
                LLAnI3.Visibility = ViewStates.Visible;

                // DMP and Goodman Jack show LLAnI5 instead of LLAnI4. Every other instrument shows
                // LLAnI4 and leaves LLAnI5 as it was.
                if((TxtINstrument.Text == "DMP")|| (TxtINstrument.Text == "Goodman Jack"))
                {
                    LLAnI4.Visibility = ViewStates.Gone;
                    LLAnI5.Visibility = ViewStates.Visible;
                    if (TxtINstrument.Text == "Goodman Jack")
                    {
                        // For Goodman Jack, the two headings are relabelled Near and Far and the
                        // six RlPressVol rows are hidden. None of these changes are undone here
                        // when another instrument is picked later.
                        var TxtPressBig = FindViewById<TextView>(Resource.Id.TxtPressNF);
                        TxtPressBig.Text = "Near";
                        TxtPressBig = FindViewById<TextView>(Resource.Id.TxtVolNF);
                        TxtPressBig.Text = "Far";
                        var RlPressVol = FindViewById<RelativeLayout>(Resource.Id.RlPressVol1);
                        RlPressVol.Visibility = ViewStates.Gone;
                        RlPressVol = FindViewById<RelativeLayout>(Resource.Id.RlPressVol2);
                        RlPressVol.Visibility = ViewStates.Gone;
                        RlPressVol = FindViewById<RelativeLayout>(Resource.Id.RlPressVol3);
                        RlPressVol.Visibility = ViewStates.Gone;
                        RlPressVol = FindViewById<RelativeLayout>(Resource.Id.RlPressVol4);
                        RlPressVol.Visibility = ViewStates.Gone;
                        RlPressVol = FindViewById<RelativeLayout>(Resource.Id.RlPressVol5);
                        RlPressVol.Visibility = ViewStates.Gone;
                        RlPressVol = FindViewById<RelativeLayout>(Resource.Id.RlPressVol6);
                        RlPressVol.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    LLAnI4.Visibility = ViewStates.Visible;
                }
                
            };



       
            // Add listener for changes in TxtSn then check Form
            TxtSn.TextChanged += (sender, e) =>
            {
                // Each edit re-validates the whole form, not only the field that changed, so the
                // bottom row's state always reflects every field at once.
                CheckForm();
            };
            //Add listener for changes in each field
            VareTxtPressM.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            VareTxtPressB.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            VareTxtVolM.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            VareTxtVolB.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            //Fields BMG8800
            TxtD1a.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            TxtD1b.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            TxtD1c.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            TxtD1d.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            TxtD1e.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            TxtD2a.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            TxtD2b.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            TxtD2c.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            TxtD2d.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            TxtD2e.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            TxtD3a.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            TxtD3b.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            TxtD3c.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            TxtD3d.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            TxtD3e.TextChanged += (sender, e) =>
            {
                CheckForm();
            };
            //listen for Instrument check clicks
            TxtLblDMP.Click += delegate
            {
                // Tapping a label only checks its radio button. The CheckedChange handler then
                // does the rest of the work.
                rGroup.Check(Resource.Id.rdDMP);
            };
            TxtLblProbex.Click += delegate
            {
                rGroup.Check(Resource.Id.rdProbexAnI);
            };
            TxtLblTexam.Click += delegate
            {
                rGroup.Check(Resource.Id.rdTexamAnI);
            };


            BtTblRowBItem = FindViewById<TableRow>(Resource.Id.TblRowAnI);
			BtTblRowBItem.Click += delegate
			{

				BtTblRowBItemClick();

			};
            // SensorEdit runs after all the listeners are attached, so the values it loads fire
            // CheckedChange and TextChanged as if they had been typed. The final CheckForm then
            // settles the bottom row, even when SensorEdit loads nothing.
            SensorEdit();
            CheckForm();
		}

		// Add new sensor in sensor edit mode
		private void SensorEdit()
		{
			// Without edit mode nothing is loaded and the screen stays on the instrument choice.
			if (MyXml.SensorModified)
			{
				// This fires the CheckedChange handler before the fields are filled. An unmatched
				// type leaves the group unchecked, so InstSelected stays false and the form cannot
				// pass.
				setRadioGroup(MyXml.SensorType);
				TxtSn.Text = MyXml.SensorSN;
				// DMP sensors load the fifteen D values, and every other type loads the two volume
				// values. Both kinds load the two pressure values below.
				if (MyXml.SensorType == "DMP")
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
                }
				else
				{
					VareTxtVolM.Text = MyXml.FieldVolumeM;
					VareTxtVolB.Text = MyXml.FieldVolumeB;
				}
				VareTxtPressM.Text = MyXml.FieldPressureM;
				VareTxtPressB.Text = MyXml.FieldPressureB;

                //Hide instrument selection, Show Fields
                LLAnI1.Visibility = ViewStates.Gone;
                // This has to come after setRadioGroup, because the CheckedChange handler it
                // triggered made LLAnI3 and LLAnI4 or LLAnI5 visible; here they are hidden again.
                LLAnI2.Visibility = ViewStates.Visible;
                LLAnI3.Visibility = ViewStates.Gone;
                LLAnI4.Visibility = ViewStates.Gone;
                LLAnI5.Visibility = ViewStates.Gone;

            }
        }

		// add new sensor and leave to Dp list
		private void BtTblRowBItemClick()
		{
            // Add2DpList is only true after a passing CheckForm, so invalid input never reaches
            // objXml.
            if (Add2DpList)
            {
                // Get rid of uncommon characters from SN
                var SerN = TxtSn.Text;
                // The five characters XML reserves for markup are each turned into a space. For
                // example, A<1>&B is saved as "A 1  B", and that cleaned value is what the
                // uniqueness check sees.
                SerN = SerN.Replace("<", " "); SerN = SerN.Replace(">", " ");
                SerN = SerN.Replace("&", " "); SerN = SerN.Replace(@"'", " ");
                SerN = SerN.Replace('"', ' ');

                if (MyXml.SensorModified)
                {
                    // When editing, keeping the sensor's own serial number is allowed even though
                    // it is already stored. A changed number must pass UniqueSerialNum.
                    if ((SerN == MyXml.SensorSN) || MyXml.UniqueSerialNum(SerN))
                    {
                        // The stored type and serial number identify the entry being replaced. The
                        // new type is the upper-cased radio text, which is the form setRadioGroup
                        // matches when the sensor is edited again.
                        MyXml.ReplaceSensor(MyXml.SensorType, MyXml.SensorSN, TxtINstrument.Text.ToUpper(), SerN,
                            VareTxtVolM.Text, VareTxtVolB.Text, VareTxtPressM.Text, VareTxtPressB.Text,
                      TxtD1a.Text, TxtD1b.Text, TxtD1c.Text, TxtD1d.Text, TxtD1e.Text, TxtD2a.Text, TxtD2b.Text, TxtD2c.Text, TxtD2d.Text,
                      TxtD2e.Text, TxtD3a.Text, TxtD3b.Text, TxtD3c.Text, TxtD3d.Text, TxtD3e.Text);

                        //indicate Dplist that new data added
                        MyXml.SetDPLIstSaveFlag(true);

                        var intent = new Intent(this, typeof(DpList));
                        StartActivity(intent);
                        Finish();

                    }
                    else
                    {
                        MsgSerialNumAlreadyUsed(SerN);
                    }
                }
                else
                {
                    // A new sensor has no earlier number of its own to match, so it must always
                    // pass UniqueSerialNum.
                    if (MyXml.UniqueSerialNum(SerN))
                    {
                        MyXml.AddSenorToTempList(TxtINstrument.Text.ToUpper(), SerN,
                            VareTxtVolM.Text, VareTxtVolB.Text, VareTxtPressM.Text, VareTxtPressB.Text,
                            TxtD1a.Text, TxtD1b.Text, TxtD1c.Text, TxtD1d.Text, TxtD1e.Text, TxtD2a.Text, TxtD2b.Text, TxtD2c.Text, TxtD2d.Text,
                            TxtD2e.Text, TxtD3a.Text, TxtD3b.Text, TxtD3c.Text, TxtD3d.Text, TxtD3e.Text);

                        //indicate Dplist that new data added
                        MyXml.SetDPLIstSaveFlag(true);

                        var intent = new Intent(this, typeof(DpList));
                        StartActivity(intent);
                        Finish();
                    }
                    else
                    {
                        MsgSerialNumAlreadyUsed(SerN);
                    }
                }
            }
            else
            {
                // This is reached when the bottom row is tapped while it is shown red, meaning the
                // last CheckForm failed.
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetMessage("Instrument Not Set Properly");
                alert.SetPositiveButton("ok", (s, e) =>
                {
                    return;
                });

                Dialog dialog = alert.Create();
                dialog.Show();
            }
        }

        /// <summary>
        /// Shows the cleaned serial number, not the raw text typed, in a dialog. The button handler
        /// does nothing beyond letting the dialog close.
        /// </summary>
        private void MsgSerialNumAlreadyUsed(String MySN)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetMessage("Serial Number " + MySN + " is already used for another Instrument");
            alert.SetPositiveButton("ok", (s, e) =>
            {
                return;
            });

            Dialog dialog = alert.Create();
            dialog.Show();
        }
       
        /// <summary>
        /// Enables the bottom row from only the serial number and the selection flag, without
        /// checking any numeric fields.
        /// </summary>
        private void TxtSnChanged()
        {

            if ((TxtSn.Text != "") && InstSelected)
            {
                ActivateBottomButt();
            }
            else
            {
                DeActivateBottomButt();

            }
        }
        /// <summary>
        /// Reads the choice from the group's checked id and copies the button text into both the
        /// visible label and InstrumentType, then sets InstSelected.
        /// </summary>
        private void RGroupSelChange()
        {
            TextView TxtInstrument;

            TxtInstrument = FindViewById<TextView>(Resource.Id.TxtSelectedInstrumentAnI);
            // determine which radio button has been selected in the group
            RadioButton radioButton = FindViewById<RadioButton>(rGroup.CheckedRadioButtonId);
            TxtInstrument.Text = radioButton.Text;
            InstrumentType = radioButton.Text;
            InstSelected = true;
            // With an empty serial number the form would fail anyway, so the check is skipped. The
            // bottom row keeps whatever state it had.
            if (TxtSn.Text != "")
            {
                CheckForm();
            };

           
        }
        private void ActivateBottomButt()
        {
            var ImgScan = FindViewById<ImageView>(Resource.Id.imgScan);
            var TxtScan = FindViewById<TextView>(Resource.Id.txtScan);

            ImgScan.SetImageResource(Resource.Mipmap.ic_scan);
            // The colour resource is resolved through ContextCompat and wrapped in a Color before
            // it is applied to the text.
            var MyGreen = Android.Support.V4.Content.ContextCompat.GetColor(this, Resource.Color.colorGreen);
            Color GColor = new Color(MyGreen);

            TxtScan.SetTextColor(GColor);


            // Setting the flag here is what allows BtTblRowBItemClick to save.
            Add2DpList = true;
        }
        /// <summary>
        /// Undoes ActivateBottomButt: the icon becomes ic_no, the text turns red, and saving is
        /// blocked.
        /// </summary>
        private void DeActivateBottomButt()
        {
            var ImgScan = FindViewById<ImageView>(Resource.Id.imgScan);
            var TxtScan = FindViewById<TextView>(Resource.Id.txtScan);
            ImgScan.SetImageResource(Resource.Mipmap.ic_no);
            TxtScan.SetTextColor(Color.Red);
            Add2DpList = false;
        }

        // Activate Bottom Button is true
        private void CheckForm()
		{
			// Starts from complete and clears the flag on each failed rule. No rule sets it back,
			// so a single failure is enough. The serial number and both pressure values are
			// required for every instrument. DMP adds fifteen D values, Goodman Jack adds nothing
			// more, and every other type, including "None", adds both volume values.
			bool FormIsComplete = true;
            if (TxtSn.Text =="")
            {
                FormIsComplete = false;

            }

            if (!IsNumeric(VareTxtPressM.Text))
			{
				FormIsComplete = false;

			}
			if (!IsNumeric(VareTxtPressB.Text))
			{
				FormIsComplete = false;

			}
			if (InstrumentType == "DMP")
			{
                if (!IsNumeric(TxtD1a.Text))
                    FormIsComplete = false;
                if (!IsNumeric(TxtD1b.Text))
                    FormIsComplete = false;
                if (!IsNumeric(TxtD1c.Text))
                    FormIsComplete = false;
                if (!IsNumeric(TxtD1d.Text))
                    FormIsComplete = false;
                if (!IsNumeric(TxtD1e.Text))
                    FormIsComplete = false;
                if (!IsNumeric(TxtD2a.Text))
                    FormIsComplete = false;
                if (!IsNumeric(TxtD2b.Text))
                    FormIsComplete = false;
                if (!IsNumeric(TxtD2c.Text))
                    FormIsComplete = false;
                if (!IsNumeric(TxtD2d.Text))
                    FormIsComplete = false;
                if (!IsNumeric(TxtD2e.Text))
                    FormIsComplete = false;
                if (!IsNumeric(TxtD3a.Text))
                    FormIsComplete = false;
                if (!IsNumeric(TxtD3b.Text))
                    FormIsComplete = false;
                if (!IsNumeric(TxtD3c.Text))
                    FormIsComplete = false;
                if (!IsNumeric(TxtD3d.Text))
                    FormIsComplete = false;
                if (!IsNumeric(TxtD3e.Text))
                    FormIsComplete = false;
            }
			else if (InstrumentType != "Goodman Jack")
			{
				// Here an empty field fails too, because IsNumeric rejects the empty string.
				if (!IsNumeric(VareTxtVolM.Text))
				{
					FormIsComplete = false;

				}
				if (!IsNumeric(VareTxtVolB.Text))
				{
					FormIsComplete = false;

				}
			}
			// Until an instrument is chosen, the form fails even when every field holds a number.
			if (InstSelected == false)
            {
                FormIsComplete = false;
            }
            if (FormIsComplete)
			{
				ActivateBottomButt();
			}
			else
			{
				DeActivateBottomButt();
			}

        }
		
		private async void QrCodeClick()
		{
        }

     
		
		
		/// <summary>
		/// The toolbar's navigation icon arrives as Android.Resource.Id.Home.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				// Opens DpList as a new activity and finishes this one, discarding any unsaved
				// entries and leaving the save flag unset.
				case Android.Resource.Id.Home:
					var intent = new Intent(this, typeof(DpList));
					StartActivity(intent);
					Finish();
					return true;
				default:
					return base.OnOptionsItemSelected(item);
			}
		}

		/// <summary>
		/// Maps the upper-case stored type names onto radio buttons. Because the match is exact, a
		/// name in any other case checks nothing.
		/// </summary>
		private void setRadioGroup(string RdoText)
		{
			switch (RdoText)
			{
				case "DMP":
					rGroup.Check(Resource.Id.rdDMP);
					break;
				case "PROBEX":
					rGroup.Check(Resource.Id.rdProbexAnI);
					break;
				case "TEXAM":
					rGroup.Check(Resource.Id.rdTexamAnI);

					break;
				case "GOODMAN JACK":
					rGroup.Check(Resource.Id.rdGJ);

					break;
				// An unknown type falls through and leaves the group unchanged, so no
				// CheckedChange fires.
				default:

					break;
			}

		}
                

		

		/// <summary>
		/// NumberStyles.Any with the invariant culture accepts surrounding spaces, a sign, an
		/// exponent and '.' as the decimal point. For example, " -3.2e1 " gives true. Empty text
		/// gives false, so a blank field always fails CheckForm.
		/// </summary>
		private static bool IsNumeric(object Expression)
		{
			// Variable to collect the Return value of the TryParse method.
			double result;

			// The TryParse method converts a string in a specified style and culture-specific format to its double-precision floating point number equivalent.
			// The TryParse method does not generate an exception if the conversion fails. If the conversion passes, True is returned. If it does not, False is returned.
			bool isNum = Double.TryParse(System.Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out result);
			return isNum;
		}

		/// <summary>
		/// Overridden without calling base, so the hardware back button does nothing on this
		/// screen. Leaving goes through the toolbar icon or a successful save.
		/// </summary>
		public override void OnBackPressed()
		{
		}
	}
}
