using Microsoft.AspNetCore.Components;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Website.Frontend.Components.Cars;

/// <summary>
/// A component for displaying auction details and timers.
/// </summary>
public partial class CarAuctionsItems : ComponentBase, IDisposable
{
	/// <summary>
	/// A property for storing the time that the component should display.
	/// </summary>
	[Parameter]
	public DateTime Time { get; set; }

	/// <summary>
	/// A property for storing the listing's current price.
	/// </summary>
	[Parameter]
	public decimal Price { get; set; }

	/// <summary>
	/// A property for storing the listing's current currency.
	/// </summary>
	[Parameter]
	public CurrencyCode Currency { get; set; }

	/// <summary>
	/// A property for storing the avatars of the highest bidders.
	/// </summary>
	[Parameter]
	public string[] HighestBidderAvatars { get; set; } = Array.Empty<string>();

	/// <summary>
	/// A property for storing the number of users interested in the listing.
	/// </summary>
	[Parameter]
	public string UsersCounter { get; set; } = "24";

	/// <summary>
	/// A property for storing the listing owner's user profile ID.
	/// </summary>
	[Parameter]
	public long ListingOwnerUserProfileId { get; set; }

	/// <summary>
	/// A property for storing the end time of the item.
	/// </summary>
	[Parameter]
	public DateTime EndTime { get; set; }

	/// <summary>
	/// A property for storing the remaining time of the item.
	/// </summary>
	private TimeSpan RemainingTime { get; set; } = TimeSpan.MaxValue;

	/// <summary>
	/// A property for storing the time status of the item.
	/// </summary>
	private string TimeStatus { get; set; } = "";

	/// <summary>
	/// A property for the timer service.
	/// </summary>
	[Inject]
	private TimerService TimerService { get; set; } = null!;

	/// <summary>
	/// A property for the user service.
	/// </summary>
	[Inject]
	private UserService UserService { get; set; } = null!;

	/// <summary>
	/// A method for initializing the component and subscribe for events.
	/// </summary>
	protected override void OnInitialized()
	{
		// Dispose removes these same handlers, so anything subscribed here needs a matching
		// removal there.
		UserService.OnUserChanged += StateHasChanged;
		TimerService.OnTick += UpdateListingTime;
		// Sets an initial value so the first render has a remaining time before any tick arrives.
		// Before this it holds TimeSpan.MaxValue.
		RemainingTime = EndTime - TimerService.Now;
	}

	/// <summary>
	/// Disposes the subscriptions when the component is no longer in use.
	/// </summary>
	public void Dispose()
	{
		// Removing the handlers stops the services from calling StateHasChanged or
		// UpdateListingTime on a disposed component.
		UserService.OnUserChanged -= StateHasChanged;
		TimerService.OnTick -= UpdateListingTime;
	}

	/// <summary>
	/// A method for updating the remaining time of the listing.
	/// </summary>
	private void UpdateListingTime()
	{
		// Recomputed from EndTime on every tick. For example, EndTime 10:00 and Now 09:15 give 45
		// minutes.
		RemainingTime = EndTime - TimerService.Now;

		StateHasChanged();

		// Only an exact zero difference returns here. Negative spans fall through to the clamp
		// below.
		if (RemainingTime == TimeSpan.Zero)
		{
			return;
		}

		if (RemainingTime > TimeSpan.Zero)
		{
			// Uses the Days component. 1 day 3 hours gives "days", 2 hours gives "hours", and
			// anything under an hour gives "minutes". Once the listing has ended, TimeStatus keeps
			// its last value.
			if (RemainingTime.Days > 0)
			{
				TimeStatus = "days";
			}
			else
			{
				if (RemainingTime.Hours > 0)
				{
					TimeStatus = "hours";
				}
				else
				{
					TimeStatus = "minutes";
				}
			}
		}

		// If the listing has ended, reset the remaining time span
		if (EndTime <= TimerService.Now)
		{
			// An elapsed listing stores zero instead of a negative span. The next tick recomputes
			// it from EndTime before this check.
			RemainingTime = TimeSpan.Zero;
		}
	}
}
