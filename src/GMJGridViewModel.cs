namespace DpBoxReader
{
    using System.Collections.ObjectModel;

    public class GMJGridViewModel
    {
        private ObservableCollection<GMJGridModel> _info;

        public GMJGridViewModel()
        {
            // Data is loaded once here, and Info returns that same collection every time.
            _info = new GMJGridDataRpository().GetData();
        }

        public ObservableCollection<GMJGridModel> Info
        {
            get
            {
                return _info;
            }
        }
    }
}
