/*
 * Maps Page<TSource> to Page<TDestination>: it reuses an existing destination or creates one,
 * assigns the source Paging as is, and maps Records to a list through the same mapper.
 */
using MileZo.ComponentModels;
using AutoMapper;

namespace MileZo.AutoMapper.TypeConverters;

public class PageTypeConverter<TSource, TDestination> : ITypeConverter<Page<TSource>, Page<TDestination>>
{
    public Page<TDestination> Convert(Page<TSource> source, Page<TDestination> destination, ResolutionContext context)
    {
        destination ??= new Page<TDestination>();
        destination.Paging = source.Paging;
        destination.Records = context.Mapper.Map<List<TDestination>>(source.Records);
        return destination;
    }
}
