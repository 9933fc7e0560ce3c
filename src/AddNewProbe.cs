/*
 * Lets the user add a new probe, or edit the probe that objXml flags as being modified, by picking
 * a probe type from a radio group and typing a serial number. A radio selection and a non-empty
 * serial number together turn the bottom row into its active state and set Add2PrbList. Tapping
 * the row checks that flag, strips XML-special characters from the serial number and tests it for
 * uniqueness. It then either replaces the edited probe or adds the new one to objXml's temporary
 * list, sets the list save flag and returns to ProbeList.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using AlertDialog = Android.App.AlertDialog;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Text;
using System;
using Newtonsoft.Json;
using Android.Graphics;

namespace DpBoxReader
{
	[Activity(Label = "Add a New Probe", Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class AddNewProbe : AppCompatActivity
	{

		private Android.Support.V7.Widget.Toolbar mToolbar;
		/// <summary>
		/// Built again in ProbeEdit and on every confirm tap; its ProbeModified flag decides
		/// between editing an existing probe and adding a new one.
		/// </summary>
		private objXml MyXml = null;

		private TableRow ScanQrCode;
		private RadioGroup rGroup;
		/// <summary>
		/// Set by the first radio change and never cleared; a checked radio button cannot be
		/// unchecked by the user.
		/// </summary>
		private bool PrbSelected = false;
		private EditText TxtSn;
		/// <summary>
		/// Gate for the bottom-row tap: true only while ActivateBottomButt is the last state
		/// applied, false after DeActivateBottomButt.
		/// </summary>
		private bool Add2PrbList = false;
		private TableRow BtTblRowBItem;
		private TextView TxtPrb2, TxtPrb3, TxtPrb4, TxtPrb5;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.NewProbe);
			mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(mToolbar);
			mToolbar.SetNavigationIcon(Resource.Drawable.back);

			ScanQrCode = FindViewById<TableRow>(Resource.Id.ScanQrCode);
			ScanQrCode.Click += delegate {
				QrCodeClick();
			};

			TxtPrb2 = FindViewById<TextView>(Resource.Id.TxtPrb2);
			TxtPrb3 = FindViewById<TextView>(Resource.Id.TxtPrb3);
			TxtPrb4 = FindViewById<TextView>(Resource.Id.TxtPrb4);
			TxtPrb5 = FindViewById<TextView>(Resource.Id.TxtPrb5);
			
			rGroup = FindViewById<RadioGroup>(Resource.Id.myradio);
			rGroup.CheckedChange += (sender, e) => { RGroupSelChange();};
			
			TxtSn = FindViewById<EditText>(Resource.Id.ProbeSn);
			TxtSn.TextChanged += (sender, e) => {TxtSnChanged();};
			
			// Each label checks the radio one step further along (TxtPrb2 checks radpro3, TxtPrb5
			// checks radpro6), so tapping the text selects its button.
			TxtPrb2.Click += delegate {
				rGroup.Check (Resource.Id.radpro3);				
			};
			
			TxtPrb3.Click += delegate {
				rGroup.Check (Resource.Id.radpro4);				
			};
			
			TxtPrb4.Click += delegate {
				rGroup.Check (Resource.Id.radpro5);				
			};
			
			TxtPrb5.Click += delegate {
				rGroup.Check (Resource.Id.radpro6);				
			};
			
			BtTblRowBItem = FindViewById<TableRow>(Resource.Id.BottomTableRow);
			BtTblRowBItem.Click += delegate {
				BtTblRowBItemClick();
			};			
			
			// Runs after the handlers are attached, so the prefill fires RGroupSelChange and
			// TxtSnChanged and activates the bottom row for an edit.
			ProbeEdit();
		}	
		
		private void ProbeEdit(){
			MyXml = new objXml();
			// In edit mode the stored type and serial number prefill the form; otherwise the form
			// starts empty and the row stays inactive.
			if (MyXml.ProbeModified){				
				setRadioGroup(MyXml.ProbeType);
				TxtSn.Text = MyXml.ProbeSN;
			}						
		}
		
		private void RGroupSelChange(){
			PrbSelected = true;
			// Only activates; an empty serial number is handled by TxtSnChanged instead.
			if(TxtSn.Text != "" ){ActivateBottomButt();}
		}
		
		private void TxtSnChanged(){
			// Both conditions are needed: a serial number typed before any radio is checked stays
			// inactive until a type is picked.
			if(TxtSn.Text != "" & PrbSelected){
				ActivateBottomButt();
			}else{
				DeActivateBottomButt();
			}
		}

		private async void QrCodeClick()
		{
		}
		
		private void setRadioGroup(string RdoText){
			// An unrecognised type string checks nothing, so PrbSelected stays false and the row
			// stays inactive until the user picks a type.
			switch(RdoText){
				case "N Vulcolan Rings":
					rGroup.Check (Resource.Id.radpro3);
					break;
				case "N Steel Rings":
					rGroup.Check (Resource.Id.radpro4);
					break;
				case "A Probe":
					rGroup.Check (Resource.Id.radpro5);
					break;
				case "Slotted Casing":
					rGroup.Check (Resource.Id.radpro6);
					break;
			}
		}
		
		//go backword to the previous page 
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			
			// Home returns to ProbeList and finishes this activity without saving anything typed
			// here.
			switch (item.ItemId) {  
			case Android.Resource.Id.Home: 
				Intent GoPrevious = new Intent(this, typeof(ProbeList));
				StartActivity (GoPrevious);
				this.Finish ();
				return true;
			default:
				return base.OnOptionsItemSelected (item);
			}
		}
		
		private void ActivateBottomButt(){
			ImageView BtTblImg = FindViewById<ImageView>(Resource.Id.imageView1);
			TextView BtPrbutTxt = FindViewById<TextView>(Resource.Id.txtAddProbe);
			
			BtTblImg.SetImageResource(Resource.Drawable.apply24);			
			BtPrbutTxt.SetTextColor(Color.Blue);
			// Read by BtTblRowBItemClick; the icon and text colour only show this state.
			Add2PrbList = true;
		}
		private void DeActivateBottomButt(){
			ImageView BtTblImg = FindViewById<ImageView>(Resource.Id.imageView1);
			TextView BtPrbutTxt = FindViewById<TextView>(Resource.Id.txtAddProbe);
			
			BtTblImg.SetImageResource(Resource.Drawable.apply24Neg);
			BtPrbutTxt.SetTextColor(Color.Red);
			Add2PrbList = false;
		}
		
		//Bottom button click event
		private void BtTblRowBItemClick(){
			// True here implies a radio was checked, so CheckedRadioButtonId points at a real
			// button for the cast below.
			if(Add2PrbList){
				MyXml = new objXml();
				
				//Add 2 probe List				
				string NewSN = TxtSn.Text;
				Android.Widget.RadioButton rdoBtn = (Android.Widget.RadioButton)FindViewById (rGroup.CheckedRadioButtonId);
				
				string NewRdoText = rdoBtn.Text;
				// Replaces each XML-special character with a space, e.g. "A<1>&2" becomes "A 1
				// 2". The cleaned value is the one compared and stored.
				NewSN = NewSN.Replace("<"," ");
				NewSN = NewSN.Replace(">"," ");
				NewSN = NewSN.Replace("&"," ");
				NewSN = NewSN.Replace("'"," ");
				NewSN = NewSN.Replace('"',' ');
				
				if (MyXml.ProbeModified){
					// An unchanged serial number skips the uniqueness test, which would otherwise
					// find the probe being edited. The old utilization is read under the old
					// serial and carried to the replacement.
					if(NewSN == MyXml.ProbeSN){
						MyXml.ReplaceProbe (MyXml.ProbeType , MyXml.ProbeSN, NewRdoText, NewSN, MyXml.GetProbeUtilization(MyXml.ProbeSN));
						MyXml.SetProbeLIstSaveFlag (true);
						Intent goProbeLIst = new Intent(this, typeof(ProbeList));
						StartActivity (goProbeLIst);
						this.Finish ();
					}else{
						// A changed serial number must not belong to any other probe; on a clash
						// the dialog is shown and the user stays on this page.
						if (MyXml.UniqueSerialNumProbe (NewSN)){
							MyXml.ReplaceProbe (MyXml.ProbeType , MyXml.ProbeSN, NewRdoText, NewSN, MyXml.GetProbeUtilization(MyXml.ProbeSN));
							MyXml.SetProbeLIstSaveFlag (true);
							Intent goProbeLIst = new Intent(this, typeof(ProbeList));
							StartActivity (goProbeLIst);
							this.Finish ();
						}else{
							MsgSerialNumAlreadyUsed(NewSN);
						}
					}
				}else{					
					// New probes go into the temporary list; the save flag marks that list for
					// saving.
					if(MyXml.UniqueSerialNumProbe (NewSN) ){
						MyXml.AddProbeToTempList (NewRdoText, NewSN);
						MyXml.SetProbeLIstSaveFlag (true);
						Intent goProbeLIst = new Intent(this, typeof(ProbeList));
						StartActivity (goProbeLIst);
						this.Finish ();
					}else{
						MsgSerialNumAlreadyUsed(NewSN);
					}
				}
			}else{
				// Reached when the type or serial number is missing; the dialog's OK only closes
				// it.
				AlertDialog.Builder AlertMsg1 = new AlertDialog.Builder (this);
				AlertMsg1.SetMessage ("Probe Not Set Properly");					
				AlertMsg1.SetPositiveButton ("ok", delegate{
				});
				AlertMsg1.Create().Show();
				
			}
		}
		
		private void MsgSerialNumAlreadyUsed(string MySN){
			AlertDialog.Builder AlertMsg1 = new AlertDialog.Builder (this);
			AlertMsg1.SetMessage ("Serial Number " + MySN + " is already used for another Probe" );					
			AlertMsg1.SetPositiveButton ("ok", delegate{
			});
			AlertMsg1.Create().Show();
			
		}
		
		/// <summary>
		/// Parses with NumberStyles.Any and invariant culture, so "1,234.5" and "(5)" return true.
		/// </summary>
		private static bool IsNumeric(Object Expression){
			double retNum;
			bool isNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
			return  isNum;
		}
		
		public void MsgBoxInvalidCalFactor()
		{
			AlertDialog.Builder AlertMsgInvalidCal = new AlertDialog.Builder (this);
			AlertMsgInvalidCal.SetMessage ("Invalid Conversion Factors");					
			AlertMsgInvalidCal.SetPositiveButton ("ok", delegate{
			});
			AlertMsgInvalidCal.Create().Show();
		}
		
		/// <summary>
		/// Empty override: the hardware back key does nothing, leaving the toolbar home button as
		/// the only way back.
		/// </summary>
		public override void OnBackPressed()
		{
		}

		
		
	}
}
