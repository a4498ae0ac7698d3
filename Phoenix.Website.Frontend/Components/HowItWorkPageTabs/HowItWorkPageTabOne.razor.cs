/*
 * Builds a "how it works" seller tab from four article blocks by writing the Blazor render tree by
 * hand. In each block, a StepItem sits in the left column with a number, a title and an HTML body
 * taken from one of the private text fields. A fixed tips column sits on the right. The first
 * block also adds a Button inside a NavLink that leads to the sell page, and the last block adds
 * an ImageWithText release note. Every element carries the scoped CSS attribute named in CssScope,
 * and the prebuilt markup strings repeat that same attribute inline.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.StepsLine;

namespace Phoenix.Website.Frontend.Components.HowItWorkPageTabs;

public class HowItWorkPageTabOne : ComponentBase
{
	/// <summary>
	/// Name of the valueless attribute added to every element this component opens, so that the
	/// component's isolated stylesheet matches them. The hand-written markup strings below spell
	/// the same value on each tag. Any change here must be repeated in every one of them, or the
	/// tips columns lose their styling.
	/// </summary>
	private const string CssScope = "b-qyjxhex56a";

	/// <summary>
	/// Emits the whole page in one pass with no branches, so the output is the same on every
	/// render. Sequence numbers run from 0 to 87 in source order and never change, because Blazor's
	/// diff pairs frames by these numbers. Each Open call needs its Close call in nesting order.
	/// Each article opens the article, container, row and left column, then closes the column after
	/// the step content. It then adds the right column as markup and closes the row, the container
	/// and the article.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Step 1: submit
		builder.OpenElement(0, "article");
		builder.AddAttribute(1, "class", "steps");
		// AddAttribute with only a name writes an attribute with no value, which is the form the
		// scoped selectors look for.
		builder.AddAttribute(2, CssScope);
		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "container");
		builder.AddAttribute(5, CssScope);
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "row align-items-center justify-content-between selling-steps-wrapper");
		builder.AddAttribute(8, CssScope);
		builder.OpenElement(9, "div");
		builder.AddAttribute(10, "class", "col-12 col-md-5");
		builder.AddAttribute(11, CssScope);

		builder.OpenComponent<StepItem>(12);
		builder.AddComponentParameter(13, "Number", "1");
		builder.AddComponentParameter(14, "Text", "Submit Your Car");
		// Wrapped in MarkupString so the p and br tags in StepOneText are written as HTML; passed
		// as a plain string they would be encoded and shown as text.
		builder.AddComponentParameter(15, "MarkupStringText", (MarkupString?)new MarkupString(StepOneText));
		builder.CloseComponent();

		builder.AddMarkupContent(16, "\n\n\t\t\t\t");

		// NavLink renders an anchor. href is not one of its declared parameters, so it goes to
		// NavLink's captured extra attributes and ends up on that anchor. The Button becomes the
		// anchor's child content.
		builder.OpenComponent<NavLink>(17);
		builder.AddComponentParameter(18, "href", "/sell-your-vehicle");
		// The child content lambda writes into its own builder. Its sequence numbers 20 to 22
		// continue the outer count, so every number in this method stays distinct.
		builder.AddAttribute(19, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenComponent<Button>(20);
			content.AddComponentParameter(21, "ClassName", "dark mt-3 mb-5 mb-md-0");
			content.AddComponentParameter(22, "Text", "Get started, sell now");
			content.CloseComponent();
		}));
		builder.CloseComponent();

		// Closes only the left column; the row, container and article stay open so the right
		// column lands beside it in the same row.
		builder.CloseElement();
		builder.AddMarkupContent(23, "\n\t\t\t");
		// Fixed right column written as one prebuilt HTML string. Markup content gets no
		// attributes added by the builder, so the scope attribute is written inline on each tag.
		builder.AddMarkupContent(24, "<div class=\"col-12 col-md-6\" b-qyjxhex56a><div class=\"tips\" b-qyjxhex56a><span b-qyjxhex56a>How to submit a car for sale?</span>\n\t\t\t\t\t<ul class=\"list hint-list\" b-qyjxhex56a><li b-qyjxhex56a>Lorem Ipsum is simply dummy text of the printing and typesetting industry. Lorem Ipsum has been the industry's standard dummy text ever since the 1500s</li>\n\t\t\t\t\t\t<li b-qyjxhex56a>It has survived not only five centuries, but also the leap into electronic typesetting, remaining essentially unchanged. </li>\n\t\t\t\t\t\t<li b-qyjxhex56a>It was popularised in the 1960s with the release of Letraset sheets containing Lorem Ipsum passages</li>\n\t\t\t\t\t\t<li b-qyjxhex56a>Contrary to popular belief, Lorem Ipsum is not simply random text. It has roots in a piece of classical Latin literature from 45 BC, making it over 2000 years old.</li></ul></div></div>");
		// These three closes end the row, the container and the article, matching the three opens
		// above in reverse.
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		builder.AddMarkupContent(25, "\n\n");

		// Step 2: approve / schedule
		builder.OpenElement(26, "article");
		// The transparent class alternates across the four articles: steps, transparent, steps,
		// transparent.
		builder.AddAttribute(27, "class", "steps transparent");
		builder.AddAttribute(28, CssScope);
		builder.OpenElement(29, "div");
		builder.AddAttribute(30, "class", "container");
		builder.AddAttribute(31, CssScope);
		builder.OpenElement(32, "div");
		builder.AddAttribute(33, "class", "row align-items-center justify-content-between selling-steps-wrapper");
		builder.AddAttribute(34, CssScope);
		builder.OpenElement(35, "div");
		builder.AddAttribute(36, "class", "col-12 col-md-5");
		builder.AddAttribute(37, CssScope);

		builder.OpenComponent<StepItem>(38);
		builder.AddComponentParameter(39, "Number", "2");
		builder.AddComponentParameter(40, "Text", "Approve / Schedule");
		builder.AddComponentParameter(41, "MarkupStringText", (MarkupString?)new MarkupString(StepTwoText));
		builder.CloseComponent();

		// This step has no call-to-action after its StepItem, so the left column closes right
		// after it.
		builder.CloseElement();
		builder.AddMarkupContent(42, "\n\t\t\t");
		builder.AddMarkupContent(43, "<div class=\"col-12 col-md-6\" b-qyjxhex56a><div class=\"tips\" b-qyjxhex56a><span b-qyjxhex56a>What to do after the listing gets approved?</span>\n\t\t\t\t\t<ul class=\"list hint-list\" b-qyjxhex56a><li b-qyjxhex56a>Lorem Ipsum is simply dummy text of the printing and typesetting industry. Lorem Ipsum has been the industry's standard dummy text ever since the 1500s</li>\n\t\t\t\t\t\t<li b-qyjxhex56a>It has survived not only five centuries, but also the leap into electronic typesetting, remaining essentially unchanged. </li>\n\t\t\t\t\t\t<li b-qyjxhex56a>It was popularised in the 1960s with the release of Letraset sheets containing Lorem Ipsum passages</li>\n\t\t\t\t\t\t<li b-qyjxhex56a>Contrary to popular belief, Lorem Ipsum is not simply random text. It has roots in a piece of classical Latin literature from 45 BC, making it over 2000 years old.</li></ul></div></div>");
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		builder.AddMarkupContent(44, "\n\n");

		// Step 3: go live
		builder.OpenElement(45, "article");
		builder.AddAttribute(46, "class", "steps");
		builder.AddAttribute(47, CssScope);
		builder.OpenElement(48, "div");
		builder.AddAttribute(49, "class", "container");
		builder.AddAttribute(50, CssScope);
		builder.OpenElement(51, "div");
		builder.AddAttribute(52, "class", "row align-items-center justify-content-between selling-steps-wrapper");
		builder.AddAttribute(53, CssScope);
		builder.OpenElement(54, "div");
		builder.AddAttribute(55, "class", "col-12 col-md-5");
		builder.AddAttribute(56, CssScope);

		builder.OpenComponent<StepItem>(57);
		builder.AddComponentParameter(58, "Number", "3");
		builder.AddComponentParameter(59, "Text", "Go Live!");
		builder.AddComponentParameter(60, "MarkupStringText", (MarkupString?)new MarkupString(StepThreeText));
		builder.CloseComponent();

		builder.CloseElement();
		builder.AddMarkupContent(61, "\n\t\t\t");
		builder.AddMarkupContent(62, "<div class=\"col-12 col-md-6\" b-qyjxhex56a><div class=\"tips\" b-qyjxhex56a><span b-qyjxhex56a>What I have to do when the auction is live?</span>\n\t\t\t\t\t<ul class=\"list hint-list\" b-qyjxhex56a><li b-qyjxhex56a>Lorem Ipsum is simply dummy text of the printing and typesetting industry. Lorem Ipsum has been the industry's standard dummy text ever since the 1500s</li>\n\t\t\t\t\t\t<li b-qyjxhex56a>It has survived not only five centuries, but also the leap into electronic typesetting, remaining essentially unchanged. </li>\n\t\t\t\t\t\t<li b-qyjxhex56a>It was popularised in the 1960s with the release of Letraset sheets containing Lorem Ipsum passages</li>\n\t\t\t\t\t\t<li b-qyjxhex56a>Contrary to popular belief, Lorem Ipsum is not simply random text. It has roots in a piece of classical Latin literature from 45 BC, making it over 2000 years old.</li></ul></div></div>");
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		builder.AddMarkupContent(63, "\n\n");

		// Final step: congrats
		builder.OpenElement(64, "article");
		// The last article adds congrats plus mb-0 pb-0, which zeroes the bottom margin and
		// padding that the other three keep.
		builder.AddAttribute(65, "class", "steps transparent congrats mb-0 pb-0");
		builder.AddAttribute(66, CssScope);
		builder.OpenElement(67, "div");
		builder.AddAttribute(68, "class", "container");
		builder.AddAttribute(69, CssScope);
		builder.OpenElement(70, "div");
		// Unlike the three earlier rows, this row has no align-items-center, so its two columns
		// line up at the top instead of being centered vertically.
		builder.AddAttribute(71, "class", "row justify-content-between selling-steps-wrapper");
		builder.AddAttribute(72, CssScope);
		builder.OpenElement(73, "div");
		builder.AddAttribute(74, "class", "col-12 col-md-5");
		builder.AddAttribute(75, CssScope);

		builder.OpenComponent<StepItem>(76);
		// Number gets the same word as Text here, not a digit.
		builder.AddComponentParameter(77, "Number", "Congrats!");
		builder.AddComponentParameter(78, "Text", "Congrats!");
		builder.AddComponentParameter(79, "MarkupStringText", (MarkupString?)new MarkupString(StepCongratsText));
		builder.CloseComponent();

		builder.AddMarkupContent(80, "\n\n\t\t\t\t");

		// The left column of the final step adds a release note under the StepItem, using the
		// shield icon and the release class.
		builder.OpenComponent<ImageWithText>(81);
		builder.AddComponentParameter(82, "Image", "/Assets/Icons/shield-tick.svg");
		builder.AddComponentParameter(83, "ClassName", "release");
		builder.AddComponentParameter(84, "Text", "Vehicle and Title release");
		builder.AddComponentParameter(85, "SubText", "The vehicle and title should only be released once the seller has the full payment in hand. If the transaction is happening remotely, the seller should mail the signed-over title to the buyer via courier service with a tracking number once payment is in hand.");
		builder.CloseComponent();

		builder.CloseElement();
		builder.AddMarkupContent(86, "\n\t\t\t");
		// This right column holds several headed lists, all inside a single tips block, instead of
		// one list.
		builder.AddMarkupContent(87, "<div class=\"col-12 col-md-6\" b-qyjxhex56a><div class=\"tips\" b-qyjxhex56a><span b-qyjxhex56a>How to finalize the sale?</span>\n\t\t\t\t\t<ul class=\"list hint-list\" b-qyjxhex56a><li b-qyjxhex56a>We’ll provide a checklist at the end of the sale to walk you through the process of finalizing the sale.</li>\n\t\t\t\t\t\t<li b-qyjxhex56a>We’ll connect the buyer and seller via email. From there, it will be up to the buyer and seller to complete the transaction.</li>\n\t\t\t\t\t\t<li b-qyjxhex56a>If a reserve is not met, we will work with the seller and highest bidder to see if we can come to an agreement.</li></ul>\n\n\t\t\t\t\t<span b-qyjxhex56a>Title Release</span>\n\t\t\t\t\t<ul class=\"list hint-list\" b-qyjxhex56a><li b-qyjxhex56a>Buyers are expected to pay the full auction amount for the vehicle within 14 days of the auction end.</li>\n\t\t\t\t\t\t<li b-qyjxhex56a>We recommend conducting the transaction via wire transfers or cashier’s checks.</li></ul>\n\n\t\t\t\t\t<span b-qyjxhex56a>Payment Suggestions</span>\n\t\t\t\t\t<ul class=\"list hint-list\" b-qyjxhex56a><li b-qyjxhex56a>The vehicle and title should only be released once the seller has the full payment in hand. If the transaction is happening remotely, the seller should mail the signed-over title to the buyer via courier service with a tracking number once payment is finalized.</li></ul>\n\n\t\t\t\t\t<span b-qyjxhex56a>Loans</span>\n\t\t\t\t\t<ul class=\"list hint-list\" b-qyjxhex56a><li b-qyjxhex56a>If there’s a loan on the vehicle, the buyer and seller should discuss how it will be paid off before completing the transaction.</li>\n\t\t\t\t\t\t<li b-qyjxhex56a>If the seller has the funds, they should pay it off and provide proof from the lender that it has been paid in full.</li>\n\t\t\t\t\t\t<li b-qyjxhex56a>The buyer may also be able to pay the outstanding balance directly to the lender and the remaining balance of the purchase price to the seller.</li></ul>\n\n\t\t\t\t\t<span b-qyjxhex56a>Shipping</span>\n\t\t\t\t\t<ul class=\"list hint-list\" b-qyjxhex56a><li b-qyjxhex56a>For best results, find a shipper that provides an enclosed trailer and has experience with exotic and collector cars.</li></ul></div></div>");
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// HTML bodies for the four StepItem blocks, each wrapped in MarkupString inside
	/// BuildRenderTree. As instance field initializers they are set when the component is
	/// constructed. Because of that, they are ready before the first render even though they are
	/// declared after the method.
	/// </summary>
	private string StepOneText = "<p>It’s free to submit your car. <br/> <br/> We simply ask you for a few details – the VIN, some photos, and a brief description of the car. <br/> <br/> You can also choose whether you want to set a reserve price, or if you want your vehicle to be sold with no reserve.</p>";
	private string StepTwoText = "<p>Once your submission is accepted, we’ll need some additional information from you – like detailed photos, service and ownership history, etc.  <br/> <br/> Before you can sell on Redline Motors, your car must not be listed for sale elsewhere – meaning you’ll have to remove any other advertisement for your car and you cannot accept offers outside of the auction.</p>";
	private string StepThreeText = "<p>Our experienced auction team will review your submission and may ask you some follow-up questions. <br/> <br/> Not every car is right for us, but we always appreciate you taking the time to submit your car to us!</p>";
	private string StepCongratsText = "<p>After the auction closes, we’ll provide you with a step-by-step checklist to complete your sale. <br/> <br/> You’ll also receive the buyer’s contact information (and vice-versa) in order to finalize the details and logistics of the transaction. <br/> <br/> If your auction had a reserve and it was not met, we’ll reach out to you and the highest bidder to see if we can help make a deal! <br/> <br/>Once a car is sold, we connect the buyer and seller so they can complete the vehicle sale directly – and provide them with a custom checklist to ensure a smooth transaction. Here are our recommendations and tips for a successful post-auction sale – and remember, we’re here to help! </p>";
}
