namespace MileZo;

public static class DateTimeExtensions
{
    /// <summary>
    /// Whole seconds since 1970-01-01T00:00:00Z; a Utc value is read as it is, a Local or
    /// Unspecified one as local time.
    /// </summary>
    public static long GetEpochSeconds(this DateTime dateTime)
    {
        return new DateTimeOffset(dateTime).ToUnixTimeSeconds();
    }

    /// <summary>
    /// The instant that many seconds after 1970-01-01T00:00:00Z, as a local DateTime.
    /// </summary>
    public static DateTime FromEpochSeconds(this long epochSeconds)
    {
        return DateTimeOffset.FromUnixTimeSeconds(epochSeconds).LocalDateTime;
    }
}
