namespace DpBoxReader
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Starts the grid with one placeholder row of single spaces, so the grid has a row before any
    /// readings arrive.
    /// </summary>
    public class DMPGridAllViewModel
    {
        private ObservableCollection<DMPGridAllModel> _info;

        public DMPGridAllViewModel()
        {
            _info = new ObservableCollection<DMPGridAllModel>();
            _info.Add(new DMPGridAllModel
            {
                Linfo = " ",
                Pressure = " ",
                D1 = " ",
                D2 = " ",
                D3 = " ",
                Avg = " ",
                Timer = " ",
                Temp = " "
            });
        }

        public ObservableCollection<DMPGridAllModel> Info
        {
            get
            {
                return _info;
            }
        }
    }
}
