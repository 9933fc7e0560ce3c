/*
 * Gives out one observable list of TexamGridModel rows, seeded in the constructor with a single
 * row whose four fields are each one space; Info returns that same collection instance, not a
 * copy.
 */
namespace DpBoxReader
{
    using System.Collections.ObjectModel;

    public class TexamViewModel
    {
        private ObservableCollection<TexamGridModel> _info;

        public TexamViewModel()
        {
            _info = new ObservableCollection<TexamGridModel>();
            _info.Add(new TexamGridModel
            {
                TimeStamp = " ",
                Volume = " ",
                Pressure = " ",
                Temp = " "
            });
        }

        public ObservableCollection<TexamGridModel> Info
        {
            get
            {
                return _info;
            }
        }
    }
}
