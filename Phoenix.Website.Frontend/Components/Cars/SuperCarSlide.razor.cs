/*
 * Renders one hero slide. A listing slide shows its chosen auction image, year, brand, model and a
 * Preview/Bid Now button. Any other slide shows its own image, texts and button. A SignDialog is
 * always rendered first. For listing slides, OnInitialized subscribes to favorites changes and
 * timer ticks, and Dispose removes both under the same null check. Each tick re-renders once when
 * the auction starts and raises OnAuctionFinish near its end. HandleFavoriteClickAsync and
 * UpdateFavoriteListing keep isFavorited aligned with FavoritesService and require a signed-in
 * user.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Utility;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Image;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Enums;

namespace Phoenix.Website.Frontend.Components.Cars;

public class SuperCarSlide : ComponentBase, IDisposable
{
	private const string ScopeId = "b-grhl2mp3oo";

	[Parameter]
	public string Unit { get; set; }

	[Parameter]
	public EventCallback<long> OnAuctionFinish { get; set; }

	[Inject] private UserService UserService { get; set; }
	[Inject] protected IListingService ListingService { get; set; }
	[Inject] private FavoritesService FavoritesService { get; set; }
	[Inject] private TimerService TimerService { get; set; }

	/// <summary>
	/// This is true only while a user is signed in and the listing id is in
	/// FavoritesService.FavoriteListingIds.
	/// </summary>
	bool isFavorited = false;

	[Parameter]
	public required HeroSlideDto HeroSlide { get; set; }

	protected override void OnInitialized()
	{
		if (HeroSlide?.Listing != null)
		{
			isFavorited = UserService.User != null && FavoritesService.FavoriteListingIds.Contains((long)HeroSlide.Listing.Id);

			FavoritesService.OnChange += UpdateFavoriteListing;
			TimerService.OnTick += HandleTimerTick;
		}
	}

	/// <summary>
	/// This flag makes HandleTimerTick trigger a single re-render at the moment the auction start
	/// time passes.
	/// </summary>
	bool wentLive = false;

	protected override void OnParametersSet() 
	{
		if (HeroSlide?.Listing != null)
		{
			// The flag is recomputed on each parameter set, so a new HeroSlide starts from its own
			// start time. A start time already in the past means no later tick re-renders for
			// going live.
			wentLive = HeroSlide.Listing.Public.Auction.StartTime <= TimerService.Now; 
		}
	}

	public void Dispose()
	{
		if (HeroSlide?.Listing != null)
		{
			FavoritesService.OnChange -= UpdateFavoriteListing;
			TimerService.OnTick -= HandleTimerTick;
		}
	}

	private void HandleTimerTick()
	{
		if (HeroSlide?.Listing == null)
			return;

		// This condition flips once. The re-render lets the button, which compares
		// TimerService.Now with the start time, switch from "Preview" to "Bid Now".
		if (!wentLive && HeroSlide.Listing.Public.Auction.StartTime <= TimerService.Now)
		{
			wentLive = true;
			StateHasChanged();
		}

		// With an end time of t=10s, the threshold is 9s, so a tick at 9.5s fires. The condition
		// stays true afterwards, so the callback is raised again on each later tick while the
		// component remains subscribed.
		if (HeroSlide.Listing.Public.Auction.ActualEndTime.Subtract(TimeSpan.FromSeconds(1)) < TimerService.Now)
		{
			OnAuctionFinish.InvokeAsync((long)HeroSlide.Listing.Id).AndForget();
		}
	}

	private void UpdateFavoriteListing()
	{
		isFavorited = UserService.User != null && HeroSlide?.Listing != null && FavoritesService.FavoriteListingIds.Contains((long)HeroSlide.Listing.Id);

		StateHasChanged();
	}

	[Inject] private NavigationManager nav { get; set; }
	private SignDialog _signDialog;

	private bool HasNextButton { get; set; } = true;

	/// <summary>
	/// Anonymous users get the sign-in dialog, and favorites stay unchanged. Otherwise the listing
	/// is added or removed, and isFavorited is then re-read from the service's set rather than
	/// taken from the selected argument.
	/// </summary>
	private async Task HandleFavoriteClickAsync(bool selected)
	{
		if (HeroSlide?.Listing is null)
			return;

		if (UserService.User is null)
		{
			await _signDialog.ShowAsync();
			return;
		}
		else if (selected)
			await FavoritesService.AddListingAsync(HeroSlide.Listing.Id);
		else
			await FavoritesService.RemoveListingAsync(HeroSlide.Listing.Id);

		isFavorited = UserService.User != null && HeroSlide?.Listing != null && FavoritesService.FavoriteListingIds.Contains((long)HeroSlide.Listing.Id);

		StateHasChanged();
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// This is emitted before the HeroSlide null check, so the captured _signDialog reference
		// exists even when no slide is rendered. HandleFavoriteClickAsync calls ShowAsync on it.
		builder.OpenComponent<SignDialog>(0);
		builder.AddComponentReferenceCapture(1, value => _signDialog = (SignDialog)value);
		builder.CloseComponent();

		if (HeroSlide == null)
			return;

		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "super-car-slide");
		builder.AddAttribute(4, "data-testid", "slide-container");
		builder.AddAttribute(5, ScopeId);

		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "super-car-content");
		builder.AddAttribute(8, ScopeId);

		builder.OpenElement(9, "div");
		builder.AddAttribute(10, "class", "car-gallery-wrapper");
		builder.AddAttribute(11, ScopeId);

		if (HeroSlide.SlideType == SlideType.Listing)
		{
			var listing = HeroSlide.Listing;

			builder.OpenElement(12, "a");
			// A null listing produces "/listing//".
			builder.AddAttribute(13, "href", $"/listing/{listing?.Public.LotNumber}/{listing?.Public.Slug}");
			builder.AddAttribute(14, "data-testid", "link-to-auction-in-the-swiper");
			builder.AddAttribute(15, ScopeId);

			// The image is chosen case-insensitively: first a "featured" tag, then an "exterior"
			// tag, then the first image. With no images, or a null listing, the result is null and
			// no Image component is rendered.
			var image = listing?.Public.Images.FirstOrDefault(i => i.Tags.Any(t => t.ToLower() == "featured"))
				?? listing?.Public.Images.FirstOrDefault(i => i.Tags.Any(t => t.ToLower() == "exterior"))
				?? listing?.Public.Images.FirstOrDefault();

			if (image != null)
			{
				builder.OpenComponent<Image>(16);
				builder.AddComponentParameter(17, "ClassName", "super-car-image");
				builder.AddComponentParameter(18, "Src", ImageUtility.GetScaledImage(image.Path, 3000, 3000, 80, ""));
				builder.AddComponentParameter(19, "Alt", "Super car");
				builder.AddComponentParameter(20, "Width", "1980");
				builder.AddComponentParameter(21, "Height", "630");
				builder.CloseComponent();
			}

			builder.OpenElement(22, "div");
			builder.AddAttribute(23, "class", "slider-fade");
			builder.AddAttribute(24, ScopeId);

			builder.OpenElement(25, "div");
			builder.AddAttribute(26, "class", "title");
			builder.AddAttribute(27, "data-testid", "swiper-wrapper-auction-title");
			builder.AddAttribute(28, ScopeId);

			// When listing is null, the lifted comparison null > 0 is false, so the year span is
			// skipped.
			if (listing?.Public.Year > 0)
			{
				builder.OpenElement(29, "span");
				builder.AddAttribute(30, "class", "year");
				builder.AddAttribute(31, "data-testid", "swiper-wrapper-year");
				builder.AddAttribute(32, ScopeId);
				builder.AddContent(33, (object)listing?.Public.Year);
				builder.CloseElement();
			}

			builder.OpenElement(34, "h2");
			builder.AddAttribute(35, "data-testid", "swiper-wrapper-title");
			builder.AddAttribute(36, ScopeId);
			builder.AddContent(37, listing?.Public.BrandName);
			builder.CloseElement();

			// Only an exact empty string hides the model span. A null ModelName or null listing
			// gives null != "", which is true, so an empty span is rendered. Whitespace is shown
			// as is.
			if (listing?.Public.ModelName != "")
			{
				builder.OpenElement(38, "span");
				builder.AddAttribute(39, "class", "model");
				builder.AddAttribute(40, "data-testid", "swiper-wrapper-subtitle");
				builder.AddAttribute(41, ScopeId);
				builder.AddContent(42, listing?.Public.ModelName);
				builder.CloseElement();
			}

			builder.CloseElement();
			builder.AddMarkupContent(43, "\n\t\t\t\t\t\t");

			builder.OpenElement(44, "div");
			builder.AddAttribute(45, "class", "base-button dark m-0");
			builder.AddAttribute(46, ScopeId);
			// Comparing against a null start time is false, so a missing listing shows "Bid Now".
			// Before the start time the text is "Preview".
			if (TimerService.Now < listing?.Public.Auction.StartTime)
				builder.AddContent(47, "Preview");
			else
				builder.AddContent(48, "Bid Now");
			builder.CloseElement();

			builder.CloseElement();
			builder.CloseElement();
		}
		else
		{
			builder.OpenElement(49, "a");
			builder.AddAttribute(50, "href", HeroSlide.ButtonUrl);
			builder.AddAttribute(51, "data-testid", "link-to-auction-in-the-swiper");
			builder.AddAttribute(52, ScopeId);

			// A generic slide uses the path of its first file reference. With no references the
			// path is empty and no image is rendered.
			var imagePath = HeroSlide.FileReferences.FirstOrDefault()?.Path ?? "";

			if (!string.IsNullOrWhiteSpace(imagePath))
			{
				builder.OpenComponent<Image>(53);
				builder.AddComponentParameter(54, "ClassName", "super-car-image");
				builder.AddComponentParameter(55, "Src", ImageUtility.GetScaledImage(imagePath, 3000, 3000, 80, ""));
				builder.AddComponentParameter(56, "Alt", "Super car");
				builder.AddComponentParameter(57, "Width", "1980");
				builder.AddComponentParameter(58, "Height", "630");
				builder.CloseComponent();
			}

			builder.OpenElement(59, "div");
			builder.AddAttribute(60, "class", "slider-fade");
			builder.AddAttribute(61, ScopeId);

			builder.OpenElement(62, "div");
			builder.AddAttribute(63, "class", "title");
			builder.AddAttribute(64, ScopeId);

			// Each text piece is emitted only when it is non-blank. The "year" and "model" classes
			// are reused so generic slides match the listing layout.
			if (!string.IsNullOrWhiteSpace(HeroSlide.TopSubtitle))
			{
				builder.OpenElement(65, "span");
				builder.AddAttribute(66, "class", "year");
				builder.AddAttribute(67, ScopeId);
				builder.AddContent(68, HeroSlide.TopSubtitle);
				builder.CloseElement();
			}

			if (!string.IsNullOrWhiteSpace(HeroSlide.Title))
			{
				builder.OpenElement(69, "h2");
				builder.AddAttribute(70, ScopeId);
				builder.AddContent(71, HeroSlide.Title);
				builder.CloseElement();
			}

			if (!string.IsNullOrWhiteSpace(HeroSlide.BottomSubtitle))
			{
				builder.OpenElement(72, "span");
				builder.AddAttribute(73, "class", "model");
				builder.AddAttribute(74, ScopeId);
				builder.AddContent(75, HeroSlide.BottomSubtitle);
				builder.CloseElement();
			}

			builder.CloseElement();

			// The generic slide's button appears only when ButtonText is non-blank. The listing
			// branch always shows a button.
			if (!string.IsNullOrWhiteSpace(HeroSlide.ButtonText))
			{
				builder.OpenElement(76, "div");
				builder.AddAttribute(77, "class", "base-button dark m-0");
				builder.AddAttribute(78, ScopeId);
				builder.AddContent(79, HeroSlide.ButtonText);
				builder.CloseElement();
			}

			builder.CloseElement();
			builder.CloseElement();
		}

		// These close the gallery wrapper, the content div and the outer slide div, in reverse
		// order of opening, for both branches.
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}
}
