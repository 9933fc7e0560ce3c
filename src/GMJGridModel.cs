/*
 * Row model with four string properties: timestamp, near, far and pressure. Each is a plain get
 * and set over a private field, with no checks or change notification. Values default to null,
 * unlike the empty-string fields of FieldTestReading.
 */
using System;

namespace DpBoxReader
{
    public class GMJGridModel
    {
        private String _Timestamp;
        private String _Near;
        private String _Far;
        private String _Pressure;

        public String Timestamp
        {
            get { return _Timestamp; }
            set { _Timestamp = value; }
        }

        public String Near
        {
            get { return _Near; }
            set { _Near = value; }
        }

        public String Far
        {
            get { return _Far; }
            set { _Far = value; }
        }

        public String Pressure
        {
            get { return _Pressure; }
            set { _Pressure = value; }
        }
    }
}
