/*
 * Converts a long to a DateTime by calling the FromEpochSeconds extension on it.
 */
using AutoMapper;

namespace MileZo.AutoMapper.TypeConverters;

public class TimestampToDateTimeTypeConverter : ITypeConverter<long, DateTime>
{
    public DateTime Convert(long source, DateTime destination, ResolutionContext context)
    {
        return source.FromEpochSeconds();
    }
}
