/*
 * Lets the user choose ASTM pressure and axis options and stores them through objXml as the
 * selected measurement units. On open, if "ASTM" is already selected, the stored Axis and Pressure
 * values check the matching radios and the bottom row is shown as applied. Any radio change greys
 * the bottom row out again. Tapping the row saves both radio texts, marks the row applied and
 * returns to SettingsMain.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;

namespace DpBoxReader
{
	[Activity(Label = "Conform to ASTM-4719" , Theme ="@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class Astm : AppCompatActivity
	{
		
		Android.Support.V7.Widget.Toolbar mToolbar;
		
		objXml Myxml;
		private TableRow TblRowB;
		private ImageView ImgRowB;
		private TextView TxtRowB;
		private RadioGroup rGAstmPressure;
		private RadioGroup rGAstmAxis;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.Astm);
			mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(mToolbar);
			mToolbar.SetNavigationIcon(Resource.Drawable.back);
			
			rGAstmPressure = FindViewById<RadioGroup>(Resource.Id.rg1);
			rGAstmAxis = FindViewById<RadioGroup>(Resource.Id.rg2);			
			// Any new choice marks the settings unapplied until the bottom row is tapped again.
			rGAstmPressure.CheckedChange += (sender, e) => {UnSetBottomTBL();};
			rGAstmAxis.CheckedChange += (sender, e) => {UnSetBottomTBL();};
			
			TblRowB = FindViewById<TableRow>(Resource.Id.BottomTableRow);
			TblRowB.Click += delegate {
				BtTblRowBItemClick();
			};						
			
			IsSelected();			
		}
		
		//Bottom button click event
		public void BtTblRowBItemClick(){
			// Both groups must have a checked button; their visible texts are what get saved.
			Android.Widget.RadioButton RdoPress = (Android.Widget.RadioButton)FindViewById (rGAstmPressure.CheckedRadioButtonId);
            Android.Widget.RadioButton RdoAxis = (Android.Widget.RadioButton)FindViewById(rGAstmAxis.CheckedRadioButtonId);

			Myxml = new objXml();
			// Stored under the "ASTM" key with two trailing "0" arguments.
			Myxml.SetSelectMUnits ("ASTM", RdoAxis.Text,RdoPress.Text, "0" , "0");
			SetBottomTBL();
			go2MesuMainunit();			
		}		
		
		public void IsSelected(){
			Myxml = new objXml();
			
			// Only restores the form when ASTM is the current selection; otherwise both groups
			// start unchecked.
			if(Myxml.GetSelectMUnits() == "ASTM"){
				Myxml.GetMUnitsDetail ("ASTM");
				
				// A stored "0" checks the first button of the group; any other value checks the
				// second.
				if (Myxml.Axis == "0"){
					rGAstmAxis.Check(Resource.Id.rg21);
				}else{
					Android.Widget.RadioButton radAxis1 = (Android.Widget.RadioButton)FindViewById (Resource.Id.rg22);
					rGAstmAxis.Check(Resource.Id.rg22);
				}
				
				if (Myxml.Pressure == "0"){
					rGAstmPressure.Check(Resource.Id.rg11);
				}else{
					rGAstmPressure.Check(Resource.Id.rg12);				
				}
				
				// Must come after the Check calls, since each one fires CheckedChange and
				// UnSetBottomTBL.
				SetBottomTBL();
			}			
		}
		
		public void SetBottomTBL(){
			ImgRowB = FindViewById<ImageView>(Resource.Id.imageView1);
			TxtRowB = FindViewById<TextView>(Resource.Id.txtButt1);			
			ImgRowB.SetImageResource(Resource.Drawable.apply24);
					
			// The theme colour is resolved through ContextCompat and wrapped in a Color for
			// SetTextColor.
			int col = ContextCompat.GetColor (this, Resource.Color.colorSecondary);
			Android.Graphics.Color Fgclr = new Android.Graphics.Color(col);
			TxtRowB.SetTextColor(Fgclr);
		}
		
		public void UnSetBottomTBL(){
			ImgRowB = FindViewById<ImageView>(Resource.Id.imageView1);
			TxtRowB = FindViewById<TextView>(Resource.Id.txtButt1);			
			ImgRowB.SetImageResource(Resource.Drawable.apply24Neg);			
			TxtRowB.SetTextColor(Color.Red);
		}
				
		/// <summary>
		/// Used by both confirm and home, so leaving by home saves nothing.
		/// </summary>
		public void go2MesuMainunit(){
			Intent myIntent = new Intent(this, typeof(SettingsMain));
			StartActivity (myIntent);
			this.Finish ();
		}
		
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			switch (item.ItemId) {  
				case Android.Resource.Id.Home: 
					go2MesuMainunit();
					return true;
				default:
					return base.OnOptionsItemSelected (item);
			}
		}

	}
}
