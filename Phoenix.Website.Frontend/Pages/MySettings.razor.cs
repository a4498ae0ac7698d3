/*
 * Renders a settings page of email notification switches grouped into marketing, general,
 * watchlist, bidder and seller sections, and saves each switch as soon as it is flipped. On
 * initialization the page fetches the user's notification configuration through the preferences
 * client. If the fetched record has no positive Id, the page creates one first. It keeps the
 * result in one shared settings object that every toggle reads and every change handler mutates.
 * The render tree is built by hand: fixed header markup and head metadata, then RenderSection
 * emits one ToggleWithText per ToggleOption. Each handler passes a setter lambda to
 * UpdateNotificationAndRevertOnFailure, which applies the value, sends the whole object, and
 * restores the opposite value with an error alert when the update fails.
 */
namespace Phoenix.Website.Frontend.Pages
{
	using Microsoft.AspNetCore.Components;
	using Microsoft.AspNetCore.Components.Rendering;
	using Microsoft.AspNetCore.Components.Web;
	using Phoenix.Website.Frontend.Clients;
	using Phoenix.Website.Frontend.Common;
	using Phoenix.Website.Frontend.Components.Base;
	using Phoenix.Website.Frontend.Components.Profile.Listings;
	using Phoenix.Website.Frontend.Enums;
	using Phoenix.Website.Frontend.Services;
	using Phoenix.Website.Shared.Dtos.Notification;
	using System;
	using System.Linq;
	using System.Threading.Tasks;

	/// <summary>
	/// My Settings Page
	/// </summary>
	[Layout(typeof(ProfileLayout))]
	[Route("/my-settings")]
	[MySettingsPage.WebAssemblyRenderMode]
	public class MySettingsPage : ComponentBase
	{
		/// <summary>
		/// Interpolated into several option subtexts and into the og:site_name meta tag, so
		/// changing it updates both the visible text and the head metadata.
		/// </summary>
		private const string SITE_NAME = "Motorhub";
		/// <summary>
		/// Used for the browser tab title and also as the content of the og:title, og:description
		/// and description meta tags.
		/// </summary>
		private const string PAGE_TITLE = "Motorhub | My Settings";
		/// <summary>
		/// Written verbatim into the canonical link. Unlike og:url, it does not follow the current
		/// address, so visits with query strings still declare this one URL as canonical.
		/// </summary>
		private const string CANONICAL_URL = "https://motorhub.example/my-settings";
		/// <summary>
		/// Shared by the error branch and the loaded branch, so both views sit inside the same
		/// styled section.
		/// </summary>
		private const string SECTION_CLASS = "page-container sub-section-container my-profile-section settings";
		/// <summary>
		/// Inserted as raw markup by both branches, so the page heading looks the same whether the
		/// settings loaded or the retry panel is shown.
		/// </summary>
		private const string HEADER_MARKUP = "<header class=\"sub-section-head pb-3\"><div class=\"head\"><h1>My <span>Settings</span></h1>\n\t\t\t<p class=\"pt-0\">Manage your notification settings from here</p></div></header>\n\n\t";

		/// <summary>
		/// User service
		/// </summary>
		[Inject]
		protected UserService UserService { get; set; }

		/// <summary>
		/// Alert service
		/// </summary>
		[Inject]
		protected AlertService AlertService { get; set; }

		/// <summary>
		/// Notifications Client
		/// </summary>
		[Inject]
		protected NotificationsPreferenceClient NotificationsPreferenceClient { get; set; }

		/// <summary>
		/// Starts as an empty configuration because Blazor renders once while OnInitializedAsync is
		/// still awaiting the fetch, and that render already reads the nested flags.
		/// LoadAllNotificationSettings replaces the instance, and every change handler mutates it
		/// in place before sending it.
		/// </summary>
		private NotificationConfigurationDto NotificationSettingsDto { get; set; } = new NotificationConfigurationDto();
		/// <summary>
		/// Supplies the current URI for og:url and the base URI for the og:image address in the
		/// head content.
		/// </summary>
		[Inject] private NavigationManager NavManager { get; set; }

		/// <summary>
		/// Set by LoadAllNotificationSettings when the fetch or the creation of a record fails.
		/// While it is true, BuildRenderTree shows only the header and a retry panel instead of the
		/// toggle sections.
		/// </summary>
		private bool HasError { get; set; }

		/// <summary>
		/// Renders the page
		/// </summary>
		/// <param name="builder"></param>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// PageTitle sets the document title; the title text is supplied as its child content.
			builder.OpenComponent<PageTitle>(0);
			builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(2, PAGE_TITLE)));
			builder.CloseComponent();

			builder.OpenComponent<HeadContent>(3);
			// The method group is converted to a RenderFragment, so the head tags are rebuilt on
			// every render and pick up the current URI each time.
			builder.AddAttribute(4, "ChildContent", (RenderFragment)this.BuildHeadContent);
			builder.CloseComponent();

			// The early return below keeps the toggle sections from reading the settings object
			// while the page is in the error state.
			if (this.HasError)
			{
				// Sequence numbers 5 to 12 are distinct from the loaded branch's 13 onward. When
				// the page switches between the two views, the diff therefore treats the sections
				// as different elements and replaces them rather than patching them.
				builder.OpenElement(5, "section");
				builder.AddAttribute(6, "class", SECTION_CLASS);
				builder.AddMarkupContent(7, HEADER_MARKUP);
				builder.OpenComponent<ErrorLoadingValue>(8);
				builder.AddComponentParameter(9, "Text", "Something went wrong");
				builder.AddComponentParameter(10, "SubText", "Something went wrong... Please try again later");
				builder.AddComponentParameter(11, "BtnText", "Retry");
				// Retry runs the load again. Because the callback is created with this page as its
				// receiver, the page re-renders afterward and shows either the toggles or the
				// error panel again.
				builder.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create(this, this.LoadAllNotificationSettings));
				builder.CloseComponent();
				builder.CloseElement();
				return;
			}

			// Opens section, then div.row, then div.col-12; the three CloseElement calls at the
			// end close them in reverse order.
			builder.OpenElement(13, "section");
			builder.AddAttribute(14, "class", SECTION_CLASS);
			builder.AddMarkupContent(15, HEADER_MARKUP);
			builder.OpenElement(16, "div");
			builder.AddAttribute(17, "class", "row");
			builder.OpenElement(18, "div");
			builder.AddAttribute(19, "class", "col-12 settings-section");

			// Each section gets its own outer sequence number (20 to 24). RenderSection wraps its
			// output in a region, so the numbers 0 to 11 it reuses do not collide between
			// sections. The argument order is the on-screen order, and each ToggleOption pairs a
			// current flag with the handler that writes that same flag.
			this.RenderSection(builder, 20, "mt-2", "Marketing", "options-list",
				new ToggleOption("Weekly auctions", $"I want to receive the {SITE_NAME} weekly email newsletter", "weekly-auctions-email",
					this.NotificationSettingsDto.NotificationMarketing.WeeklyAuctions, this.HandleMarketingWeeklyAuctionsEmailNotificationChangeAsync),
				new ToggleOption("No reserve listing", "I want to be notified regarding no reserve listings", "no-reserve-listings-email",
					this.NotificationSettingsDto.NotificationMarketing.NoReserveListings, this.HandleMarketingNoReserveListingsEmailNotificationChangeAsync),
				new ToggleOption("Site updates and news", $"I want to receive the {SITE_NAME} updates and news", "site-updates-and-news-email",
					this.NotificationSettingsDto.NotificationMarketing.SiteUpdatesAndNews, this.HandleMarketingSiteUpdatesAndNewsEmailNotificationChangeAsync));

			// Binds only the Email sub-flag of each general category. The marketing section above
			// binds plain booleans on NotificationMarketing instead.
			this.RenderSection(builder, 21, "mt-4", "General Notifications", "options-list",
				new ToggleOption("Mention", "I want to be notified when I’m mentioned in a comment", "mention-email",
					this.NotificationSettingsDto.General.CommentMention.Email, this.HandleGeneralCommentMentionEmailNotificationsChangeAsync),
				new ToggleOption("Reply", "I want to be notified when someone replies to me in comments", "reply-email",
					this.NotificationSettingsDto.General.CommentReply.Email, this.HandleGeneralCommentReplyEmailNotificationsChangeAsync),
				new ToggleOption("Getting started", "I want to receive limited series of emails that will introduce me to the site's features", "getting-started-email",
					this.NotificationSettingsDto.General.GettingStarted.Email, this.HandleGeneralGettingStartedEmailNotificationsChangeAsync),
				new ToggleOption("Insights", $"I want to receive occasional surveys to help improve my experience with {SITE_NAME}", "insights-email",
					this.NotificationSettingsDto.General.Insights.Email, this.HandleGeneralInsightsEmailNotificationsChangeAsync));

			// These ids carry a "-watchlist-email" suffix. The bidder section below repeats
			// several of the same labels with "-bidder-email" ids, so each toggle Id stays unique
			// on the page.
			this.RenderSection(builder, 22, "mt-4", "Watchlist Notifications", "options-list",
				new ToggleOption("Auction live", "I want to be notified when an auction goes live", "auction-live-watchlist-email",
					this.NotificationSettingsDto.Watchlist.AuctionLive.Email, this.HandleWatchlistAuctionLiveEmailNotificationsChangeAsync),
				new ToggleOption("Auction ending 24 hours", "I want to be notified when an auction is about to end in 24 hours", "auction-ending-24h-watchlist-email",
					this.NotificationSettingsDto.Watchlist.AuctionEnding24Hours.Email, this.HandleWatchlistAuctionEnding24HoursEmailNotificationsChangeAsync),
				new ToggleOption("Auction ending 12 hours", "I want to be notified when an auction is about to end in 12 hours", "auction-ending-12h-watchlist-email",
					this.NotificationSettingsDto.Watchlist.AuctionEnding12Hours.Email, this.HandleWatchlistAuctionEnding12HoursEmailNotificationsChangeAsync),
				new ToggleOption("Auction ending 1 hour", "I want to be notified when an auction is about to end in 1 hour", "auction-ending-1h-watchlist-email",
					this.NotificationSettingsDto.Watchlist.AuctionEnding1Hour.Email, this.HandleWatchlistAuctionEnding1HourEmailNotificationsChangeAsync),
				new ToggleOption("Auction closed", "I want to be notified when an auction is closed", "auction-closed-watchlist-email",
					this.NotificationSettingsDto.Watchlist.AuctionClosed.Email, this.HandleWatchlistAuctionClosedEmailNotificationsChangeAsync),
				new ToggleOption("New comments", "I want to be notified when there is a new comment on a listing", "new-comments-watchlist-email",
					this.NotificationSettingsDto.Watchlist.NewComments.Email, this.HandleWatchlistNewCommentsEmailNotificationsChangeAsync),
				new ToggleOption("Bids", "I want to be notified when there are new bids on a listing", "new-bids-watchlist-email",
					this.NotificationSettingsDto.Watchlist.NewBids.Email, this.HandleWatchlistBidsEmailNotificationsChangeAsync),
				new ToggleOption("Reserve price met", "I want to be notified when a reserved price is met", "reserve-met-watchlist-email",
					this.NotificationSettingsDto.Watchlist.ReserveMet.Email, this.HandleWatchlistReserveMetEmailNotificationsChangeAsync),
				new ToggleOption("Listing updates", "I want to be notified when there is an update on a listing", "listing-updates-watchlist-email",
					this.NotificationSettingsDto.Watchlist.ListingUpdates.Email, this.HandleWatchlistListingUpdatesEmailNotificationsChangeAsync));

			// The bidder section has twelve options. The absentee-bid and withdrawn options use
			// ids without the "-bidder-email" suffix that the other bidder ids share.
			this.RenderSection(builder, 23, "mt-4", "Bidder Notifications", "options-list",
				new ToggleOption("Auction ending 24 hours", "I want to be notified when an auction is about to end in 24 hours", "auction-ending-24h-bidder-email",
					this.NotificationSettingsDto.Bidder.AuctionEnding24Hours.Email, this.HandleBidderAuctionEnding24HoursEmailNotificationsChangeAsync),
				new ToggleOption("Auction ending 12 hours", "I want to be notified when an auction is about to end in 12 hours", "auction-ending-12h-bidder-email",
					this.NotificationSettingsDto.Bidder.AuctionEnding12Hours.Email, this.HandleBidderAuctionEnding12HoursEmailNotificationsChangeAsync),
				new ToggleOption("Auction ending 1 hour", "I want to be notified when an auction is about to end in 1 hour", "auction-ending-1h-bidder-email",
					this.NotificationSettingsDto.Bidder.AuctionEnding1Hour.Email, this.HandleBidderAuctionEnding1HoursEmailNotificationsChangeAsync),
				new ToggleOption("Auction closed", "I want to be notified when an auction is closed", "auction-closed-bidder-email",
					this.NotificationSettingsDto.Bidder.AuctionClosed.Email, this.HandleBidderAuctionClosedEmailNotificationsChangeAsync),
				new ToggleOption("New comments", "I want to be notified when there is a new comment on a listing", "new-comments-bidder-email",
					this.NotificationSettingsDto.Bidder.NewComments.Email, this.HandleBidderNewCommentsEmailNotificationsChangeAsync),
				new ToggleOption("Bids", "I want to be notified when there are new bids on a listing", "new-bids-bidder-email",
					this.NotificationSettingsDto.Bidder.NewBids.Email, this.HandleBidderBidsEmailNotificationsChangeAsync),
				new ToggleOption("Outbid", "I want to be notified when there are new bids on a listing", "outbid-bidder-email",
					this.NotificationSettingsDto.Bidder.Outbid.Email, this.HandleBidderOutbidEmailNotificationsChangeAsync),
				new ToggleOption("Reserve price met", "I want to be notified when a reserved price is met", "reserve-met-bidder-email",
					this.NotificationSettingsDto.Bidder.ReserveMet.Email, this.HandleBidderReserveMetEmailNotificationsChangeAsync),
				new ToggleOption("Listing updates", "I want to be notified when there is an update on a listing", "listing-updates-bidder-email",
					this.NotificationSettingsDto.Bidder.ListingUpdates.Email, this.HandleBidderListingUpdatesEmailNotificationsChangeAsync),
				new ToggleOption("Absentee maximum bid almost reached", "I want to be notified when my absentee maximum bid is almost reached", "absentee-bid-almost-reach",
					this.NotificationSettingsDto.Bidder.AbsenteeBidAlmostReach.Email, this.HandleBidderAbsenteeBidAlmostReachChangeAsync),
				new ToggleOption("Absentee maximum bid reached", "I want to be notified when my absentee maximum bid is reached", "absentee-bid-reach",
					this.NotificationSettingsDto.Bidder.AbsenteeBidReach.Email, this.HandleBidderAbsenteeBidReachChangeAsync),
				new ToggleOption("Auction withdrawn", "I want to be notified when an auction is withdrawn", "auction-withdrawn",
					this.NotificationSettingsDto.Bidder.AuctionWithdrawn.Email, this.HandleBidderAuctionWithdrawnAsync));

			// The extra "last" class on this list marks it as the final section. It is the only
			// argument that differs from the other sections' list class.
			this.RenderSection(builder, 24, "mt-4", "Seller Notifications", "options-list last",
				new ToggleOption("New comments", "I want to be notified when there is a new comment on my listing", "new-comments-seller-email",
					this.NotificationSettingsDto.Seller.NewComments.Email, this.HandleSellerNewCommentsEmailNotificationsChangeAsync),
				new ToggleOption("Bids", "I want to be notified when there are new bids on my listing", "new-bids-seller-email",
					this.NotificationSettingsDto.Seller.NewBids.Email, this.HandleSellerBidsEmailNotificationsChangeAsync),
				new ToggleOption("Reserve price met", "I want to be notified when a reserved price on my listing is met", "reserve-met-seller-email",
					this.NotificationSettingsDto.Seller.ReserveMet.Email, this.HandleSellerReserveMetEmailNotificationsChangeAsync));

			// Closes the settings column, the row and the section, matching the three opens after
			// the header markup.
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Builds the children of HeadContent. Its sequence numbers start again at 0 because it is
		/// a separate render fragment.
		/// </summary>
		private void BuildHeadContent(RenderTreeBuilder builder)
		{
			// Emits the static meta tags as one markup block. The title, og:description and
			// description tags all carry PAGE_TITLE, and og:site_name carries SITE_NAME.
			builder.AddMarkupContent(0,
				$"<meta property=\"og:title\" content=\"{PAGE_TITLE}\">\n\t" +
				$"<meta property=\"og:description\" content=\"{PAGE_TITLE}\">\n\t" +
				$"<meta name=\"description\" content=\"{PAGE_TITLE}\">\n\t" +
				$"<meta property=\"og:site_name\" content=\"{SITE_NAME}\">\n\t");
			// og:url is built as an element with an attribute rather than as markup. That way the
			// renderer writes the live browser address, including any query string, as an
			// attribute value.
			builder.OpenElement(1, "meta");
			builder.AddAttribute(2, "property", "og:url");
			builder.AddAttribute(3, "content", this.NavManager.Uri);
			builder.CloseElement();
			builder.AddMarkupContent(4, "\n\t<meta property=\"og:type\" content=\"website\">\n\t");
			builder.OpenElement(5, "meta");
			builder.AddAttribute(6, "property", "og:image");
			// NavigationManager.BaseUri ends with a slash, so appending the relative asset path
			// yields an absolute image address under the app's base. For an app at the site root,
			// that is the root followed by Assets/Favicon/og-image-1200x630.png.
			builder.AddAttribute(7, "content", this.NavManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");
			builder.CloseElement();
			// Added after the dynamic og tags, so the canonical link always comes last in the head
			// content.
			builder.AddMarkupContent(8, $"\n\t<link href=\"{CANONICAL_URL}\" rel=\"canonical\">");
		}

		/// <summary>
		/// Emits a heading with a single "Email" column label, then a div holding one
		/// ToggleWithText per option in the given order. The headingClass argument sets the spacing
		/// (mt-2 for the first section, mt-4 for the rest). With no options, only the heading and
		/// an empty list div are produced.
		/// </summary>
		private void RenderSection(RenderTreeBuilder builder, int sequence, string headingClass, string title, string listClass, params ToggleOption[] options)
		{
			builder.OpenRegion(sequence);
			// The title and headingClass values go into raw markup without escaping; every caller
			// here passes fixed literals.
			builder.AddMarkupContent(0, $"<h3 class=\"{headingClass}\"><span>{title}</span>\n\t\t\t\t<div class=\"options-title\"><span>Email</span></div></h3>\n\t\t\t");
			builder.OpenElement(1, "div");
			builder.AddAttribute(2, "class", listClass);
			// Every toggle in a section reuses sequence numbers 3 to 10 because they come from the
			// same loop code. Blazor then matches them by position, which holds up because each
			// section's option list is fixed.
			foreach (ToggleOption option in options)
			{
				builder.OpenComponent<ToggleWithText>(3);
				builder.AddComponentParameter(4, "Text", option.Text);
				builder.AddComponentParameter(5, "SubText", option.SubText);
				// The ChildContent lambda captures the loop variable. A C# foreach creates a fresh
				// variable on each pass, so each fragment binds its own option's Id, Value and
				// OnChange.
				builder.AddAttribute(6, "ChildContent", (RenderFragment)(toggleBuilder =>
				{
					toggleBuilder.OpenComponent<OldToggle>(7);
					toggleBuilder.AddComponentParameter(8, "Id", option.Id);
					// Value is the flag as it was read when BuildRenderTree built this
					// ToggleOption. After a handler changes or reverts the flag, the next render
					// builds a new option holding the updated value.
					toggleBuilder.AddComponentParameter(9, "Value", option.Value);
					// Creating the callback with the page as receiver makes Blazor re-render the
					// page once the handler's task completes. That render is what shows a reverted
					// switch.
					toggleBuilder.AddComponentParameter(10, "OnChange", EventCallback.Factory.Create<bool>(this, option.OnChange));
					toggleBuilder.CloseComponent();
				}));
				builder.CloseComponent();
			}
			builder.CloseElement();
			// Trailing whitespace keeps the spacing between sections' markup.
			builder.AddMarkupContent(11, "\n\n\t\t\t");
			// Ends the region opened with the section's outer sequence number, restoring the
			// builder's outer sequence space.
			builder.CloseRegion();
		}

		/// <summary>
		/// Loads the notification settings when the page is initialized
		/// </summary>
		/// <returns></returns>
		protected override async Task OnInitializedAsync()
		{
			// Blazor renders once while this await is pending, using the initial empty settings
			// object, and again after it completes.
			await LoadAllNotificationSettings();
		}

		/// <summary>
		/// Also invoked by the Retry button in the error view, so it must leave the page consistent
		/// when called repeatedly.
		/// </summary>
		private async Task LoadAllNotificationSettings()
		{
			// Cleared first so that a retry which succeeds shows the toggles again on the next
			// render.
			this.HasError = false;
			Phoenix.Common.Results.Result<NotificationConfigurationDto> notificationsPrefResult = await this.NotificationsPreferenceClient.GetNotificationSettingsAsync();
			// Any failed fetch stops here without touching the settings object, which keeps
			// whatever it held before.
			if (notificationsPrefResult.Exception != null)
			{
				this.HasError = true;
				return;
			}

			// An Id of zero or less is treated as having no stored record. For example, a fetch
			// returning Id 0 makes the page post that same object to
			// CreateNotificationsPreferenceAsync and keep the created result. A fetch with Id 5
			// skips creation and uses the fetched object directly.
			if (notificationsPrefResult.Value.Id <= 0)
			{
				Phoenix.Common.Results.Result<NotificationConfigurationDto> notificationResult = await this.NotificationsPreferenceClient.CreateNotificationsPreferenceAsync(notificationsPrefResult.Value);
				// A failed creation switches the page to the error view with its retry button.
				if (notificationResult.Exception != null)
				{
					this.HasError = true;
				}
				this.NotificationSettingsDto = notificationResult.Value;
			}
			else
			{
				// An existing record, shown as fetched.
				this.NotificationSettingsDto = notificationsPrefResult.Value;
			}
		}

		/// <summary>
		/// The marketing handlers write plain booleans on NotificationMarketing, which has no Email
		/// or Sms sub-object, unlike the general, watchlist, bidder and seller handlers.
		/// </summary>
		private async Task HandleMarketingWeeklyAuctionsEmailNotificationChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.NotificationMarketing.WeeklyAuctions = value);
		}

		private async Task HandleMarketingNoReserveListingsEmailNotificationChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.NotificationMarketing.NoReserveListings = value);
		}

		private async Task HandleMarketingSiteUpdatesAndNewsEmailNotificationChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.NotificationMarketing.SiteUpdatesAndNews = value);
		}

		// General 
		private async Task HandleGeneralCommentMentionEmailNotificationsChangeAsync(bool toggledValue)
		{
			// Each handler differs only in the flag its lambda writes. The shared helper does the
			// saving and reverting, so adding a toggle needs only a new lambda and a ToggleOption
			// in BuildRenderTree.
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.General.CommentMention.Email = value);
		}

		private async Task HandleGeneralCommentMentionSmsNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.General.CommentMention.Sms = value);
		}

		private async Task HandleGeneralCommentReplyEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.General.CommentReply.Email = value);
		}

		private async Task HandleGeneralGettingStartedEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.General.GettingStarted.Email = value);
		}

		private async Task HandleGeneralInsightsEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.General.Insights.Email = value);
		}

		// Watchlist 
		private async Task HandleWatchlistAuctionLiveEmailNotificationsChangeAsync(bool toggledValue)
		{
			// Bound to the watchlist "Auction live" toggle; it writes Watchlist.AuctionLive.Email,
			// not the bidder flags.
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Watchlist.AuctionLive.Email = value);
		}

		private async Task HandleWatchlistAuctionEnding24HoursEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Watchlist.AuctionEnding24Hours.Email = value);
		}

		private async Task HandleWatchlistAuctionEnding12HoursEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Watchlist.AuctionEnding12Hours.Email = value);
		}

		private async Task HandleWatchlistAuctionEnding1HourEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Watchlist.AuctionEnding1Hour.Email = value);
		}

		private async Task HandleWatchlistAuctionClosedEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Watchlist.AuctionClosed.Email = value);
		}

		private async Task HandleWatchlistNewCommentsEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Watchlist.NewComments.Email = value);
		}

		private async Task HandleWatchlistBidsEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Watchlist.NewBids.Email = value);
		}

		private async Task HandleWatchlistReserveAlmostMetEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Watchlist.ReserveAlmostMet.Email = value);
		}

		private async Task HandleWatchlistReserveMetEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Watchlist.ReserveMet.Email = value);
		}

		private async Task HandleWatchlistListingUpdatesEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Watchlist.ListingUpdates.Email = value);
		}

		// Bidder
		private async Task HandleBidderAuctionEnding24HoursEmailNotificationsChangeAsync(bool toggledValue)
		{
			// Bidder handlers write flags under Bidder. These are separate from the watchlist
			// flags of the same name, so toggling one list leaves the other unchanged.
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Bidder.AuctionEnding24Hours.Email = value);
		}

		private async Task HandleBidderAuctionEnding12HoursEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Bidder.AuctionEnding12Hours.Email = value);
		}

		private async Task HandleBidderAuctionClosedEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Bidder.AuctionClosed.Email = value);
		}

		private async Task HandleBidderNewCommentsEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Bidder.NewComments.Email = value);
		}

		private async Task HandleBidderBidsEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Bidder.NewBids.Email = value);
		}

		private async Task HandleBidderOutbidEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Bidder.Outbid.Email = value);
		}

		private async Task HandleBidderOutbidSmsNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Bidder.Outbid.Sms = value);
		}

		private async Task HandleBidderReserveAlmostMetEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Bidder.ReserveAlmostMet.Email = value);
		}

		private async Task HandleBidderReserveMetEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Bidder.ReserveMet.Email = value);
		}

		private async Task HandleBidderListingUpdatesEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Bidder.ListingUpdates.Email = value);
		}

		// Seller
		private async Task HandleSellerNewCommentsEmailNotificationsChangeAsync(bool toggledValue)
		{
			// Bound to the seller "New comments" toggle; it writes Seller.NewComments.Email.
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Seller.NewComments.Email = value);
		}

		private async Task HandleSellerNewCommentsSmsNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Seller.NewComments.Sms = value);
		}

		private async Task HandleSellerBidsEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Seller.NewBids.Email = value);
		}

		private async Task HandleSellerReserveAlmostMetEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Seller.ReserveAlmostMet.Email = value);
		}

		private async Task HandleSellerReserveAlmostMetSmsNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Seller.ReserveAlmostMet.Sms = value);
		}

		private async Task HandleSellerReserveMetEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Seller.ReserveMet.Email = value);
		}

		private async Task HandleSellerReserveMetSmsNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Seller.ReserveMet.Sms = value);
		}

		/// <summary>
		/// Bound to the bidder "Absentee maximum bid reached" toggle; it writes
		/// Bidder.AbsenteeBidReach.Email.
		/// </summary>
		private async Task HandleBidderAbsenteeBidReachChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Bidder.AbsenteeBidReach.Email = value);
		}
		private async Task HandleBidderAbsenteeBidAlmostReachChangeAsync(bool toggledValue)
		{
			// Bound to the bidder "Absentee maximum bid almost reached" toggle; it writes
			// Bidder.AbsenteeBidAlmostReach.Email.
			await UpdateNotificationAndRevertOnFailure(
			toggledValue,
			value => this.NotificationSettingsDto.Bidder.AbsenteeBidAlmostReach.Email = value);
		}
		private async Task HandleBidderAuctionWithdrawnAsync(bool toggledValue)
		{
			// Bound to the bidder "Auction withdrawn" toggle; it writes
			// Bidder.AuctionWithdrawn.Email.
			await UpdateNotificationAndRevertOnFailure(
			toggledValue,
			value => this.NotificationSettingsDto.Bidder.AuctionWithdrawn.Email = value);
		}
		/// <summary>
		/// Uses an optimistic update: the flag is written before the request, so the request body
		/// already contains the new value. For example, if WeeklyAuctions is false and the user
		/// switches it on, the flag is set to true and the object is sent. If the result carries an
		/// Exception, an alert is added and the flag is set back to false. On success, nothing
		/// further happens.
		/// </summary>
		private async Task UpdateNotificationAndRevertOnFailure(bool toggledValue, Action<bool> setNotificationValue)
		{
			setNotificationValue(toggledValue);
			// Sends the whole configuration rather than only the changed flag, so the server
			// receives every flag as this page currently holds it.
			var result = await this.NotificationsPreferenceClient.UpdateNotificationsPreferenceAsync(this.NotificationSettingsDto);
			// Only a result carrying an Exception counts as failure; any other result leaves the
			// new value in place.
			if (result.Exception != null)
			{
				this.AlertService.Add(AlertType.Error, "There was an error setting your notification preference. Please try again later.");
				// Writes the negation of toggledValue. That restores the earlier state because the
				// switch only flips between two values, and the re-render after the callback shows
				// the switch back in its old position.
				setNotificationValue(!toggledValue);
			}
		}
		/// <summary>
		/// Bound to the bidder "Auction ending 1 hour" toggle; it writes
		/// Bidder.AuctionEnding1Hour.Email.
		/// </summary>
		private async Task HandleBidderAuctionEnding1HoursEmailNotificationsChangeAsync(bool toggledValue)
		{
			await UpdateNotificationAndRevertOnFailure(
				toggledValue,
				value => this.NotificationSettingsDto.Bidder.AuctionEnding1Hour.Email = value);
		}

		/// <summary>
		/// A single notification switch shown on the page
		/// </summary>
		private sealed record ToggleOption(string Text, string SubText, string Id, bool Value, Func<bool, Task> OnChange);

		/// <summary>
		/// Renders the page interactively in WebAssembly without prerendering
		/// </summary>
		private sealed class WebAssemblyRenderModeAttribute : RenderModeAttribute
		{
			/// <summary>
			/// Passing false turns prerendering off, so the page renders only in the browser under
			/// WebAssembly. The settings fetch and NavManager.Uri therefore run client-side. A new
			/// mode instance is returned on each read.
			/// </summary>
			public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(false);
		}
	}

}
