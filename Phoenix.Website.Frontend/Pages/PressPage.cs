/*
 * Renders the page routed at /press. It adds the title and sharing meta tags to the head, then a
 * heading with a contact line. It then builds one collapsible area for each slide in the shared
 * application state's press list, and each area holds a grid of article cards. Before listing, it
 * moves the first United States slide to the front of that shared list, so the new order stays in
 * the state object itself. Each card shows an optional logo, the source, title and description,
 * and a link that opens in a new tab.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Phoenix.Common;
using Country = Phoenix.Common.Enums.CountryCode;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Shared;
using Phoenix.Base.Shared.Utility;
namespace Phoenix.Website.Frontend.Pages;

[Route("/press")]
public class PressPage : ComponentBase
{
	/// <summary>
	/// This page both reads and reorders PressSlides, so other readers of this state see the
	/// changed order.
	/// </summary>
	[Inject] private ApplicationState ApplicationState { get; set; }
	[Inject] private NavigationManager NavManager { get; set; }
	
	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<Microsoft.AspNetCore.Components.Web.PageTitle>(0);
		__builder.AddAttribute(1, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
		{
			__builder2.AddContent(2, "EVTARO Cars | Press");
		}
		));
		__builder.CloseComponent();
		__builder.AddMarkupContent(3, "\n\n");
		__builder.OpenComponent<Microsoft.AspNetCore.Components.Web.HeadContent>(4);
		__builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
		{
			// The head is built the same way as on the /omg page: fixed tags as markup, with
			// og:url and og:image taken from the navigation manager.
			__builder2.AddMarkupContent(6, "<meta property=\"og:title\" content=\"EVTARO Cars | Press\" b-arpmf66si6>\n\t<meta property=\"og:description\" content=\"See what people are saying about EVTARO Cars, and reach out to us for any press inquiries.\" b-arpmf66si6>\n\t<meta name=\"description\" content=\"See what people are saying about EVTARO Cars, and reach out to us for any press inquiries.\" b-arpmf66si6>\n\t<meta property=\"og:site_name\" content=\"EVTARO Cars\" b-arpmf66si6>\n\t");
			__builder2.OpenElement(7, "meta");
			__builder2.AddAttribute(8, "property", "og:url");
			__builder2.AddAttribute(9, "content", NavManager.Uri);
			__builder2.AddAttribute(10, "b-arpmf66si6");
			__builder2.CloseElement();
			__builder2.AddMarkupContent(11, "\n\t<meta property=\"og:type\" content=\"website\" b-arpmf66si6>\n\t");
			__builder2.OpenElement(12, "meta");
			__builder2.AddAttribute(13, "property", "og:image");
			__builder2.AddAttribute(14, "content", NavManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");
			__builder2.AddAttribute(15, "b-arpmf66si6");
			__builder2.CloseElement();
			__builder2.AddMarkupContent(16, "\n\t<link href=\"https://selvavo.com/press\" rel=\"canonical\" b-arpmf66si6>");
		}
		));
		__builder.CloseComponent();
		__builder.AddMarkupContent(17, "\n\n");
		__builder.OpenElement(18, "section");
		__builder.AddAttribute(19, "class", "page-container");
		__builder.AddAttribute(20, "b-arpmf66si6");
		__builder.OpenElement(21, "article");
		__builder.AddAttribute(22, "class", "press");
		__builder.AddAttribute(23, "b-arpmf66si6");
		__builder.OpenElement(24, "div");
		__builder.AddAttribute(25, "class", "container");
		__builder.AddAttribute(26, "b-arpmf66si6");
		__builder.AddMarkupContent(27, "<div class=\"head text-center\" b-arpmf66si6><h2 b-arpmf66si6><span b-arpmf66si6>Press</span> releases</h2>\n\t\t\t\t<p b-arpmf66si6>\n\t\t\t\t\tFor media and press enquiries, please contact us on <a href=\"mailto:press@selvavo.com\" b-arpmf66si6>press@selvavo.com</a></p></div>\n\n\t\t\t");
		__builder.OpenElement(28, "div");
		__builder.AddAttribute(29, "class", "press-list mt-5");
		__builder.AddAttribute(30, "b-arpmf66si6");
		// Only the first slide with Country.US is picked, and with none the order is left alone.
		// For example, [DE, US, FR, US] becomes [US, DE, FR, US].
		var pressSlideCmsItem = ApplicationState.PressSlides.FirstOrDefault(p => p.Country == Country.US);
		if (pressSlideCmsItem != null)
		{
			// This runs on every render. A US slide already at index 0 is removed and put back in
			// the same place, so repeated renders keep a stable order.
			ApplicationState.PressSlides.Remove(pressSlideCmsItem);
			ApplicationState.PressSlides.Insert(0, pressSlideCmsItem);
		}

		// Components inside the loop reuse the same sequence numbers on each pass and set no key,
		// so the renderer matches slides to areas by position.
		foreach (var pressSlide in ApplicationState.PressSlides)
		{
			__builder.OpenComponent<Phoenix.Website.Frontend.Components.Base.ExpandingArea>(31);
			// The area title is the country's display name from CountryUtility, not the raw enum
			// value.
			__builder.AddComponentParameter(32, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(CountryUtility.GetCountryName(pressSlide.Country)));
			__builder.AddAttribute(33, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
			{
				__builder2.OpenElement(34, "div");
				__builder2.AddAttribute(35, "class", "row");
				__builder2.AddAttribute(36, "b-arpmf66si6");
				foreach (var press in pressSlide.PressArticles)
				{
					__builder2.OpenElement(37, "div");
					// The grid shows one card per row on small screens, two from md and three from
					// xl.
					__builder2.AddAttribute(38, "class", "col-md-6 col-xl-4 flex");
					__builder2.AddAttribute(39, "b-arpmf66si6");
					__builder2.OpenElement(40, "div");
					__builder2.AddAttribute(41, "class", "press-box");
					__builder2.AddAttribute(42, "b-arpmf66si6");
					__builder2.OpenElement(43, "div");
					__builder2.AddAttribute(44, "class", "top");
					__builder2.AddAttribute(45, "b-arpmf66si6");
					// The logo is skipped when Logo or its Path is null; the null-conditional
					// keeps a missing Logo from throwing.
					if (press.Logo?.Path != null)
					{
						__builder2.OpenComponent<Phoenix.Website.Frontend.Components.Base.Image>(46);
						// The stored path goes through GetScaledImage with fixed arguments, and
						// the result is used directly as the image source.
						__builder2.AddComponentParameter(47, "Src", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ImageUtility.GetScaledImage(press.Logo.Path, 300, 300, 80, "")));
						__builder2.AddComponentParameter(48, "ClassName", "w-auto h-auto");
						__builder2.CloseComponent();
					}
					__builder2.OpenElement(49, "div");
					__builder2.AddAttribute(50, "class", "press-name");
					__builder2.AddAttribute(51, "b-arpmf66si6");
					// Source, title and description are added as text content, so any markup
					// inside them is shown as text.
					__builder2.AddContent(52, press.Source);
					__builder2.CloseElement();
					__builder2.AddMarkupContent(53, "\n\t\t\t\t\t\t\t\t\t\t\t");
					__builder2.OpenElement(54, "h3");
					__builder2.AddAttribute(55, "b-arpmf66si6");
					__builder2.AddContent(56, press.Title);
					__builder2.CloseElement();
					__builder2.AddMarkupContent(57, "\n\t\t\t\t\t\t\t\t\t\t\t");
					__builder2.OpenElement(58, "p");
					__builder2.AddAttribute(59, "b-arpmf66si6");
					__builder2.AddContent(60, press.Description);
					__builder2.CloseElement();
					__builder2.CloseElement();
					__builder2.AddMarkupContent(61, "\n\t\t\t\t\t\t\t\t\t\t");
					__builder2.OpenElement(62, "a");
					// The article Url becomes the href, and target _blank opens it in a new
					// browsing context; the link comes after the top block, so it closes each
					// card.
					__builder2.AddAttribute(63, "href", press.Url);
					__builder2.AddAttribute(64, "target", "_blank");
					__builder2.AddAttribute(65, "class", "base-button dark");
					__builder2.AddAttribute(66, "b-arpmf66si6");
					__builder2.AddMarkupContent(67, "\n\t\t\t\t\t\t\t\t\t\t\tRead more\n\t\t\t\t\t\t\t\t\t\t");
					__builder2.CloseElement();
					__builder2.CloseElement();
					__builder2.CloseElement();
				}
				__builder2.CloseElement();
			}
			));
			__builder.CloseComponent();
		}
		// These four closes end the press list, the container, the article and the section that
		// were opened before the loop.
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.CloseElement();
	}
}
