/*
 * Builds a single mapper from `MileZoProfile` plus two naming-convention profiles, one in each
 * direction. With it, the tests check epoch-second/`DateTime` conversion, mapping of pages both
 * into a new object and into an existing one, and snake_case/PascalCase property matching.
 */
using AutoMapper;
using MileZo.AutoMapper;
using MileZo.ComponentModels;

namespace MileZo.Tests;

public class MappingTests
{
    public class Snake
    {
        public string user_name { get; set; }
    }

    public class Pascal
    {
        public string UserName { get; set; }
    }

    private class SnakeToPascalProfile : LowerUnderscoreToPascalCaseProfile
    {
        public SnakeToPascalProfile()
        {
            CreateMap<Snake, Pascal>();
        }
    }

    private class PascalToSnakeProfile : PascalCaseToLowerUnderscoreProfile
    {
        public PascalToSnakeProfile()
        {
            CreateMap<Pascal, Snake>();
        }
    }

    private static readonly IMapper Mapper = new MapperConfiguration(cfg =>
    {
        cfg.AddProfile<MileZoProfile>();
        cfg.AddProfile<SnakeToPascalProfile>();
        cfg.AddProfile<PascalToSnakeProfile>();
    }).CreateMapper();

    [Fact]
    public void TimestampMapsToDateTimeAndBack()
    {
        // 1700000000 seconds after the epoch is 2023-11-14 22:13:20 UTC. The result is Local, so
        // it is compared after `ToUniversalTime`, which makes the test pass in any time zone.
        var dateTime = Mapper.Map<DateTime>(1700000000L);
        Assert.Equal(DateTimeKind.Local, dateTime.Kind);
        Assert.Equal(new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Utc), dateTime.ToUniversalTime());

        // A `Utc` value is read as it is, so the same instant maps back to 1700000000.
        Assert.Equal(1700000000L, Mapper.Map<long>(new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Utc)));
    }

    [Fact]
    public void PageMapsRecordsAndSharesPaging()
    {
        var source = new Page<Snake>
        {
            Paging = new Paging { PageIndex = 2, PageSize = 2, Total = 5 },
            Records = new List<Snake> { new() { user_name = "ann" }, new() { user_name = "bob" } }
        };

        var page = Mapper.Map<Page<Pascal>>(source);
        // `Paging` is carried over as the same reference, not copied, while `Records` are mapped
        // from `user_name` to `UserName`.
        Assert.Same(source.Paging, page.Paging);
        Assert.Equal(new[] { "ann", "bob" }, page.Records.Select(r => r.UserName));

        var existing = new Page<Pascal>();
        // Mapping into an existing page returns that same instance, now filled with both records.
        Assert.Same(existing, Mapper.Map(source, existing));
        Assert.Equal(2, existing.Records.Count);
    }

    [Fact]
    public void NamingProfilesMapBothWays()
    {
        Assert.Equal("ann", Mapper.Map<Pascal>(new Snake { user_name = "ann" }).UserName);
        Assert.Equal("bob", Mapper.Map<Snake>(new Pascal { UserName = "bob" }).user_name);
    }
}
