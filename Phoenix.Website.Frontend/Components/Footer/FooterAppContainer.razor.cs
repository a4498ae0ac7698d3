/*
 * Renders the footer's app promotion block: a fixed heading and tagline, then two store badge
 * links. One helper builds both badges from a sequence number, a logo path and alt text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Footer;

public class FooterAppContainer : ComponentBase
{
	private const string ScopeAttribute = "b-aqpjjdnvrz";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "footer-app-container");
		builder.AddAttribute(2, ScopeAttribute);
		// Static markup cannot take AddAttribute calls, so the scope token is written into the
		// string itself and must match ScopeAttribute.
		builder.AddMarkupContent(3, "<div class=\"content\" b-aqpjjdnvrz><h2 class=\"heading-2\" b-aqpjjdnvrz>Buy or sell your vehicle</h2>\n\t\t<p b-aqpjjdnvrz>Download the EVTARO Cars app</p></div>\n\t");
		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "icons");
		builder.AddAttribute(6, ScopeAttribute);
		AddStoreLink(builder, 7, "/Assets/Logos/apple-store-logo.svg", "Apple store");
		builder.AddMarkupContent(8, "\n\t\t");
		AddStoreLink(builder, 9, "/Assets/Logos/google-play-logo.svg", "Google play");
		builder.CloseElement();
		builder.CloseElement();
	}

	private static void AddStoreLink(RenderTreeBuilder builder, int sequence, string logo, string alt)
	{
		// The region gives the helper its own sequence space. Its numbers 0 to 4 can then repeat
		// for both badges without clashing with the caller's 7 and 9.
		builder.OpenRegion(sequence);
		builder.OpenComponent<Link>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenComponent<Image>(0);
			content.AddAttribute(1, "Src", logo);
			content.AddAttribute(2, "Alt", alt);
			content.AddAttribute(3, "Width", "132");
			content.AddAttribute(4, "Height", "44");
			content.CloseComponent();
		}));
		builder.CloseComponent();
		builder.CloseRegion();
	}
}
