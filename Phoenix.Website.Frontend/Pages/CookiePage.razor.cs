/*
 * Renders the cookie declaration page: it sets the browser title, fills the document head with
 * search and social-preview tags, and emits a static section whose script tag loads the
 * declaration from an external consent service. Only the og:url and og:image values depend on the
 * current request, and both come from the injected NavigationManager. Everything else is fixed
 * text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Pages;

[Route("/cookie-declaration")]
public class CookiePage : ComponentBase
{
	[Inject]
	protected NavigationManager NavigationManager { get; set; } = null!;

	/// <summary>
	/// Sequence numbers run from 0 to 16 across the outer builder and the child-content lambdas.
	/// Blazor's diffing matches frames between renders by these numbers, so each must stay a fixed
	/// literal.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder) {
		builder.OpenComponent<PageTitle>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => {
			title.AddContent(2, "EVTARO Cars | Cookie declaration");
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(3, "\n\n");

		builder.OpenComponent<HeadContent>(4);
		builder.AddAttribute(5, "ChildContent", (RenderFragment)(head => {
			head.AddMarkupContent(6,
				"<meta name=\"robots\" content=\"noindex\">\n" +
				"<meta property=\"og:title\" content=\"EVTARO Cars | Cookie declaration\">\n" +
				"<meta property=\"og:description\" content=\"EVTARO Cars | Cookie declaration\">\n" +
				"<meta name=\"description\" content=\"EVTARO Cars | Cookie declaration\">\n" +
				"<meta property=\"og:site_name\" content=\"EVTARO Cars\">\n");
			head.OpenElement(7, "meta");
			head.AddAttribute(8, "property", "og:url");
			// The value is set as an attribute rather than spliced into raw markup, so the
			// per-request URI, query string included, is encoded as an attribute value.
			head.AddAttribute(9, "content", NavigationManager.Uri);
			head.CloseElement();
			head.AddMarkupContent(10, "\n<meta property=\"og:type\" content=\"website\">\n");
			head.OpenElement(11, "meta");
			head.AddAttribute(12, "property", "og:image");
			head.AddAttribute(13, "content", NavigationManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");
			head.CloseElement();
			head.AddMarkupContent(14, "\n<link href=\"https://sbxcars.example/cookie-declaration\" rel=\"canonical\">");
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(15, "\n\n");

		builder.AddMarkupContent(16,
			"<section class=\"page-container text-page\" xmlns=\"http://www.w3.org/1999/html\">" +
			"<article class=\"container\"><div class=\"row\"><div class=\"col-12\">" +
			"<div class=\"head mb-3\"><h1><span>Cookie</span> declaration\n</h1></div>\n" +
			"<script id=\"CookieDeclaration\" src=\"https://consent.cookiebot.com/COOKIEBOT_DOMAIN_GROUP_ID/cd.js\" type=\"text/javascript\" async></script>" +
			"</div></div></article></section>");
	}
}
