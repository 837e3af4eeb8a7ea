// Stands in for the maker's shared time library: the current time, shiftable for time-travel testing.
using System;

namespace TimeProvider.source
{
    public static class DateTimeProvider
    {
        public static TimeSpan TimeTravelOffset = TimeSpan.Zero;
        public static DateTime UtcNowTimeTraveled => DateTime.UtcNow + TimeTravelOffset;
    }
}
