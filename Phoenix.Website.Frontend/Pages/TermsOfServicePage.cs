using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Pages;

/// <summary>
/// The terms-of-service page the site links to (footer, sign-up, bid dialog); the terms' text is not in the source,
/// so it points to the FAQ and the privacy policy.
/// </summary>
[Route("/terms-of-service")]
public class TermsOfServicePage : ComponentBase
{
	/// <summary>
	/// Renders a fixed title and one markup block. RestrictedApp also renders this page directly by
	/// path, outside the router.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<PageTitle>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "EVTARO Cars | Terms of Service")));
		builder.CloseComponent();
		builder.AddMarkupContent(3,
			"<section class=\"page-container text-page\"><article class=\"container\"><div class=\"row\"><div class=\"col-12\">" +
			"<div class=\"head mb-3\"><h1><span>Terms</span> of Service</h1></div>" +
			"<p>For the rules of bidding, buying and selling on EVTARO Cars, read our <a href=\"/faq\">FAQ</a> " +
			"and our <a href=\"/privacy-policy\">Privacy Policy</a>.</p>" +
			"</div></div></article></section>");
	}
}
