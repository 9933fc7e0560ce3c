/*
 * Returns a one-row observable collection whose four GMJGridModel values are single spaces, giving
 * a blank row. Each call builds a new collection.
 */
using System.Collections.ObjectModel;

namespace DpBoxReader
{
    public class GMJGridDataRpository
    {
        public ObservableCollection<GMJGridModel> GetData()
        {
            var collectionOfData = new ObservableCollection<GMJGridModel>();

            var model = new GMJGridModel
            {
                Timestamp = " ",
                Near = " ",
                Far = " ",
                Pressure = " "
            };

            collectionOfData.Add(model);
            return collectionOfData;
        }

    }
}
