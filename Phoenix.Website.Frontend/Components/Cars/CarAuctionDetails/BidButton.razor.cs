/*
 * Renders the bid action area for one auction listing and runs the checks that gate bidding. Each
 * render first emits four dialogs (sign-up, warning, bid and inquire) and captures references to
 * them. It then picks one control: an inquire button for inquiry listings, a register button or
 * notification toggle while the auction is coming soon, or the place-a-bid button otherwise. Click
 * handlers check, in order, whether the auction has ended, whether the user owns the listing,
 * whether they have a bid ban and whether they are a verified bidder, and they repeat these checks
 * after the sign dialog returns. Service events subscribed in OnInitialized trigger re-renders and
 * are removed in Dispose.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Frontend.Utility;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Types;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class BidButton : ComponentBase, IDisposable
{
	[Parameter] public required ListingDto Listing { get; set; } = new();
	[Parameter] public string? Image { get; set; }
	[Parameter] public string? ClassName { get; set; }
	[Inject] private UserService UserService { get; set; } = default!;
	[Inject] private CardService CardService { get; set; } = default!;
	[Inject] private BiddingService BiddingService { get; set; } = default!;
	[Inject] private IdentityVerificationService IdentityVerificationService { get; set; } = default!;
	[Inject] private NavigationManager NavigationManager { get; set; } = default!;
	[Inject] private TimerService TimerService { get; set; } = default!;
	[Inject] protected FavoritesService FavoritesService { get; set; } = default!;

	private bool _isHighestBid;
	/// <summary>
	/// Minimum increment of the bid band that currently applies, passed to BidDialog as MinBidStep;
	/// it is refreshed on each render except for inquiry listings, where it keeps its last value.
	/// </summary>
	private decimal _bidStep;
	private bool _isBusy;

	/// <summary>
	/// Assigned by the reference captures in BuildRenderTree, so these stay null until the
	/// component has rendered once.
	/// </summary>
	private SignDialog _signDialog = null!;
	private WarningDialog _warningDialog = null!;
	private BidDialog _bidDialog = null!;
	private InquireDialog _inquireDialog = null!;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if (Listing.Public.Auction.Status != ListingAuctionStatus.Inquire)
		{
			// Inquiry listings skip the bid-band lookup, so BidDialog receives whatever _bidStep
			// last held, which is zero if no lookup has happened yet.
			_bidStep = BiddingService.GetApplicableBidBand(Listing.Id, Listing.Public.Auction.BidBands).MinimumIncrement;
		}

		// These values are read once per render; favorites and user updates trigger a re-render,
		// so they are read again then.
		var isFavorite = FavoritesService.FavoriteListingIds.Contains(Listing.Id);
		var isComingSoon = ListingUtility.IsComingSoon(Listing, TimerService.Now);
		var isVerifiedBidder = UserService.IsVerifiedBidder();

		// Sequence numbers are fixed per call site and distinct across branches, which lets
		// Blazor's diff match frames between renders, so any edit must keep them constant and
		// unique.
		builder.OpenComponent<SignDialog>(0);
		builder.AddComponentParameter(1, "RequiredSteps", RegisterBidderFlowUtility.RequiredSteps);
		builder.AddComponentParameter(2, "CanSkip", false);
		builder.AddComponentReferenceCapture(3, value => _signDialog = (SignDialog)value);
		builder.CloseComponent();

		builder.OpenComponent<WarningDialog>(4);
		builder.AddComponentReferenceCapture(5, value => _warningDialog = (WarningDialog)value);
		builder.CloseComponent();

		builder.OpenComponent<BidDialog>(6);
		builder.AddComponentParameter(7, "MinBidStep", _bidStep);
		builder.AddComponentParameter(8, "Listing", Listing);
		builder.AddComponentReferenceCapture(9, value => _bidDialog = (BidDialog)value);
		builder.CloseComponent();

		builder.OpenComponent<InquireDialog>(10);
		builder.AddComponentParameter(11, "ListingId", Listing.Id);
		builder.AddComponentReferenceCapture(12, value => _inquireDialog = (InquireDialog)value);
		builder.CloseComponent();

		builder.OpenElement(13, "div");
		// A null ClassName concatenates as empty, which leaves just the base class with a trailing
		// space.
		builder.AddAttribute(14, "class", "bid-button-wrapper " + ClassName);

		// Inquiry status takes precedence over timing: an inquiry listing shows only the inquire
		// button, even when it is coming soon or has ended.
		if (Listing.Public.Auction.Status == ListingAuctionStatus.Inquire)
		{
			builder.OpenComponent<Button>(15);
			builder.AddComponentParameter(16, "ClassName", "dark");
			builder.AddComponentParameter(17, "TestId", "inquire-button");
			builder.AddComponentParameter(18, "Text", "INQUIRE");
			builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create(this, HandleInquireClickAsync));
			builder.CloseComponent();
		}
		else if (isComingSoon)
		{
			// Before the auction opens, unverified users get a registration button, while verified
			// bidders get the email-alert box in place of a bid button.
			if (!isVerifiedBidder)
			{
				builder.OpenComponent<Button>(20);
				builder.AddComponentParameter(21, "ClassName", "dark");
				builder.AddComponentParameter(22, "TestId", "place-a-bid-button");
				builder.AddComponentParameter(23, "Text", "Register to Bid");
				builder.AddComponentParameter(24, "IsBusy", _isBusy);
				builder.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create(this, RegisterToBidHandleButtonClick));
				builder.CloseComponent();
			}
			else
			{
				builder.OpenElement(26, "div");
				builder.AddAttribute(27, "class", "notification-box");

				builder.OpenElement(28, "div");
				builder.AddAttribute(29, "class", "notification-box-header");
				builder.AddMarkupContent(30, "<span>Email alert</span>");
				builder.OpenElement(31, "p");
				builder.AddContent(32, "Notify me when new ");
				builder.OpenElement(33, "strong");
				builder.OpenElement(34, "span");
				builder.AddAttribute(35, "class", "text-uppercase");
				builder.AddContent(36, Listing.Public.BrandName);
				builder.CloseElement();
				builder.AddContent(37, " ");
				builder.AddContent(38, Listing.Public.ModelName);
				builder.CloseElement();
				builder.AddContent(39, " listings go live");
				builder.CloseElement();
				builder.CloseElement();

				// Whether the listing is in favorites drives the notification toggle; clicking
				// changes it through FavoritesService, whose OnChange event re-renders this
				// component.
				if (isFavorite)
				{
					builder.OpenComponent<Button>(40);
					builder.AddComponentParameter(41, "ClassName", "watch selected flex-1");
					builder.AddComponentParameter(42, "Image", "/Assets/Icons/notification-fill.svg");
					builder.AddComponentParameter(43, "Text", "Pause notifications");
					builder.AddComponentParameter(44, "OnClick", EventCallback.Factory.Create(this, RemoveFromFavoritesAsync));
					builder.CloseComponent();
				}
				else
				{
					builder.OpenComponent<Button>(45);
					builder.AddComponentParameter(46, "ClassName", "watch flex-1");
					builder.AddComponentParameter(47, "Image", "/Assets/Icons/notification.svg");
					builder.AddComponentParameter(48, "Text", "Notify me");
					builder.AddComponentParameter(49, "OnClick", EventCallback.Factory.Create(this, AddToFavoritesAsync));
					builder.CloseComponent();
				}

				builder.CloseElement();
			}
		}
		else
		{
			builder.OpenComponent<Button>(50);
			builder.AddComponentParameter(51, "ClassName", "dark");
			builder.AddComponentParameter(52, "TestId", "place-a-bid-button");
			builder.AddComponentParameter(53, "Text", "Place a Bid");
			builder.AddComponentParameter(54, "IsBusy", _isBusy);
			// The button is disabled only strictly after the end time, so at exactly ActualEndTime
			// it is still enabled, and a click there reaches the finished warning because
			// HandleButtonClick uses >=.
			builder.AddComponentParameter(55, "IsDisabled", TimerService.Now > Listing.Public.Auction.ActualEndTime);
			builder.AddComponentParameter(56, "OnClick", EventCallback.Factory.Create(this, HandleButtonClick));
			builder.CloseComponent();
		}

		builder.CloseElement();
	}

	protected override void OnInitialized()
	{
		// OnUpdate re-renders directly, while the other handlers decide for themselves whether a
		// render is needed.
		UserService.OnUpdate += StateHasChanged;
		UserService.OnUserChanged += HandleUserChanged;
		IdentityVerificationService.OnIdentityStatusChange += HandleStatusChange;
		TimerService.OnTick += HandleTimeTick;
		FavoritesService.OnChange += HandleFavoriteChanged;
	}


	/// <summary>
	/// Runs on every timer tick but acts only once the end time is reached while the bid dialog is
	/// open, closing the dialog and re-rendering.
	/// </summary>
	private void HandleTimeTick()
	{
		if (TimerService.Now >= Listing.Public.Auction.ActualEndTime && _bidDialog.IsVisible)
		{
			_bidDialog.IsVisible = false;
			StateHasChanged();
		}
	}

	private void HandleUserChanged()
	{
		// If the user who just signed in owns the listing, the sign dialog is closed; the click
		// handlers check ownership again after awaiting that dialog.
		if (UserService.User is not null && UserService.User.Id == Listing.OwnerUserProfileId)
		{
			_signDialog.IsVisible = false;
		}
	}

	public void Dispose()
	{
		// Removes every handler added in OnInitialized so the services stop calling into this
		// component once it is gone.
		TimerService.OnTick -= HandleTimeTick;
		UserService.OnUpdate -= StateHasChanged;
		UserService.OnUserChanged -= HandleUserChanged;
		IdentityVerificationService.OnIdentityStatusChange -= HandleStatusChange;
		FavoritesService.OnChange -= HandleFavoriteChanged;
	}

	/// <summary>
	/// Each failed check shows one warning and stops: auction ended, caller owns the listing,
	/// caller has a bid ban, then caller is not a verified bidder. An unverified caller gets the
	/// sign dialog, and because signing in can change the user, the ownership and ban checks run
	/// again afterwards; if the caller is still unverified the flow ends without a message.
	/// </summary>
	private async Task HandleButtonClick()
	{
		if (TimerService.Now >= Listing.Public.Auction.ActualEndTime)
		{
			await ShowWarningAsync("Auction finished", "Sorry, this auction has already finished.", "finished");
			return;
		}

		// An anonymous user passes straight through these checks here; the same checks are applied
		// after the sign dialog, once a user exists.
		if (UserService.User is not null)
		{
			if (UserService.User.Id == Listing.OwnerUserProfileId)
			{
				await ShowWarningAsync("Cannot bid on own listing", "Sorry, we do not allow sellers to bid on their own listings in order to maintain auction integrity.", "warrning simple");
				return;
			}

			if (UserService.User.HasBidBan)
			{
				await ShowWarningAsync("Banned from bidding", "You have been banned from bidding on the platform.", "banned");
				return;
			}
		}

		if (!UserService.IsVerifiedBidder())
		{
			await _signDialog.ShowAsync();

			if (UserService.User is not null)
			{
				if (UserService.User.Id == Listing.OwnerUserProfileId)
				{
					await ShowWarningAsync("Cannot bid on own listing", "Sorry, we do not allow sellers to bid on their own listings in order to maintain auction integrity.", "warrning simple");
					return;
				}

				if (UserService.User.HasBidBan)
				{
					await ShowWarningAsync("Banned from bidding", "You have been banned from bidding on the platform.", "banned");
					return;
				}
			}

			if (!UserService.IsVerifiedBidder())
			{
				return;
			}
		}

		// This null check means the bid dialog opens only when a user is signed in.
		if (UserService.User is null)
		{
			return;
		}

		await _bidDialog.ShowAsync();
	}

	/// <summary>
	/// Follows the same ownership, ban and verification sequence as HandleButtonClick but without
	/// the end-time check, since it serves coming-soon listings; on success it re-renders so a
	/// newly verified bidder sees the email-alert box in place of the register button.
	/// </summary>
	private async Task RegisterToBidHandleButtonClick()
	{
		if (UserService.User is not null)
		{
			if (UserService.User.Id == Listing.OwnerUserProfileId)
			{
				await ShowWarningAsync("Cannot bid on own listing", "Sorry, we do not allow sellers to bid on their own listings in order to maintain auction integrity.", "warrning simple");
				return;
			}

			if (UserService.User.HasBidBan)
			{
				await ShowWarningAsync("Banned from bidding", "You have been banned from bidding on the platform.", "banned");
				return;
			}
		}

		if (!UserService.IsVerifiedBidder())
		{
			await _signDialog.ShowAsync();

			if (UserService.User is not null)
			{
				if (UserService.User.Id == Listing.OwnerUserProfileId)
				{
					await ShowWarningAsync("Cannot bid on own listing", "Sorry, we do not allow sellers to bid on their own listings in order to maintain auction integrity.", "warrning simple");
					return;
				}

				if (UserService.User.HasBidBan)
				{
					await ShowWarningAsync("Banned from bidding", "You have been banned from bidding on the platform.", "banned");
					return;
				}
			}

			if (!UserService.IsVerifiedBidder())
			{
				return;
			}
		}

		if (UserService.User is null)
		{
			return;
		}

		StateHasChanged();
	}

	/// <summary>
	/// Copies a new identity-verification status onto the cached user so later reads of
	/// UserService.User see it; it does not re-render by itself.
	/// </summary>
	private void HandleStatusChange(IDVApprovalStatus status)
	{
		if (UserService.User is null)
		{
			return;
		}

		UserService.User.IdvApprovalStatus = status;
	}

	/// <summary>
	/// Ignores updates for other listings or when nobody is signed in; otherwise it records whether
	/// the current user now holds the highest bid and re-renders.
	/// </summary>
	private void HandleBidUpdate(BidUpdate update)
	{
		if (update.ListingId != Listing.Id || UserService.User is null)
		{
			return;
		}

		_isHighestBid = BiddingService.IsUserHighestBidder(UserService.User.Username, Listing.Id);
		StateHasChanged();
	}

	/// <summary>
	/// Loads the title, message and CSS class into the single captured warning dialog before
	/// showing it, so every warning reuses that one instance.
	/// </summary>
	private async Task ShowWarningAsync(
		string title,
		string message,
		string className)
	{
		_warningDialog.Title = title;
		_warningDialog.Message = message;
		_warningDialog.ClassName = className;
		await _warningDialog.ShowAsync();
	}

	/// <summary>
	/// Reopens the bid dialog in absentee or live mode according to the flag.
	/// </summary>
	private async Task HandleConfirmBidDialogGoBackAsync(bool isAbsentee)
	{
		_bidDialog.IsAbsentee = isAbsentee;
		await _bidDialog.ShowAsync();
	}

	/// <summary>
	/// Offers the sign dialog to unverified users, then checks verification again, so the inquire
	/// dialog opens only if the user is a verified bidder by that point.
	/// </summary>
	private async Task HandleInquireClickAsync()
	{
		if (!UserService.IsVerifiedBidder())
		{
			await _signDialog.ShowAsync();
		}

		if (UserService.IsVerifiedBidder())
		{
			await _inquireDialog.ShowAsync();
		}
	}

	private void HandleFavoriteChanged()
	{
		// Re-renders on any favorites change so the notification toggle matches the current list;
		// a null Listing skips the re-render.
		if (Listing == null)
		{
			return;
		}

		StateHasChanged();
	}

	private async Task RemoveFromFavoritesAsync()
	{
		await FavoritesService.RemoveListingAsync(Listing.Id);
	}

	/// <summary>
	/// An anonymous user is shown the sign dialog and the listing is not added in this call, even
	/// if they sign in; a later click adds it.
	/// </summary>
	private async Task AddToFavoritesAsync()
	{
		if (UserService.User is null)
		{
			await _signDialog.ShowAsync();
			return;
		}
		await FavoritesService.AddListingAsync(Listing.Id);
	}
}
