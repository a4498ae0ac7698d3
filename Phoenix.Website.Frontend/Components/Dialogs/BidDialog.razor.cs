/*
 * Renders a three-state bidding dialog for one auction listing and submits the bid through
 * BiddingService. In the form state the user enters either a one-time bid or an absentee bid
 * (opening amount, maximum, optional custom increment and reserve jump). ConfirmBid and
 * ConfirmAbsenteeBid validate the form and switch to the confirm state, whose Confirm button runs
 * HandleConfirmBidClickAsync. That handler places the bid, runs a card authentication step through
 * JavaScript interop when the server returns a client secret, resubmits with the transaction id,
 * then shows the success state and closes itself after five seconds. Show and Hide bracket a
 * subscription to bid changes, and Hide clears the entered values.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Components.Toggles;
using Phoenix.Base.Frontend.Components.Views;
using Phoenix.Common.Enums;
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Bidding;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Exceptions;
using Phoenix.Website.Shared.Settings;
using CurrencyUtility = Phoenix.Website.Shared.Utility.CurrencyUtility;

namespace Phoenix.Website.Frontend.Components.Dialogs;

/// <summary>
/// Inherits Show, Hide, IsVisible and Result from the generic dialog base; this class overrides
/// Show and Hide and closes itself by setting IsVisible to false once a bid succeeds.
/// </summary>
public class BidDialog : Phoenix.Base.Frontend.Components.Dialogs.Dialog<bool>
{
	/// <summary>
	/// Added as a valueless attribute to elements built through OpenElement so scoped styles match
	/// them; the literal markup strings carry the same attribute inline, so both must stay
	/// identical.
	/// </summary>
	private const string CssScope = "b-iho770lqay";

	/// <summary>
	/// Shown through MarkupString like every errorMessage, so the anchor renders as a working link
	/// rather than escaped text.
	/// </summary>
	private const string SupportErrorMessage =
		"Sorry, an error occurred. Contact <a class=\"red-link\" href=\"mailto:support@carauctions.example\">support@carauctions.example</a> for assistance.";

	/// <summary>
	/// Serves as the minimum step above the current highest bid, as the fallback increment when
	/// bidIncrement is zero, and twice over in the max-bid placeholder.
	/// </summary>
	[Parameter]
	public decimal MinBidStep { get; set; }

	[Parameter]
	public required ListingDto Listing { get; set; }

	/// <summary>
	/// Although it is a parameter, the dialog also flips it itself through HandleAbsenteeClick and
	/// HandleOneTimeClick, and ResetValues sets it back to false on Hide.
	/// </summary>
	[Parameter]
	public bool IsAbsentee { get; set; }

	[Inject]
	private BiddingService BiddingService { get; set; } = null!;

	[Inject]
	private TimerService TimerService { get; set; } = null!;

	[Inject]
	private AlertService AlertService { get; set; } = null!;

	[Inject]
	private IJSRuntime JSRuntime { get; set; } = null!;

	[Inject]
	protected MetaPixelService MetaPixelService { get; set; } = null!;

	[Inject]
	private UserService UserService { get; set; } = null!;

	[Inject]
	public SharedSettings Settings { get; private set; } = null!;

	[Inject]
	private NavigationManager NavigationManager { get; set; }

	[Inject]
	private GoogleAnalyticsService GoogleAnalyticsService { get; set; } = null!;

	/// <summary>
	/// Starts true, so the absentee form opens with the default-increment box checked and the
	/// custom increment input hidden; ResetValues does not touch it.
	/// </summary>
	private bool isUsingDefaultIncrements = true;
	/// <summary>
	/// Passed to the absentee AddBidAsync calls; it starts true and, like isUsingDefaultIncrements,
	/// keeps its value across Hide.
	/// </summary>
	private bool allowReserveJump = true;
	/// <summary>
	/// Bound to the Confirm button's IsBusy parameter while HandleConfirmBidClickAsync awaits the
	/// server and the interop call.
	/// </summary>
	private bool IsPlacingBid { get; set; }
	/// <summary>
	/// Empty means no error; each render method shows it only when it isn't whitespace, and it is
	/// emitted as raw markup.
	/// </summary>
	private string errorMessage = "";
	/// <summary>
	/// Checked before IsConfirm in BuildRenderTree, so the success view wins if both are set.
	/// </summary>
	private bool IsSuccess { get; set; }
	private bool IsConfirm { get; set; }
	private bool hasReadTerms;
	private decimal bidAmount;
	private decimal maxBidAmount;
	/// <summary>
	/// Zero means no custom increment: the confirm view shows the default-minimum wording and
	/// ConfirmAbsenteeBid checks against MinBidStep instead.
	/// </summary>
	private decimal bidIncrement;

	public BidDialog()
	{
		// The dialog result defaults to false; nothing in this class sets it to true.
		Result = false;
	}

	/// <summary>
	/// Chooses exactly one DialogFrame, testing success first, then confirm, then falling back to
	/// the bid form. Each branch uses its own range of sequence numbers, and the renderer's diff
	/// relies on these being constant per source position, so new frames need unused numbers rather
	/// than renumbering.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if (IsSuccess)
		{
			builder.OpenComponent<DialogFrame>(0);
			builder.AddComponentParameter(1, "For", this);
			builder.AddComponentParameter(2, "ClassName", "modal info-modal successful");
			builder.AddAttribute(3, "Body", (RenderFragment)BuildSuccessBody);
			builder.CloseComponent();
			return;
		}

		if (IsConfirm)
		{
			builder.OpenComponent<DialogFrame>(13);
			builder.AddComponentParameter(14, "For", this);
			builder.AddComponentParameter(15, "Size", DialogSize.Small);
			builder.AddComponentParameter(16, "TestId", "confirm-bid-dialog");
			builder.AddAttribute(17, "Body", (RenderFragment)BuildConfirmBody);
			builder.AddAttribute(74, "Footer", (RenderFragment)BuildConfirmFooter);
			builder.CloseComponent();
			return;
		}

		builder.OpenComponent<DialogFrame>(90);
		builder.AddComponentParameter(91, "For", this);
		builder.AddComponentParameter(92, "className", "bid-dialog");
		builder.AddComponentParameter(93, "TestId", "bid-dialog");
		builder.AddAttribute(94, "Body", (RenderFragment)BuildBidBody);
		builder.CloseComponent();
	}

	private void BuildSuccessBody(RenderTreeBuilder builder)
	{
		// AddMarkupContent emits raw HTML without going through AddAttribute, which is why the
		// scope attribute is written inside the string.
		builder.AddMarkupContent(4, "<img src=\"Assets/Icons/double-tick.svg\" class=\"success-icon\" b-iho770lqay>");
		builder.AddMarkupContent(5, "<div class=\"title-wrapper text-center\" data-testid=\"bid-successful\" b-iho770lqay><h1 b-iho770lqay>Congratulations!</h1><p b-iho770lqay>Your bid was placed successfully</p></div>");
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "content-wrapper");
		builder.AddAttribute(8, CssScope);
		builder.OpenComponent<ImageWithText>(9);
		builder.AddComponentParameter(10, "ClassName", "modal-text text-center");
		builder.AddComponentParameter(11, "Symbol", "Successfully placed a bid for:");
		// The success text shows the listing title passed in as the Listing parameter.
		builder.AddComponentParameter(12, "Text", Listing.Public.Title);
		builder.CloseComponent();
		builder.CloseElement();
	}

	/// <summary>
	/// Summarises what HandleConfirmBidClickAsync is about to submit, so it reads the same fields
	/// that the submit call sends.
	/// </summary>
	private void BuildConfirmBody(RenderTreeBuilder builder)
	{
		builder.OpenElement(18, "div");
		builder.AddAttribute(19, "class", "title-wrapper text-center p-0");
		builder.AddAttribute(20, CssScope);
		// The absentee summary lists opening bid, maximum, increment and, when chosen, the reserve
		// jump, in that order.
		if (IsAbsentee)
		{
			builder.AddMarkupContent(21, "<div class=\"hint mb-3\" b-iho770lqay>Confirm your absentee bid strategy starting with:</div>");
			builder.OpenElement(22, "h3");
			builder.AddAttribute(23, CssScope);
			builder.OpenComponent<MoneyView>(24);
			builder.AddComponentParameter(25, "Value", bidAmount);
			builder.AddComponentParameter(26, "CurrencyCode", Listing.Public.Auction.CurrencyCode);
			builder.CloseComponent();
			builder.CloseElement();
			builder.AddMarkupContent(28, "<div class=\"hint mb-2\" b-iho770lqay>and going up to:</div>");
			builder.OpenElement(29, "h3");
			builder.AddAttribute(30, CssScope);
			builder.OpenComponent<MoneyView>(31);
			builder.AddComponentParameter(32, "Value", maxBidAmount);
			builder.AddComponentParameter(33, "CurrencyCode", Listing.Public.Auction.CurrencyCode);
			builder.CloseComponent();
			builder.CloseElement();
			builder.AddMarkupContent(34, "<div class=\"hint mb-2\" b-iho770lqay>with increments of:</div>");
			// A zero increment means the user kept the default increments, so a fixed label
			// replaces a money amount.
			if (bidIncrement == 0.0M)
			{
				builder.AddMarkupContent(35, "<h3 b-iho770lqay>EVTARO minimum</h3>");
			}
			else
			{
				builder.OpenElement(36, "h3");
				builder.AddAttribute(37, CssScope);
				builder.OpenComponent<MoneyView>(38);
				builder.AddComponentParameter(39, "Value", bidIncrement);
				builder.AddComponentParameter(40, "CurrencyCode", Listing.Public.Auction.CurrencyCode);
				builder.CloseComponent();
				builder.CloseElement();
			}
			// Mirrors the allowReserveJump flag sent with the absentee bid.
			if (allowReserveJump)
			{
				builder.AddMarkupContent(41, "<div class=\"hint mb-2\" b-iho770lqay>and allowing a jump to the reserve price.</div>");
			}
		}
		else
		{
			// The one-time summary shows year, brand and model with the single bid amount,
			// followed by the fee and terms notice.
			builder.OpenElement(42, "div");
			builder.AddAttribute(43, "class", "hint mb-1");
			builder.AddAttribute(44, CssScope);
			builder.OpenElement(45, "h4");
			builder.AddAttribute(46, "class", "mb-4");
			builder.AddAttribute(47, "data-testid", "auction-title");
			builder.AddAttribute(48, CssScope);
			builder.OpenElement(49, "span");
			builder.AddAttribute(50, CssScope);
			builder.AddContent(51, Listing.Public.Year);
			builder.CloseElement();
			builder.AddMarkupContent(52, " ");
			builder.AddContent(53, Listing.Public.BrandName);
			builder.AddMarkupContent(54, " ");
			builder.OpenElement(55, "span");
			builder.AddAttribute(56, CssScope);
			builder.AddContent(57, Listing.Public.ModelName);
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(59, "<span b-iho770lqay>Your bid:</span>");
			builder.CloseElement();
			builder.OpenElement(61, "h3");
			builder.AddAttribute(62, "class", "h-gold");
			builder.AddAttribute(63, "data-testid", "bid-amount");
			builder.AddAttribute(64, CssScope);
			builder.OpenComponent<MoneyView>(65);
			builder.AddComponentParameter(66, "Value", bidAmount);
			builder.AddComponentParameter(67, "CurrencyCode", Listing.Public.Auction.CurrencyCode);
			builder.CloseComponent();
			builder.CloseElement();
			builder.AddMarkupContent(69, "<div class=\"hint text-start mt-4\" b-iho770lqay>We will place a hold on your credit card for the buyer’s fee, which is 5% of your bid. If you do not win the auction, the hold will be released. Bids are legally binding and cannot be retracted. The winning bidder will pay the EVTARO Cars buyer’s fee, with a minimum of $2,500. The principal of the hammer price is due within 14 days of the auction closing. For more information, read our <a href=\"/faq\" target=\"_blank\" b-iho770lqay>FAQ</a> or <a href=\"/terms-of-service\" target=\"_blank\" b-iho770lqay>Terms & Conditions</a>.</div>");
		}
		// The error label sits after the wrapper closes, so both absentee and one-time
		// confirmations show errors from the submit step in the same place.
		builder.CloseElement();
		if (!string.IsNullOrWhiteSpace(errorMessage))
		{
			builder.OpenElement(70, "label");
			builder.AddAttribute(71, "class", "text-danger mt-4");
			builder.AddAttribute(72, CssScope);
			builder.AddContent(73, new MarkupString(errorMessage));
			builder.CloseElement();
		}
	}

	/// <summary>
	/// Cancel only leaves the confirm state and keeps entered values; Confirm starts the
	/// submission.
	/// </summary>
	private void BuildConfirmFooter(RenderTreeBuilder builder)
	{
		builder.OpenElement(75, "div");
		builder.AddAttribute(76, "class", "content-wrapper down-button");
		builder.AddAttribute(77, CssScope);
		builder.OpenComponent<Button>(78);
		builder.AddComponentParameter(79, "TestId", "cancel-button");
		builder.AddComponentParameter(80, "Text", "Cancel");
		builder.AddComponentParameter(81, "ClassName", "secondary");
		builder.AddComponentParameter(82, "OnClick", EventCallback.Factory.Create(this, HandleCancel));
		builder.CloseComponent();
		builder.OpenComponent<Button>(84);
		builder.AddComponentParameter(85, "TestId", "confirm-button");
		// Takes effect on the next render, which is why HandleConfirmBidClickAsync calls
		// StateHasChanged right after setting IsPlacingBid.
		builder.AddComponentParameter(86, "IsBusy", IsPlacingBid);
		builder.AddComponentParameter(87, "Text", "Confirm");
		builder.AddComponentParameter(88, "ClassName", "gold m-0");
		builder.AddComponentParameter(89, "OnClick", EventCallback.Factory.Create(this, HandleConfirmBidClickAsync));
		builder.CloseComponent();
		builder.CloseElement();
	}

	/// <summary>
	/// Builds the form state as a pseudo body and pseudo footer whose branches are inverted: in
	/// one-time mode the body holds the bid form and the footer offers the absentee switch; in
	/// absentee mode the body offers the one-time switch and the footer holds the absentee form.
	/// </summary>
	private void BuildBidBody(RenderTreeBuilder builder)
	{
		builder.OpenElement(95, "div");
		builder.AddAttribute(96, "class", "pseudo-body");
		builder.AddAttribute(97, CssScope);
		builder.OpenElement(98, "div");
		builder.AddAttribute(99, "class", "title-wrapper gap-0 p-0 mb-4");
		builder.AddAttribute(100, CssScope);
		builder.AddMarkupContent(101, "<div class=\"hint mb-2\" b-iho770lqay>Place a bid for:</div>");
		builder.OpenElement(102, "h3");
		builder.AddAttribute(103, "data-testid", "title-for-placing-a-bid");
		builder.AddAttribute(104, CssScope);
		builder.AddContent(105, Listing.Public.Title);
		builder.CloseElement();
		builder.CloseElement();
		// Absentee mode shows only a way back to the one-time form here; the absentee inputs are
		// built in the footer block further down.
		if (IsAbsentee)
		{
			builder.OpenElement(106, "div");
			builder.AddAttribute(107, "class", "content-wrapper");
			builder.AddAttribute(108, CssScope);
			builder.OpenElement(109, "div");
			builder.AddAttribute(110, "class", "down-button with-hint center p-0");
			builder.AddAttribute(111, CssScope);
			builder.AddMarkupContent(112, "<div class=\"left\" b-iho770lqay><div class=\"hint\" b-iho770lqay>Place one time bid now.</div></div>");
			builder.OpenComponent<Button>(113);
			builder.AddComponentParameter(114, "TestId", "place-one-time-bid-button");
			builder.AddComponentParameter(115, "ClassName", "secondary");
			builder.AddComponentParameter(116, "Text", "Place one time bid");
			builder.AddComponentParameter(117, "OnClick", EventCallback.Factory.Create(this, HandleOneTimeClick));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
		}
		else
		{
			builder.OpenElement(118, "div");
			builder.AddAttribute(119, "class", "row content-wrapper");
			builder.AddAttribute(120, CssScope);
			builder.OpenElement(121, "div");
			builder.AddAttribute(122, "class", "col-12 mb-3");
			builder.AddAttribute(123, "data-testid", "price-in-dialog-for-place-a-bid");
			builder.AddAttribute(124, CssScope);
			builder.AddMarkupContent(125, "<div class=\"hint\" b-iho770lqay>Current bid:</div>");
			builder.OpenComponent<MoneyView>(126);
			builder.AddComponentParameter(127, "ClassName", "price");
			// HandleBidsChange rerenders the dialog, so this shows whatever highest bid the
			// listing holds at that moment.
			builder.AddComponentParameter(128, "Value", Listing.Public.Cache.HighestBid);
			builder.AddComponentParameter(129, "CurrencyCode", Listing.Public.Auction.CurrencyCode);
			builder.CloseComponent();
			builder.CloseElement();
			builder.OpenElement(131, "div");
			builder.AddAttribute(132, "class", "col-12 col-lg-10 m-auto");
			builder.AddAttribute(133, CssScope);
			builder.AddMarkupContent(134, "<div class=\"hint text-start\" b-iho770lqay>Your bid amount:</div>");
			builder.OpenElement(135, "div");
			builder.AddAttribute(136, "class", "gap-2");
			builder.AddAttribute(137, CssScope);
			builder.OpenElement(138, "div");
			builder.AddAttribute(139, "class", "form-group mb-0");
			builder.AddAttribute(140, CssScope);
			builder.OpenComponent<NumberInput>(141);
			builder.AddComponentParameter(142, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<decimal>>(this, HandleBidChange));
			builder.AddComponentParameter(143, "Value", bidAmount);
			builder.AddComponentParameter(144, "TestId", "bid-input-wrapper");
			// The placeholder shows the same threshold ConfirmBid enforces: with a highest bid of
			// 10,000 and MinBidStep of 250 it reads a minimum of 10,250.
			builder.AddComponentParameter(145, "PlaceholderText", "Min. " + CurrencyUtility.FormatCurrency(Listing.Public.Cache.HighestBid + MinBidStep, Listing.Public.Auction.CurrencyCode) + " or more");
			builder.CloseComponent();
			builder.OpenComponent<Button>(147);
			builder.AddComponentParameter(148, "TestId", "place-a-bid-button");
			builder.AddComponentParameter(149, "ClassName", "gold");
			builder.AddComponentParameter(150, "Text", "Place bid");
			// This button does not submit; ConfirmBid only validates and moves to the confirm
			// state.
			builder.AddComponentParameter(151, "OnClick", EventCallback.Factory.Create(this, ConfirmBid));
			builder.CloseComponent();
			builder.CloseElement();
			builder.OpenComponent<ImageWithText>(153);
			builder.AddComponentParameter(154, "ClassName", "tip yellow mb-3");
			builder.AddComponentParameter(155, "TestId", "minimum-bid-increment-wrapper");
			builder.AddComponentParameter(156, "Image", "/Assets/Icons/info-circle.svg");
			builder.AddComponentParameter(157, "Text", "Minimum bid increment is");
			// The null-coalescing guard gives SubText an empty string if FormatCurrency returns
			// null.
			builder.AddComponentParameter(158, "SubText", CurrencyUtility.FormatCurrency(MinBidStep, Listing.Public.Auction.CurrencyCode) ?? "");
			builder.CloseComponent();
			builder.OpenComponent<Checkbox>(160);
			builder.AddComponentParameter(161, "TestId", "checkbox-for-terms");
			builder.AddComponentParameter(162, "Value", hasReadTerms);
			// The one-time form uses Checkbox, whose callback takes InputChangeEventArgs, while
			// the absentee form uses OldCheckbox with a plain bool; both write the same
			// hasReadTerms field that ConfirmBid requires.
			builder.AddComponentParameter(163, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<bool>>(this, (InputChangeEventArgs<bool> args) =>
			{
				hasReadTerms = args.Value;
			}));
			builder.AddAttribute(164, "ChildContent", (RenderFragment)(termsBuilder =>
			{
				termsBuilder.AddMarkupContent(165, "<span b-iho770lqay>I've read and agree to SelvaVo <a href=\"/terms-of-service\" target=\"_blank\" b-iho770lqay>Terms & Conditions</a></span>");
			}));
			builder.CloseComponent();
			builder.CloseElement();
			// The error appears inside the form column, under the terms checkbox.
			if (!string.IsNullOrWhiteSpace(errorMessage))
			{
				builder.OpenElement(166, "p");
				builder.AddAttribute(167, "class", "text-danger");
				builder.AddAttribute(168, "data-testid", "text-danger-wrapper");
				builder.AddAttribute(169, CssScope);
				builder.AddContent(170, new MarkupString(errorMessage));
				builder.CloseElement();
			}
			builder.CloseElement();
			builder.CloseElement();
		}
		builder.CloseElement();

		builder.OpenElement(172, "div");
		builder.AddAttribute(173, "class", "pseudo-footer");
		builder.AddAttribute(174, CssScope);
		// The footer either offers the switch to absentee mode or, in absentee mode, holds the
		// full absentee form.
		if (!IsAbsentee)
		{
			builder.OpenElement(175, "div");
			builder.AddAttribute(176, "class", "down-button with-hint p-0");
			builder.AddAttribute(177, CssScope);
			builder.AddMarkupContent(178, "<div class=\"left\" b-iho770lqay><div class=\"hint\" b-iho770lqay>Place an absentee bid to automate the bidding process.</div></div>");
			builder.OpenComponent<Button>(179);
			builder.AddComponentParameter(180, "TestId", "place-absentee-bid-button");
			builder.AddComponentParameter(181, "ClassName", "secondary");
			builder.AddComponentParameter(182, "Text", "Place absentee bid");
			builder.AddComponentParameter(183, "OnClick", EventCallback.Factory.Create(this, HandleAbsenteeClick));
			builder.CloseComponent();
			builder.CloseElement();
		}
		else
		{
			builder.OpenElement(184, "div");
			builder.AddAttribute(185, "class", "row content-wrapper mt-4 mb-4 g-0 padding-right");
			builder.AddAttribute(186, CssScope);
			builder.OpenElement(187, "div");
			builder.AddAttribute(188, "class", "col-12");
			builder.AddAttribute(189, CssScope);
			builder.AddMarkupContent(190, "<div class=\"hint\" b-iho770lqay>Current bid:</div>");
			builder.OpenComponent<MoneyView>(191);
			builder.AddComponentParameter(192, "TestId", "price-in-dialog-for-place-a-bid");
			builder.AddComponentParameter(193, "ClassName", "price mb-3");
			builder.AddComponentParameter(194, "Value", Listing.Public.Cache.HighestBid);
			builder.AddComponentParameter(195, "CurrencyCode", Listing.Public.Auction.CurrencyCode);
			builder.CloseComponent();
			builder.CloseElement();
			builder.OpenElement(197, "div");
			builder.AddAttribute(198, "class", "col-lg-10 m-auto");
			builder.AddAttribute(199, CssScope);
			builder.OpenElement(200, "div");
			builder.AddAttribute(201, "class", "row no-gap mb-3");
			builder.AddAttribute(202, CssScope);
			builder.OpenElement(203, "div");
			builder.AddAttribute(204, "class", "col-12 col-md-6 mb-3 mb-md-0");
			builder.AddAttribute(205, CssScope);
			builder.AddMarkupContent(206, "<div class=\"hint text-start\" b-iho770lqay>Your opening bid:</div>");
			builder.OpenComponent<NumberInput>(207);
			builder.AddComponentParameter(208, "TestId", "opening-bid-amount-input");
			builder.AddComponentParameter(209, "ClassName", "no-icon");
			builder.AddComponentParameter(210, "Value", bidAmount);
			// Opening bid shares bidAmount with the one-time form, so a value typed in one mode is
			// still there after switching.
			builder.AddComponentParameter(211, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<decimal>>(this, HandleBidChange));
			builder.AddComponentParameter(212, "PlaceholderText", "Min. " + CurrencyUtility.FormatCurrency(Listing.Public.Cache.HighestBid + MinBidStep, Listing.Public.Auction.CurrencyCode) + " or more");
			builder.CloseComponent();
			builder.CloseElement();
			builder.OpenElement(214, "div");
			builder.AddAttribute(215, "class", "col-12 col-md-6");
			builder.AddAttribute(216, CssScope);
			builder.AddMarkupContent(217, "<div class=\"hint text-start\" b-iho770lqay>Your max bid amount:</div>");
			builder.OpenComponent<NumberInput>(218);
			builder.AddComponentParameter(219, "TestId", "max-bid-amount-input");
			builder.AddComponentParameter(220, "ClassName", "no-icon");
			builder.AddComponentParameter(221, "Value", maxBidAmount);
			builder.AddComponentParameter(222, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<decimal>>(this, HandleMaxBidChange));
			// Twice the step matches ConfirmAbsenteeBid's minimum when the opening bid is at its
			// own minimum and no custom increment is set: 10,000 plus 2 times 250 gives 10,500.
			builder.AddComponentParameter(223, "PlaceholderText", "Min. " + CurrencyUtility.FormatCurrency(Listing.Public.Cache.HighestBid + MinBidStep * 2, Listing.Public.Auction.CurrencyCode) + " or more");
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
			builder.OpenElement(225, "div");
			builder.AddAttribute(226, "class", "gap-2");
			builder.AddAttribute(227, CssScope);
			builder.OpenComponent<OldCheckbox>(228);
			builder.AddComponentParameter(229, "Id", "bid");
			builder.AddComponentParameter(230, "TestId", "checkbox-for-lowest-biding-increments");
			builder.AddComponentParameter(231, "Value", isUsingDefaultIncrements);
			builder.AddComponentParameter(232, "OnChange", EventCallback.Factory.Create<bool>(this, (bool value) =>
			{
				isUsingDefaultIncrements = value;
			}));
			builder.AddAttribute(233, "ChildContent", (RenderFragment)(incrementBuilder =>
			{
				incrementBuilder.AddMarkupContent(234, "<span b-iho770lqay>I choose to bid at EVTARO assigned lowest bidding increments</span>");
			}));
			builder.CloseComponent();
			// The custom increment input appears only while the default-increments box is
			// unchecked; rechecking hides it but leaves bidIncrement as entered, and that value is
			// what the absentee submit sends.
			if (!isUsingDefaultIncrements)
			{
				builder.OpenElement(235, "div");
				builder.AddAttribute(236, "class", "row mb-3");
				builder.AddAttribute(237, CssScope);
				builder.OpenElement(238, "div");
				builder.AddAttribute(239, "class", "col-12 col-md-6");
				builder.AddAttribute(240, CssScope);
				builder.AddMarkupContent(241, "<div class=\"hint text-start\" b-iho770lqay>Your bid increment:</div>");
				builder.OpenComponent<NumberInput>(242);
				builder.AddComponentParameter(243, "TestId", "custom-bid-increment-input");
				builder.AddComponentParameter(244, "ClassName", "no-icon");
				builder.AddComponentParameter(245, "Value", bidIncrement);
				builder.AddComponentParameter(246, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<decimal>>(this, HandleIncrementChange));
				builder.AddComponentParameter(247, "PlaceholderText", "Min. " + CurrencyUtility.FormatCurrency(MinBidStep, Listing.Public.Auction.CurrencyCode) + " or more");
				builder.CloseComponent();
				builder.CloseElement();
				builder.CloseElement();
			}
			builder.OpenComponent<OldCheckbox>(248);
			builder.AddComponentParameter(249, "Id", "reserve-jump");
			builder.AddComponentParameter(250, "Value", allowReserveJump);
			builder.AddComponentParameter(251, "OnChange", EventCallback.Factory.Create<bool>(this, (bool value) =>
			{
				allowReserveJump = value;
			}));
			builder.AddAttribute(252, "ChildContent", (RenderFragment)(reserveBuilder =>
			{
				reserveBuilder.AddMarkupContent(253, "<span b-iho770lqay>I want to automatically bid above the current reserve price if it's below my max bid amount</span>");
			}));
			builder.CloseComponent();
			builder.OpenComponent<OldCheckbox>(255);
			builder.AddComponentParameter(256, "Id", "terms");
			builder.AddComponentParameter(257, "TestId", "checkbox-for-terms");
			builder.AddComponentParameter(258, "Value", hasReadTerms);
			// Writes the same hasReadTerms field as the one-time terms checkbox, so agreement
			// given in one mode carries over to the other.
			builder.AddComponentParameter(259, "OnChange", EventCallback.Factory.Create<bool>(this, (bool value) =>
			{
				hasReadTerms = value;
			}));
			builder.AddAttribute(260, "ChildContent", (RenderFragment)(termsBuilder =>
			{
				termsBuilder.OpenElement(261, "span");
				termsBuilder.AddAttribute(262, CssScope);
				termsBuilder.AddMarkupContent(263, "I've read and agree to EVTARO absentee bidding ");
				termsBuilder.OpenComponent<NavLink>(264);
				termsBuilder.AddComponentParameter(265, "href", "/terms-of-service");
				termsBuilder.AddComponentParameter(266, "target", "_blank");
				termsBuilder.AddAttribute(267, "ChildContent", (RenderFragment)(linkBuilder =>
				{
					linkBuilder.AddMarkupContent(268, "Terms & Conditions");
				}));
				termsBuilder.CloseComponent();
				termsBuilder.CloseElement();
			}));
			builder.CloseComponent();
			if (!string.IsNullOrWhiteSpace(errorMessage))
			{
				builder.OpenElement(269, "p");
				builder.AddAttribute(270, "class", "text-danger");
				builder.AddAttribute(271, "data-testid", "text-danger-wrapper");
				builder.AddAttribute(272, CssScope);
				builder.AddContent(273, new MarkupString(errorMessage));
				builder.CloseElement();
			}
			builder.OpenComponent<Button>(274);
			builder.AddComponentParameter(275, "TestId", "place-bid-button");
			builder.AddComponentParameter(276, "ClassName", "gold mt-3");
			builder.AddComponentParameter(277, "Text", "Place Absentee Bid");
			// Goes through ConfirmAbsenteeBid, which checks the maximum before handing over to
			// ConfirmBid.
			builder.AddComponentParameter(278, "OnClick", EventCallback.Factory.Create(this, ConfirmAbsenteeBid));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}
		builder.CloseElement();
	}

	/// <summary>
	/// Subscribes to bid changes before the base shows the dialog, so updates arriving while it is
	/// open trigger a rerender. Hide removes the same handler; without that, the service event
	/// keeps a reference to this dialog.
	/// </summary>
	protected override void Show()
	{
		BiddingService.OnBidsChange += HandleBidsChange;
		// Analytics events go out only for a signed-in user who is not VIP; the same check guards
		// the completion events after a successful bid.
		if (UserService.User is not null && !UserService.User.IsVIP)
		{
			MetaPixelService.TrackCustom(
				"InitiateBid",
				new
				{
					content_ids = new string[] { Listing?.Public.LotNumber.ToString() },
					content_name = Listing?.Public.Title,
					auction_status = Listing?.Public.Auction.Status.ToString(),
					currency = Listing?.Public.Auction.CurrencyCode.ToString(),
					end_time = Listing?.Public.Auction.ActualEndTime,
					highest_bid = Listing?.Public.Cache.HighestBid,
					comment_count = Listing?.Public.Cache.CommentCount,
					bid_count = Listing?.Public.Cache.BidCount,
					external_id = UserService.User?.ExternalId
				}
			);
			// Carries the same listing snapshot as the Meta Pixel event, plus a page title built
			// from year, brand and model and the current URI.
			GoogleAnalyticsService.Track(
				"place_bid_start",
				new
				{
					page_title = $"{Listing.Public.Year} {Listing.Public.BrandName} {Listing.Public.ModelName} Auction on SelvaVo",
					page_location = NavigationManager.Uri,
					content_ids = new string[] { Listing?.Public.LotNumber.ToString() },
					content_name = Listing?.Public.Title,
					auction_status = Listing?.Public.Auction.Status.ToString(),
					currency = Listing?.Public.Auction.CurrencyCode.ToString(),
					end_time = Listing?.Public.Auction.ActualEndTime,
					highest_bid = Listing?.Public.Cache.HighestBid,
					comment_count = Listing?.Public.Cache.CommentCount,
					bid_count = Listing?.Public.Cache.BidCount,
					external_id = UserService.User?.ExternalId
				}
			);
		}
		base.Show();
	}

	/// <summary>
	/// Clears entered values before unsubscribing and hiding. Because IsAbsentee is reset too, the
	/// next Show opens in one-time mode unless the caller sets the parameter again.
	/// </summary>
	protected override void Hide()
	{
		ResetValues();
		BiddingService.OnBidsChange -= HandleBidsChange;
		base.Hide();
	}

	/// <summary>
	/// Absentee-only checks run first, then ConfirmBid applies the shared checks. Example: opening
	/// bid 10,250 with bidIncrement 0 and MinBidStep 250 gives a step of 250, so the maximum must
	/// be at least 10,500.
	/// </summary>
	private void ConfirmAbsenteeBid()
	{
		if (maxBidAmount <= 0)
		{
			errorMessage = "Max bid amount is required for absentee bidding";
			return;
		}

		// A zero bidIncrement stands for the default increments, so MinBidStep is used for the
		// comparison.
		var stepToCheck = bidIncrement == 0.0M ? MinBidStep : bidIncrement;

		if (maxBidAmount < (bidAmount + stepToCheck))
		{
			errorMessage = $"Max bid amount must be {CurrencyUtility.FormatCurrency(bidAmount + stepToCheck, Listing.Public.Auction.CurrencyCode)} or higher.";
			return;
		}

		// Absentee bids must also pass the terms, minimum opening bid and auction-end checks in
		// ConfirmBid.
		ConfirmBid();
	}

	/// <summary>
	/// Runs the checks in a fixed order, and the first failure sets errorMessage and stops: terms,
	/// then minimum amount, then auction end. Example: highest bid 10,000 and MinBidStep 250 reject
	/// any bid under 10,250. Passing every check only shows the confirm state; nothing is sent yet.
	/// </summary>
	private void ConfirmBid()
	{
		if (!hasReadTerms)
		{
			errorMessage = "You must agree to the terms before placing a bid.";
			return;
		}
		if (bidAmount < Listing.Public.Cache.HighestBid + MinBidStep)
		{
			// N0 formats the threshold as a plain number with no decimals and no currency symbol,
			// unlike the FormatCurrency text elsewhere.
			errorMessage = $"Amount must be at least {(Listing.Public.Cache.HighestBid + MinBidStep):N0}";
			return;
		}
		// Compares the auction's actual end time with TimerService.Now; an end time equal to now
		// already counts as closed.
		if (Listing.Public.Auction.ActualEndTime <= TimerService.Now)
		{
			errorMessage = "The auction is no longer active.";
			return;
		}
		// Clears any earlier validation error before showing the confirm view.
		errorMessage = "";
		IsConfirm = true;
	}

	/// <summary>
	/// Clears per-bid state; allowReserveJump, isUsingDefaultIncrements and IsPlacingBid are not
	/// reset and keep their values for the next opening.
	/// </summary>
	private void ResetValues()
	{
		IsAbsentee = false;
		IsConfirm = false;
		IsSuccess = false;
		bidAmount = 0;
		maxBidAmount = 0;
		errorMessage = "";
		hasReadTerms = false;
		bidIncrement = 0;
	}

	/// <summary>
	/// Input handlers only store the raw value; all validation waits until a confirm button is
	/// pressed.
	/// </summary>
	private void HandleIncrementChange(InputChangeEventArgs<decimal> args)
	{
		bidIncrement = args.Value;
	}

	private void HandleMaxBidChange(InputChangeEventArgs<decimal> args)
	{
		maxBidAmount = args.Value;
	}

	private void HandleBidChange(InputChangeEventArgs<decimal> args)
	{
		bidAmount = args.Value;
	}

	/// <summary>
	/// Switching modes keeps bidAmount and the other entered values; only the layout changes.
	/// </summary>
	private void HandleAbsenteeClick()
	{
		IsAbsentee = true;
	}

	private void HandleOneTimeClick()
	{
		IsAbsentee = false;
	}

	/// <summary>
	/// Returns to the form with every entered value intact so the user can edit and confirm again.
	/// </summary>
	private void HandleCancel()
	{
		IsConfirm = false;
	}

	/// <summary>
	/// Submits the bid and handles the optional card authentication round trip. The first call
	/// places the bid; if the server returns a client secret, the JavaScript side authenticates the
	/// card and a second AddBidAsync call passes the transaction id. Every exit path clears
	/// IsPlacingBid; success shows the success view, sends analytics and closes after five seconds.
	/// </summary>
	private async Task HandleConfirmBidClickAsync()
	{
		IsPlacingBid = true;
		// Rerendering here shows the busy Confirm button before the first await yields.
		StateHasChanged();
		// Absentee bids send increment, maximum and reserve-jump flag; one-time bids send only the
		// amount.
		var response = IsAbsentee
			? await BiddingService.AddBidAsync(Listing.Id, bidAmount, bidIncrement, maxBidAmount, allowReserveJump)
			: await BiddingService.AddBidAsync(Listing.Id, bidAmount);
		// A failed first call ends here with an error message; the dialog stays in the confirm
		// state so the user can retry or cancel.
		if (response.Exception is not null)
		{
			// A payment error shows the exception's own message and reports the failed hold, with
			// the bid amount, through SendHoldFailureNotification.
			if (response.Exception is StripeException)
			{
				errorMessage = response.Exception.Message;

				BidHoldFailedDto bidHoldFailedDto = new BidHoldFailedDto
				{
					ListingId = Listing.Id,
					Amount = bidAmount,
					Error = errorMessage
				};
				await BiddingService.SendHoldFailureNotification(bidHoldFailedDto);
			}
			else if (response.Exception is UserNotSignedInException)
			{
				errorMessage = "You must be signed to perform this action.";
			}
			else
			{
				errorMessage = SupportErrorMessage;
			}

			IsPlacingBid = false;
			return;
		}

		// True only when the server returned a bid action with a positive amount; a null Value or
		// BidAction lifts the comparison to null, which counts as false.
		var success = response.Value?.BidAction?.Amount > 0;

		// A non-blank client secret means the payment needs an extra authentication step before
		// the bid can finish.
		if (!string.IsNullOrWhiteSpace(response.Value?.ClientSecret))
		{
			var publicKey = Settings.Stripe.PublicKey;
			var clientSecret = response.Value?.ClientSecret;

			// Hands the public key and client secret to the JavaScript interop function and waits
			// for its PaymentResultDto.
			var result = await JSRuntime.InvokeAsync<PaymentResultDto>("Interop.Stripe.ThreeDomainsAuthentication", publicKey, clientSecret);

			if (result.Success)
			{
				// When the bid was already recorded, the follow-up call sends -1 with the
				// transaction id; otherwise the full bid is resent with the transaction id, in its
				// absentee or one-time form.
				if (success)
				{
					response = await BiddingService.AddBidAsync(Listing.Id, -1, response.Value?.TransactionId);
				}
				else if (IsAbsentee)
				{
					response = await BiddingService.AddBidAsync(Listing.Id, bidAmount, bidIncrement, maxBidAmount,
						allowReserveJump, response.Value?.TransactionId);
				}
				else
				{
					response = await BiddingService.AddBidAsync(Listing.Id, bidAmount, response.Value?.TransactionId);
				}
				// Any error from the follow-up call gets the generic support message, with no
				// hold-failure notification.
				if (response.Exception is not null)
				{
					errorMessage = SupportErrorMessage;
					IsPlacingBid = false;
					StateHasChanged();
					return;
				}
			}
			else if (!success)
			{
				// Authentication failed and no bid was recorded, so the interop's message is shown
				// and the failed hold is reported. If authentication failed but the bid was
				// already recorded, control skips this block and reaches the success path.
				errorMessage = result.ErrorMessage;

				BidHoldFailedDto bidHoldFailedDto = new BidHoldFailedDto
				{
					ListingId = Listing.Id,
					Amount = bidAmount,
					Error = errorMessage
				};
				await BiddingService.SendHoldFailureNotification(bidHoldFailedDto);
				IsPlacingBid = false;
				StateHasChanged();
				return;
			}
		}
		// Reached with no client secret, after a successful authentication and follow-up call, or
		// after a failed authentication whose bid was already recorded.
		IsPlacingBid = false;
		StateHasChanged();
		errorMessage = "";
		IsSuccess = true;
		StateHasChanged();

		if (UserService.User is not null && !UserService.User.IsVIP)
		{
			// For absentee bids the tracked value is the maximum bid rather than the opening bid.
			MetaPixelService.TrackCustom(
				"Bid",
				new
				{
					value = IsAbsentee ? maxBidAmount : bidAmount,
					is_absentee = IsAbsentee,
					username = UserService.User?.Username,
					content_name = Listing.Public.Title,
					currency = Listing.Public.Auction.CurrencyCode.ToString()
				}
			);
			GoogleAnalyticsService.Track(
				"place_bid_complete",
				new
				{
					page_title = $"{Listing.Public.Year} {Listing.Public.BrandName} {Listing.Public.ModelName} Auction on SelvaVo",
					page_location = NavigationManager.Uri,
					value = IsAbsentee ? maxBidAmount : bidAmount,
					is_absentee = IsAbsentee,
					currency = Listing.Public.Auction.CurrencyCode.ToString()
				}
			);
		}

		// Keeps the success view visible for five seconds before the dialog closes itself.
		await Task.Delay(5_000);

		IsVisible = false;
	}

	/// <summary>
	/// Raised by BiddingService while the dialog is shown; a rerender refreshes the current-bid and
	/// placeholder values that read the listing.
	/// </summary>
	private void HandleBidsChange()
	{
		StateHasChanged();
	}
}
