/*
 * Renders one footer list item: an li carrying TestId that wraps a router NavLink, with Link as
 * its href and Text as its content.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace Phoenix.Website.Frontend.Components.Footer;

public class FooterNavLink : ComponentBase
{
	private const string ScopeAttribute = "b-xak51029x9";

	[Parameter]
	public string? Link { get; set; }

	[Parameter]
	public string? Text { get; set; }

	[Parameter]
	public string? TestId { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "li");
		builder.AddAttribute(1, "class", "footer-nav-link");
		builder.AddAttribute(2, "data-testId", TestId);
		builder.AddAttribute(3, ScopeAttribute);
		// NavLink renders an anchor and adds an active class when the current address matches
		// href, so the footer entry for the current page can be styled apart.
		builder.OpenComponent<NavLink>(4);
		builder.AddAttribute(5, "class", "nav-link");
		builder.AddAttribute(6, "href", Link);
		builder.AddAttribute(7, "ChildContent", (RenderFragment)(content => content.AddContent(8, Text)));
		builder.CloseComponent();
		builder.CloseElement();
	}
}
