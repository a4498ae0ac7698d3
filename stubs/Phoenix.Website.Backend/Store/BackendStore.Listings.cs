// Stand-in backend: listing queries computed from the listings in memory and their times.
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Types;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    public ListingPagedDto QueryListings(ListingQueryDto query, DateTime now)
    {
        lock (Sync)
        {
            var visible = Listings.Where(l => IsVisible(l, now)).ToList();
            bool IsAvailableNow(ListingDto l) => l.Public.Auction.Status == ListingAuctionStatus.AvailableNow;
            bool IsPrevious(ListingDto l) => !IsAvailableNow(l) && l.IsPrevious(now)
                && (query.IsWithdrawn || l.Public.Auction.Status != ListingAuctionStatus.Withdrawn);

            var matching = visible.Where(l => Matches(l, query.SearchPhrase)).ToList();
            var inPhase = matching.Where(l =>
                (query.IsLive && l.IsLive(now)) ||
                (query.IsComingSoon && l.IsComingSoon(now)) ||
                (query.IsPrevious && IsPrevious(l)) ||
                (query.IsAvailableNow && IsAvailableNow(l))).ToList();

            // each phase in its own order: live by the soonest end, coming soon by the soonest start, the rest latest first
            int Phase(ListingDto l) => l.IsLive(now) ? 0 : l.IsComingSoon(now) ? 1 : IsAvailableNow(l) ? 2 : 3;
            var filtered = inPhase
                .Where(l => query.CountryCodes.Count == 0 || query.CountryCodes.Contains(l.Public.Address.CountryCode))
                .OrderBy(Phase)
                .ThenBy(l => Phase(l) switch
                {
                    0 => l.Public.Auction.ActualEndTime.Ticks,
                    1 => l.Public.Auction.StartTime.Ticks,
                    _ => -l.Public.Auction.ActualEndTime.Ticks,
                })
                .ToList();

            return new ListingPagedDto
            {
                Results = filtered.Take(query.Limit ?? int.MaxValue).ToList(),
                Featured = query.IsFeatured ? filtered.Where(l => l.Public.IsFeatured).ToList() : new(),
                LiveCount = matching.Count(l => l.IsLive(now)),
                ComingSoonCount = matching.Count(l => l.IsComingSoon(now)),
                PreviousCount = matching.Count(IsPrevious),
                // the country filter offers the countries of the asked phases, whichever are chosen now
                Countries = CountCountries(filtered),
                AllCountries = CountCountries(inPhase),
            };
        }
    }

    public SuggestionDataDto Suggest(int limit, string searchTerm, DateTime now)
    {
        lock (Sync)
        {
            var titles = Listings
                .Where(l => IsVisible(l, now) && Matches(l, searchTerm))
                .GroupBy(l => $"{l.Public.BrandName} {l.Public.ModelName}".Trim())
                .Select(g => new SuggestionDto { Title = g.Key, Count = g.Count() })
                .OrderByDescending(s => s.Count).ThenBy(s => s.Title)
                .ToList();
            return new SuggestionDataDto { Suggestions = titles.Take(limit).ToList(), CanLoadMore = titles.Count > limit };
        }
    }

    /// <summary>Listed, and past its preview time: what the public pages may show.</summary>
    public static bool IsVisible(ListingDto listing, DateTime now) =>
        !listing.Public.IsUnlisted && listing.Public.Auction.PreviewTime <= now;

    private static bool Matches(ListingDto listing, string? phrase) =>
        string.IsNullOrWhiteSpace(phrase) ||
        phrase.Split(' ', StringSplitOptions.RemoveEmptyEntries).All(word =>
            new[] { listing.Public.Title, listing.Public.BrandName, listing.Public.ModelName, listing.Public.Year.ToString() }
                .Any(text => text.Contains(word, StringComparison.OrdinalIgnoreCase)));

    private static List<ListingCountryEntry> CountCountries(IEnumerable<ListingDto> listings) => listings
        .GroupBy(l => l.Public.Address.CountryCode)
        .Select(g => new ListingCountryEntry { CountryCode = g.Key, Count = g.Count() })
        .OrderByDescending(c => c.Count)
        .ToList();
}
