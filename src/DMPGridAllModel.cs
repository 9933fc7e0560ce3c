using System;

namespace DpBoxReader
{
    /// <summary>
    /// One grid row. Every column is a string, so header text and formatted readings fit the same
    /// model.
    /// </summary>
    public class DMPGridAllModel
    {
        private String _Linfo;
        private String _Pressure;
        private String _D1;
        private String _D2;
        private String _D3;
        private String _Avg;
        private String _Timer;
        private String _Temp;

        public String Linfo
        {
            get { return _Linfo; }
            set { _Linfo = value; }
        }

        public String Pressure
        {
            get { return _Pressure; }
            set { _Pressure = value; }
        }

        public String D1
        {
            get { return _D1; }
            set { _D1 = value; }
        }

        public String D2
        {
            get { return _D2; }
            set { _D2 = value; }
        }

        public String D3
        {
            get { return _D3; }
            set { _D3 = value; }
        }

        public String Avg
        {
            get { return _Avg; }
            set { _Avg = value; }
        }

        public String Timer
        {
            get { return _Timer; }
            set { _Timer = value; }
        }

        public String Temp
        {
            get { return _Temp; }
            set { _Temp = value; }
        }
    }
}
