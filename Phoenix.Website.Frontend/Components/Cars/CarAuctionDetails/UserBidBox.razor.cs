/*
 * Renders one bid as a box showing who placed it, the formatted amount and how long ago it was
 * placed. Absentee bids also get a marker with a hover tooltip. The elapsed-time text is not
 * computed during rendering. It lives in a field that UpdateTimeText refreshes on each timer tick;
 * OnInitialized subscribes that handler and Dispose unsubscribes it. A tick rerenders only when
 * the human-readable text actually changes. IsWinningBid defaults to true and adds a "winner"
 * class to the price block.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Bidding;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class UserBidBox : ComponentBase, IDisposable
{
    [Parameter]
    public string? ClassName { get; set; }

    [Parameter, EditorRequired]
    public required BidDto Bid { get; set; }

    [Parameter]
    public bool IsWinningBid { get; set; } = true;

    [Parameter]
    public CurrencyCode Currency { get; set; }

    [Parameter]
    public bool ImageHidden { get; set; } = false;

    [Parameter]
    public string? TestId { get; set; }

    [Inject]
    private BiddingService BiddingService { get; set; } = null!;

    [Inject]
    private TimerService TimerService { get; set; } = null!;

    [Inject]
    private NavigationManager NavigationManager { get; set; } = null!;

    /// <summary>
    /// The time label starts blank because timeDisplayText stays empty until the first tick arrives
    /// after the first render.
    /// </summary>
    protected override void OnInitialized()
    {
        TimerService.OnTick += UpdateTimeText;
    }

    public void Dispose()
    {
        TimerService.OnTick -= UpdateTimeText;
    }

    private bool IsTooltipVisible { get; set; } = false;

    private void HandleMouseEnter()
    {
        IsTooltipVisible = true;
    }

    private void HandleMouseLeave()
    {
        IsTooltipVisible = false;
    }

    /// <summary>
    /// This holds the last rendered elapsed-time text and is compared on each tick to avoid
    /// needless rerenders.
    /// </summary>
    private string timeDisplayText = "";

    /// <summary>
    /// For a bid created at 10:00:00 and Now at 10:05:30, the 5:30 span goes through
    /// ToHumanFormat(false). If the next tick yields the same string, the text is not stored again
    /// and StateHasChanged is not called.
    /// </summary>
    private void UpdateTimeText()
    {
        var newTime = (TimerService.Now - Bid.CreatedAt).ToHumanFormat(false);
        if (newTime != timeDisplayText)
        {
            timeDisplayText = newTime;
            StateHasChanged();
        }
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Only the username is carried into a fresh user object for MentionView; every other user
        // field keeps its default.
        var bidder = new PublicUserDto { Username = Bid.Username };
        __builder.OpenElement(0, "div");
        // A null ClassName concatenates as empty, leaving "user-bid-box " with a trailing space.
        __builder.AddAttribute(1, "class", "user-bid-box " + ClassName);
        __builder.AddAttribute(2, "data-testid", TestId);
        __builder.AddAttribute(3, "b-cx9fnc67yz");
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", "user-bid-box-content");
        __builder.AddAttribute(6, "b-cx9fnc67yz");
        __builder.OpenElement(7, "div");
        __builder.AddAttribute(8, "class", "user-box-wrapper");
        __builder.AddAttribute(9, "b-cx9fnc67yz");
        __builder.OpenElement(10, "div");
        __builder.AddAttribute(11, "class", "content-wrapper");
        __builder.AddAttribute(12, "b-cx9fnc67yz");
        __builder.OpenElement(13, "div");
        __builder.AddAttribute(14, "class", "user-name-wrapper");
        __builder.AddAttribute(15, "b-cx9fnc67yz");
        __builder.AddMarkupContent(16, "<span b-cx9fnc67yz>Bid placed by:</span>\n\t\t\t\t\t");
        __builder.OpenComponent<MentionView>(17);
        __builder.AddComponentParameter(18, "UserDto", bidder);
        __builder.AddComponentParameter(19, "TestId", "username-wrapper");
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(20, "\n\t");
        __builder.OpenElement(21, "div");
        __builder.AddAttribute(22, "class", "price-wrapper");
        __builder.AddAttribute(23, "b-cx9fnc67yz");
        __builder.OpenElement(24, "div");
        // The price block gets "content-wrapper winner" for a winning bid and "content-wrapper "
        // otherwise.
        __builder.AddAttribute(25, "class", "content-wrapper " + (IsWinningBid ? "winner" : ""));
        __builder.AddAttribute(26, "b-cx9fnc67yz");
        if (Bid.IsAbsentee)
        {
            __builder.OpenElement(27, "div");
            __builder.AddAttribute(28, "class", "absentee-wrapper");
            // These handlers go through EventCallback, so each enter or leave rerenders the box
            // and shows or hides the tooltip below.
            __builder.AddAttribute(29, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, HandleMouseEnter));
            __builder.AddAttribute(30, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, HandleMouseLeave));
            __builder.AddAttribute(31, "b-cx9fnc67yz");
            __builder.OpenComponent<ImageWithText>(32);
            __builder.AddComponentParameter(33, "ClassName", "absentee");
            __builder.AddComponentParameter(34, "Image", "/Assets/Icons/info-b.svg");
            __builder.AddComponentParameter(35, "Text", "Absentee");
            __builder.CloseComponent();
            // The tooltip exists only while the pointer is inside the absentee wrapper.
            if (IsTooltipVisible)
            {
                __builder.OpenComponent<Tooltip>(36);
                __builder.AddComponentParameter(37, "Text", "This bid was placed automatically for a buyer with a max bid.");
                __builder.CloseComponent();
            }
            __builder.CloseElement();
        }
        __builder.OpenElement(38, "div");
        __builder.AddAttribute(39, "class", "d-flex flex-column text-end price");
        __builder.AddAttribute(40, "b-cx9fnc67yz");
        __builder.OpenElement(41, "h2");
        __builder.AddAttribute(42, "class", "heading-2 mb-0");
        __builder.AddAttribute(43, "data-testid", "amount-wrapper");
        __builder.AddAttribute(44, "b-cx9fnc67yz");
        // The amount is formatted for the Currency parameter, which is the enum's default value
        // when the parent does not set it.
        __builder.AddContent(45, CurrencyUtility.FormatCurrency(Bid.Amount, Currency));
        __builder.CloseElement();
        __builder.AddMarkupContent(46, "\n\t\t\t\t");
        __builder.OpenComponent<ImageWithText>(47);
        __builder.AddComponentParameter(48, "ClassName", "time m-0");
        __builder.AddComponentParameter(49, "Text", timeDisplayText);
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
