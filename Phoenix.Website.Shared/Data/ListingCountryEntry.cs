/*
 * Pairs a country code with an integer count for per-country listing tallies.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Website.Shared.Data;

public class ListingCountryEntry
{
    public CountryCode CountryCode { get; set; }
    public int Count { get; set; }
}
