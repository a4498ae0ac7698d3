/*
 * Carries filter options for a listing query: the live, coming-soon and previous flags default to
 * true, the other flags to false, with an optional phrase and limit and an initially empty country
 * list.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Website.Shared.Types;

#nullable enable

public class ListingQueryDto
{
    public bool IsLive { get; set; } = true;
    public bool IsComingSoon { get; set; } = true;
    public bool IsPrevious { get; set; } = true;
    public bool IsFeatured { get; set; }
    public string? SearchPhrase { get; set; }
    public int? Limit { get; set; }
    public List<CountryCode> CountryCodes { get; set; } = new();
    public bool IsWithdrawn { get; set; }
    public bool SkipCache { get; set; }
    public bool IsAvailableNow { get; set; }
}
