/*
 * Covers the activity, review, listing-view and Carfax clients against the in-process platform.
 * The activity test checks that filter, sort and page work together while TotalCount still counts
 * every match. The review test verifies an update by reading the platform's Store directly. The
 * last test counts views per listing and checks that the Carfax calls succeed.
 */
using Phoenix.Activity.Api.Contracts.Models.Change;
using Phoenix.Api.Client.Clients;
using Phoenix.Common.Search.Extensions;
using Phoenix.Contracts.Carfax.Request;
using Phoenix.Contracts.View.Models;

namespace Phoenix.Tests.ApiClient;

public class OtherClientTests : PlatformTest
{
    [Fact]
    public async Task Activity_entries_are_logged_and_found_by_filter_sorting_and_page()
    {
        var activity = Client<ActivityApiClient>();
        // Logs three Bid entries (users 1, 2 and 4) and one Login entry. The Arguments initializer
        // adds "amount" to the dictionary the change object already holds.
        foreach (var (user, type) in new[] { (1L, "Bid"), (2L, "Bid"), (3L, "Login"), (4L, "Bid") })
            await activity.CreateActivityEntryAsync(new() { ActivityEntry = new ActivityEntryChange { UserProfileId = user, TypeName = type, Arguments = { ["amount"] = "10" } } });

        // The Bid entries sorted by user descending are 4, 2 and 1. Offset 1 with Limit 1 picks
        // user 2, while TotalCount stays 3, the count before paging.
        var found = (await activity.FindActivityEntriesAsync(new()
        {
            Filters = [Is("TypeName", "Bid")], Sorting = [new SortingRule { PropertyPath = "UserProfileId", Order = SortingOrder.Descending }], Offset = 1, Limit = 1,
        })).Value;
        Assert.Equal((3, 2L, "10"), (found.TotalCount, Assert.Single(found.Items).UserProfileId, found.Items[0].Arguments["amount"]));
    }

    [Fact]
    public async Task Reviews_are_created_updated_listed_and_deleted()
    {
        var reviews = Client<ReviewsApiClient>();
        // The first review in a fresh Store gets id 1. The update is null except rating 4 and
        // approval true, so the text keeps "Honest seller".
        Assert.False((await reviews.CreateReviewAsync(new(2, 1, 5, "Honest seller", "Bo", "bo", "", "York", false))).IsError);
        Assert.False((await reviews.UpdateReviewAsync(1, new(null, null, 4, null, null, null, null, null, true))).IsError);
        Assert.Equal((4, true, "Honest seller"), (Store.Reviews[1].Rating, Store.Reviews[1].IsApproved, Store.Reviews[1].Text));
        Assert.Equal(1, (await reviews.GetAllReviewsAsync(0, 10)).Value.TotalCount);

        await reviews.DeleteReviewAsync(1);
        Assert.Equal(404, (await reviews.GetReviewAsync(1)).FirstError.NumericType);
    }

    [Fact]
    public async Task Listing_views_are_counted_and_carfax_answers()
    {
        var views = Client<ViewApiClient>();
        // Listing 7 is viewed twice and listing 8 once, so listing 7 counts 2.
        await views.CreateListingViewsAsync(new() { Views = [new ListingView { ListingId = 7 }, new ListingView { ListingId = 7 }, new ListingView { ListingId = 8 }] });
        Assert.Equal(2, (await views.GetCountByListingIdAsync(7)).Value.Count);

        var carfax = Client<CarfaxApiClient>();
        // The Carfax checks assert only that no risk is flagged and that neither report call
        // errors.
        Assert.False((await carfax.PreCheckRiskAsync(7)).Value.IsTheVehicleAtRisk);
        Assert.False((await carfax.GenerateEuReportAsync(7, new GenerateReportRequest { ListingId = 7 })).IsError);
        Assert.False((await carfax.GenerateUsReportAsync(7, new GenerateReportRequest { ListingId = 7 })).IsError);
    }
}
