// Stands in for Xam.Plugin.Geolocator: CrossGeolocator.Current, IGeolocator and Position, only the members
// MideVo calls. The device's fix comes from the MIDEVO_LOCATION setting ("lat,lon", e.g. "35.68,139.76");
// without it the device has GPS switched on but no fix: no last known position, and a request for a new one
// runs out its timeout and is cancelled.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    /// <summary>
    /// 測位結果
    /// </summary>
    public class Position
    {
        public DateTimeOffset Timestamp { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public double AltitudeAccuracy { get; set; }
        public double Accuracy { get; set; }
        public double Heading { get; set; }
        public double Speed { get; set; }
    }

    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        bool IsGeolocationAvailable { get; }
        bool IsGeolocationEnabled { get; }
        Task<Position> GetLastKnownLocationAsync();
        Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);
    }
}

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        private static readonly IGeolocator current = new Geolocator();

        public static IGeolocator Current => current;

        /// <summary>
        /// 端末の GPS の代わり（位置は MIDEVO_LOCATION から）
        /// </summary>
        private class Geolocator : IGeolocator
        {
            public double DesiredAccuracy { get; set; } = 100;

            public bool IsGeolocationAvailable => true;

            public bool IsGeolocationEnabled => true;

            public Task<Position> GetLastKnownLocationAsync()
            {
                return Task.FromResult(ReadFix());
            }

            public async Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
            {
                var position = ReadFix();
                if (position != null)
                {
                    return position;
                }
                // 測位できないまま待ち時間が切れる
                await Task.Delay(timeout ?? Timeout.InfiniteTimeSpan, token ?? CancellationToken.None).ConfigureAwait(false);
                throw new TaskCanceledException();
            }

            private static Position ReadFix()
            {
                var setting = Environment.GetEnvironmentVariable("MIDEVO_LOCATION");
                var parts = string.IsNullOrEmpty(setting) ? new string[0] : setting.Split(',');
                if (parts.Length != 2
                    || !double.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude)
                    || !double.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var longitude))
                {
                    return null;
                }
                return new Position { Timestamp = DateTimeOffset.Now, Latitude = latitude, Longitude = longitude };
            }
        }
    }
}
