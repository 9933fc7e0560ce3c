// Stand-in for Mono.Android's Android.Locations: one provider "gps" reporting the fix given in DPBOX_GPS ("lat,lon"), none when unset.
using System;
using System.Globalization;

namespace Android.Locations
{
    public enum Accuracy { Fine = 1 }

    public enum Availability { Available = 2 }

    public class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }
    }

    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }

        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Android.OS.Bundle extras);
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";

        public static LocationManager Instance { get; } = new LocationManager();

        /// <summary>
        /// Always gives "gps" whatever the criteria, where Android picks a provider matching them
        /// and can give null.
        /// </summary>
        public string GetBestProvider(Criteria criteria, bool enabledOnly) => GpsProvider;

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            if (provider != GpsProvider) throw new ArgumentException("provider doesn't exist: " + provider);
            // Reports at most one fix, at once inside this call; Android delivers updates later
            // and repeatedly.
            var fix = (Environment.GetEnvironmentVariable("DPBOX_GPS") ?? "").Split(',');
            if (fix.Length == 2 && double.TryParse(fix[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                && double.TryParse(fix[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lon))
                listener.OnLocationChanged(new Location(GpsProvider) { Latitude = lat, Longitude = lon });
        }

        public void RemoveUpdates(ILocationListener listener) { }
    }
}
