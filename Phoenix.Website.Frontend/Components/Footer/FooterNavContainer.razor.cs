/*
 * Renders a footer column: the Title as a bare text node at the top of a div, then a ul whose
 * items come entirely from ChildContent, such as FooterNavLink's li elements.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Footer;

public class FooterNavContainer : ComponentBase
{
	private const string ScopeAttribute = "b-uyzop8mbdp";

	[Parameter]
	public string? Title { get; set; }

	[Parameter]
	public RenderFragment? ChildContent { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "footer-nav-container");
		builder.AddAttribute(2, ScopeAttribute);
		// A null Title renders nothing, leaving the list first.
		builder.AddContent(3, Title);
		builder.AddMarkupContent(4, "\n\t");
		builder.OpenElement(5, "ul");
		builder.AddAttribute(6, ScopeAttribute);
		builder.AddContent(7, ChildContent);
		builder.CloseElement();
		builder.CloseElement();
	}
}
