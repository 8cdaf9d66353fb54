/*
 * Base profile for maps from lower_underscore source members to PascalCase destination members,
 * e.g. user_name to UserName.
 */
using AutoMapper;

namespace MileZo.AutoMapper;

public abstract class LowerUnderscoreToPascalCaseProfile : Profile
{
    protected LowerUnderscoreToPascalCaseProfile()
    {
        SourceMemberNamingConvention = new LowerUnderscoreNamingConvention();
        DestinationMemberNamingConvention = new PascalCaseNamingConvention();
    }
}
