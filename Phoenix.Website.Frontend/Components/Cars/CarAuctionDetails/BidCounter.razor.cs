/*
 * Renders the price and timer panel for one auction listing from its status and the current time
 * supplied by TimerService. The price block is hidden while the auction is coming soon. Otherwise
 * it shows one of: available now, not active yet, the live highest bid, the sold price, or a sold
 * or unsold label. The timer block counts down to the start or the end, or shows when the auction
 * ended. Outside prerendering the component subscribes to timer ticks to compute a progress value
 * during the final minute, and Dispose removes that subscription.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Shared.Services;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Utility;
using Timer = Phoenix.Website.Frontend.Components.Base.Timer;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class BidCounter : ComponentBase, IDisposable
{
	[Parameter] public string ClassName { get; set; } = "";
	[Parameter] public string LoadingClass { get; set; } = "";
	[Parameter] public bool IsChecking { get; set; }
	[Parameter] public bool IsProgressBar { get; set; }
	[Parameter] public bool IsAvailableNow { get; set; }
	[Parameter] public bool IsBidTimer { get; set; } = true;
	[Parameter] public ListingDto Listing { get; set; } = default!;
	[Inject] private TimerService TimerService { get; set; } = default!;
	[Inject] private UserService UserService { get; set; } = default!;
	[Inject] protected IRenderingContext RenderingContext { get; set; } = default!;

	/// <summary>
	/// Percentage of the final 60 seconds that has elapsed; it starts at 100 and is recomputed by
	/// HandleTimeTick.
	/// </summary>
	private int progress = 100;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		var auction = Listing.Public.Auction;

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "bid-counter-container " + ClassName);

		if (!ListingUtility.IsComingSoon(Listing, TimerService.Now))
		{
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "price-wrapper");
			builder.AddAttribute(4, "data-testid", "highest-bid-wrapper");

			if (IsAvailableNow)
			{
				builder.AddMarkupContent(5, "<span class=\"heading\">Available Now</span>");
			}
			else if (auction.ActualEndTime - TimerService.Now >= TimeSpan.FromDays(1000))
			{
				builder.AddMarkupContent(6, "<span>Auction not active yet</span>");
				builder.OpenElement(7, "span");
				builder.AddAttribute(8, "class", "heading");
				builder.AddContent(9, "Coming soon");
				builder.CloseElement();
			}
			else if (IsChecking || auction.ActualEndTime.AddSeconds(2) >= TimerService.Now)
			{
				// A highest bid of zero means no bids; the listing's owner sees the zero amount as
				// the highest bid rather than the Bid now prompt.
				if (Listing.Public.Cache.HighestBid == 0 && Listing.OwnerUserProfileId != UserService.User?.Id)
				{
					builder.AddMarkupContent(10, "<span>No bids yet</span>");
					builder.OpenElement(11, "span");
					builder.AddAttribute(12, "class", "heading");
					builder.AddContent(13, "Bid now");
					builder.CloseElement();
				}
				else
				{
					builder.AddMarkupContent(14, "<span>Highest bid</span>");
					builder.OpenElement(15, "span");
					builder.AddAttribute(16, "class", "heading");
					builder.AddContent(17, CurrencyUtility.FormatCurrency(Listing.Public.Cache.HighestBid, auction.CurrencyCode));
					builder.CloseElement();
				}
			}
			else if (auction.Status == ListingAuctionStatus.Sold)
			{
				builder.AddMarkupContent(18, "<span>Sold for</span>");
				builder.OpenElement(19, "span");
				builder.AddAttribute(20, "class", "heading");
				builder.AddContent(21, CurrencyUtility.FormatCurrency(Listing.Public.Cache.HighestBid, auction.CurrencyCode));
				builder.CloseElement();
			}
			else if (auction.Status == ListingAuctionStatus.SoldPrivately)
			{
				builder.AddMarkupContent(22, "<div class=\"sold-wrapper\"><span>Sold</span></div>");
			}
			else
			{
				builder.AddMarkupContent(23, "<div class=\"sold-wrapper\"><span>Unsold</span></div>");
			}

			builder.CloseElement();
		}

		if (!IsAvailableNow && IsBidTimer && auction.ActualEndTime - TimerService.Now < TimeSpan.FromDays(1000))
		{
			var isComingSoon = ListingUtility.IsComingSoon(Listing, TimerService.Now);

			builder.OpenElement(24, "div");
			builder.AddAttribute(25, "class", "padding-xs-right-none bid-timer-wrapper " + (isComingSoon ? "no-bid-separator" : ""));

			if (isComingSoon)
			{
				builder.OpenElement(26, "span");
				builder.AddContent(27, "Auction starts in");
				builder.CloseElement();
				builder.OpenComponent<Timer>(28);
				builder.AddComponentParameter(29, "EndTime", auction.StartTime);
				builder.AddComponentParameter(30, "TestId", "start-time-wrapper");
				builder.CloseComponent();
			}
			else if (auction.ActualEndTime >= TimerService.Now)
			{
				builder.OpenElement(31, "span");
				builder.AddContent(32, "Time left");
				builder.CloseElement();
				builder.OpenComponent<Timer>(33);
				builder.AddComponentParameter(34, "EndTime", auction.ActualEndTime);
				builder.AddComponentParameter(35, "TestId", "end-time-wrapper");
				builder.CloseComponent();
			}
			else if (IsChecking)
			{
				builder.AddMarkupContent(36, "<span class=\"time-wrapper timer-days\" data-testid=\"time-wrapper-checking\">Checking...</span>");
			}
			else
			{
				// The end time is converted to local time before formatting, so the date and hour
				// shown depend on the time zone of the process running this code.
				var endTime = auction.ActualEndTime.ToLocalTime();

				builder.OpenElement(37, "span");
				builder.AddAttribute(38, "data-testid", "time-wrapper-ended-title");
				builder.AddContent(39, "Ended");
				builder.CloseElement();
				builder.OpenElement(40, "span");
				builder.AddAttribute(41, "class", "time-wrapper timer-days");
				builder.AddAttribute(42, "data-testid", "time-wrapper-ended-value");
				builder.AddContent(43, TimeUtility.FormatDate(endTime));
				builder.AddContent(44, " ");
				builder.OpenElement(45, "span");
				builder.AddContent(46, TimeUtility.FormatHour(endTime));
				builder.CloseElement();
				builder.CloseElement();
			}

			if (IsProgressBar)
			{
				builder.AddMarkupContent(47, "<div class=\"time-progress-bar\"><div class=\"time-progress-line\"></div></div>");
			}

			builder.CloseElement();
		}

		builder.CloseElement();
	}

	protected override void OnInitialized()
	{
		// Prerendered instances never subscribe to timer ticks, and Dispose makes the same check
		// so it only unsubscribes what was subscribed.
		if (RenderingContext.IsPrerendering)
		{
			return;
		}

		TimerService.OnTick += HandleTimeTick;
	}

	public void Dispose()
	{
		if (RenderingContext.IsPrerendering)
		{
			return;
		}

		TimerService.OnTick -= HandleTimeTick;
	}

	private void HandleTimeTick()
	{
		var timeDifference = Listing.Public.Auction.ActualEndTime - TimerService.Now;

		// Only the final minute updates progress: with 15 seconds left it becomes round((60 - 15)
		// / 60 * 100) = 75, and with exactly 60 seconds left it is 0.
		if (timeDifference.TotalSeconds <= 60)
		{
			progress = (int)Math.Round((60 - timeDifference.TotalSeconds) / 60 * 100);
			StateHasChanged();
		}
	}
}
