/*
 * Renders the four-step guide to how selling works, as a fixed Blazor render tree built in code.
 * BuildRenderTree calls RenderStep once per step and puts a newline between steps. Each call
 * builds an article with two columns. The left column holds a StepItem and, for steps that have
 * one, an extra fragment. The right column holds raw tips markup that TipsMarkup assembles. Every
 * element also carries the same scope attribute, so styles keyed to that attribute match the
 * hand-built markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Phoenix.Website.Frontend.Components.StepsLine;

namespace Phoenix.Website.Frontend.Components.HowItWorkPageTabs;

public class HowItWorkPageTabTwo : ComponentBase
{
	/// <summary>
	/// Added as a value-less attribute to each element RenderStep opens, and also written inline
	/// into every HTML string in this class, so both kinds of content match the same scoped styles.
	/// </summary>
	private const string ScopeAttribute = "b-2v6ld9te9t";

	/// <summary>
	/// Row layout shared by the first three steps; the Congrats step passes its own row class
	/// without align-items-center.
	/// </summary>
	private const string StepsRowClass = "row align-items-center justify-content-between selling-steps-wrapper";

	/// <summary>
	/// Tip list shared by the first three steps; it is inserted unchanged as raw HTML, so it
	/// already carries the scope attribute on each tag.
	/// </summary>
	private const string LoremTips = "<ul class=\"list hint-list\" b-2v6ld9te9t><li b-2v6ld9te9t>Lorem Ipsum is simply dummy text of the printing and typesetting industry. Lorem Ipsum has been the industry's standard dummy text ever since the 1500s</li>\n\t\t\t\t\t\t<li b-2v6ld9te9t>It has survived not only five centuries, but also the leap into electronic typesetting, remaining essentially unchanged. </li>\n\t\t\t\t\t\t<li b-2v6ld9te9t>It was popularised in the 1960s with the release of Letraset sheets containing Lorem Ipsum passages</li>\n\t\t\t\t\t\t<li b-2v6ld9te9t>Contrary to popular belief, Lorem Ipsum is not simply random text. It has roots in a piece of classical Latin literature from 45 BC, making it over 2000 years old.</li></ul>";

	/// <summary>
	/// Tips for the final step: one opening list followed by titled sections, each a span plus its
	/// own list, all emitted as one raw markup block.
	/// </summary>
	private const string FinalizeTips = "<ul class=\"list hint-list\" b-2v6ld9te9t><li b-2v6ld9te9t>We’ll provide a checklist at the end of the sale to walk you through the process of finalizing the sale.</li>\n\t\t\t\t\t\t<li b-2v6ld9te9t>We’ll connect the buyer and seller via email. From there, it will be up to the buyer and seller to complete the transaction.</li>\n\t\t\t\t\t\t<li b-2v6ld9te9t>If a reserve is not met, we will work with the seller and highest bidder to see if we can come to an agreement.</li></ul>\n\n\t\t\t\t\t<span b-2v6ld9te9t>Title Release</span>\n\t\t\t\t\t<ul class=\"list hint-list\" b-2v6ld9te9t><li b-2v6ld9te9t>Buyers are expected to pay the full auction amount for the vehicle within 14 days of the auction end.</li>\n\t\t\t\t\t\t<li b-2v6ld9te9t>We recommend conducting the transaction via wire transfers or cashier’s checks.</li></ul>\n\n\t\t\t\t\t<span b-2v6ld9te9t>Payment Suggestions</span>\n\t\t\t\t\t<ul class=\"list hint-list\" b-2v6ld9te9t><li b-2v6ld9te9t>The vehicle and title should only be released once the seller has the full payment in hand. If the transaction is happening remotely, the seller should mail the signed-over title to the buyer via courier service with a tracking number once payment is finalized.</li></ul>\n\n\t\t\t\t\t<span b-2v6ld9te9t>Loans</span>\n\t\t\t\t\t<ul class=\"list hint-list\" b-2v6ld9te9t><li b-2v6ld9te9t>If there’s a loan on the vehicle, the buyer and seller should discuss how it will be paid off before completing the transaction.</li>\n\t\t\t\t\t\t<li b-2v6ld9te9t>If the seller has the funds, they should pay it off and provide proof from the lender that it has been paid in full.</li>\n\t\t\t\t\t\t<li b-2v6ld9te9t>The buyer may also be able to pay the outstanding balance directly to the lender and the remaining balance of the purchase price to the seller.</li></ul>\n\n\t\t\t\t\t<span b-2v6ld9te9t>Shipping</span>\n\t\t\t\t\t<ul class=\"list hint-list\" b-2v6ld9te9t><li b-2v6ld9te9t>For best results, find a shipper that provides an enclosed trailer and has experience with exotic and collector cars.</li></ul>";

	/// <summary>
	/// Step bodies are HTML fragments that RenderStep wraps in MarkupString, so the p and br tags
	/// render instead of showing as escaped text.
	/// </summary>
	string StepOneText = @"<p>It’s free to submit your car. <br/> <br/> We simply ask you for a few details – the VIN, some photos, and a brief description of the car. <br/> <br/> You can also choose whether you want to set a reserve price, or if you want your vehicle to be sold with no reserve.</p>";

	string StepTwoText = @"<p>Once your submission is accepted, we’ll need some additional information from you – like detailed photos, service and ownership history, etc.  <br/> <br/> Before you can sell on EVTARO Cars, your car must not be listed for sale elsewhere – meaning you’ll have to remove any other advertisement for your car and you cannot accept offers outside of the auction.</p>";

	string StepThreeText = @"<p>Our experienced auction team will review your submission and may ask you some follow-up questions. <br/> <br/> Not every car is right for us, but we always appreciate you taking the time to submit your car to us!</p>";

	string StepCongratsText = @"<p>After the auction closes, we’ll provide you with a step-by-step checklist to complete your sale. <br/> <br/> You’ll also receive the buyer’s contact information (and vice-versa) in order to finalize the details and logistics of the transaction. <br/> <br/> If your auction had a reserve and it was not met, we’ll reach out to you and the highest bidder to see if we can help make a deal! <br/> <br/>Once a car is sold, we connect the buyer and seller so they can complete the vehicle sale directly – and provide them with a custom checklist to ensure a smooth transaction. Here are our recommendations and tips for a successful post-auction sale – and remember, we’re here to help! </p>";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Outer sequence numbers 0 to 6 go in order across the steps and separators; each step
		// then gets its own region, so the inner numbers can repeat between calls.
		RenderStep(builder, 0, "steps", StepsRowClass, "1", "Select a Car you like", StepOneText, RenderExploreListings, TipsMarkup("How to choose a car?", LoremTips));
		builder.AddMarkupContent(1, "\n\n");
		RenderStep(builder, 2, "steps transparent", StepsRowClass, "2", "Approve / Schedule", StepTwoText, null, TipsMarkup("What to do after the listing gets approved?", LoremTips));
		builder.AddMarkupContent(3, "\n\n");
		RenderStep(builder, 4, "steps", StepsRowClass, "3", "Go Live!", StepThreeText, null, TipsMarkup("What I have to do when the auction is live?", LoremTips));
		builder.AddMarkupContent(5, "\n\n");
		// The Congrats step passes "Congrats!" both as the number badge and as the title, and adds
		// the release notice beside the step text.
		RenderStep(builder, 6, "steps transparent congrats mb-0 pb-0", "row justify-content-between selling-steps-wrapper", "Congrats!", "Congrats!", StepCongratsText, RenderReleaseNotice, TipsMarkup("How to finalize the sale?", FinalizeTips));
	}

	private static void RenderStep(RenderTreeBuilder builder, int sequence, string articleClass, string rowClass, string number, string text, string stepText, RenderFragment? extraContent, string tipsMarkup)
	{
		// The region gives this step a private sequence-number space, so calling RenderStep four
		// times with the same inner numbers 0 to 19 still lets the diff tell the steps apart.
		builder.OpenRegion(sequence);
		builder.OpenElement(0, "article");
		builder.AddAttribute(1, "class", articleClass);
		builder.AddAttribute(2, ScopeAttribute);
		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "container");
		builder.AddAttribute(5, ScopeAttribute);
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", rowClass);
		builder.AddAttribute(8, ScopeAttribute);
		builder.OpenElement(9, "div");
		builder.AddAttribute(10, "class", "col-12 col-md-5");
		builder.AddAttribute(11, ScopeAttribute);
		builder.OpenComponent<StepItem>(12);
		builder.AddAttribute(13, "Number", number);
		builder.AddAttribute(14, "Text", text);
		// The cast to nullable MarkupString sets the value type that is stored as this attribute's
		// value.
		builder.AddAttribute(15, "MarkupStringText", (MarkupString?)new MarkupString(stepText));
		builder.CloseComponent();
		// Steps two and three pass null, so they emit neither the spacer nor the fragment;
		// skipping sequence numbers 16 and 17 is allowed because they only need to stay stable.
		if (extraContent != null)
		{
			builder.AddMarkupContent(16, "\n\n\t\t\t\t");
			builder.AddContent(17, extraContent);
		}
		// Closes the left column, so the tips markup after it becomes a sibling column inside the
		// row.
		builder.CloseElement();
		builder.AddMarkupContent(18, "\n\t\t\t");
		builder.AddMarkupContent(19, tipsMarkup);
		// These three closes end the row, the container and the article, in that order, matching
		// the three elements opened after the article.
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseRegion();
	}

	/// <summary>
	/// Builds the right-hand column by joining strings: a tips box with the title in a span, then
	/// the given list markup. The title is joined as is, so any HTML in it renders as markup.
	/// </summary>
	private static string TipsMarkup(string title, string listMarkup)
	{
		return "<div class=\"col-12 col-md-6\" b-2v6ld9te9t><div class=\"tips\" b-2v6ld9te9t><span b-2v6ld9te9t>" + title + "</span>\n\t\t\t\t\t" + listMarkup + "</div></div>";
	}

	/// <summary>
	/// Matches the RenderFragment shape, so it can be passed as extraContent. It links to the live
	/// auctions page, and a Button supplied as the link's child content gives it its look.
	/// </summary>
	private static void RenderExploreListings(RenderTreeBuilder builder)
	{
		builder.OpenComponent<NavLink>(0);
		builder.AddAttribute(1, "href", "/live-auctions");
		// The child content is a separate fragment with its own builder, so its sequence numbers
		// start again at 0.
		builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenComponent<Phoenix.Base.Frontend.Components.Button>(0);
			content.AddAttribute(1, "ClassName", "dark mt-3 mb-5 mb-md-0");
			content.AddAttribute(2, "Image", "/Assets/Icons/start.svg");
			content.AddAttribute(3, "Text", "Explore Listings");
			content.CloseComponent();
		}));
		builder.CloseComponent();
	}

	/// <summary>
	/// Used as extraContent for the final step. It shows an icon, a heading and the release advice,
	/// which repeats the Payment Suggestions tip almost word for word.
	/// </summary>
	private static void RenderReleaseNotice(RenderTreeBuilder builder)
	{
		builder.OpenComponent<Phoenix.Website.Frontend.Components.Base.ImageWithText>(0);
		builder.AddComponentParameter(1, "Image", "/Assets/Icons/shield-tick.svg");
		builder.AddComponentParameter(2, "ClassName", "release");
		builder.AddComponentParameter(3, "Text", "Vehicle and Title release");
		builder.AddComponentParameter(4, "SubText", "The vehicle and title should only be released once the seller has the full payment in hand. If the transaction is happening remotely, the seller should mail the signed-over title to the buyer via courier service with a tracking number once payment is in hand.");
		builder.CloseComponent();
	}
}
