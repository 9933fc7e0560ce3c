// Stand-in for Mono.Android's Android.Media ToneGenerator: a tone is not heard but shown on the phone's screen (Played).
using System;

namespace Android.Media
{
    public enum Stream { Alarm = 4 }

    public enum Tone { CdmaAlertCallGuard, CdmaEmergencyRingback, CdmaHighPbxSX4 }

    public class ToneGenerator : Java.Lang.Object
    {
        public static event Action<string> Played;

        readonly Stream stream;
        readonly int volume;

        public ToneGenerator(Stream streamType, int volume) { stream = streamType; this.volume = volume; }

        public bool StartTone(Tone toneType, int durationMs)
        {
            Played?.Invoke("tone " + toneType + " " + durationMs + " ms (" + stream + ", volume " + volume + ")");
            // Always true; Android returns false when starting fails.
            return true;
        }

        public void Release() { }
    }
}
