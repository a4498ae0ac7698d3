/*
 * Page layout for auction pages. It builds a page div holding a main area and, after it, the
 * mobile menu and footer. The main area has a sidebar, with the connection status bar and both
 * navigation menus, and an article that shows the routed page Body. DialogOutlet is rendered after
 * the page div, as its sibling rather than inside it.
 */
using Phoenix.Base.Frontend.Components.Dialogs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Common;

public class AuctionPageLayout : LayoutComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "page");

		builder.OpenElement(2, "main");
		builder.AddAttribute(3, "class", "main");

		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "id", "sidebar");
		builder.AddAttribute(6, "class", "sidebar");

		builder.OpenComponent<NoConnectionBar>(7);
		builder.CloseComponent();

		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "container position-relative");
		builder.OpenComponent<NewNavMenu>(10);
		builder.CloseComponent();
		builder.OpenComponent<DesktopNavMenu>(11);
		builder.CloseComponent();
		builder.CloseElement();

		builder.CloseElement();

		builder.OpenElement(12, "article");
		// Besides "content", the article gets "auction-page-preview", which is what sets this
		// layout's page styling apart.
		builder.AddAttribute(13, "class", "content auction-page-preview");
		builder.AddContent(14, Body);
		builder.CloseElement();

		builder.CloseElement();

		builder.OpenComponent<MobileMenu>(15);
		builder.CloseComponent();
		builder.OpenComponent<Footer>(16);
		builder.CloseComponent();

		builder.CloseElement();

		builder.OpenComponent<DialogOutlet>(17);
		builder.CloseComponent();
	}
}
