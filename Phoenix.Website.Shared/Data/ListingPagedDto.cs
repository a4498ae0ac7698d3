/*
 * Holds one page of listing results alongside a featured list, three status counts and two
 * per-country tallies; every list starts empty, never null.
 */
using System.Collections.Generic;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Shared.Data;

public class ListingPagedDto
{
    public List<ListingDto> Featured { get; set; } = new();
    public List<ListingDto> Results { get; set; } = new();
    public int PreviousCount { get; set; }
    public int LiveCount { get; set; }
    public int ComingSoonCount { get; set; }
    public List<ListingCountryEntry> Countries { get; set; } = new();

    public List<ListingCountryEntry> AllCountries { get; set; } = new();
}
