using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Services;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Components.Auctions;
using Phoenix.Website.Frontend.Components.Banners;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Cars;
using Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Components.Modals;
using Phoenix.Website.Frontend.Components.Profile.Listings;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Bidding;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Exceptions;
using Phoenix.Website.Shared.Services;
using Phoenix.Website.Shared.Types;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Website.Frontend.Pages;

/// <summary>
/// The /auction routes are kept only to permanently redirect to the matching /listing URL in
/// OnInitialized. AuctionKey routes take priority over lot number and slug everywhere on this page.
/// </summary>
[Route("/listing/{LotNumber:int}/{Slug}")]
[Route("/listing/{AuctionKey}")]
[Route("/auction/{LotNumber:int}/{Slug}")] // Deprecated route for SEO
[Route("/auction/{AuctionKey}")] // Deprecated route for SEO
[Layout(typeof(AuctionPageLayout))]
public class AuctionDetailsPage : ComponentBase, IAsyncDisposable, IPageAssemblyMarker
{
	// Deprecated: here for backwards URL compatibility
	[Parameter] public int LotNumber { get; set; }
	
	[Parameter] public string AuctionKey { get; set; } = "";
	[Parameter] public string Slug { get; set; } = "";
	
	[Inject] IListingService ListingService { get; set; } = null!;
	[Inject] BiddingService BiddingService { get; set; } = null!;
	[Inject] IConnectionService ConnectionService { get; set; } = null!;
	[Inject] protected PersistentComponentState PersistentComponentState { get; set; } = null!;
	[Inject] protected StatusCodeService StatusCodeService { get; set; } = null!;
	[Inject] protected IRenderingContext RenderingContext { get; set; } = null!;
	[Inject] protected Phoenix.Base.Frontend.Services.Localizer Localizer { get; set; } = null!;
	[Inject] protected UserService UserService { get; set; } = null!;
	[Inject] protected TimerService TimerService { get; set; } = null!;
	[Inject] public IJSRuntime JSRuntime { get; set; } = null!;

	[Inject] NavigationManager NavManager { get; set; } = null!;

	PagedDto<ListingDto> Listings { get; set; } = new();
	ListingDto? Listing { get; set; }

	[Inject] MetaPixelService MetaPixelService { get; set; } = null!;
	[Inject] FavoritesService FavoritesService { get; set; } = null!;
	[Inject] ICommentService CommentService { get; set; } = null!;

	bool isLoading;
	bool wasConnectionBroken;
	bool isAuctionActive = true;
	bool isChecking;
	bool showNotifyModal;
	bool showShareModal;
	bool showSaveToWatchlistModal;
	bool wentLive;

	/// <summary>
	/// The number of other live listings shown in the Ending Soon column. The query asks for one
	/// more.
	/// </summary>
	int shownLiveAuctionsCount = 3;
	int expiredCount;

	int totalPreviousCount;
	int totalEndingCount;

	[Inject] protected NavigationManager NavigationManager { get; set; } = null!;
	[Inject] protected Phoenix.Website.Shared.ApplicationState ApplicationState { get; set; } = null!;
	[Inject] private GoogleAnalyticsService GoogleAnalyticsService { get; set; } = null!;

	PublicUserDto seller = new();

	SignDialog _signDialog = null!;
	PersistingComponentStateSubscription? subscription;

	/// <summary>
	/// This attribute goes on every element this page emits, so the isolated stylesheet's rules
	/// match them. It must equal the scope id generated for this component's CSS, or styling
	/// silently stops applying.
	/// </summary>
	const string CssScope = "b-1b01p1hsm2";

	static string LocalDate(DateTime time) => TimeUtility.FormatDate(time.ToLocalTime());

	static string LocalHour(DateTime time) => TimeUtility.FormatHour(time.ToLocalTime());

	/// <summary>
	/// Sequence numbers are fixed per source position and must stay unique and constant. Diffing
	/// relies on them, so never compute them or reuse one at another position. The page shows
	/// exactly one of four states, in this priority: loading, sign-in required, missing listing,
	/// listing.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if (isLoading)
		{
			builder.OpenElement(0, "section");
			builder.AddAttribute(1, "class", "auctions-container empty");
			builder.AddAttribute(2, CssScope);
			builder.OpenElement(3, "article");
			builder.AddAttribute(4, "class", "container");
			builder.AddAttribute(5, CssScope);
			builder.OpenComponent<EmptyListing>(6);
			builder.AddComponentParameter(7, "ClassName", "empty-row");
			builder.AddComponentParameter(8, "IsBusy", true);
			builder.AddComponentParameter(9, "Image", "/Assets/Icons/archive-tick-2.svg");
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
		}
		else if (shouldPromptUserSignIn)
		{
			builder.OpenElement(10, "section");
			builder.AddAttribute(11, "class", "auctions-container empty-listing");
			builder.AddAttribute(12, CssScope);
			builder.OpenElement(13, "article");
			builder.AddAttribute(14, "class", "container");
			builder.AddAttribute(15, CssScope);
			builder.OpenComponent<EmptyListing>(16);
			builder.AddComponentParameter(17, "ClassName", "empty-row");
			builder.AddComponentParameter(18, "Image", "/Assets/Icons/unavailable.svg");
			builder.AddComponentParameter(19, "Text", "You must be logged to see this listing.");
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
		}
		else if (Listing is null)
		{
			builder.OpenElement(20, "section");
			builder.AddAttribute(21, "class", "auctions-container empty-listing");
			builder.AddAttribute(22, CssScope);
			builder.OpenElement(23, "article");
			builder.AddAttribute(24, "class", "container");
			builder.AddAttribute(25, CssScope);
			builder.OpenComponent<EmptyListing>(26);
			builder.AddComponentParameter(27, "ClassName", "empty-row");
			builder.AddComponentParameter(28, "Image", "/Assets/Icons/unavailable.svg");
			builder.AddComponentParameter(29, "Text", "This listing does not exist");
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
		}
		else
		{
			var listing = Listing;
			var auction = listing.Public.Auction;
			var isLive = listing.IsLive(TimerService.Now);
			var isFavorite = FavoritesService.FavoriteListingIds.Contains(listing.Id);
			List<BidDto> bids = BiddingService.GetBids(listing.Id);
			// The same title wording is rebuilt for the analytics event in OnParametersSetAsync,
			// so change both together.
			var pageTitle = $"{listing.Public.Year} {listing.Public.BrandName} {listing.Public.ModelName} Auction on EVTAROCars";
			var pageDescription = $"Up for sale at EVTARO Cars is this {listing.Public.Year} {listing.Public.BrandName} {listing.Public.ModelName} here. Become a part of our global premium online auction community - sign up and join in to bid on this auction.";

			builder.OpenComponent<PageTitle>(30);
			builder.AddAttribute(31, "ChildContent", (RenderFragment)(title => title.AddContent(32, pageTitle)));
			builder.CloseComponent();

			builder.OpenComponent<HeadContent>(33);
			builder.AddAttribute(34, "ChildContent", (RenderFragment)(head =>
			{
				head.OpenElement(35, "meta");
				head.AddAttribute(36, "property", "og:title");
				head.AddAttribute(37, "content", pageTitle);
				head.AddAttribute(38, CssScope);
				head.CloseElement();
				head.AddMarkupContent(39, "\n\t\t");
				head.OpenElement(40, "meta");
				head.AddAttribute(41, "property", "og:description");
				head.AddAttribute(42, "content", pageDescription);
				head.AddAttribute(43, CssScope);
				head.CloseElement();
				head.AddMarkupContent(44, "\n\t\t");
				head.OpenElement(45, "meta");
				head.AddAttribute(46, "name", "description");
				head.AddAttribute(47, "content", pageDescription);
				head.AddAttribute(48, CssScope);
				head.CloseElement();
				head.AddMarkupContent(49, $"\n\t\t<meta property=\"og:site_name\" content=\"EVTARO Cars\" {CssScope}>\n\t\t");
				head.OpenElement(50, "meta");
				head.AddAttribute(51, "property", "og:url");
				head.AddAttribute(52, "content", NavigationManager.Uri);
				head.AddAttribute(53, CssScope);
				head.CloseElement();
				head.AddMarkupContent(54, $"\n\t\t<meta property=\"og:type\" content=\"website\" {CssScope}>");

				// Tag matching ignores case. If no image is tagged exterior, the og:image and
				// twitter:image tags are left out.
				var exteriorImage = listing.Public.Images.FirstOrDefault(image => image.Tags.Any(t => t.ToLower() == "exterior"));

				if (exteriorImage is not null)
				{
					var imageUrl = ImageUtility.GetScaledImage(exteriorImage.Path, 1500, 1500, 80, "");

					head.OpenElement(55, "meta");
					head.AddAttribute(56, "property", "og:image");
					head.AddAttribute(57, "content", imageUrl);
					head.AddAttribute(58, CssScope);
					head.CloseElement();
					head.AddMarkupContent(59, "\n\t\t\t");
					head.OpenElement(60, "meta");
					head.AddAttribute(61, "property", "twitter:image");
					head.AddAttribute(62, "content", imageUrl);
					head.AddAttribute(63, CssScope);
					head.CloseElement();
				}

				head.OpenElement(64, "link");
				head.AddAttribute(65, "href", NavigationManager.Uri);
				head.AddAttribute(66, "rel", "canonical");
				head.AddAttribute(67, CssScope);
				head.CloseElement();
			}));
			builder.CloseComponent();

			// Status banners
			builder.OpenElement(68, "div");
			builder.AddAttribute(69, "class", "container");
			builder.AddAttribute(70, CssScope);

			// Scheduling and review banners appear only to the owner while the auction is Ongoing.
			// Other statuses show a banner to everyone.
			if (auction.Status == ListingAuctionStatus.Ongoing)
			{
				if (listing.OwnerUserProfileId == UserService.User?.Id)
				{
					if (listing.Catalog.PreparationStatus == ListingPreparationStatus.Approved)
					{
						// DateTime.MaxValue means the time is not set yet. The checks run in
						// order: preview unset, before preview, start unset, before start. At most
						// one banner shows.
						if (auction.PreviewTime == DateTime.MaxValue)
						{
							builder.OpenElement(71, "div");
							builder.AddAttribute(72, "class", "approved");
							builder.AddAttribute(73, CssScope);
							builder.OpenComponent<NotifyBanner>(74);
							builder.AddComponentParameter(75, "Title", "Approved");
							builder.AddComponentParameter(76, "Description", "You have approved this listing. It will be scheduled soon.");
							builder.CloseComponent();
							builder.CloseElement();
						}
						else if (TimerService.Now < auction.PreviewTime)
						{
							builder.OpenElement(77, "div");
							builder.AddAttribute(78, "class", "scheduled-preview");
							builder.AddAttribute(79, CssScope);
							builder.OpenComponent<NotifyAuctionBanner>(80);
							builder.AddComponentParameter(81, "Title", "Scheduled");
							builder.AddComponentParameter(82, "Description", "Listing is scheduled for preview on " + LocalDate(auction.PreviewTime) + ".");
							builder.AddComponentParameter(83, "HourText", LocalHour(auction.PreviewTime));
							builder.CloseComponent();
							builder.CloseElement();
						}
						else if (auction.StartTime == DateTime.MaxValue)
						{
							builder.OpenElement(84, "div");
							builder.AddAttribute(85, "class", "in-preview");
							builder.AddAttribute(86, CssScope);
							builder.OpenComponent<NotifyBanner>(87);
							builder.AddComponentParameter(88, "Title", "Preview Mode");
							builder.AddComponentParameter(89, "Description", "Listing is in preview, but does not have a go live date set yet.");
							builder.CloseComponent();
							builder.CloseElement();
						}
						else if (TimerService.Now < auction.StartTime)
						{
							builder.OpenElement(90, "div");
							builder.AddAttribute(91, "class", "scheduled-live");
							builder.AddAttribute(92, CssScope);
							builder.OpenComponent<NotifyAuctionBanner>(93);
							builder.AddComponentParameter(94, "Title", "Scheduled");
							builder.AddComponentParameter(95, "Description", "Listing is scheduled to go live on " + LocalDate(auction.StartTime) + ".");
							builder.AddComponentParameter(96, "HourText", LocalHour(auction.StartTime));
							builder.CloseComponent();
							builder.CloseElement();
						}
					}
					else if (listing.Catalog.PreparationStatus == ListingPreparationStatus.InReview)
					{
						builder.OpenComponent<ReviewAndApproveBanner>(97);
						builder.AddComponentParameter(98, "AuctionKey", listing.AuctionKey);
						builder.AddComponentParameter(99, "OnApproved", EventCallback.Factory.Create(this, HandleApprove));
						builder.CloseComponent();
					}
					else if (listing.Catalog.PreparationStatus == ListingPreparationStatus.Unapproved)
					{
						builder.OpenElement(100, "div");
						builder.AddAttribute(101, "class", "changes-requested");
						builder.AddAttribute(102, CssScope);
						builder.OpenComponent<NotifyBanner>(103);
						builder.AddComponentParameter(104, "Title", "Changes requested");
						builder.AddComponentParameter(105, "Description", "You have requested changes to your listing. We will get back to you soon.");
						builder.CloseComponent();
						builder.CloseElement();
					}
				}
			}
			else if (auction.Status == ListingAuctionStatus.Sold)
			{
				builder.OpenElement(106, "div");
				builder.AddAttribute(107, "class", "sold");
				builder.AddAttribute(108, "data-testid", "sold-banner");
				builder.AddAttribute(109, CssScope);
				builder.OpenComponent<NotifyAuctionBanner>(110);
				builder.AddComponentParameter(111, "Title", "Sold");
				builder.AddComponentParameter(112, "Description",
					"This auction was sold for " + CurrencyUtility.FormatCurrency(listing.Public.Cache.HighestBid, auction.CurrencyCode) +
					" and finished on: " + LocalDate(auction.ActualEndTime));
				builder.AddComponentParameter(113, "HourText", LocalHour(auction.ActualEndTime));
				builder.CloseComponent();
				builder.CloseElement();
			}
			else if (auction.Status == ListingAuctionStatus.SoldPrivately)
			{
				builder.OpenElement(114, "div");
				builder.AddAttribute(115, "class", "sold");
				builder.AddAttribute(116, "data-testid", "sold-privately-banner");
				builder.AddAttribute(117, CssScope);

				// A sale price of zero means no price was recorded, so the banner omits the
				// amount.
				if (auction.SalePrice == 0m)
				{
					builder.OpenComponent<NotifyAuctionBanner>(118);
					builder.AddComponentParameter(119, "Title", "Sold");
					builder.AddComponentParameter(120, "Description", "This lot was sold privately after the auction finished on: " + LocalDate(auction.ActualEndTime));
					builder.AddComponentParameter(121, "HourText", LocalHour(auction.ActualEndTime));
					builder.CloseComponent();
				}
				else
				{
					builder.OpenComponent<NotifyAuctionBanner>(122);
					builder.AddComponentParameter(123, "Title", "Sold");
					builder.AddComponentParameter(124, "Description",
						"This auction was sold privately for " + CurrencyUtility.FormatCurrency(auction.SalePrice, auction.CurrencyCode) +
						" after it finished on: " + LocalDate(auction.ActualEndTime));
					builder.AddComponentParameter(125, "HourText", LocalHour(auction.ActualEndTime));
					builder.CloseComponent();
				}

				builder.CloseElement();
			}
			else if (auction.Status == ListingAuctionStatus.Finished)
			{
				builder.OpenElement(126, "div");
				builder.AddAttribute(127, "class", "finished");
				builder.AddAttribute(128, "data-testid", "finished-banner");
				builder.AddAttribute(129, CssScope);
				builder.OpenComponent<NotifyAuctionBanner>(130);
				builder.AddComponentParameter(131, "Title", "Finished");
				builder.AddComponentParameter(132, "Description", "This auction concluded on: " + LocalDate(auction.ActualEndTime));
				builder.AddComponentParameter(133, "HourText", LocalHour(auction.ActualEndTime));
				builder.CloseComponent();
				builder.CloseElement();
			}
			else if (auction.Status is ListingAuctionStatus.Withdrawn or ListingAuctionStatus.Cancelled)
			{
				builder.OpenElement(134, "div");
				builder.AddAttribute(135, "class", "withdrawn");
				builder.AddAttribute(136, "data-testid", "withdrawn-banner");
				builder.AddAttribute(137, CssScope);
				builder.OpenComponent<NotifyBanner>(138);
				builder.AddComponentParameter(139, "ToggleTitle", "Withdrawn");
				builder.AddComponentParameter(140, "Description", "This auction has been withdrawn.");
				builder.CloseComponent();
				builder.CloseElement();
			}
			else if (auction.Status == ListingAuctionStatus.NoReserve)
			{
				builder.OpenElement(141, "div");
				builder.AddAttribute(142, "class", "finished");
				builder.AddAttribute(143, "data-testid", "available-now-banner");
				builder.AddAttribute(144, CssScope);
				builder.OpenComponent<NotifyAuctionBanner>(145);
				builder.AddComponentParameter(146, "Title", "Available Now");
				builder.AddComponentParameter(147, "Description", "For a limited time, this vehicle is available for sale");
				builder.CloseComponent();
				builder.CloseElement();
			}

			builder.CloseElement();

			// Title row
			var showsAuctionHead = listing.IsLive(TimerService.Now) || isChecking || auction.Status == ListingAuctionStatus.NoReserve;
			// IsConnected can be null. Only an explicit false marks the page as disconnected.
			var noConnectionClass = ConnectionService.IsConnected == false ? "no-connection" : "";

			builder.OpenElement(148, "div");
			builder.AddAttribute(149, "class", "container car-name-wrapper " + (showsAuctionHead ? "" : "auction-head preview-head") + " " + noConnectionClass);
			builder.AddAttribute(150, CssScope);
			builder.OpenElement(151, "div");
			builder.AddAttribute(152, "class", "row gx-3");
			builder.AddAttribute(153, CssScope);
			builder.OpenElement(154, "div");
			builder.AddAttribute(155, "class", (showsAuctionHead ? "col-12" : "col-12 col-md-7") + " col-lg-9");
			builder.AddAttribute(156, CssScope);
			builder.OpenElement(157, "div");
			builder.AddAttribute(158, "class", "car-name");
			builder.AddAttribute(159, CssScope);
			builder.OpenElement(160, "div");
			builder.AddAttribute(161, "class", "title justify-content-between w-100 w-xl-75");
			builder.AddAttribute(162, CssScope);
			builder.OpenElement(163, "div");
			builder.AddAttribute(164, "class", "d-flex flex-row gap-4 align-items-center");
			builder.AddAttribute(165, CssScope);
			builder.OpenElement(166, "h1");
			builder.AddAttribute(167, "data-testid", "auction-title");
			builder.AddAttribute(168, CssScope);
			builder.OpenElement(169, "span");
			builder.AddAttribute(170, CssScope);
			builder.AddContent(171, listing.Public.Year);
			builder.CloseElement();
			builder.AddMarkupContent(172, "\n\t\t\t\t\t\t\t\t");
			builder.AddContent(173, listing.Public.BrandName);
			builder.AddMarkupContent(174, "\n\t\t\t\t\t\t\t\t");
			builder.OpenElement(175, "span");
			builder.AddAttribute(176, CssScope);
			builder.AddContent(177, listing.Public.ModelName);
			builder.CloseElement();
			builder.CloseElement();

			if (auction.Status != ListingAuctionStatus.NoReserve)
			{
				builder.OpenComponent<ReserveBadge>(178);
				builder.AddComponentParameter(179, "Listing", listing);
				builder.CloseComponent();
			}

			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();

			if (!showsAuctionHead)
			{
				builder.OpenElement(180, "div");
				builder.AddAttribute(181, "class", "col-12 col-md-5 col-lg-3 mt-auto mb-3 mb-md-0");
				builder.AddAttribute(182, CssScope);
				builder.OpenElement(183, "div");
				builder.AddAttribute(184, "class", "d-flex align-items-center gap-3 buttons-wrapper");
				builder.AddAttribute(185, CssScope);

				if (isFavorite)
				{
					builder.OpenComponent<Button>(186);
					builder.AddComponentParameter(187, "TestId", "remove-from-favorites-from-open-auction-button");
					builder.AddComponentParameter(188, "ClassName", "watch selected flex-1");
					builder.AddComponentParameter(189, "Image", "/Assets/Icons/heart-favorite.svg");
					builder.AddComponentParameter(190, "Text", "Watching");
					builder.AddComponentParameter(191, "OnClick", EventCallback.Factory.Create(this, RemoveFromFavoritesAsync));
					builder.CloseComponent();
				}
				else
				{
					builder.OpenComponent<Button>(192);
					builder.AddComponentParameter(193, "TestId", "add-to-favorites-from-open-auction-button");
					builder.AddComponentParameter(194, "ClassName", "watch flex-1");
					builder.AddComponentParameter(195, "Image", "/Assets/Icons/heart-black.svg");
					builder.AddComponentParameter(196, "Text", "Watch");
					builder.AddComponentParameter(197, "OnClick", EventCallback.Factory.Create(this, AddToFavoritesAsync));
					builder.CloseComponent();
				}

				builder.OpenComponent<Button>(198);
				builder.AddComponentParameter(199, "ClassName", "watch flex-1");
				builder.AddComponentParameter(200, "Text", "Share");
				builder.AddComponentParameter(201, "Image", "/Assets/Icons/share-icon.svg");
				builder.AddComponentParameter(202, "OnClick", EventCallback.Factory.Create(this, HandleShareAsync));
				builder.CloseComponent();
				builder.CloseElement();
				builder.CloseElement();
			}

			builder.CloseElement();
			builder.CloseElement();

			// Live auction header
			if (showsAuctionHead)
			{
				builder.OpenElement(203, "header");
				builder.AddAttribute(204, "id", "auctionHead");
				builder.AddAttribute(205, "class", "auction-head " + noConnectionClass);
				builder.AddAttribute(206, CssScope);
				builder.OpenComponent<CarAuctionDetailsHeader>(207);
				builder.AddComponentParameter(208, "NoReserve", true);
				builder.AddComponentParameter(209, "Model", listing.Public.Title);
				builder.AddComponentParameter(210, "BadgeText", "No reserve");
				builder.AddComponentParameter(211, "IsChecking", isChecking);
				builder.AddComponentParameter(212, "Description", listing.Public.Description);
				builder.AddComponentParameter(213, "Distance", listing.Public.Usage.Value);
				builder.AddComponentParameter(214, "DistanceUnit", listing.Public.Usage.Unit.ToString());
				builder.AddComponentParameter(215, "Transmission", listing.Public.TransaxleModel);
				builder.AddComponentParameter(216, "PowerHp", listing.Public.Power);
				builder.AddComponentParameter(217, "Listing", listing);
				builder.CloseComponent();
				builder.AddMarkupContent(218, "\n\t\t\t");
				builder.OpenElement(219, "div");
				builder.AddAttribute(220, "class", "container");
				builder.AddAttribute(221, CssScope);
				builder.OpenElement(222, "div");
				builder.AddAttribute(223, "class", "row gx-3");
				builder.AddAttribute(224, CssScope);
				builder.OpenElement(225, "div");
				builder.AddAttribute(226, "class", "col-12 col-lg-9");
				builder.AddAttribute(227, CssScope);
				builder.OpenComponent<ProgressLine>(228);
				builder.AddComponentParameter(229, "EndTime", auction.ActualEndTime);
				builder.AddComponentParameter(230, "TestId", "time-line");
				builder.CloseComponent();
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
			}

			// Details
			builder.OpenElement(231, "section");
			builder.AddAttribute(232, "class", "auctions-container border-top-0 mt-md-3");
			builder.AddAttribute(233, CssScope);
			builder.OpenElement(234, "article");
			builder.AddAttribute(235, "class", "container");
			builder.AddAttribute(236, CssScope);
			builder.OpenElement(237, "div");
			builder.AddAttribute(238, "class", "row justify-content-center auction-details-container");
			builder.AddAttribute(239, CssScope);
			builder.OpenElement(240, "div");
			builder.AddAttribute(241, "class", "col-12 p-0");
			builder.AddAttribute(242, CssScope);
			builder.OpenComponent<CarAuctionDetailsGallery>(243);
			builder.AddComponentParameter(244, "Listing", listing);
			builder.AddComponentParameter(245, "IsContactSellerEnabled", ApplicationState.SocialConfiguration.IsContactingSellerEnabled);
			builder.CloseComponent();
			builder.CloseElement();
			builder.AddMarkupContent(246, "\n\t\t\t\t");
			builder.OpenElement(247, "div");
			builder.AddAttribute(248, "class", "col-12 col-lg-9 info");
			builder.AddAttribute(249, CssScope);
			builder.OpenElement(250, "div");
			builder.AddAttribute(251, "class", "row");
			builder.AddAttribute(252, CssScope);

			var commentCount = CommentService.Comments.Count;

			if (commentCount > 0 || bids.Count > 0)
			{
				builder.OpenElement(253, "div");
				builder.AddAttribute(254, "class", "col-12 d-block d-md-none px-2");
				builder.AddAttribute(255, CssScope);

				// The counts summary is hidden once the auction is Finished or Sold, even when
				// comments or bids exist.
				if (auction.Status is not (ListingAuctionStatus.Finished or ListingAuctionStatus.Sold))
				{
					builder.OpenElement(256, "div");
					builder.AddAttribute(257, "class", "actions-summary");
					builder.AddAttribute(258, CssScope);
					builder.OpenElement(259, "div");
					builder.AddAttribute(260, "class", "wrapper");
					builder.AddAttribute(261, CssScope);

					if (commentCount > 0)
					{
						builder.OpenComponent<ImageWithText>(262);
						builder.AddComponentParameter(263, "Style", "cursor:pointer");
						builder.AddComponentParameter(264, "ClassName", "simple-inline sub-opacity");
						builder.AddComponentParameter(265, "TestId", "comments-count-wrapper-in-header");
						builder.AddComponentParameter(266, "Text", CommentService.GetCommentCount().ToString());
						builder.AddComponentParameter(267, "Image", "/Assets/Icons/arrow-up.svg");
						builder.AddComponentParameter(268, "SubText", commentCount == 1 ? "Comment" : "Comments");
						builder.AddComponentParameter(269, "OnClick", EventCallback.Factory.Create(this, ScrollToComments));
						builder.CloseComponent();
					}

					if (commentCount > 0 && bids.Count > 0)
					{
						builder.AddMarkupContent(270, $"<div class=\"vertical-line\" {CssScope}></div>");
					}

					if (bids.Count > 0)
					{
						builder.OpenComponent<ImageWithText>(271);
						builder.AddComponentParameter(272, "Style", "cursor:pointer");
						builder.AddComponentParameter(273, "ClassName", "simple-inline sub-opacity");
						builder.AddComponentParameter(274, "TestId", "bids-count-wrapper-in-header");
						builder.AddComponentParameter(275, "Text", bids.Count.ToString());
						builder.AddComponentParameter(276, "Image", "/Assets/Icons/arrow-up.svg");
						builder.AddComponentParameter(277, "SubText", bids.Count == 1 ? "Bid" : "Bids");
						builder.AddComponentParameter(278, "OnClick", EventCallback.Factory.Create(this, ScrollToBids));
						builder.CloseComponent();
					}

					builder.CloseElement();
					builder.CloseElement();
				}

				builder.CloseElement();
			}

			builder.OpenElement(279, "div");
			builder.AddAttribute(280, "class", "col-12");
			builder.AddAttribute(281, CssScope);
			builder.OpenElement(282, "div");
			builder.AddAttribute(283, "class", "car-info-container");
			builder.AddAttribute(284, CssScope);
			builder.AddMarkupContent(285, $"<h2 class=\"heading-2\" {CssScope}>Highlights</h2>\n\t\t\t\t\t\t\t\t");
			builder.OpenElement(286, "ul");
			builder.AddAttribute(287, "class", "cat-info-wrapper");
			builder.AddAttribute(288, CssScope);

			foreach (var highlight in listing.Public.Highlights)
			{
				builder.OpenElement(289, "li");
				builder.AddAttribute(290, CssScope);
				builder.AddContent(291, highlight);
				builder.CloseElement();
			}

			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(292, "\n\t\t\t\t\t");
			builder.OpenComponent<TechnicalData>(293);
			builder.AddComponentParameter(294, "Listing", listing);
			builder.AddComponentParameter(295, "Seller", seller);
			builder.CloseComponent();
			builder.AddMarkupContent(296, "\n\t\t\t\t\t");
			builder.OpenComponent<FeaturesAndEquipment>(297);
			builder.AddComponentParameter(298, "Listing", listing);
			builder.CloseComponent();
			builder.AddMarkupContent(299, "\n\t\t\t\t\t");
			builder.OpenComponent<AdditionalItemsIncluded>(300);
			builder.AddComponentParameter(301, "IncludedItems", listing.Public.AdditionalItems);
			builder.CloseComponent();
			builder.AddMarkupContent(302, "\n\t\t\t\t\t");
			builder.OpenComponent<CarDescription>(303);
			builder.AddComponentParameter(304, "Text", listing.Public.Description);
			builder.CloseComponent();

			// The bids panel needs preview, start and end all set. If any is still
			// DateTime.MaxValue, neither bids nor comments are rendered.
			if (auction.PreviewTime < DateTime.MaxValue && auction.StartTime < DateTime.MaxValue && auction.ActualEndTime < DateTime.MaxValue)
			{
				builder.OpenComponent<AuctionBidsPanel>(305);
				builder.AddComponentParameter(306, "TestId", "bid-info-wrapper");
				builder.AddComponentParameter(307, "Listing", listing);
				builder.AddComponentParameter(308, "IsChecking", isChecking);
				builder.AddComponentParameter(309, "OnAddToWatchlistClicked", EventCallback.Factory.Create(this, OpenSaveToWatchlistModal));
				builder.AddComponentParameter(310, "Seller", seller);
				builder.CloseComponent();

				// Comments are shown while live and after Sold, Withdrawn or Cancelled. They are
				// not shown after Finished, SoldPrivately or NoReserve.
				var showsComments = isLive ||
					auction.Status is ListingAuctionStatus.Sold or ListingAuctionStatus.Withdrawn or ListingAuctionStatus.Cancelled;

				if (showsComments)
				{
					builder.OpenComponent<QuestionsAndComments>(311);
					builder.AddComponentParameter(312, "Listing", listing);
					builder.AddComponentParameter(313, "ListingId", listing.Id);
					builder.AddComponentParameter(314, "IsCommentingEnabled", ApplicationState.SocialConfiguration.IsCommentingEnabled);
					builder.AddComponentParameter(315, "SellerId", listing.OwnerUserProfileId);
					builder.CloseComponent();
				}
			}

			builder.CloseElement();
			builder.AddMarkupContent(316, "\n\n\t\t\t\t");

			// Ending soon
			builder.OpenElement(317, "div");
			builder.AddAttribute(318, "class", "col-12 col-lg-3 ending-soon-cars");
			builder.AddAttribute(319, "data-testid", "vertical-ending-soon-wrapper");
			builder.AddAttribute(320, CssScope);

			if (Listings.Items.Count != 0)
			{
				builder.OpenElement(321, "div");
				builder.AddAttribute(322, "class", "auctions-row ending-soon-wrapper");
				builder.AddAttribute(323, CssScope);
				builder.AddMarkupContent(324, $"<div class=\"header\" {CssScope}><h2 class=\"heading-2\" {CssScope}>Ending Soon</h2></div>\n\t\t\t\t\t\t\t");
				builder.OpenComponent<AuctionsList>(325);
				builder.AddAttribute(326, "ChildContent", (RenderFragment)(list =>
				{
					foreach (var item in Listings.Items)
					{
						if (item.Public.Auction.ActualEndTime >= TimerService.Now)
						{
							list.OpenComponent<CarItem>(327);
							list.AddComponentParameter(328, "Listing", item);
							list.AddComponentParameter(329, "TestId", "ending-soon-in-vertical-wrapper");
							list.CloseComponent();
						}
						else
						{
							list.OpenComponent<CarItem>(330);
							list.AddComponentParameter(331, "Listing", item);
							list.AddComponentParameter(332, "TestId", "ending-soon-in-vertical-wrapper");
							list.CloseComponent();
						}
					}
				}));
				builder.CloseComponent();

				if (Listings.Items.Count < totalEndingCount)
				{
					builder.OpenElement(333, "div");
					builder.AddAttribute(334, "class", "button-wrapper");
					builder.AddAttribute(335, CssScope);
					builder.OpenComponent<NavLink>(336);
					builder.AddComponentParameter(337, "href", "/listing");
					builder.AddAttribute(338, "ChildContent", (RenderFragment)(link =>
					{
						link.OpenComponent<Button>(339);
						link.AddComponentParameter(340, "ClassName", "dark mt-4 mt-sm-5");
						link.AddComponentParameter(341, "Image", "/Assets/Icons/task-square.svg");
						link.AddComponentParameter(342, "Text", $"View all {totalEndingCount} auctions");
						link.AddComponentParameter(343, "OnClick", EventCallback.Factory.Create(this, () => NavigationManager.NavigateTo("/listing")));
						link.CloseComponent();
					}));
					builder.CloseComponent();
					builder.CloseElement();
				}

				builder.CloseElement();
			}

			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		// These dialogs render in every state. That way _signDialog and _shareDialog are captured
		// even when no listing loaded, and OnAfterRenderAsync and the share button rely on this.
		builder.OpenComponent<SignDialog>(344);
		builder.AddComponentReferenceCapture(345, dialog => _signDialog = (SignDialog)dialog);
		builder.CloseComponent();
		builder.AddMarkupContent(346, "\n");
		builder.OpenComponent<SeoSchema>(347);
		builder.AddComponentParameter(348, "Listing", Listing);
		builder.CloseComponent();
		builder.AddMarkupContent(349, "\n");
		builder.OpenComponent<ShareDialog>(350);
		builder.AddComponentReferenceCapture(351, dialog => _shareDialog = (ShareDialog)dialog);
		builder.CloseComponent();
	}

	protected override void OnInitialized()
	{
		// Redirects only while an HTTP context exists, i.e. during server rendering. The redirect
		// is permanent (301). Returning here skips every subscription below. DisposeAsync then
		// only removes handlers that were never added, which is harmless.
		if (RenderingContext.HttpContextAccessor is not null && new Uri(NavigationManager.Uri).AbsolutePath.ToLower().StartsWith("/auction/"))
		{
			StringBuilder urlBuilder = new("/listing/");
			
			if (!string.IsNullOrWhiteSpace(AuctionKey))
			{
				urlBuilder.Append(AuctionKey);
			}
			else
			{
				urlBuilder.Append($"{LotNumber}/{Slug}");
			}
			
			RenderingContext.HttpContextAccessor.HttpContext!.Response.Redirect(urlBuilder.ToString(), true);
			return;
		}
		
		// Lets the listing fetched during prerendering be handed to the interactive render. The
		// second render then reads it instead of calling the service again.
		subscription = PersistentComponentState.RegisterOnPersisting(PersistAsync);

		// Every handler added here is removed in DisposeAsync. Keep both lists in step, or the
		// scoped services keep this page alive and re-render it after disposal.
		ListingService.OnViewCountUpdate += ListingService_OnViewCountUpdate;
		ConnectionService.OnIsConnectedChange += ConnectionService_OnIsConnectedChange;
		ConnectionService.OnForcedReconnect += ConnectionService_OnForcedReconnect;
		TimerService.OnTick += HandeTimerTick;
		FavoritesService.OnChange += HandleFavoriteChanged;
		ListingService.OnListingUpdate += HandleListingUpdate;
		BiddingService.OnAuctionExtend += HandleAuctionExtension;
		BiddingService.OnBidsChange += BiddingService_OnBidsChange;
		UserService.OnUserChanged += UserService_OnUserChanged;
	}

	/// <summary>
	/// -1 marks bids not yet loaded, so the first load is logged without playing the bid sound.
	/// </summary>
	int lastBidCount = -1;

	void BiddingService_OnBidsChange()
	{
		if (Listing is null)
		{
			return;
		}

		StateHasChanged();

		var count = BiddingService.GetBids(Listing.Id).Count;

		// The sound plays only when the count exceeds the highest count seen. For example, after 5
		// bids drop to 3, the next ring happens at 6.
		if (lastBidCount < count)
		{
			if (lastBidCount == -1)
			{
				Console.WriteLine("Loaded bids.");
			}
			else
			{
				Console.WriteLine("New bid detected: " + count);
				JSRuntime.InvokeVoidAsync("Interop.Audio.Play", "/Assets/Audio/bid-ring.wav").AndForget();
			}

			lastBidCount = count;
		}
	}

	void UserService_OnUserChanged()
	{
		LoadCommentsAsync().AndForget();
	}

	/// <summary>
	/// The listing must load first, because the seller, the related listings and the comments all
	/// read Listing. The last two then load concurrently.
	/// </summary>
	protected override async Task OnParametersSetAsync()
	{
		await LoadListingInfoAsync();
		
		seller = new PublicUserDto
		{
			Username = Listing?.Public.Cache.OwnerUsername ?? ""
		};

		await Task.WhenAll(
			LoadListingsAsync(),
			LoadCommentsAsync()
		);
		
		// The null-conditional fields let the event still be sent when the listing is missing or
		// sign-in is required.
		MetaPixelService.Track(
			eventName: "ViewContent", new {
			contentIds = new[] { Listing?.Public.LotNumber.ToString() },
			contentName = Listing?.Public.Title,
			contentType = Listing?.Public.Auction.Status.ToString(),
			currency = Listing?.Public.Auction.CurrencyCode.ToString(),
			endTime = Listing?.Public.Auction.ActualEndTime,
			value = Listing?.Public.Cache.HighestBid,
			numComments = Listing?.Public.Cache.CommentCount,
			numBids = Listing?.Public.Cache.BidCount,
			userId = UserService.User?.ExternalId });

		GoogleAnalyticsService.Track("view_auction",
			new
			{
				auction_title = $"{Listing?.Public.Year} {Listing?.Public.BrandName} {Listing?.Public.ModelName} Auction on EVTAROCars",
				url = NavigationManager.Uri
			});
	}

	protected override void OnAfterRender(bool firstRender)
	{
		if (Listing is not null)
		{
			if (Listing.IsLive(TimerService.Now) || isChecking || Listing.Public.Auction.Status == ListingAuctionStatus.NoReserve)
			{
				JSRuntime.InvokeVoidAsync("Interop.RemoveClass", "auctionHead", "none-border").AndForget();
				JSRuntime.InvokeVoidAsync("Interop.AddClass", "sidebar", "none-shadow").AndForget();
				return;
			}

			if (!Listing.IsLive(TimerService.Now) && !isChecking && Listing.Public.Auction.Status != ListingAuctionStatus.NoReserve)
			{
				JSRuntime.InvokeVoidAsync("Interop.RemoveClass", "auctionHead", "none-border").AndForget();
				JSRuntime.InvokeVoidAsync("Interop.AddClass", "sidebar", "none-shadow").AndForget();
				return;
			}
		}
		else
		{
			JSRuntime.InvokeVoidAsync("Interop.RemoveClass", "sidebar", "none-shadow").AndForget();
			JSRuntime.InvokeVoidAsync("Interop.AddClass", "auctionHead", "none-border").AndForget();
		}
	}

	/// <summary>
	/// Handlers are removed before the room call, so no event reaches this page mid-teardown.
	/// Errors from the final hub call are swallowed, so disposal always completes.
	/// </summary>
	public async ValueTask DisposeAsync()
	{
		subscription?.Dispose();
		ConnectionService.OnIsConnectedChange -= ConnectionService_OnIsConnectedChange;
		ConnectionService.OnForcedReconnect -= ConnectionService_OnForcedReconnect;
		ListingService.OnViewCountUpdate -= ListingService_OnViewCountUpdate;
		BiddingService.OnAuctionExtend -= HandleAuctionExtension;
		TimerService.OnTick -= HandeTimerTick;
		FavoritesService.OnChange -= HandleFavoriteChanged;
		ListingService.OnListingUpdate -= HandleListingUpdate;
		UserService.OnUserChanged -= UserService_OnUserChanged;
		BiddingService.OnBidsChange -= BiddingService_OnBidsChange;

		if (Listing is not null)
		{
			if (ConnectionService.IsConnected is true)
			{
				try
				{
					await ConnectionService.InvokeAsync("SetListingRoomAsync", 0);
				}
				catch (Exception)
				{
					// ignored
				}
			}
		}
	}

	/// <summary>
	/// Updates for other listings are ignored. A null HighestBid leaves all bid fields unchanged.
	/// Start and end times are applied only when both are present.
	/// </summary>
	void HandleListingUpdate(ListingRtm update)
	{
		if (update.ListingId != Listing?.Id)
		{
			return;
		}

		//UPDATING BIDS
		if (update.HighestBid is not null)
		{
			Listing.Public.Cache.HighestBid = update.HighestBid.Value;
			Listing.Public.Cache.HighestBidderUsername = update.HighestBidderUsername ?? "";
			Listing.Public.Cache.HighestBidderAvatarPath = update.HighestBidderAvatarPath ?? "";
			Listing.Public.Cache.HighestBidderUserProfileId = update.HighestBidderUserProfileId ?? 0;
		}

		if (update.StartTime is not null)
		{
			if (update.ActualEndTime is not null)
			{
				Listing.Public.Auction.StartTime = update.StartTime.Value;
				Listing.Public.Auction.ActualEndTime = update.ActualEndTime.Value;
			}
		}

		StateHasChanged();
	}

	/// <summary>
	/// The keys "Listing" and "Listings" must match the TryTakeFromJson calls in
	/// LoadListingInfoAsync and LoadListingsAsync.
	/// </summary>
	async Task PersistAsync()
	{
		PersistentComponentState.PersistAsJson("Listing", Listing);
		PersistentComponentState.PersistAsJson("Listings", Listings.Items);
	}

	bool shouldPromptUserSignIn;
	
	/// <summary>
	/// If the user signs in through the dialog, the listing is fetched again. The persisted entry
	/// was already taken on the first load, so this call goes to the service. The flag is cleared
	/// afterwards so the dialog opens only once.
	/// </summary>
	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if (shouldPromptUserSignIn)
		{
			// Ensure we have at least one render before showing dialog
			await _signDialog.ShowAsync();

			if (UserService.User is not null)
			{
				await LoadListingInfoAsync(forceReload: false);
			}

			shouldPromptUserSignIn = false;
		}
	}

	/// <summary>
	/// Persisted prerender state is used unless forceReload is set. A persisted null still triggers
	/// a fetch, but without the loading placeholder. A sign-in failure sets 403 and a missing
	/// listing sets 404. Both return before joining the listing room or loading bids.
	/// </summary>
	async Task LoadListingInfoAsync(bool forceReload = false)
	{
		ListingDto? listing;
		
		if (forceReload || !PersistentComponentState.TryTakeFromJson("Listing", out listing))
		{
			isLoading = true;

			if (!string.IsNullOrEmpty(AuctionKey))
			{
				var result = await ListingService.GetByAuctionKeyAsync(AuctionKey);
				listing = result.Value;

				shouldPromptUserSignIn = result.Exception is UserNotSignedInException;
			}
			else
			{
				// Deprecated: for backwards compatibility
				var result = await ListingService.GetByLotNumberAndSlugAsync(LotNumber, Slug);
				listing = result.Value;
				
				shouldPromptUserSignIn = result.Exception is UserNotSignedInException;
			}
		}
		else if (listing is null)
		{
			if (!string.IsNullOrEmpty(AuctionKey))
			{
				var keyResult = await ListingService.GetByAuctionKeyAsync(AuctionKey);
				listing = keyResult.Value;

				shouldPromptUserSignIn = keyResult.Exception is UserNotSignedInException;
			}
			else
			{
				var result = await ListingService.GetByLotNumberAndSlugAsync(LotNumber, Slug);
				listing = result.Value;
				
				shouldPromptUserSignIn = result.Exception is UserNotSignedInException;
			}
		}
		
		// Assigned before the checks below, so the render reflects this result even when it is
		// null.
		Listing = listing;

		if (shouldPromptUserSignIn)
		{
			// isLoading is reset so the sign-in message renders instead of the busy placeholder.
			RenderingContext.ResponseStatusCode = 403;
			isLoading = false;
			return;
		}

		if (Listing is null)
		{
			RenderingContext.ResponseStatusCode = 404;
			isLoading = false;
			StateHasChanged();
			return;
		}

		if (ConnectionService.IsConnected is true)
		{
			// Fire-and-forget, so loading does not wait for the hub to join the listing room.
			ConnectionService.InvokeAsync("SetListingRoomAsync", listing?.Id).AndForget();
		}

		// Bids are not loaded while prerendering or while the listing is still coming soon.
		// BiddingService.GetBids then returns whatever it already holds.
		if (!RenderingContext.IsPrerendering && !Listing.IsComingSoon(TimerService.Now))
		{
			await BiddingService.LoadBidsAsync(Listing.Id);
		}

		isLoading = false;
		StateHasChanged();
	}

	/// <summary>
	/// Polls the listing every 3 s, bypassing the cache, until one of these happens: the request
	/// fails, the listing disappears, the status leaves Ongoing, or the end moves more than 10 s
	/// ahead. For example, an end extended to now + 15 s stops the loop. The isChecking flag keeps
	/// the auction header visible meanwhile.
	/// </summary>
	async Task HandleAuctionFinishedAsync()
	{
		if (Listing is null)
		{
			return;
		}

		isChecking = true;
		StateHasChanged();

		do
		{
			// The first check happens 3 s after the end was detected, not immediately.
			await Task.Delay(3 * 1000);

			var response = await ListingService.GetByAuctionKeyAsync(Listing.AuctionKey!, skipCache: true);
			
			if (response.Exception is not null)
			{
				break;
			}

			Listing = response.Value;

			if (Listing is null)
			{
				break;
			}

			if (Listing.Public.Auction.Status != ListingAuctionStatus.Ongoing)
			{
				// Bids are reloaded only once the final status is known.
				await BiddingService.LoadBidsAsync(Listing.Id);
			}
		} while (
			Listing.Public.Auction.Status == ListingAuctionStatus.Ongoing &&
			!(Listing.Public.Auction.ActualEndTime - TimerService.Now > TimeSpan.FromSeconds(10)));

		isChecking = false;
		StateHasChanged();
	}

	void ListingService_OnViewCountUpdate(long viewCount)
	{
		if (Listing is null)
		{
			return;
		}

		Listing.Public.Cache.ViewCount = viewCount;

		StateHasChanged();
	}

	void ConnectionService_OnIsConnectedChange()
	{
		// A null IsConnected matches neither branch and only triggers a re-render.
		if (ConnectionService.IsConnected is false)
		{
			wasConnectionBroken = true;
		}
		else if (ConnectionService.IsConnected is true)
		{
			// After an outage the listing is refetched, bypassing persisted state, because updates
			// may have been missed. A first connection only joins the listing room.
			if (wasConnectionBroken)
			{
				LoadListingInfoAsync(forceReload: true).AndForget();
			}
			else
			{
				if (Listing is not null)
				{
					ConnectionService.InvokeAsync("SetListingRoomAsync", Listing.Id).AndForget();
				}
			}
		}

		StateHasChanged();
	}

	void ConnectionService_OnForcedReconnect()
	{
		if (Listing is not null)
		{
			if (ConnectionService.IsConnected is true)
			{
				ConnectionService.InvokeAsync("SetListingRoomAsync", Listing.Id).AndForget();
			}
		}
	}

	void HandleFavoriteChanged()
	{
		if (Listing is null)
		{
			return;
		}

		StateHasChanged();
	}

	void HandleAuctionExtension(AuctionExtensionUpdate update)
	{
		if (Listing is null)
		{
			return;
		}

		if (update.ListingId != Listing.Id)
		{
			return;
		}

		Listing.Public.Auction.ActualEndTime = update.ActualEndTime;

		StateHasChanged();
	}

	async Task LoadCommentsAsync()
	{
		// Cleared before the checks, so comments from an earlier listing never show for a missing
		// or coming-soon one.
		CommentService.Comments.Clear();

		if (Listing is null ||
			Listing.IsComingSoon(TimerService.Now))
		{
			return;
		}

		await CommentService.LoadListingCommentsAsync(Listing.Id);

		StateHasChanged();
	}

	async Task LoadListingsAsync()
	{
		if (Listing is null)
		{
			return;
		}

		List<ListingDto>? listings;

		if (!PersistentComponentState.TryTakeFromJson("Listings", out listings))
		{
			var result = await ListingService.LoadAsync(new ListingQueryDto
			{
				Limit = shownLiveAuctionsCount + 1, // We always want one extra because if we are displaying the current still we need to show 1 less
				IsLive = true,
				IsComingSoon = false,
				IsPrevious = false
			});

			// Drops the entry whose lot number and slug both match the current listing, then keeps
			// at most shownLiveAuctionsCount. For example, 4 fetched with the current one among
			// them leaves 3.
			Listings.Items = result.Results
				.Where(l => l.Public.LotNumber != Listing.Public.LotNumber && l.Public.Slug != Listing.Public.Slug)
				.Take(shownLiveAuctionsCount)
				.ToList();
		}
		else if (listings is null)
		{
			RenderingContext.ResponseStatusCode = 404;
		}
		else
		{
			Listings.Items = listings;
		}

		StateHasChanged();
	}

	/// <summary>
	/// Runs every tick, so it re-renders only when something changed. expiredCount only grows,
	/// wentLive flips once, and isChecking stops a second polling loop from starting.
	/// </summary>
	void HandeTimerTick()
	{
		if (Listing is null)
		{
			return;
		}

		var nowExpiredCount = Listings.Items.Count(l => l.Public.Auction.ActualEndTime < TimerService.Now);
		if (nowExpiredCount > expiredCount)
		{
			expiredCount = nowExpiredCount;
			StateHasChanged();
		}

		if (!wentLive && Listing.Public.Auction.StartTime <= TimerService.Now)
		{
			wentLive = true;
			StateHasChanged();
		}

		// Starts the finish polling once the listing counts as previous while its status is still
		// Ongoing.
		if (Listing.Public.Auction.Status == ListingAuctionStatus.Ongoing && !isChecking && Listing.IsPrevious(TimerService.Now) &&
			Listing.Public.Auction.Status == ListingAuctionStatus.Ongoing)
		{
			HandleAuctionFinishedAsync().AndForget();
			StateHasChanged();
		}
	}

	async Task AddToFavoritesAsync()
	{
		if (UserService.User is null)
		{
			// Anonymous users get the sign-in dialog instead of a favorites call.
			await _signDialog.ShowAsync();
			return;
		}

		// The Watch button is rendered only inside the listing branch, so Listing is set here.
		await FavoritesService.AddListingAsync(Listing!.Id);
	}

	async Task RemoveFromFavoritesAsync()
	{
		await FavoritesService.RemoveListingAsync(Listing!.Id);
	}

	void OpenShareModal()
	{
		showShareModal = true;
	}

	void OpenSaveToWatchlistModal()
	{
		showSaveToWatchlistModal = true;
	}

	void ModalShareOk()
	{
		showShareModal = false;
	}

	void ModalWatchlistOk()
	{
		showSaveToWatchlistModal = false;
	}

	void ModalWatchlistCancel()
	{
		showSaveToWatchlistModal = false;
	}

	void ModalShareCancel()
	{
		showShareModal = false;
	}

	/// <summary>
	/// Changes only the local copy, so the banner switches to the Approved branch without
	/// refetching.
	/// </summary>
	void HandleApprove()
	{
		Listing!.Catalog.PreparationStatus = ListingPreparationStatus.Approved;
		StateHasChanged();
	}

	async Task ScrollToBids()
	{
		await JSRuntime.InvokeVoidAsync("Interop.ScrollToBids");
	}

	async Task ScrollToComments()
	{
		await JSRuntime.InvokeVoidAsync("Interop.ScrollToComments");
	}

	ShareDialog _shareDialog = null!;

	/// <summary>
	/// On mobile the native share sheet is tried first. The dialog opens when not on mobile or when
	/// native sharing reports failure.
	/// </summary>
	async Task HandleShareAsync()
	{
		var data = new ShareData { title = Listing!.Public.Title, url = NavManager.Uri };

		var isMobile = await JSRuntime.InvokeAsync<bool>("Interop.IsMobile");

		if (isMobile)
		{
			var mobileShareSuccess = await JSRuntime.InvokeAsync<bool>("Interop.Sharing.Share", data);
			if (mobileShareSuccess) return;
		}

		await _shareDialog.ShowAsync();
	}
}
