using System;

namespace PelbeLor.Library
{
    public static class TimeUtility
    {
        /// <summary>The UTC time of a Unix timestamp in seconds.</summary>
        public static DateTime GetTimeFromTimestamp(long timestamp)
        {
            return DateTimeOffset.FromUnixTimeSeconds(timestamp).UtcDateTime;
        }
    }
}
