/*
 * Drives a two-level displacement alarm for a reading screen. It binds to one of three title/alarm
 * view sets and loads two trigger thresholds. Each AlarmCheck then compares live channel values
 * against those thresholds. A breach beeps, swaps the title row for the alarm row and sets the
 * alarm icon; the level-1 icon blinks across successive checks while the level-2 icon stays
 * steady. The AlarmLevel1/AlarmLevel2 flags carry state between checks, so the icon image changes
 * only when the level changes, and clearing the alarm returns the screen to its title row.
 */
using Android.App;
using Android.Media;
using Android.Views;
using Android.Widget;
using System;

namespace DpBoxReader
{
    class ObjDmpAlarm
    {
        private Android.App.Activity CurrentContext;

        /// <summary>
        /// _Title and _Alarm are shown one at a time: the alarm row replaces the title row while
        /// any level is displayed.
        /// </summary>
        public LinearLayout _Title;
        public LinearLayout _Alarm;
        public ImageView _ImgAlarm;

        private ObjRounding MyRounding;
        private DpModBus MyMod;
        private objXml MyXMl;

        /// <summary>
        /// Records which level is currently displayed. After AlarmShow at most one is true, and
        /// both are false after a clear.
        /// </summary>
        private bool AlarmLevel1, AlarmLevel2;
        /// <summary>
        /// A threshold triggers only when a channel value is strictly greater than it.
        /// </summary>
        private float TrigAlarmLevel1, TrigAlarmLevel2;

        public ObjDmpAlarm(Activity DmpContext, bool Calibration, ObjRounding DmpRounding, DpModBus DmpModBus, objXml DmpObjXml, bool QuickRead = false)
        {
            CurrentContext = DmpContext;
            
            // Calibration picks the BC views, or the BI views when QuickRead is also set;
            // otherwise the CI views are used and QuickRead is ignored.
            if(Calibration)
            {
                if (QuickRead)
                {
                    _Title = CurrentContext.FindViewById<LinearLayout>(Resource.Id.Lay01BI01);
                    _Alarm = CurrentContext.FindViewById<LinearLayout>(Resource.Id.Lay01BI02);
                    _ImgAlarm = CurrentContext.FindViewById<ImageView>(Resource.Id.imgAlarm2);
                }
                else
                {
                    _Title = CurrentContext.FindViewById<LinearLayout>(Resource.Id.Lay01BC01);
                    _Alarm = CurrentContext.FindViewById<LinearLayout>(Resource.Id.Lay01BC02);
                    _ImgAlarm = CurrentContext.FindViewById<ImageView>(Resource.Id.imgAlarm1);
                }                
            }
            else
            {
                _Title = CurrentContext.FindViewById<LinearLayout>(Resource.Id.Lay01CI01);
                _Alarm = CurrentContext.FindViewById<LinearLayout>(Resource.Id.Lay01CI02);
                _ImgAlarm = CurrentContext.FindViewById<ImageView>(Resource.Id.imgAlarm0);
            }

            MyRounding = DmpRounding;
            MyMod = DmpModBus;
            MyXMl = DmpObjXml;

            // DMP thresholds come from the XML and depend on the calibration mode. Any other probe
            // type uses the Goodman Jack constants, chosen by the configured displacement unit.
            if(MyXMl.GetSelectedDPType() == "DMP")
            {
                TrigAlarmLevel1 = MyXMl.GetDMPBurstAlarm(Calibration, 1);
                TrigAlarmLevel2 = MyXMl.GetDMPBurstAlarm(Calibration, 2);
            }
            else
            {
                // Loads the Goodman Jack unit settings into MyXMl so that Displacement below
                // reflects them; it has to run before that check.
                MyXMl.GetMUnitsDetail("GOODMANJACK");
                if(MyXMl.Displacement == "0") //Inch
                {
                    TrigAlarmLevel1 = Global.GoodManJTestBurstLevel1_inch;
                    TrigAlarmLevel2 = Global.GoodManJTestBurstLevel2_inch;
                }
                else // MM
                {
                    TrigAlarmLevel1 = Global.GoodManJTestBurstLevel1_mm;
                    TrigAlarmLevel2 = Global.GoodManJTestBurstLevel2_mm;
                }
            }
        }

        public void AlarmCheck(bool DMPType = true)
        {
            try
            {
                // The whole check is skipped when displacement is in Hz, which ObjRounding reports
                // when no displacement coefficients exist. Raw frequencies are therefore never
                // compared with distance thresholds.
                if (MyRounding.DisplacementUnit != "Hz")
                {
                    //DMPType True = DMP or false = Goodman Jack
                    if (AlarmCheckValue(TrigAlarmLevel2, DMPType))
                    {
                        // Level 2 is tested first, so a reading above both thresholds raises only
                        // level 2. For example, with thresholds 5 and 10, a value of 12 gives
                        // level 2, 7 gives level 1 and 3 clears the alarm. The tone sounds on
                        // every check while a threshold is breached, but AlarmShow runs only when
                        // entering a level or switching from the other one.
                        ToneGenerator(2);
                        ToggleAlarmViewState();

                        if (!AlarmLevel2)
                        {
                            AlarmShow(true, 2);
                        }
                    }
                    else if (AlarmCheckValue(TrigAlarmLevel1, DMPType))
                    {
                        ToneGenerator(1);
                        ToggleAlarmViewState();

                        if (!AlarmLevel1)
                        {
                            AlarmShow(true, 1);
                        }
                    }
                    else
                    {
                        // No threshold is exceeded, so both flags reset and the title row returns.
                        AlarmShow(false);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Toggles only while level 1 is the displayed level, so repeated checks make its icon
        /// blink. For level 2, and on the first level-1 check before AlarmShow sets the flag, the
        /// icon is forced visible.
        /// </summary>
        private void ToggleAlarmViewState()
        {
            try
            {
                if (AlarmLevel1)
                {
                    if(_ImgAlarm.Visibility == ViewStates.Visible)
                    {
                        _ImgAlarm.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        _ImgAlarm.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    _ImgAlarm.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception)
            { }
        }
       
        /// <summary>
        /// Returns true if any channel strictly exceeds value: D1, D2 and D3 for a DMP, or Far and
        /// Near otherwise. A thrown exception also returns true, so a read failure counts as an
        /// alarm.
        /// </summary>
        private bool AlarmCheckValue(float value, bool DMPType)
        {
            try
            {
                bool AlarmResult = false;

                if (DMPType)
                {
                    if (MyMod.D1 > value)
                    {
                        AlarmResult = true;
                    }
                    if (MyMod.D2 > value)
                    {
                        AlarmResult = true;
                    }
                    if (MyMod.D3 > value)
                    {
                        AlarmResult = true;
                    }
                }
                else
                {
                    if (MyMod.Far > value)
                    {
                        AlarmResult = true;
                    }
                    if (MyMod.Near > value)
                    {
                        AlarmResult = true;
                    }
                }

                return AlarmResult;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Each call creates a new ToneGenerator on the alarm stream, plays one tone for the given
        /// milliseconds and releases it in a task continuation after the same delay. Level 2 plays
        /// 500 ms at volume 100; level 1 plays 250 ms at volume 75.
        /// </summary>
        private void ToneGenerator(int ToneType = 0)
        {
            try
            {
                GC.Collect();
                switch (ToneType)
                {
                    // Tone 0 plays only when no alarm level is displayed.
                    case 0:
                        if (!AlarmLevel1 && !AlarmLevel2)
                        {
                            ToneGenerator Tone = new ToneGenerator(Android.Media.Stream.Alarm, 100);
                            Tone.StartTone(Android.Media.Tone.CdmaAlertCallGuard, 200);
                            System.Threading.Tasks.Task.Delay(200).ContinueWith(t => Tone.Release());
                        }
                        break;

                    case 1:
                        ToneGenerator Tone1 = new ToneGenerator(Android.Media.Stream.Alarm, 75);
                        Tone1.StartTone(Android.Media.Tone.CdmaEmergencyRingback, 250);
                        System.Threading.Tasks.Task.Delay(250).ContinueWith(t => Tone1.Release());
                        break;

                    case 2:
                        ToneGenerator Tone2 = new ToneGenerator(Android.Media.Stream.Alarm, 100);
                        Tone2.StartTone(Android.Media.Tone.CdmaHighPbxSX4, 500);
                        System.Threading.Tasks.Task.Delay(500).ContinueWith(t => Tone2.Release());
                        break;
                }
            }
            catch(Exception ee)
            {
              
            }
        }

        /// <summary>
        /// AlarmLevel is read only when ShowAlarm is true, and any value other than 1 selects level
        /// 2.
        /// </summary>
        private void AlarmShow(bool ShowAlarm , int AlarmLevel = 1)
        {
            try
            {
                if (!ShowAlarm)
                {
                    AlarmLevel1 = false;
                    AlarmLevel2 = false;
                    _Alarm.Visibility = ViewStates.Gone;
                    _Title.Visibility = ViewStates.Visible;
                }
                else
                {
                    _Title.Visibility = ViewStates.Gone;
                    _Alarm.Visibility = ViewStates.Visible;

                    if(AlarmLevel == 1)
                    {
                        AlarmLevel1 = true;
                        AlarmLevel2 = false;
                        _ImgAlarm.SetImageResource(Resource.Drawable.Alarm_v);
                    }
                    else
                    {
                        AlarmLevel2 = true;
                        AlarmLevel1 = false;
                        _ImgAlarm.SetImageResource(Resource.Drawable.Alarm_v3);
                    }
                }
            }
            catch (Exception)
            {
            }
        }


    }
}
