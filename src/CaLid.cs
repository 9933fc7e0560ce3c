/*
 * Runs a portrait form for entering or editing the calibration ID of the currently selected DP and
 * probe. OnCreate attaches text-change listeners to five fields. It then either clears the form
 * for a new record or fills it from the stored one, and hides the tube dimensions for
 * pressure-type calibrations. Every edit reruns CheckAll, which sets SaveChk and restyles the
 * bottom check button. A click on that button saves only while SaveChk is true: it creates or
 * updates the record through objXml with sanitized text, then returns to CalibrationMain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;

using Android.Content.PM;
using Android.Text;

using Android.Widget;//EditText
using Android.Text;
using System.Linq;


namespace DpBoxReader
{
    [Activity(Label = "Calibration ID",
         ScreenOrientation = ScreenOrientation.Portrait,
         Theme = "@style/MyTheme")]
    public class CaLid : AppCompatActivity
    {
        Android.Support.V7.Widget.Toolbar mToolbar;
        /// <summary>
        /// One objXml instance, created in OnCreate, serves every read and write of calibration
        /// data on this screen.
        /// </summary>
        objXml MyXml;

        /// <summary>
        /// Only ActivateBottomButt and DeActivateBottomButt set this. It starts false, and the
        /// click handler refuses to save while it is false.
        /// </summary>
        bool SaveChk;
        EditText eTxtName;
        EditText eTxtId;
        EditText eTxtOd;
        EditText eTxtTubeLenght;
        EditText eTxtOperator;
        EditText eTxtNote;
        ImageView BottomCheck;

        /// <summary>
        /// Set in OnCreate from FieldCalIDExist. True makes the save create a record; false makes
        /// it update the existing one.
        /// </summary>
        Boolean NewFieldCalId;

        /// <summary>
        /// Holds the name as loaded from the stored record. The save compares against it to detect
        /// a rename.
        /// </summary>
        string CalIdName = "";

        Android.Widget.LinearLayout LLCalTubeId;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.CalCreate);

            MyXml = new objXml();


            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.MyHomeButtonIcon);

            eTxtName = FindViewById<EditText>(Resource.Id.CalCreateEtxtName);
            eTxtId = FindViewById<EditText>(Resource.Id.CalCreateEtxtCalCreateID);
            eTxtOd = FindViewById<EditText>(Resource.Id.CalCreateEtxtCalCreateOD);
            eTxtTubeLenght = FindViewById<EditText>(Resource.Id.CalCreateEtxtCalCreateTubeLength);
            eTxtOperator = FindViewById<EditText>(Resource.Id.CalCreateEtxtCalCreateOperator);
            eTxtNote = FindViewById<EditText>(Resource.Id.CalCreateEtxtCalCreateNote);
            BottomCheck = FindViewById<ImageView>(Resource.Id.BottomCheckBtn);
            LLCalTubeId = FindViewById<LinearLayout>(Resource.Id.LlCalTubeId);


            // Listeners are attached before the form is filled below, so the loaded values
            // themselves run CheckAll. The note field gets no listener because CheckAll never
            // looks at it.
            eTxtName.TextChanged += (sender, e) =>
            {
                CheckAll();    
            };
            eTxtId.TextChanged += (sender, e) =>
           {
               CheckAll();
           };
            eTxtOd.TextChanged += (sender, e) =>
           {
               CheckAll();
           };
            eTxtTubeLenght.TextChanged += (sender, e) =>
           {
               CheckAll();
           };
            eTxtOperator.TextChanged += (sender, e) =>
           {
               CheckAll();
           };

            BottomCheck.Click += delegate
            {

                var MyAlert = new Android.App.AlertDialog.Builder(this);
                var objCSV = new ObjCsv();

                if (SaveChk)
                {
                    // Underscores in the name become spaces before anything is stored. This edit
                    // fires TextChanged again, but a non-empty name stays valid.
                    eTxtName.Text = eTxtName.Text.Replace("_", " ");

                    if (NewFieldCalId == true) 
                    {
                        // The name goes to FieldCalIdIsUnique and IdExist as entered, while every
                        // value written goes through XmlSpecialChr first.
                        MyXml.FieldCalIdIsUnique(eTxtName.Text);

                        MyXml.CreateFieldCalID(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(),
                            XmlSpecialChr(eTxtName.Text.ToString()), XmlSpecialChr(eTxtId.Text.ToString()), XmlSpecialChr(eTxtOd.Text.ToString()), XmlSpecialChr(eTxtTubeLenght.Text.ToString()), XmlSpecialChr(eTxtOperator.Text.ToString()), "1", XmlSpecialChr(eTxtNote.Text.ToString()));
                        MyXml.ResetCalIndex(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), objCSV.IdExist(eTxtName.Text.ToString(), "Calibration"));   
                    }
                    else
                    {

                        // Only a changed name reruns the uniqueness and index steps; an unchanged
                        // name goes straight to the update.
                        if (eTxtName.Text.ToString() != CalIdName)
                        {
                            MyXml.FieldCalIdIsUnique(eTxtName.Text);
                            MyXml.ResetCalIndex(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe(), objCSV.IdExist(eTxtName.Text.ToString(), "Calibration"));
                        }

                        MyXml.UpDateFieldCalID(XmlSpecialChr(eTxtName.Text.ToString()), XmlSpecialChr(eTxtId.Text.ToString()), XmlSpecialChr(eTxtOd.Text.ToString()), XmlSpecialChr(eTxtTubeLenght.Text.ToString()), XmlSpecialChr(eTxtOperator.Text.ToString()), XmlSpecialChr(eTxtNote.Text.ToString()));
                    }

                    // Both save paths open CalibrationMain and finish this activity.
                    StartActivity(new Android.Content.Intent(this, typeof(CalibrationMain)));
                    Finish();
                }
                else
                {
                    MyAlert.SetMessage("Calibration Id Form not filled in properly");
                    MyAlert.SetPositiveButton("OK", (senderAlert, e) => { });
                    MyAlert.Create().Show();
                }
            };

            // With no stored calibration ID the form starts empty in create mode. Otherwise it
            // loads the record for the selected DP and probe.
            if (MyXml.FieldCalIDExist() == false)
            {
                eTxtName.Text = "";
                eTxtId.Text = "";
                eTxtOd.Text = "";
                eTxtTubeLenght.Text = "";
                eTxtOperator.Text = "";
                eTxtNote.Text = "";

                NewFieldCalId = true;
            }
            else 
            {
                NewFieldCalId = false;

                var MyList = new List<string>();
                MyList = MyXml.GetFieldCalID(MyXml.GetSelectedDP(), MyXml.GetSelectedProbe());

                // A non-empty list must hold at least six entries, in the order name, ID, OD, tube
                // length, operator, note. An empty list leaves the fields as they are but keeps
                // update mode.
                if (MyList.Count > 0)
                {
                    eTxtName.Text = MyList[0];

                    CalIdName = MyList[0];


                    eTxtId.Text = MyList[1];
                    eTxtOd.Text = MyList[2];
                    eTxtTubeLenght.Text = MyList[3];
                    eTxtOperator.Text = MyList[4];
                    eTxtNote.Text = MyList[5];
                }

            }


            // This runs after loading, so for the two pressure-type calibrations any stored ID and
            // OD are replaced by "0". That keeps CheckAll satisfied while their row is hidden.
            if (MyXml.GetCalibrationType(MyXml.GetSelectedDPType()) == "Pressure Losses Calibration" ||
                MyXml.GetCalibrationType(MyXml.GetSelectedDPType()) == "Pressure Calibration")
            {
                eTxtId.Text = "0";
                eTxtOd.Text = "0";
                LLCalTubeId.Visibility = ViewStates.Gone;
            }



        }

        /// <summary>
        /// Makes user text fit in XML by turning each of &lt; &gt; &amp; ' " ; CR and LF into one
        /// space, so the length never changes. For example, "A&lt;B&gt;&amp;C" becomes "A B  C".
        /// </summary>
        private string XmlSpecialChr(string XmlText)
        {
            XmlText = XmlText.Replace("<", " ");
            XmlText = XmlText.Replace(">", " ");
            XmlText = XmlText.Replace("&", " ");
            XmlText = XmlText.Replace("'", " ");
            XmlText = XmlText.Replace('"', ' ');
            XmlText = XmlText.Replace(";", " ");
            XmlText = XmlText.Replace("\r", " ");
            XmlText = XmlText.Replace("\n", " ");

            return XmlText;
        }

        /// <summary>
        /// Saving is enabled only when name and operator are non-empty and ID, OD and tube length
        /// all pass IsNumeric. An ID of "abc" or an empty OD turns the button off.
        /// </summary>
        private void CheckAll()
        {
            if (eTxtName.Text != "" &&
                           IsNumeric(eTxtId.Text) && IsNumeric(eTxtOd.Text) &&
                           IsNumeric(eTxtTubeLenght.Text) &&
                           eTxtOperator.Text != ""
                           )
            {
                ActivateBottomButt();
            }
            else 
            {
                DeActivateBottomButt();
            }
     
        }

        /// <summary>
        /// Null becomes an empty string through Convert.ToString and fails. With NumberStyles.Any
        /// and the invariant culture a comma is a group separator, so "1,5" passes as 15.
        /// </summary>
        public static bool IsNumeric(object Expression)
        {
            // Variable to collect the Return value of the TryParse method.
            double retNum;

            // The TryParse method converts a string in a specified style and
            // culture-specific format to its double-precision floating point number
            // equivalent. The TryParse method does not generate an exception if
            // the conversion fails. If the conversion passes, True is returned.
            // If it does not, False is returned.
            var isNum = double.TryParse(System.Convert.ToString(Expression),
                System.Globalization.NumberStyles.Any,
                System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);

            return isNum;
        }//END of IsNumeric

        /// <summary>
        /// The toolbar home icon returns to CalibrationMain without saving. Other menu items fall
        /// through to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:

                    StartActivity(new Android.Content.Intent(this, typeof(CalibrationMain)));
                    Finish();

                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }


        /// <summary>
        /// Looks the button and its caption up again instead of using the fields, shows the white
        /// check with a green caption, and enables saving.
        /// </summary>
        private void ActivateBottomButt() 
        {
            ImageView BottomCheck = FindViewById<ImageView>(Resource.Id.BottomCheckBtn);
            TextView BottomCheckText = FindViewById<TextView>(Resource.Id.TextView139);
            BottomCheck.SetImageResource(Resource.Drawable.CheckWhite);
            int MyColor = ContextCompat.GetColor(this, Resource.Color.BottomCheckGreen);
            var aColor = new Android.Graphics.Color(MyColor);
            BottomCheckText.SetTextColor(aColor); 

            SaveChk = true;
        }


        /// <summary>
        /// Counterpart of ActivateBottomButt: shows a grey check with a red caption and blocks
        /// saving.
        /// </summary>
        private void DeActivateBottomButt()
        {
            ImageView BottomCheck = FindViewById<ImageView>(Resource.Id.BottomCheckBtn);
            TextView BottomCheckText = FindViewById<TextView>(Resource.Id.TextView139);
            BottomCheck.SetImageResource(Resource.Drawable.CheckGrey);
                        
            BottomCheckText.SetTextColor(Android.Graphics.Color.Red);

            SaveChk = false;
        }
    }
}
