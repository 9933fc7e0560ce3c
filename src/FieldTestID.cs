/*
 * An Android form screen where the user enters or edits the header details of a field test for the
 * currently selected DP box and probe, then saves them through objXml. OnCreate binds the views,
 * caches the selected instrument type and hooks the text fields to CheckForm. It then either loads
 * the stored record or clears the form and fills the instrument-derived defaults. The Loading flag
 * stays true during that load so the many text changes it causes do not run CheckForm, and a final
 * explicit CheckForm sets the save button. CheckForm's verdict is kept in SaveFieldTestId, which
 * the bottom button reads to either save and open TestMain or show an error dialog.
 */
using System;

using Android.App;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;

using Android.Text;
using Android.Views;
using Android.Widget;

namespace DpBoxReader
{
	/// <summary>
	/// This module captures all the information that pertain to the field test.
	/// </summary>
	[Activity(Label = "Field Test ID", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateHidden, Theme = "@style/MyTheme")]
    public class FieldTestID : AppCompatActivity
    {
	    /// <summary>
	    /// True until LoadFieldTestId has finished in OnCreate. While it is true CheckForm does
	    /// nothing, so filling fields from storage does not toggle the save button on every change.
	    /// </summary>
	    private bool								Loading = true;
        /// <summary>
        /// Test ID as loaded from storage. Save2File compares the edited ID against it to detect a
        /// rename, and it stays empty when no record existed.
        /// </summary>
        private string FieldTestIdName = "";
	    private Android.Support.V7.Widget.Toolbar	mToolbar;
		private objXml								MyXml;
		private EditText							TestID;
		private EditText							ProjectName;
		private EditText							Location;
		private TextView							TestDate;
		private TextView							Instrument;
		private TextView							ProbeType;
		private EditText							TubeLenght;
		private EditText							TestDepth;
		private EditText							HeighAboveGnd;
		private EditText							Fluid;
		private TextView							TimeInt;
		private TextView							MesureUNit;
		private EditText							CompNoperator;
		private EditText							Note;
		/// <summary>
		/// Result of the last full CheckForm pass, set only by ActivateBottomButt and
		/// DeActivateBottomButt. It defaults to false, so the button refuses to save until a check
		/// has passed.
		/// </summary>
		private bool								SaveFieldTestId;
		private TableRow							TblBottom;
        private TextView                            TxtFtIDTlU;
        private TextView                            TxtFtIDTdpU;
        private TextView                            TxtFtIDHaGU;
		/// <summary>
		/// Read once in OnCreate. Later branches compare it with the fixed strings "DMP", "PROBEX",
		/// "GOODMAN JACK" and "TEXAM", so any other value gets the general defaults.
		/// </summary>
		private string								InstrumentType;
	    private TableRow							TblrFtID32;
	    private TableLayout							TblFtID3a;
	    private TableRow							TblrFtID51;
	    private TableRow							TblrFtID52;
	    private TableRow							TblrFtID42;
	    private TextView							TxtCntIntrl;
	    private TableLayout							TblFtIDS4;
	    private TableLayout							TblFtID5;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.FieldTestID);
			mToolbar					= FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(mToolbar);
			mToolbar.SetNavigationIcon(Resource.Drawable.BackArrow);
			TestID						= FindViewById<EditText>(Resource.Id.TxtFldTstIDFTID);
			ProjectName					= FindViewById<EditText>(Resource.Id.TxtFldTstIDPrjNm);
			Location					= FindViewById<EditText>(Resource.Id.TxtFldTstIDLoc);
			TestDate					= FindViewById<TextView>(Resource.Id.TxtFldTstIDTstDt);
			Instrument					= FindViewById<TextView>(Resource.Id.TxtFldTstIDInstr);
			ProbeType					= FindViewById<TextView>(Resource.Id.TxtFldTstIDPrbTyp);
			TubeLenght					= FindViewById<EditText>(Resource.Id.TxtFldTstIDTL);
			TestDepth					= FindViewById<EditText>(Resource.Id.TxtFldTstIDTDpth);
			HeighAboveGnd				= FindViewById<EditText>(Resource.Id.TxtFldTstIDHaG);
			Fluid						= FindViewById<EditText>(Resource.Id.TxtFldTstIDFld);
			TimeInt						= FindViewById<TextView>(Resource.Id.TxtFldTstIDTmInt);
			MesureUNit					= FindViewById<TextView>(Resource.Id.TxtFldTstIDMU);
			CompNoperator				= FindViewById<EditText>(Resource.Id.TxtFldTstIDCmpNOP);
			Note						= FindViewById<EditText>(Resource.Id.TxtFldTstIDNot);
			TblBottom					= FindViewById<TableRow>(Resource.Id.STableView);
		    TxtFtIDTlU					= FindViewById<TextView>(Resource.Id.TxtFtIDTlU);
		    TxtFtIDTdpU					= FindViewById<TextView>(Resource.Id.TxtFtIDTdpU);
		    TxtFtIDHaGU					= FindViewById<TextView>(Resource.Id.TxtFtIDHaGU);
		    TblrFtID32					= FindViewById<TableRow>(Resource.Id.TblrFtID32);
		    TblFtID3a					= FindViewById<TableLayout>(Resource.Id.TblFtID3a);
		    TblrFtID51					= FindViewById<TableRow>(Resource.Id.TblrFtID51);
		    TblrFtID52					= FindViewById<TableRow>(Resource.Id.TblrFtID52);
		    TblrFtID42					= FindViewById<TableRow>(Resource.Id.TblrFtID42);
		    TxtCntIntrl					= FindViewById<TextView>(Resource.Id.TxtCntIntrl);
		    TblFtIDS4					= FindViewById<TableLayout>(Resource.Id.TblFtIDS4);
		    TblFtID5					= FindViewById<TableLayout>(Resource.Id.TblFtID5);

		    MyXml						= new objXml();
			// The instrument type must be known before LoadFieldTestId, SetForm and CheckForm run,
			// because all three branch on it.
			InstrumentType				= MyXml.GetSelectedDPType();
			//Set an event handler for all editText events
		    TestID.TextChanged +=		(sender, e) => CheckForm ();
		    ProjectName.TextChanged +=	(sender, e) => CheckForm ();
		    Location.TextChanged +=		(sender, e) => CheckForm ();
		    TestDate.TextChanged +=		(sender, e) => CheckForm ();
		    TubeLenght.TextChanged +=	(sender, e) => CheckForm ();
		    TestDepth.TextChanged +=	(sender, e) => CheckForm ();
		    HeighAboveGnd.TextChanged +=(sender, e) => CheckForm ();
		    Fluid.TextChanged +=		(sender, e) => CheckForm ();
		    TimeInt.TextChanged +=		(sender, e) => CheckForm ();
		    // Instrument, ProbeType, MesureUNit and Note get no handler. The first three are
		    // filled by code only, and Note is never required.
		    CompNoperator.TextChanged +=(sender, e) => CheckForm ();
			// Runs while Loading is still true, so the TextChanged events it raises are ignored by
			// CheckForm.
			LoadFieldTestId();
			Loading						= false;
			TblBottom.Click				+= (e, f) => ClickTblBottom ();
			// SetForm hides the rows the instrument type does not use. The explicit CheckForm call
			// then sets the button state once, because no further text change may follow the load.
			SetForm();
			CheckForm();
		}

		/// <summary>
		/// Process the bottom save button
		/// </summary>
        private void ClickTblBottom ()
        {
			// When the last check passed, the data is written and TestMain is started. Otherwise
			// nothing is written.
			if (SaveFieldTestId) {
				Save2File ();
				StartActivity(new Android.Content.Intent (this, typeof(TestMain)));
			}
			//If the form fields are not filled do not save just display an error
			else {
				Android.App.AlertDialog.Builder dialog = new Android.App.AlertDialog.Builder (this);
				dialog.SetMessage ("Field Test Id Form is not filled correctly");
				// OK only dismisses the dialog, and the form keeps its entries.
				dialog.SetPositiveButton ("OK", delegate { return; });
				Android.App.AlertDialog alert = dialog.Create ();
				alert.Show ();
			}
		}

		/// <summary>
		/// Verify if Test ID is unique. If yes save the FieldTest, set the dpbox file name. Set the index
		/// If no Test Id change then just update the FieldTest table. If the test id changed then rename the dpbox and ...
		/// ... reset the index for the new Test ID, then update FieldTest.
		/// </summary>
        private void Save2File ()
        {
			ObjCsv MyCsv		= new ObjCsv ();
			// Underscores in the ID become spaces before any lookup or write, so "A_B" is stored
			// as "A B". Writing the text back raises TextChanged, which reruns CheckForm.
			TestID.Text			= TestID.Text.Replace ("_", " ");
			if (MyXml.FieldTestIDExist())
            {	
				// The dpbox is renamed and the index reset from the CSV "FieldTest" lookup only
				// when the edited ID differs from the loaded one. An unchanged ID just updates the
				// record in place.
				if (TestID.Text != FieldTestIdName) {
					//test id change
					MyXml.FieldTestIdIsUnique(TestID.Text);		//Rename dpbox
					MyXml.SetFieldTestIndex(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), MyCsv.IdExist(TestID.Text, "FieldTest"));
				}
				// Free-text values pass through XmlSpecialChr first. Instrument, ProbeType and
				// TxtCntIntrl are built by code and are written as they are.
				MyXml.UpDateFieldTestID(
					MyXml.GetSelectedDP(),
					MyXml.GetSelectedProbe(),
					XmlSpecialChr(TestID.Text),
					XmlSpecialChr(ProjectName.Text),
					XmlSpecialChr(Location.Text),
					XmlSpecialChr(TestDate.Text),
					Instrument.Text,
					ProbeType.Text,
					XmlSpecialChr(TubeLenght.Text),
					XmlSpecialChr(TestDepth.Text),
					XmlSpecialChr(HeighAboveGnd.Text),
					XmlSpecialChr(Fluid.Text),
					XmlSpecialChr(TimeInt.Text),
					XmlSpecialChr(MesureUNit.Text),
					XmlSpecialChr(CompNoperator.Text),
					XmlSpecialChr(Note.Text),
					TxtCntIntrl.Text);
			}else{	//fieldtestid does not exist
                // For a new record the dpbox is renamed first, the record is created next, and the
                // index is set last, after creation, whereas the update path sets the index before
                // updating.
                MyXml.FieldTestIdIsUnique(TestID.Text);		//Rename dpbox
                MyXml.CreateFieldTestID(
					MyXml.GetSelectedDP(),
					MyXml.GetSelectedProbe(),
					XmlSpecialChr(TestID.Text),
					XmlSpecialChr(ProjectName.Text),
					XmlSpecialChr(Location.Text),
					XmlSpecialChr(TestDate.Text),
					Instrument.Text,
					ProbeType.Text,
					XmlSpecialChr(TubeLenght.Text),
					XmlSpecialChr(TestDepth.Text),
					XmlSpecialChr(HeighAboveGnd.Text),
					XmlSpecialChr(Fluid.Text),
					XmlSpecialChr(TimeInt.Text),
					XmlSpecialChr(MesureUNit.Text),
					XmlSpecialChr(CompNoperator.Text),
					XmlSpecialChr(Note.Text),
					TxtCntIntrl.Text);
				MyXml.SetFieldTestIndex(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), MyCsv.IdExist(TestID.Text, "FieldTest"));
			}
		}
		
		/// <summary>
		/// Check if string has any special characters
		/// change any < > & " ' ; and line breaks to space where found
		/// </summary>
		/// <param name="XmlText"></param>
		/// <returns>XmlText</returns>
		private string XmlSpecialChr(string XmlText)
		{
			// Each of < > & ' " ; CR and LF becomes one space, so the length is kept: "A&B;C"
			// becomes "A B C". The other characters are untouched.
			XmlText = XmlText.Replace ("<", " ");
			XmlText = XmlText.Replace (">", " ");
			XmlText = XmlText.Replace ("&", " ");
			XmlText = XmlText.Replace("'", " ");
			XmlText = XmlText.Replace("\"", " ");
			XmlText = XmlText.Replace(";", " ");
			XmlText = XmlText.Replace("\r", " ");
			XmlText = XmlText.Replace("\n", " ");				
			return XmlText;
		}
		
		/// <summary>
		/// Get all the field test id values from xml
		/// </summary>
        private void GetXmlFieldTestId ()
        {
			// Copies the stored record for the selected DP box and probe into the form fields.
			FieldTestDetails MyTest			= MyXml.GetFieldTestID(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe());
			string MUNit					= MyXml.GetSelectMUnits();
			TestID.Text						= MyTest.FieldTestID;
			FieldTestIdName					= MyTest.FieldTestID;
			ProjectName.Text				= MyTest.ProjectName;
			Location.Text					= MyTest.Location;
			// The lengths are shown only when the stored unit system matches the current one, or
			// for DMP. Otherwise they are blanked, and the empty TubeLenght and TestDepth then
			// fail IsNumeric, so the user must re-enter them before saving.
			if (MUNit==MyTest.MesureUNit||InstrumentType=="DMP"){	//Customer changed the mesure unit after probe self test so this isn't displayed
				TubeLenght.Text				= MyTest.TubeLenght;
				TestDepth.Text				= MyTest.TestDepth;
				HeighAboveGnd.Text			= MyTest.HeighAboveGnd; 
			}else{
				TubeLenght.Text = "";
				TestDepth.Text				= "";
				HeighAboveGnd.Text			= ""; 
			}
			Fluid.Text						= MyTest.Fluid;
			if (InstrumentType == "GOODMAN JACK") {
				var round			= new ObjRounding ("");
				MesureUNit.Text		= MUNit;
			} else {
				MesureUNit.Text			= MUNit;
			}
			CompNoperator.Text				= MyTest.CompNoperator;
			Note.Text						= MyTest.Note;
			// setSensorNprobe overwrites Instrument, ProbeType, MesureUNit, TestDate and the timer
			// fields, and for DMP also TubeLenght and Fluid. Those stored values are therefore
			// replaced by the current settings.
			setSensorNprobe();
			SetUnitValues(MesureUNit.Text);
			MyXml.GetDateNTimeValues();
			// The test date is never taken from the stored record. It is either the current time
			// or the configured date and time.
			if (MyXml.DateNTimeDefault) {
				DateTime DNTime				= DateTime.Now;
				TestDate.Text				= DNTime.Year.ToString () + "-" + DNTime.Month.ToString () + "-" + DNTime.Day.ToString () + " " + DNTime.Hour.ToString () + ":" + Add02Minute (DNTime.Minute.ToString ());
			} else {	//Customer date time
				TestDate.Text				= MyXml.DnTYear + "-" + MyXml.DnTMonth + "-" + MyXml.DnTDay + " " + MyXml.DnTHour + ":" + Add02Minute (MyXml.DnTMinute);
			}
			
			// Non-DMP instruments show the single test timer. DMP shows two: the contact interval
			// from GetDMPTimer(false, true) and the time interval from GetDMPTimer(false, false).
			// The " Sec." suffix means TimeInt is never empty after this.
			if (InstrumentType != "DMP") {
				TimeInt.Text = MyXml.GetTestTimerValue () + " Sec.";
			} else {
				TxtCntIntrl.Text = Convert.ToString(MyXml.GetDMPTimer(false, true)) + " Sec.";
				TimeInt.Text = Convert.ToString(MyXml.GetDMPTimer(false, false)) + " Sec.";
			}
		}
		
		/// <summary>
		/// We permit the customer to change the sensor and or the probe so if there isn't the same as the xml we reset all the values
		/// </summary>
		private void setSensorNprobe()
		{
			string SelectedType	= MyXml.GetSelectedDPType();
			// Goodman Jack shows only the serial number. Other types prefix the type name and
			// "S/N:".
			if (InstrumentType == "GOODMAN JACK") {
				Instrument.Text		= MyXml.GetSelectedDP();
			} else {
				Instrument.Text		= SelectedType + " S/N: " + MyXml.GetSelectedDP();
			}
			// DMP has no tube or fluid, so fixed values are written. "0" keeps TubeLenght numeric
			// for CheckForm, and "None" keeps Fluid non-empty.
			if (InstrumentType != "DMP") {
				ProbeType.Text			= MyXml.GetSelectedProbeType()+ " S/N " + MyXml.GetSelectedProbe();
			} else {	//if DMP
				ProbeType.Text			= "DMP Probe";
				TubeLenght.Text			= "0";
				Fluid.Text				= "None";
			}
			
			if (InstrumentType == "GOODMAN JACK") {
				var round			= new ObjRounding ("");
				MesureUNit.Text		= MyXml.GetSelectMUnits();
			} else {
				MesureUNit.Text		= MyXml.GetSelectMUnits();
			}
			SetUnitValues(MesureUNit.Text);
			MyXml.GetDateNTimeValues();
			string sAdd2Minute;
			if ( MyXml.DateNTimeDefault ){
				DateTime DNTime				= DateTime.Now;
				sAdd2Minute					= Add02Minute (DNTime.Minute.ToString ());
				// Only the minutes are padded: month 5, day 3 at 9:05 gives a date ending "-5-3
				// 9:05".
				TestDate.Text				= DNTime.Year.ToString () + "-" + DNTime.Month.ToString () + "-" + DNTime.Day.ToString () + " " + DNTime.Hour.ToString () + ":" + sAdd2Minute;
			} else {		//Customer date time
				sAdd2Minute					= Add02Minute (MyXml.DnTMinute);
				TestDate.Text				= MyXml.DnTYear + "-" + MyXml.DnTMonth + "-" + MyXml.DnTDay + " " + MyXml.DnTHour + ":" + sAdd2Minute;
			}
			if (InstrumentType != "DMP") {
				TimeInt.Text = MyXml.GetTestTimerValue () + " Sec.";
			} else {
				TxtCntIntrl.Text = Convert.ToString(MyXml.GetDMPTimer(false, true)) + " Sec.";
				TimeInt.Text = Convert.ToString(MyXml.GetDMPTimer(false, false)) + " Sec.";
			}
		}
		
		/// <summary>
		/// Set the units for the hights, depth and tube length
		/// </summary>
		/// <param name="Unit"></param>
		private void SetUnitValues(string Unit )
		{
			// Sets the unit labels beside tube length, test depth and height above ground. A unit
			// string not listed changes nothing, and ISO, SI and GOODMANJACK set only some labels,
			// so the rest keep their earlier text.
			switch (Unit) {
				case "ASTM":
					TxtFtIDTlU.Text		= "(m)";
					TxtFtIDTdpU.Text	= "(ft)";
					TxtFtIDHaGU.Text	= "(m)";
					break;
				case "SI":
					if (MyXml.GetSelectedDPType() == "PROBEX") {
						MyXml.GetMUnitsDetail(MyXml.GetSelectMUnits());
						// ProbeDepth from GetMUnitsDetail picks the depth label: "0" gives metres,
						// and any other value gives feet.
						string Unity 	= MyXml.ProbeDepth == "0"? "(m)": "(ft)";
						TxtFtIDTdpU.Text= Unity;
					} else {
						TxtFtIDHaGU.Text = "(m)";
					}
					TxtFtIDTlU.Text		= "(m)";
					break;
				case "USCS":
					TxtFtIDTlU.Text		= "(ft)";
					TxtFtIDTdpU.Text	= "(ft)";
					TxtFtIDHaGU.Text	= "(ft)";
					break;
				case "ISO":
					MyXml.GetMUnitsDetail(MyXml.GetSelectMUnits());
					string HaGUnits 	= MyXml.ProbeDepth == "0"? "(m)": "(ft)";
					TxtFtIDHaGU.Text	= HaGUnits;
					TxtFtIDTdpU.Text	= HaGUnits;
					break;
				case "GOODMANJACK":
					MyXml.GetMUnitsDetail("GOODMANJACK");	//Because 2nd pressure units is a conversion only display displacement units
					// Displacement "0" gives feet and any other value gives metres, the reverse of
					// the ProbeDepth mapping above.
					string DispUnit				= MyXml.Displacement=="0"? "(ft)": "(m)";
					FindViewById<TextView>(Resource.Id.TxtFtIDTdpU).Text = DispUnit;
					FindViewById<TextView>(Resource.Id.TxtFtIDTlU).Text = DispUnit;
					break;
			}
		}

		/// <summary>
		/// Add zero for minutes under 10
		/// </summary>
		/// <returns>The 02 minute.</returns>
		/// <param name="Minutes">Minutes.</param>
		private string Add02Minute(string Minutes)
		{
			// Pads only strings shorter than two characters: "5" becomes "05", "12" is unchanged,
			// and an empty string becomes "0".
			if (Minutes.Length < 2){Minutes = "0" + Minutes;}
			return Minutes;
		}
		
		/// <summary>
		/// Load all the information for the check of _filetestid
		/// </summary>
        private void LoadFieldTestId ()
        {
			// An existing record is loaded. Otherwise the form is cleared and then filled with the
			// instrument-derived defaults.
			if (MyXml.FieldTestIDExist()) {
				GetXmlFieldTestId();
			} else { //filetestid does not exist
				// ClearForm must come first because it blanks the fields setSensorNprobe fills.
				// For DMP, the "N/A" tube length it sets is then replaced by "0".
				ClearForm();
				setSensorNprobe();
			}
		}
		
		/// <summary>
		/// Clear all form entries
		/// </summary>
		private void ClearForm()
		{
			TestID.Text			= "";
			ProjectName.Text	= "";
			Location.Text		= "";
			TestDate.Text		= "";
			Instrument.Text		= "";
			// DMP gets "N/A" for probe and tube. Both DMP and PROBEX get "N/A" for fluid, so Fluid
			// passes the non-empty check in CheckForm.
			if (InstrumentType != "DMP") {
				ProbeType.Text	= "";
				TubeLenght.Text	= "";
			} else {
				ProbeType.Text	= "N/A";
				TubeLenght.Text	= "N/A";
			}
			if (InstrumentType != "DMP" && InstrumentType != "PROBEX") {
				Fluid.Text 		= "";
			} else {
				Fluid.Text 		= "N/A";
			}
			TestDepth.Text		= "";
			HeighAboveGnd.Text	= "";
			TimeInt.Text		= "";
			CompNoperator.Text	= "";
			MesureUNit.Text		= "";
			Note.Text			= "";
		}

		private  void SetForm()
	    {
		    // Each instrument type hides the rows it does not use, and the DMP branch also shows
		    // TblrFtID52. Types not listed keep the layout's defaults.
		    if (InstrumentType == "DMP")
		    {
			    TblrFtID32.Visibility = ViewStates.Gone;
			    TblFtID3a.Visibility = ViewStates.Gone;
			    TblrFtID51.Visibility = ViewStates.Gone;
			    TblrFtID52.Visibility = ViewStates.Visible;
		    }

		    if (InstrumentType == "PROBEX")
		    {
			    TblrFtID32.Visibility = ViewStates.Gone;
			    TblrFtID42.Visibility = ViewStates.Gone;
			    TblrFtID51.Visibility = ViewStates.Gone;
			    TblFtIDS4.Visibility = ViewStates.Gone;
			    TblFtID5.Visibility = ViewStates.Gone;
		    }

			if (InstrumentType == "GOODMAN JACK") {
				this.FindViewById<TableRow>(Resource.Id.TblrFtID32).Visibility		= ViewStates.Gone;
				this.FindViewById<TableRow>(Resource.Id.TblrFtID42).Visibility		= ViewStates.Gone;
				this.FindViewById<TableLayout>(Resource.Id.TblFtID4b).Visibility	= ViewStates.Gone;
				this.FindViewById<TableLayout>(Resource.Id.TblFtIDS5).Visibility	= ViewStates.Gone;
			}

		}

		/// <summary>
		/// Check of form is filled correctly then activate bottom button 
		/// </summary>
		private void CheckForm()
        {
			// Starts true, and any failing rule clears it. While Loading is true nothing happens
			// at all, not even deactivation.
			bool TheForm					= true;
			if (Loading == false) {
				if (TestID.Text == "")			{ TheForm = false; }
				if (ProjectName.Text == "")		{ TheForm = false; }
				if (Location.Text == "")		{ TheForm = false; }
				if (TestDate.Text == "") 		{ TheForm = false; }
				// TubeLenght and TestDepth must always parse as numbers, even when their rows are
				// hidden. Height above ground is required only for TEXAM.
				if (IsNumeric (TubeLenght.Text) == false) { TheForm = false; }
				if (IsNumeric (TestDepth.Text) == false) { TheForm = false; }
				if (IsNumeric (HeighAboveGnd.Text) == false && InstrumentType == "TEXAM") { TheForm = false; }
				if (Fluid.Text == "")			{ TheForm = false; }
				// The timer may be empty only for Goodman Jack.
				if (TimeInt.Text == "" && InstrumentType != "GOODMAN JACK") { TheForm = false; }
				if (CompNoperator.Text == "")	{ TheForm = false; }
				if (MesureUNit.Text == "")		{ TheForm = false;}
				if (TheForm) {
					ActivateBottomButt();
				} else {
					DeActivateBottomButt();
				}
			}
		}

		/// <summary>
		/// Turn on Save bottom button
		/// </summary>
        private void ActivateBottomButt ()
        {
			// Both states show red text. This state switches the icon to SaveOn, but only the
			// SaveFieldTestId flag decides whether ClickTblBottom saves.
			ImageView BT					= FindViewById<ImageView>(Resource.Id.ImgMTFunctON);
			TextView TXT					= FindViewById<TextView>(Resource.Id.TxtMTFunctON);
			BT.SetImageResource(Resource.Drawable.SaveOn);
			int Red							= ContextCompat.GetColor(this, Resource.Color.Red);
			Android.Graphics.Color TxtColor = new Android.Graphics.Color(Red);
			TXT.SetTextColor(TxtColor);
			SaveFieldTestId					= true;
		}

		/// <summary>
		/// Turn off Save bottom button
		/// </summary>
        private void DeActivateBottomButt ()
        {
			ImageView BT					= FindViewById<ImageView>(Resource.Id.ImgMTFunctON);
			TextView TXT					= FindViewById<TextView>(Resource.Id.TxtMTFunctON);
			BT.SetImageResource(Resource.Drawable.SaveOff);
			TXT.SetTextColor(Android.Graphics.Color.Red);
			SaveFieldTestId					= false;
		}

		/// <summary>
		/// Check is value is a number
		/// </summary>
		/// <returns>true/false</returns>
		/// <param name="Expression">Value</param>
		private static bool IsNumeric (object Expression)
		{
			bool isNum;
			double retNum;
			// Uses NumberStyles.Any with invariant culture. "1,000.5" and "(4)" pass, a
			// comma-decimal "1,5" also passes because it is read as 15, and empty text fails. The
			// parsed value is discarded.
			isNum	= Double.TryParse (Convert.ToString (Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
			return isNum;
		}

        public override bool OnOptionsItemSelected (IMenuItem item)
        {
            int id = item.ItemId;
            // The toolbar back arrow opens TestMain and finishes this activity without saving.
            if (id == Android.Resource.Id.Home) {
				StartActivity(new Android.Content.Intent (this, typeof(TestMain)));
				this.Finish();
				return true;
            }
            return base.OnOptionsItemSelected (item);
        }

    }
}
