using System;
using Android.Content;


namespace DpBoxReader
{
    public static class Global
    {
        // Goodman Jack burst progress levels for calibration
        public static float GoodManJCalBurstLevel1_mm = 2.5f;
        public static float GoodManJCalBurstLevel2_mm = 3.5f;

        //Goodman Jack burst progress levels for tests
        public static float GoodManJTestBurstLevel1_mm = 2.5f;
        public static float GoodManJTestBurstLevel2_mm = 3.5f;

        /// <summary>
        /// Millimetre levels divided by 25.4 and rounded to three places: 2.5 mm gives 0.098 in,
        /// and 3.5 mm gives 0.138 in.
        /// </summary>
        public static float GoodManJCalBurstLevel1_inch = (float) Math.Round( 2.5f / 25.4f, 3);
        public static float GoodManJCalBurstLevel2_inch = (float) Math.Round( 3.5f / 25.4f, 3);

        public static float GoodManJTestBurstLevel1_inch = (float) Math.Round(2.5f / 25.4f, 3);
        public static float GoodManJTestBurstLevel2_inch = (float) Math.Round(3.5f / 25.4f, 3);

        public static string[] GoodmanJackDisplacementUnits = { "in", "mm" };
        public static string[] GoodmanJackPressureUnits = { "psi", "bar" };

        /// <summary>
        /// A null Value throws before the try. Text with no period is assumed to use a comma.
        /// </summary>
        public static float CString2Float(string Value)
        {
            float FloatValue = 0f;
            string sPeriodORComa;   //Decimal separator
            string sReplace;
            if (Value.Contains("."))
            {
                sPeriodORComa = ".";
                sReplace = ",";
            }else
            {
                sPeriodORComa = ",";
                sReplace = ".";
            }
            try
            {
                //Test how the current culture reads this separator
                var TestThis        = "10" + sPeriodORComa + "5";
                // float.Parse uses the current culture. If "10.5" comes back as 105, the period is
                // read as a group separator.
                float TestValue     = float.Parse(TestThis);
                if (TestValue == 105)      //The culture reads the separator as a group separator, so swap it
                {
                    Value = Value.Replace(sPeriodORComa, sReplace);
                    FloatValue = float.Parse(Value);
                }
                else            //The separator is the culture's decimal separator
                {
                    FloatValue = float.Parse(Value);
                }
                return FloatValue;
            }
            catch (Exception err)
            {
                // If the swapped text also fails to parse, the exception reaches the caller.
                Value = Value.Replace(sPeriodORComa, sReplace); //Fall back to the other decimal separator
                FloatValue = float.Parse(Value);
                return FloatValue;
            }
        }
    }
}
