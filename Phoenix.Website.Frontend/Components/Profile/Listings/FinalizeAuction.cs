/*
 * Renders the post-auction page for either the seller or the winning bidder: IsSeller picks every
 * role-dependent heading, label and advice block, and User supplies the other party's name and
 * contact details. BuildRenderTree opens five nested wrapper elements, calls BuildCongratulation,
 * BuildSummary and BuildInformation in that order, then closes the wrappers, so each helper must
 * close every element it opens. Sequence numbers are literal and rise through the helpers in call
 * order. The only local state is IsShow, which either button flips through OnShow, swapping the
 * reveal button for the contact block and back.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Cars;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Dtos;

namespace Phoenix.Website.Frontend.Components.Profile.Listings
{
	public class FinalizeAuction : ComponentBase
	{
		/// <summary>
		/// Every element opened through OpenScoped gets this as a valueless attribute, and each
		/// markup constant below repeats the same literal, so changing it here alone would make the
		/// two kinds of element differ.
		/// </summary>
		private const string ScopeAttribute = "b-usgnu3xml4";

		/// <summary>
		/// Labels run Full Name, Phone number, Email Address, and BuildContactInformation emits the
		/// values in that same order beside them, so reordering one means reordering the other.
		/// </summary>
		private const string ContactLabelsMarkup = "<div class=\"info-label-group\" b-usgnu3xml4><div class=\"info-item\" b-usgnu3xml4><span b-usgnu3xml4>Full Name:</span></div>\n\t\t\t\t\t\t\t\t\t\t\t\t<div class=\"info-item\" b-usgnu3xml4><span b-usgnu3xml4>Phone number:</span></div>\n\t\t\t\t\t\t\t\t\t\t\t\t<div class=\"info-item\" b-usgnu3xml4><span b-usgnu3xml4>Email Address:</span></div></div>\n\t\t\t\t\t\t\t\t\t\t\t";

		private const string SellerTitleMarkup = "<ul b-usgnu3xml4>\n\t\t\t\t\t\t\tTitle Release\n\t\t\t\t\t\t\t<li b-usgnu3xml4>\n\t\t\t\t\t\t\t\tPlease email a photocopy of the title and registration to the buyer soon after the close of the auction.\n\t\t\t\t\t\t\t</li>\n\t\t\t\t\t\t\t<li b-usgnu3xml4>\n\t\t\t\t\t\t\t\tThe vehicle and title should only be released once the full payment for the vehicle has been made. If the transaction is happening remotely, you should mail the signed-over title to the buyer via courier service with a tracking number once payment is finalized.\n\t\t\t\t\t\t\t</li></ul>\n\t\t\t\t\t\t";

		private const string SellerPaymentMarkup = "<ul b-usgnu3xml4>\n\t\t\t\t\t\t\tPayment Suggestions\n\t\t\t\t\t\t\t<li b-usgnu3xml4>\n\t\t\t\t\t\t\t\tBuyers are asked to pay the full auction amount for the vehicle within 14 days of the auction end.\n\t\t\t\t\t\t\t</li>\n\t\t\t\t\t\t\t<li b-usgnu3xml4>\n\t\t\t\t\t\t\t\tWe recommend conducting the transaction via wire transfers or cashier’s checks.\n\t\t\t\t\t\t\t</li></ul>\n\t\t\t\t\t\t";

		private const string SellerLoansMarkup = "<ul b-usgnu3xml4>\n\t\t\t\t\t\t\tLoans\n\t\t\t\t\t\t\t<li b-usgnu3xml4>\n\t\t\t\t\t\t\t\tIf there’s a loan on the vehicle, you should discuss with the buyer how it will be paid off before completing the transaction.\n\t\t\t\t\t\t\t\t<ul b-usgnu3xml4><li b-usgnu3xml4>\n\t\t\t\t\t\t\t\t\t\tIf you have the funds, you should communicate with the lender and pay the balance in full, then provide proof from the lender that it has been paid.\n\t\t\t\t\t\t\t\t\t</li>\n\t\t\t\t\t\t\t\t\t<li b-usgnu3xml4>\n\t\t\t\t\t\t\t\t\t\tThe buyer may also be able to pay the outstanding balance directly to the lender and the remaining balance of the purchase price to you.\n\t\t\t\t\t\t\t\t\t</li></ul></li>\n\t\t\t\t\t\t\t<li b-usgnu3xml4>\n\t\t\t\t\t\t\t\tWe recommend conducting the transaction via wire transfers or cashier’s checks.\n\t\t\t\t\t\t\t</li></ul>\n\t\t\t\t\t\t";

		private const string BuyerTitleMarkup = "<ul b-usgnu3xml4>\n\t\t\t\t\t\t\tTitle Release\n\t\t\t\t\t\t\t<li b-usgnu3xml4>\n\t\t\t\t\t\t\t\tThe vehicle and title should only be released once the seller has the full payment in hand. If the transaction is happening remotely, the seller should mail the signed-over title to you via courier service with a tracking number once payment is finalized.\n\t\t\t\t\t\t\t</li></ul>\n\t\t\t\t\t\t";

		private const string BuyerPaymentMarkup = "<ul b-usgnu3xml4>\n\t\t\t\t\t\t\tPayment Suggestions\n\t\t\t\t\t\t\t<li b-usgnu3xml4>\n\t\t\t\t\t\t\t\tYou are expected to pay the full auction amount for the vehicle within 14 days of the auction end.\n\t\t\t\t\t\t\t</li>\n\t\t\t\t\t\t\t<li b-usgnu3xml4>\n\t\t\t\t\t\t\t\tWe recommend conducting the transaction via wire transfers or cashier’s checks.\n\t\t\t\t\t\t\t</li></ul>\n\t\t\t\t\t\t";

		private const string BuyerLoansMarkup = "<ul b-usgnu3xml4>\n\t\t\t\t\t\t\tLoans\n\t\t\t\t\t\t\t<li b-usgnu3xml4>\n\t\t\t\t\t\t\t\tIf there’s a loan on the vehicle, you and the seller should discuss how it will be paid off before completing the transaction.\n\t\t\t\t\t\t\t\t<ul b-usgnu3xml4><li b-usgnu3xml4>\n\t\t\t\t\t\t\t\t\t\tIf the seller has the funds, they should communicate with the lender and pay the balance in full, then provide proof from the lender that it has been paid.\n\t\t\t\t\t\t\t\t\t</li>\n\t\t\t\t\t\t\t\t\t<li b-usgnu3xml4>\n\t\t\t\t\t\t\t\t\t\tYou may also be able to pay the outstanding balance directly to the lender and the remaining balance of the purchase price to the seller.\n\t\t\t\t\t\t\t\t\t</li></ul></li>\n\t\t\t\t\t\t\t<li b-usgnu3xml4>\n\t\t\t\t\t\t\t\tWe recommend conducting the transaction via wire transfers or cashier’s checks.\n\t\t\t\t\t\t\t</li></ul>\n\t\t\t\t\t\t";

		/// <summary>
		/// Both roles share this closing block, and unlike the others it ends without trailing
		/// whitespace.
		/// </summary>
		private const string ShippingMarkup = "<ul b-usgnu3xml4>\n\t\t\t\t\t\t\tShipping\n\t\t\t\t\t\t\t<li b-usgnu3xml4>\n\t\t\t\t\t\t\t\tFor best results, find a shipper that provides an enclosed trailer and has experience with exotic and collector cars.\n\t\t\t\t\t\t\t</li></ul>";

		/// <summary>
		/// Drives every role switch in the output; false renders the buyer's wording.
		/// </summary>
		[Parameter] public bool IsSeller { get; set; } 

		/// <summary>
		/// Not a parameter, so only OnShow changes it; it starts false, which keeps contact details
		/// hidden until the reveal button is clicked.
		/// </summary>
		private bool IsShow { get; set; }

		/// <summary>
		/// Defaults to new instances so the properties read during rendering have an object before
		/// the parent supplies one.
		/// </summary>
		[Parameter] public ListingDto Listing { get; set; } = new();

		[Parameter] public PostAuctionUserDto User { get; set; } = new();

		private string OtherParty => IsSeller ? "buyer" : "seller";

		/// <summary>
		/// FirstLetter guards each part separately, so GivenNames "Ana" with a null LastName gives
		/// "A", and two empty names give an empty string.
		/// </summary>
		private string Initials => FirstLetter(User.GivenNames) + FirstLetter(User.LastName);


		private void OnShow()
		{
			// Called by both the Show and Hide buttons, so one toggle serves both directions.
			IsShow = !IsShow; 
		}

		private static string FirstLetter(string? name)
		{
			// Takes one UTF-16 character, not a whole grapheme.
			return string.IsNullOrEmpty(name) ? string.Empty : name.Substring(0, 1);
		}

		/// <summary>
		/// Uses three consecutive sequence numbers (element, class, scope attribute), which is why
		/// callers step by 3: a call at 0 uses 0, 1 and 2, and the next starts at 3.
		/// </summary>
		private static void OpenScoped(RenderTreeBuilder builder, int sequence, string element, string cssClass)
		{
			builder.OpenElement(sequence, element);
			builder.AddAttribute(sequence + 1, "class", cssClass);
			builder.AddAttribute(sequence + 2, ScopeAttribute);
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// These five wrappers stay open across the three helper calls and are closed by the
			// five CloseElement calls at the end, innermost first.
			OpenScoped(builder, 0, "section", "sub-section-container");
			OpenScoped(builder, 3, "div", "row justify-content-center");
			OpenScoped(builder, 6, "div", "col-lg-10 col-xl-9");
			OpenScoped(builder, 9, "div", "listing-card-container finalizing");
			OpenScoped(builder, 12, "div", "listing-card-wrapper");

			BuildCongratulation(builder);
			BuildSummary(builder);

			// 113 follows 112, the highest number used inside BuildSummary's contact branch, so
			// the numbers keep rising across helper boundaries.
			builder.AddMarkupContent(113, "\n\n\n\t\t\t\t");
			BuildInformation(builder);

			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		private void BuildCongratulation(RenderTreeBuilder builder)
		{
			OpenScoped(builder, 15, "div", "congratulation-content");

			OpenScoped(builder, 18, "h1", "text-center");
			builder.AddMarkupContent(21, "\n\t\t\t\t\t\t\tCongratulations! ");
			// The static prefix is markup and only this role-dependent sentence is added as text
			// content.
			builder.AddContent(22, IsSeller ? "Your vehicle sold at auction." : "You were the highest bidder.");
			builder.CloseElement();
			builder.AddMarkupContent(23, "\n\t\t\t\t\t\t");

			OpenScoped(builder, 24, "p", "text-center");
			builder.AddContent(27, $"You can connect directly with the {OtherParty} to finalize the transaction using their contact information below.");
			builder.CloseElement();
			builder.AddMarkupContent(28, "\n\t\t\t\t\t\t");

			OpenScoped(builder, 29, "div", "row justify-content-center");
			OpenScoped(builder, 32, "div", "col-md-10 col-xl-9");
			builder.OpenComponent<ListingCardContent>(35);
			builder.AddComponentParameter(36, "Listing", Listing);
			builder.AddComponentParameter(37, "IsData", false);
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();

			builder.CloseElement();
			builder.AddMarkupContent(38, "\n\t\t\t\t\t");
		}

		private void BuildSummary(RenderTreeBuilder builder)
		{
			OpenScoped(builder, 39, "div", "row justify-content-center");
			OpenScoped(builder, 42, "div", "col-md-10 col-xl-9");

			OpenScoped(builder, 45, "div", "summary-wrapper");
			OpenScoped(builder, 48, "div", "summary-content");
			OpenScoped(builder, 51, "div", "summary-item");
			builder.OpenComponent<ImageWithText>(54);
			// N0 rounds away decimals and inserts the current culture's group separators, so 12500
			// gives "12,500 USD" under en-US when CurrencyCode is USD.
			builder.AddComponentParameter(55, "Text", $"{Listing.Public.Cache.HighestBid:N0} {Listing.Public.Auction.CurrencyCode}");
			builder.AddComponentParameter(56, "SubText", "Total amount");
			builder.CloseComponent();
			builder.CloseElement();
			builder.AddMarkupContent(57, "\n\t\t\t\t\t\t\t\t\t");
			// Sits inside summary-content as a sibling of summary-item, because summary-item was
			// closed just above.
			builder.OpenComponent<CarUser>(58);
			builder.AddComponentParameter(59, "Text", User.Username);
			builder.AddComponentParameter(60, "Initials", Initials);
			// The labels show that User holds the other party: the seller sees "Buyer", the buyer
			// sees "Verified seller".
			builder.AddComponentParameter(61, "SubText", IsSeller ? "Buyer" : "Verified seller");
			builder.AddComponentParameter(62, "IsBadge", true);
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(63, "\n\t\t\t\t\t\t\t");

			OpenScoped(builder, 64, "div", "buyer-contact-information-wrapper");
			// The two branches use disjoint sequence ranges (67–70 here, 71–112 in
			// BuildContactInformation), so whichever branch renders keeps its own numbers.
			if (!IsShow)
			{
				builder.OpenComponent<Button>(67);
				builder.AddComponentParameter(68, "ClassName", "dark");
				builder.AddComponentParameter(69, "Text", $"Show {OtherParty} information");
				// Creating the callback with this as receiver makes the component re-render after
				// OnShow runs, which is what swaps the branches.
				builder.AddComponentParameter(70, "OnClick", EventCallback.Factory.Create(this, OnShow));
				builder.CloseComponent();
			}
			else
			{
				BuildContactInformation(builder);
			}
			builder.CloseElement();

			builder.CloseElement();
			builder.CloseElement();
		}

		private void BuildContactInformation(RenderTreeBuilder builder)
		{
			OpenScoped(builder, 71, "div", "show-info-title");
			// Capitalized role word plus a fixed suffix, for example "Buyer contact information:"
			// on the seller's page.
			builder.AddContent(74, IsSeller ? "Buyer" : "Seller");
			builder.AddContent(75, " contact information:");
			builder.CloseElement();

			OpenScoped(builder, 76, "div", "info-wrapper");
			OpenScoped(builder, 79, "div", "info-group");
			// Label column as one static block; the value column in info-text-group is built
			// beside it.
			builder.AddMarkupContent(82, ContactLabelsMarkup);

			OpenScoped(builder, 83, "div", "info-text-group");

			OpenScoped(builder, 86, "div", "info-item");
			OpenScoped(builder, 89, "span", "info-text");
			// String concatenation treats a null part as empty, so two null names leave a single
			// space.
			builder.AddContent(92, User.GivenNames + " " + User.LastName);
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(93, "\n\t\t\t\t\t\t\t\t\t\t\t\t");

			OpenScoped(builder, 94, "div", "info-item");
			OpenScoped(builder, 97, "span", "info-text");
			// The null-conditional passes null instead of throwing when Phone is missing.
			builder.AddContent(100, User.Phone?.ToString());
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(101, "\n\t\t\t\t\t\t\t\t\t\t\t\t");

			OpenScoped(builder, 102, "div", "info-item");
			OpenScoped(builder, 105, "span", "info-text");
			builder.AddContent(108, User.Email);
			builder.CloseElement();
			builder.CloseElement();

			// Closes info-text-group, info-group and info-wrapper in that order, balancing the
			// three opened above before the Hide button is added outside them.
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenComponent<Button>(109);
			builder.AddComponentParameter(110, "ClassName", "secondary mt-3");
			builder.AddComponentParameter(111, "Text", $"Hide {OtherParty} information");
			builder.AddComponentParameter(112, "OnClick", EventCallback.Factory.Create(this, OnShow));
			builder.CloseComponent();
		}

		private void BuildInformation(RenderTreeBuilder builder)
		{
			OpenScoped(builder, 114, "div", "information-wrapper");
			builder.AddMarkupContent(117, "<h2 class=\"text-center mt-4 mb-4\" b-usgnu3xml4>Useful information:</h2>");
			// Both branches add the same three topics in the same order, then the shared shipping
			// block; only the wording and sequence numbers differ.
			if (IsSeller)
			{
				builder.AddMarkupContent(118, SellerTitleMarkup);
				builder.AddMarkupContent(119, SellerPaymentMarkup);
				builder.AddMarkupContent(120, SellerLoansMarkup);
				builder.AddMarkupContent(121, ShippingMarkup);
			}
			else
			{
				builder.AddMarkupContent(122, BuyerTitleMarkup);
				builder.AddMarkupContent(123, BuyerPaymentMarkup);
				builder.AddMarkupContent(124, BuyerLoansMarkup);
				builder.AddMarkupContent(125, ShippingMarkup);
			}
			// Closes information-wrapper, the helper's only open element, leaving the five outer
			// wrappers for BuildRenderTree to close.
			builder.CloseElement();
		}
	}
}
