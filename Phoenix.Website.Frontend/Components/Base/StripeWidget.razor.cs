/*
 * Renders a fixed checkout badge inside a stripe-wrapper div: an ImageWithText reassurance line,
 * followed by a Stripe logo that links to Stripe's payment page in a new tab. It takes no
 * parameters, so every instance renders identically.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Base;

public class StripeWidget : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "stripe-wrapper");

		builder.OpenComponent<ImageWithText>(2);
		builder.AddComponentParameter(3, "Image", "/Assets/Icons/shield-tick.svg");
		builder.AddComponentParameter(4, "Text", "Guaranteed safe & secure checkout");
		builder.CloseComponent();

		builder.AddMarkupContent(5, "\n\t");

		builder.OpenElement(6, "a");
		builder.AddAttribute(7, "href", "https://stripe.com/gb/payments/link");
		builder.AddAttribute(8, "target", "_blank");
		builder.AddAttribute(9, "class", "stripe-image");
		builder.OpenComponent<Image>(10);
		builder.AddComponentParameter(11, "Src", "/Assets/Icons/stripe.svg");
		builder.CloseComponent();
		builder.CloseElement();

		builder.CloseElement();
	}
}
