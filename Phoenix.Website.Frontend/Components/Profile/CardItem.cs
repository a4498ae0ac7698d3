/*
 * Renders one saved payment card as a div holding its image, a masked number, its date, an
 * optional Default badge and, when IsOptions is set, two buttons. The component keeps no state of
 * its own: the buttons only pass clicks to OnMakeDefaultClick and OnRemoveClick, and any new
 * default state has to come back through IsDefault.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Profile
{
	/// <summary>
	/// A payment card: its brand image, last four digits and expiry date, whether it is the default card, and
	/// (with IsOptions) the buttons to make it the default or remove it.
	/// </summary>
	public class CardItem : ComponentBase
	{
		[Parameter] public string? Image { get; set; }
		[Parameter] public string? TestId { get; set; }
		[Parameter] public string? ClassName { get; set; }
		[Parameter] public string? Num { get; set; }
		[Parameter] public string? Date { get; set; }
		[Parameter] public bool IsDefault { get; set; }
		[Parameter] public bool IsOptions { get; set; }
		[Parameter] public EventCallback OnRemoveClick { get; set; }
		[Parameter] public EventCallback OnMakeDefaultClick { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			// A default card with ClassName "wide" gets "card-item default wide"; a null ClassName
			// adds nothing and leaves the trailing space.
			builder.AddAttribute(1, "class", (IsDefault ? "card-item default " : "card-item ") + ClassName);
			builder.AddAttribute(2, "data-testid", TestId);

			builder.OpenComponent<Image>(3);
			builder.AddComponentParameter(4, "Src", Image);
			builder.AddComponentParameter(5, "Alt", "Card");
			builder.AddComponentParameter(6, "Width", "40");
			builder.AddComponentParameter(7, "Height", "40");
			builder.CloseComponent();

			builder.OpenElement(8, "div");
			builder.AddAttribute(9, "class", "card-info");
			builder.OpenElement(10, "span");
			builder.AddAttribute(11, "class", "card-number");
			// Num is shown after four masking dots; a null Num leaves only "•••• ".
			builder.AddContent(12, "•••• " + Num);
			builder.CloseElement();
			builder.OpenElement(13, "span");
			builder.AddAttribute(14, "class", "card-date");
			builder.AddContent(15, Date);
			builder.CloseElement();
			builder.CloseElement();

			if (IsDefault)
				builder.AddMarkupContent(16, "<span class=\"card-default\">Default</span>");

			// The test ids are fixed strings, so in a list of cards every card's buttons carry the
			// same ids.
			if (IsOptions)
			{
				builder.OpenElement(17, "div");
				builder.AddAttribute(18, "class", "card-options");
				builder.OpenComponent<Button>(19);
				builder.AddComponentParameter(20, "ClassName", "simple");
				builder.AddComponentParameter(21, "TestId", "make-card-default-button");
				builder.AddComponentParameter(22, "Text", "Make default");
				// The parent's EventCallback is passed on as it is, so the click is handled by the
				// parent's own receiver.
				builder.AddComponentParameter(23, "OnClick", OnMakeDefaultClick);
				builder.CloseComponent();
				builder.OpenComponent<Button>(24);
				builder.AddComponentParameter(25, "ClassName", "simple");
				builder.AddComponentParameter(26, "TestId", "remove-card-button");
				builder.AddComponentParameter(27, "Text", "Remove");
				builder.AddComponentParameter(28, "OnClick", OnRemoveClick);
				builder.CloseComponent();
				builder.CloseElement();
			}

			builder.CloseElement();
		}
	}
}
