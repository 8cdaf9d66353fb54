/*
 * Registers shared conversions between long and DateTime in both directions, plus an open-generic
 * Page<T> map that converts each page through PageTypeConverter.
 */
using MileZo.AutoMapper.TypeConverters;
using MileZo.ComponentModels;
using AutoMapper;

namespace MileZo.AutoMapper;

public class MileZoProfile : Profile
{
    public MileZoProfile()
    {
        CreateMap<long, DateTime>().ConvertUsing(new TimestampToDateTimeTypeConverter());
        CreateMap<DateTime, long>().ConvertUsing(new DateTimeToTimestampTypeConverter());

        CreateMap(typeof(Page<>), typeof(Page<>)).ConvertUsing(typeof(PageTypeConverter<,>));
    }
}
