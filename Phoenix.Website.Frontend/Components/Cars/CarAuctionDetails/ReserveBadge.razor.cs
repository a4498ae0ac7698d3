/*
 * Shows a green auction badge for one listing, either "No Reserve" or "Reserve Met", and keeps it
 * current from live listing updates. OnInitialized subscribes to the listing service's update
 * event, and Dispose removes that handler so the service stops calling into a component that is
 * gone. An update for this listing writes its reserve status into the Listing object and requests
 * a rerender. BuildRenderTree then uses the timer's current time and that status to pick which
 * badge to draw, if any.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Services;
using Phoenix.Website.Shared.Types;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class ReserveBadge : ComponentBase, IDisposable
{
    [Parameter]
    public string ClassName { get; set; } = "";
    [Parameter]
    public ListingDto Listing { get; set; } = new ListingDto();

    [Parameter]
    public bool NoReserveOnly { get; set; }

    [Inject]
    private TimerService TimerService { get; set; } = default!;
    [Inject]
    private IListingService ListingService { get; set; } = default!;

    protected override void OnInitialized()
    {
        ListingService.OnListingUpdate += HandleListingUpdate;
    }

    /// <summary>
    /// Every listing's updates arrive on the same event, so anything for another id is ignored. An
    /// update whose ReserveStatus is null leaves the stored status and the display unchanged.
    /// </summary>
    private void HandleListingUpdate(ListingRtm update)
    {
        if (update.ListingId != Listing.Id)
        {
            return;
        }

        if (update.ReserveStatus != null)
        {
            // The new status is written into the Listing object received as a parameter rather
            // than into a local copy, so later renders read it from there.
            Listing.Public.Auction.ReserveStatus = update.ReserveStatus.Value;
            StateHasChanged();
        }
    }

    public void Dispose()
    {
        ListingService.OnListingUpdate -= HandleListingUpdate;
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Before the preview time nothing is rendered. After it, a no-reserve listing shows its
        // badge at any time, but "Reserve Met" also needs ListingUtility.IsLive to hold for the
        // current time.
        if (TimerService.Now >= Listing.Public.Auction.PreviewTime)
        {
            if (Listing.Public.Auction.ReserveStatus == ReserveStatus.NoReserve)
            {
                {
                    // Sequence numbers must stay fixed per call site so Blazor's diff can match
                    // frames between renders; keep any new ones unique.
                    __builder.OpenComponent<CarBadge>(0);
                    __builder.AddComponentParameter(1, "ClassName", ClassName + " green");
                    __builder.AddComponentParameter(2, "Text", "No Reserve");
                    __builder.AddComponentParameter(3, "TestId", "no-reserve-badge");
                    __builder.CloseComponent();
                }
            }
            else if (ListingUtility.IsLive(Listing, TimerService.Now) && Listing.Public.Auction.ReserveStatus == ReserveStatus.ReserveMet)
            {
                {
                    __builder.OpenComponent<CarBadge>(4);
                    __builder.AddComponentParameter(5, "ClassName", ClassName + " green");
                    __builder.AddComponentParameter(6, "Text", "Reserve Met");
                    __builder.AddComponentParameter(7, "TestId", "reserve-met-badge");
                    __builder.CloseComponent();
                }
            }
        }
    }
}
