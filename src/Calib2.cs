/*
 * Asks whether to change the factory calibration. Tapping the yes radio or either of its two rows
 * checks the radio and opens Calib3, and Cancel opens CalibrationType. Neither of these finishes
 * this activity, so it stays on the back stack. Toolbar home opens Calib1 and finishes it.
 */
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Graphics;

namespace DpBoxReader
{
	[Activity(Label = "Change Factory Calibration", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/MyTheme")]
	public class Calib2 : AppCompatActivity
	{
		//BOTTOM TOOLBAR
		Android.Support.V7.Widget.Toolbar mToolbar;

		RadioButton RdoYes;
		Button BtCancel;
		LinearLayout LLTxtYes, LLRdoYes;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.Calib2);

			mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(mToolbar);
			mToolbar.SetNavigationIcon(Resource.Drawable.back);

			RdoYes = FindViewById<RadioButton>(Resource.Id.rdoCalYes);
			BtCancel = FindViewById<Button>(Resource.Id.btCallCancel);
			LLTxtYes = FindViewById<LinearLayout>(Resource.Id.llTxtYes);
			LLRdoYes = FindViewById<LinearLayout>(Resource.Id.llRdoYes);

			RdoYes.Click += delegate {
				GotoCalib3();
			};

			LLTxtYes.Click += delegate {
				GotoCalib3();
			};

			LLRdoYes.Click += delegate {
				GotoCalib3();
			};

			BtCancel.Click += delegate {
				// Opens CalibrationType on top of this screen without finishing it.
				this.StartActivity(new Intent(this, typeof(CalibrationType)));
			};
		}


		public void GotoCalib3()
		{
			// Checks the radio so it shows as chosen when the user returns to this still-open
			// screen.
			RdoYes.Checked = true;
			this.StartActivity(new Intent(this, typeof(Calib3)));
		}

		//back to previous Page
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					// Unlike the forward paths, home finishes this screen after opening Calib1.
					this.StartActivity(new Intent(this, typeof(Calib1)));
					this.Finish();

					return true;
				default:
					return base.OnOptionsItemSelected(item);
			}
		}
	}
}
