/*
 * Returns a one-row collection of header text with the units placed in parentheses: GetData("mm",
 * "bar") gives "Near (mm)", "Far (mm)" and "Pressure (bar)", while Timestamp stays fixed.
 */
using System.Collections.ObjectModel;

namespace DpBoxReader
{
    public class GMJGridHeaderDataRpository
    {
        public ObservableCollection<GMJGridModel> GetData(string DisplacementUnit, string PressureUnit)
        {
            var collectionOfData = new ObservableCollection<GMJGridModel>();

            var model = new GMJGridModel
            {
                Timestamp = "Timestamp",
                Near = "Near (" + DisplacementUnit + ")",
                Far = "Far (" + DisplacementUnit + ")",
                Pressure = "Pressure (" + PressureUnit + ")"
            };

            collectionOfData.Add(model);
            return collectionOfData;
        }
    }
}
