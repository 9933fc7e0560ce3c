namespace DpBoxReader
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Holds a single header row whose cells show units instead of data.
    /// </summary>
    public class DMPGridAllHeaderViewModel
    {
        private ObservableCollection<DMPGridAllModel> _info;

        public DMPGridAllHeaderViewModel(String DisplacementUnit, String PressureUnit)
        {
            _info = new ObservableCollection<DMPGridAllModel>();
            // Units are wrapped in parentheses. For example, PressureUnit "bar" gives "(bar)".
            _info.Add(new DMPGridAllModel
            {
                Linfo = "L",
                Pressure = "(" + PressureUnit + ")",
                D1 = "(" + DisplacementUnit + ")",
                D2 = "(" + DisplacementUnit + ")",
                D3 = "(" + DisplacementUnit + ")",
                Avg = "(" + DisplacementUnit + ")",
                Timer = "H:M:S",
                Temp = "C°"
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
