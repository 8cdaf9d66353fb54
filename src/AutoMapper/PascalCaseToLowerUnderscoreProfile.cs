/*
 * Base profile for the reverse direction, matching PascalCase source members such as UserName to
 * user_name destination members.
 */
using AutoMapper;

namespace MileZo.AutoMapper;

public abstract class PascalCaseToLowerUnderscoreProfile : Profile
{
    protected PascalCaseToLowerUnderscoreProfile()
    {
        SourceMemberNamingConvention = new PascalCaseNamingConvention();
        DestinationMemberNamingConvention = new LowerUnderscoreNamingConvention();
    }
}
