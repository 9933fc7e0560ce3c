/*
 * Holds one row of four text values named time stamp, volume, pressure and temperature; each
 * property only reads or writes its backing field, so values stay strings with no parsing, checks
 * or change notification.
 */
using System;

namespace DpBoxReader
{
    public class TexamGridModel
    {
        private String _TimeStamp;
        private String _Volume;
        private String _Pressure;
        private String _Temp;

        public String TimeStamp
        {
            get { return _TimeStamp; }
            set { _TimeStamp = value; }
        }

        public String Volume
        {
            get { return _Volume; }
            set { _Volume = value; }
        }

        public String Pressure
        {
            get { return _Pressure; }
            set { _Pressure = value; }
        }

        public String Temp
        {
            get { return _Temp; }
            set { _Temp = value; }
        }
    }
}
