/*
 * Converts raw probe readings into display values. Displacement channels go through per-channel
 * fourth-degree calibration polynomials, and pressure and volume go through linear M/B
 * calibrations, each rounded to a precision fixed by the selected unit. The constructor reads the
 * unit system, probe type and coefficients from objXml and settles the unit strings that every
 * later method switches on. Displacement stores D1 to D3 and their average for the getters, while
 * Pressure, Volume and the two delta methods return their results directly. Errors are logged
 * through ObjError and usually yield NaN or leave the previous value.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System;

namespace DpBoxReader
{
    class ObjRounding
    {
        objXml MyXml;
        ObjError MyError;

        /// <summary>
        /// _D1 to _D3 hold calibrated values rounded to 3 places, or whole Hz.
        /// </summary>
        private float _D1, _D2, _D3, _DAvg;
        private string _DisplacementUnit, _PressureUnit, _VolumeUnit, _Axis;
        private string DpType;

        /// <summary>
        /// Kept as strings. They are null when no probe is selected; VolumeM and VolumeB are also
        /// null for a DMP or Goodman Jack.
        /// </summary>
        private string PressM, PressB, VolumeM, VolumeB;

        /// <summary>
        /// Coefficients a to e multiply x⁴ down to x⁰ in each channel's polynomial. They stay
        /// strings and are parsed on every use by CString2Float. The "0" defaults send a probe
        /// without coefficients into the Hz case below.
        /// </summary>
        private string D1a = "0", D1b = "0", D1c = "0", D1d = "0", D1e = "0";
        private string D2a = "0", D2b = "0", D2c = "0", D2d = "0", D2e = "0";
        private string D3a = "0", D3b = "0", D3c = "0", D3d = "0", D3e = "0";

        /// <summary>
        /// Running sum and count of the non-NaN channels in the current Displacement call, reset at
        /// its start.
        /// </summary>
        private float Total;
        private int Divider;

        /// <summary>
        /// These getters expose the values from the most recent Displacement call; a channel whose
        /// last reading was NaN reads as NaN.
        /// </summary>
        public float D1
        {
            get
            {
                return _D1;
            }
        }

        public float D2
        {
            get
            {
                return _D2;
            }
        }

        public float D3
        {
            get
            {
                return _D3;
            }
        }

        public float DAvg
        {
            get
            {
                return _DAvg;
            }
        }

        public string DisplacementUnit
        {
            get
            {
                return _DisplacementUnit;
            }
        }

        public string PressureUnit
        {
            get
            {
                return _PressureUnit;
            }
        }

        public string VolumeUnit
        {
            get
            {
                return _VolumeUnit;
            }
        }

        public string Axis
        {
            get
            {
                return _Axis;
            }
        }

        /// <summary>
        /// Unit defaults to the unit system selected in the XML. Unit details must be loaded into
        /// MyXml before Axis and the Pressure/Displacement flags are read.
        /// </summary>
        public ObjRounding(string Unit = "")
        {
            try
            {
                MyXml = new objXml();
                MyError = new ObjError();

                if (Unit == "")
                {
                    Unit = MyXml.GetSelectMUnits();
                }
                DpType = MyXml.GetSelectedDPType();

                MyXml.GetMUnitsDetail(Unit);

                _Axis = MyXml.Axis;

                // With no probe selected, every coefficient keeps its default, so displacement
                // reports Hz and pressure and volume keep the unit-system units.
                if (MyXml.GetSelectedDP() != "None")
                {
                    if (DpType == "DMP" || DpType == "GOODMAN JACK")
                    {
                        D1a = MyXml.D1a;
                        D1b = MyXml.D1b;
                        D1c = MyXml.D1c;
                        D1d = MyXml.D1d;
                        D1e = MyXml.D1e;

                        D2a = MyXml.D2a;
                        D2b = MyXml.D2b;
                        D2c = MyXml.D2c;
                        D2d = MyXml.D2d;
                        D2e = MyXml.D2e;

                        D3a = MyXml.D3a;
                        D3b = MyXml.D3b;
                        D3c = MyXml.D3c;
                        D3d = MyXml.D3d;
                        D3e = MyXml.D3e;
                    }
                    else
                    {
                        VolumeM = MyXml.FieldVolumeM;
                        VolumeB = MyXml.FieldVolumeB;
                    }

                    PressM = MyXml.FieldPressureM;
                    PressB = MyXml.FieldPressureB;
                }

                // Only ISO and GOODMANJACK set a displacement unit here; for SI, ASTM and USCS it
                // stays null unless the Hz rule below applies. An unrecognised unit string leaves
                // pressure and volume null unless overridden below.
                switch (Unit) //Set the default units
                {                    
                    case "SI":
                        _VolumeUnit = "cm³";
                        // A Pressure flag of "0" selects kPa, or MPa for a PROBEX; any other flag
                        // selects bar.
                        if(MyXml.Pressure == "0" && DpType != "PROBEX")
                        {
                            _PressureUnit = "kPa";
                        }
                        else if (MyXml.Pressure == "0" && DpType == "PROBEX") //No Feeler Gauge but Dallas Sensor , then Mpa
                        {
                            _PressureUnit = "MPa";
                        }
                        else
                        {
                            _PressureUnit = "bar";
                        }

                        break;
                    case "ASTM":
                        _VolumeUnit = "cm³";

                        if (MyXml.Pressure == "0")
                        {
                            _PressureUnit = "kPa";
                        }
                        else
                        {
                            _PressureUnit = "bar";
                        }
                        break;
                    case "USCS":
                        _VolumeUnit = "in³";
                        _PressureUnit = "psi";
                        break;
                    case "ISO":
                         _DisplacementUnit = "mm";

                        if (MyXml.Pressure == "0")
                        {
                            _PressureUnit = "MPa";
                        }
                        else
                        {
                            _PressureUnit = "bar";
                        }
                        break;

                    case "GOODMANJACK":

                        if(MyXml.Pressure == "0")
                        {
                            _PressureUnit = "psi";
                        }
                        else
                        {
                            _PressureUnit = "bar";
                        }

                        if(MyXml.Displacement == "0")
                        {
                            _DisplacementUnit = "in";
                        }
                        else
                        {
                            _DisplacementUnit = "mm";
                        }

                        break;                    
                }

                // An identity calibration (M = 1, B = 0) is treated as uncalibrated, so the raw
                // value is shown in Volt or mA instead.
                if (VolumeM == "1" && VolumeB == "0")
                {
                    _VolumeUnit = "Volt";
                }

                if (PressM == "1" && PressB == "0")
                {
                    _PressureUnit = "mA";
                }

                // All fifteen coefficients equal to "0" means no displacement calibration, so raw
                // frequencies are shown. This overrides any mm or in set above and covers probe
                // types that never load coefficients.
                if (D1a == "0" && D1b == "0" && D1c == "0" && D1d == "0" && D1e == "0" &&
                    D2a == "0" && D2b == "0" && D2c == "0" && D2d == "0" && D2e == "0" &&
                    D3a == "0" && D3b == "0" && D3c == "0" && D3d == "0" && D3e == "0")
                {
                    _DisplacementUnit = "Hz";
                }
            }
            catch(Exception ee)
            {
                MyError.NewEntry("ObjRounding", "Const", ee.Message, ee.Source);
            }
        }

        /// <summary>
        /// Feeds each reading to DisplacementValidator, which sets the D fields and accumulates
        /// Total and Divider. For a DMP all three channels are averaged: D1 = 1.0, D2 = NaN and D3
        /// = 3.0 give Total 4.0 over Divider 2, so DAvg = 2.0. Otherwise D3Val is ignored, and D3
        /// and DAvg keep their previous values.
        /// </summary>
        public void Displacement(float D1Val , float D2Val , float D3Val , bool DMP = true)
        {
            try
            {
                Total = 0;
                Divider = 0;

                DisplacementValidator(D1Val, 1);                
                DisplacementValidator(D2Val, 2);

                if (DMP)
                {
                    DisplacementValidator(D3Val, 3);
                                        
                    if(Divider > 0)
                    {
                        _DAvg = AVgCalculator(Total , Divider);
                    }
                    else
                    {
                        // If all three channels are NaN, the average is NaN.
                        _DAvg = float.NaN;
                    }

                    if (_DAvg != float.NaN)
                    {
                        if (_DisplacementUnit == "Hz")
                        {
                            _DAvg = HzRounding(_DAvg);
                        }
                        else
                        {
                            _DAvg = mmRounding(_DAvg);
                        }
                    }                    
                }
                else
                {
                    // For a Goodman Jack in inches, the mm results are divided by 25.4 and rounded
                    // to 3 places; for example, 50.8 mm becomes 2.0 in.
                    if(_DisplacementUnit == "in")
                    {
                        _D1 = (float)System.Math.Round(_D1 /= 25.4f, 3);
                        _D2 = (float)System.Math.Round(_D2 /= 25.4f, 3);
                    }
                }
            }
            catch(Exception ee)
            {
                MyError.NewEntry("ObjRounding", "Displacement", ee.Message, ee.Source);
            }
        }

        /// <summary>
        /// A NaN reading sets its channel to NaN and is left out of Total and Divider. Any other
        /// reading is rounded to whole Hz, or run through a·x⁴ + b·x³ + c·x² + d·x + e and rounded
        /// to 3 places. For example, with only d = 2 and e = 1, x = 1.5 gives 4.0.
        /// </summary>
        private void DisplacementValidator(float Dis , int DisNum)
        {
            try
            {
                if (!float.IsNaN(Dis))
                {
                    if (_DisplacementUnit != "Hz")
                    {
                        switch (DisNum)
                        {
                            case 1:
                                _D1 = mmRounding(((Dis * Dis * Dis * Dis) * CString2Float(D1a)) + ((Dis * Dis * Dis) * CString2Float(D1b)) + ((Dis * Dis) * CString2Float(D1c)) + (Dis * CString2Float(D1d)) + CString2Float(D1e));
                                Total = Total + _D1;
                                break;
                            case 2:
                                _D2 = mmRounding(((Dis * Dis * Dis * Dis) * CString2Float(D2a)) + ((Dis * Dis * Dis) * CString2Float(D2b)) + ((Dis * Dis) * CString2Float(D2c)) + (Dis * CString2Float(D2d)) + CString2Float(D2e));
                                Total = Total + _D2;
                                break;
                            case 3:
                                _D3 = mmRounding(((Dis * Dis * Dis * Dis) * CString2Float(D3a)) + ((Dis * Dis * Dis) * CString2Float(D3b)) + ((Dis * Dis) * CString2Float(D3c)) + (Dis * CString2Float(D3d)) + CString2Float(D3e));
                                Total = Total + _D3;
                                break;
                        }
                    }
                    else
                    {
                        switch (DisNum)
                        {
                            case 1:
                                _D1 = HzRounding(Dis);
                                Total = Total + _D1;
                                break;
                            case 2:
                                _D2 = HzRounding(Dis); 
                                Total = Total + _D2;
                                break;
                            case 3:
                                _D3 = HzRounding(Dis);
                                Total = Total + _D3;
                                break;
                        }
                    }
                    Divider++;                    
                }
                else
                {
                    switch (DisNum)
                    {
                        case 1:
                            _D1 = float.NaN;
                            break;
                        case 2:
                            _D2 = float.NaN;
                            break;
                        case 3:
                            _D3 = float.NaN;
                            break;
                    }
                }
            }
            catch (Exception ee)
            {
                MyError.NewEntry("ObjRounding", "DisplacementValidator", ee.Message, ee.Source);
            }
        }

        /// <summary>
        /// Parses a number written with either . or , as the decimal mark, whatever the device
        /// culture. The mark is taken as . if present, otherwise ,. Parsing "10" plus that mark
        /// plus "5" shows whether the current culture treats the mark as a group separator, which
        /// yields 105. In that case the mark is swapped before parsing, so "1.5" becomes "1,5" and
        /// parses as 1.5. A null Value throws before the try.
        /// </summary>
        public float CString2Float(string Value)
        {
            float retValue = float.NaN;
            string VirgulaChar, PointChar;

            if (Value.Contains("."))
            {
                VirgulaChar = ".";
                PointChar = ",";
            }
            else
            {
                VirgulaChar = ",";
                PointChar = ".";
            }

            try
            {
                string FloatCheck = ("10" + VirgulaChar + "5");
                float FloatValue = float.Parse(FloatCheck);

                if (FloatValue == 105)//India Style Language
                {
                    Value = Value.Replace(VirgulaChar, PointChar);

                    retValue = float.Parse(Value);
                }
                else
                {
                    retValue = float.Parse(Value);
                }

                return retValue;
            }
            catch(Exception ee)
            {
                // If the culture rejects the mark outright, the swapped form is parsed instead; a
                // failure here propagates to the caller.
                Value = Value.Replace(VirgulaChar, PointChar);

                retValue = float.Parse(Value);
                return retValue;
            }
        }

        /// <summary>
        /// Rounds to a whole number using Math.Round's default round-to-even rule, so 2.5 gives 2
        /// and 3.5 gives 4.
        /// </summary>
        public float HzRounding(float Value)
        {
            try
            {
                Value = (float)System.Math.Round(Convert.ToDouble(Value), 0);
                return Value;
            }
            catch(Exception ee)
            {
                return float.NaN;
            }
        }

        /// <summary>
        /// Rounds to 3 decimals with the same round-to-even midpoint rule.
        /// </summary>
        public float mmRounding(float Value)
        {
            try
            {
                Value = (float)System.Math.Round(Convert.ToDouble(Value), 3);
                return Value;
            }
            catch (Exception ee)
            {
                return float.NaN;
            }
        }

        /// <summary>
        /// A Divider of 1 returns Total unchanged, which equals Total / 1; Displacement calls this
        /// only when Divider &gt; 0.
        /// </summary>
        private float AVgCalculator(float Total, int Divider)
        {
            try
            {
                float retValue;

                if (Divider > 1)
                {
                    retValue = Total / Divider;
                }
                else
                {
                    retValue = Total;
                }
                return retValue;
            }
            catch(Exception ee)
            {
                MyError.NewEntry("ObjRounding", "AVgCalculator", ee.Message, ee.Source);
                return float.NaN;
            }
        }

        /// <summary>
        /// Applies the linear calibration M·x + B unless the unit is mA, then converts as if the
        /// calibrated value were in kPa. For example, 250 becomes 250 kPa, 0.25 MPa, 2.5 bar or
        /// 36.3 psi (250 × 0.145038 = 36.26). A unit outside these cases returns the calibrated
        /// value unrounded.
        /// </summary>
        public float Pressure(float Value)
        {
            try
            {
                if (_PressureUnit != "mA")
                {
                    Value = CString2Float(PressM) * Value + CString2Float(PressB);
                }

                switch (_PressureUnit)
                {
                    case "kPa":
                        
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 0);
                        break;
                    case "MPa":
                        
                        Value = (float)System.Math.Round(Convert.ToDouble(Value / 1000), 3);
                        break;
                    case "bar":
                        
                        Value = (Value / 100);
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 2);
                        break;
                    case "psi":
                        
                        Value = Value * 0.145038f;
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 1);
                      
                        break;

                    case "mA":
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 5);
                        break;
                }
                return Value;
            }
            catch(Exception ee)
            {
                MyError.NewEntry("ObjRounding", "Pressure", ee.Message, ee.Source);
                return float.NaN;
            }
        }

        /// <summary>
        /// Divides by 1000, applies M·x + B unless the unit is Volt, and rounds to 2 places for
        /// cm³, 3 for in³ or 6 for Volt. For example, 12345 with M = 1.5 and B = 0 gives 12.345 ×
        /// 1.5 = 18.5175, shown as 18.52 cm³.
        /// </summary>
        public float Volume(float Value)
        {
            try
            {
                Value = (Value / 1000f); //Convert fron Microliter to Mililiter

                if (_VolumeUnit != "Volt")
                {
                    Value = CString2Float(VolumeM) * Value + CString2Float(VolumeB);
                }

                switch (_VolumeUnit)
                {
                    case "cm³":
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 2);
                        break;
                    case "in³":
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 3);
                        break;
                    
                    case "Volt":
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 6);
                        break;
                }

                return Value;
            }
            catch(Exception ee)
            {
                MyError.NewEntry("ObjRounding", "Volume", ee.Message, ee.Source);
                return float.NaN;
            }
        }

        /// <summary>
        /// Only rounds an already calibrated volume difference, with no scaling; cm³ gets 1 place
        /// here against 2 in Volume.
        /// </summary>
        public float VolumeDela(float Value)
        {
            try
            {
                switch (_VolumeUnit)
                {
                    case "cm³":
                       
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 1);
                        break;
                    case "in³":
                        
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 3);
                        break;

                    case "Volt":
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 6);
                        break;
                }

                return Value;
            }
            catch (Exception ee)
            {
                MyError.NewEntry("ObjRounding", "VolumeDela", ee.Message, ee.Source);
                return float.NaN;
            }
        }

        /// <summary>
        /// Only rounds an already converted pressure difference by unit. Unlike Pressure, no
        /// calibration or conversion is applied, and MPa gets 1 place instead of 3.
        /// </summary>
        public float PressureDelta(float Value)
        {
            try
            {
                switch (_PressureUnit)
                {
                    case "kPa":
                        
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 0);
                        break;
                    case "MPa":
                        
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 1);
                        break;
                    case "bar":
                        
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 2);
                        break;
                    case "psi":
                        
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 1);
                        break;

                    case "mA":
                        Value = (float)System.Math.Round(Convert.ToDouble(Value), 5);
                        break;
                }
                return Value;
            }
            catch(Exception ee)
            {
                MyError.NewEntry("ObjRounding", "PressureDelta", ee.Message, ee.Source);
                return float.NaN;
            }
        }
    }
}
