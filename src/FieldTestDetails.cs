/*
 * Plain data holder for one field test: string header fields plus a list of readings, where each
 * reading is a timestamp with near, far and pressure values. Every field starts as an empty string
 * rather than null. Readings are added through AddFieldTestReading and kept in the order the
 * caller supplies them.
 */
using System.Collections.Generic;

namespace DpBoxReader
{
    /// <summary>
    /// Holds all the Field Test Details and Field Test Reading values
    /// </summary>
    public class FieldTestDetails
    {
       /// <summary>
       /// Readings in insertion order. The list starts empty, never null, so callers can loop over
       /// it without a null check.
       /// </summary>
       public List<FieldTestReading> FieldTestReadings = new List<FieldTestReading>();

        public string DpBox = string.Empty;
        public string FieldTestID = string.Empty;
        public string ProjectName = string.Empty;
        public string Location = string.Empty;
        public string TestDate = string.Empty;
        public string Instrument = string.Empty;
        public string ProbeType = string.Empty;
        public string TubeLenght = string.Empty;
        public string TestDepth = string.Empty;
        public string HeighAboveGnd = string.Empty;
        public string Fluid = string.Empty;
        public string ContactTimer = string.Empty;
        public string TimeInt = string.Empty;
        public string MesureUNit = string.Empty;
        public string CompNoperator = string.Empty;
        public string Note = string.Empty;


        public void AddFieldTestReading(
                        string Timestamp,
                        string Near,
                        string Far,
                        string Pressure
            )

        {
            // Wraps the four values in a new FieldTestReading and appends it. Nothing is
            // validated, so empty or repeated timestamps are kept exactly as given.
            this.FieldTestReadings.Add(new FieldTestReading()
            {
                Timestamp = Timestamp,
                Near = Near,
                Far = Far,
                Pressure = Pressure
            });
        }
    }

    /// <summary>
    /// One reading row. Its values stay as text, exactly as passed to AddFieldTestReading.
    /// </summary>
    public class FieldTestReading
    {
        public string Timestamp = string.Empty;
        public string Near = string.Empty;
        public string Far = string.Empty;
        public string Pressure = string.Empty;
    }
}
