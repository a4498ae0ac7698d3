/*
 * Lets a user approve an auction's changes or send feedback through IListingService. Approving
 * also invokes OnApproved. Submitting hides the feedback field and sets submittedChanges.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.Banners;

public partial class ReviewAndApproveBanner : ComponentBase
{
    [Parameter] public string? ClassName { get; set; }
    [Parameter] public required string AuctionKey { get; set; }
    [Parameter] public EventCallback OnApproved { get; set; }

    [Inject] private IListingService ListingService { get; set; }

    private bool needsChanges;
    private bool submittedChanges;
    private string feedback = "";

    private void HandleValueChanged(string value) => feedback = value;

    private async Task OnApproveAsync()
    {
        await ListingService.ApproveChangesAsync(AuctionKey);
        await OnApproved.InvokeAsync();
    }

    /// <summary>
    /// Sends the feedback text as it was last typed through HandleValueChanged.
    /// </summary>
    private async Task SubmitFeedbackAsync()
    {
        await ListingService.SubmitChangesAsync(AuctionKey, feedback);
        needsChanges = false;
        submittedChanges = true;
        StateHasChanged();
    }

    /// <summary>
    /// Each call shows or hides the feedback field.
    /// </summary>
    private void ShowChangesField()
    {
        needsChanges = !needsChanges;
        StateHasChanged();
    }
}
