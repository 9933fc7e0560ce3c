/*
 * Builds the grid's header rows for one displacement unit and pressure unit pair by asking a
 * header repository once, at construction, then exposes that collection through Info, which
 * callers may also replace.
 */
namespace DpBoxReader
{
    using System;
    using System.Collections.ObjectModel;
    
    public class GMJGridHeaderViewModel
    {
        private ObservableCollection<GMJGridModel> _info;  
        
        public GMJGridHeaderDataRpository GridData { get; set; } 

        public GMJGridHeaderViewModel(String DisplacementUnit, String PressureUnit)
        {
            GridData = new GMJGridHeaderDataRpository();
            _info = this.GridData.GetData(DisplacementUnit, PressureUnit);
        }

        public ObservableCollection<GMJGridModel> Info
        {
            get
            {
                return _info;
            }

            set
            {
                _info = value;
            }
        }
    }
}
