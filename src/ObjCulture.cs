/*
 * Converts a numeric string to float, retrying with the decimal separator swapped when the current
 * culture rejects the first form.
 */
using System;

namespace DpBoxReader
{
    public static class ObjCulture
    {
        // 29,58 | 30,59 | 43,08
        //repite la operacion en caso de que explote
        public static float String2Float(string Value)
        {
            float Final = float.NaN;
            string First, Second;
            if (Value.Contains("."))
            {
                First = "."; Second = ",";
            }
            else
            {
                First = ","; Second = ".";
            }
            GC.Collect();
            try
            {

                Final = float.Parse(Value, System.Globalization.NumberStyles.Float);
                return Final;
            }
            catch (Exception)
            {
                // Example: "29,58" under a culture whose decimal mark is '.' fails first, becomes
                // "29.58" here and parses to 29.58; a second failure propagates.
                Value = Value.Replace(First, Second);
                Final = float.Parse(Value);                
                GC.Collect();
                return Final;
            }
        }
    }
}
