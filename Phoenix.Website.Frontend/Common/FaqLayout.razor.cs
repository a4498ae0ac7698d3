/*
 * Page layout for FAQ pages with the same frame as AuctionPageLayout: sidebar with both navigation
 * menus, an article holding Body, then the mobile menu, the footer and a DialogOutlet after the
 * page div. It differs in two ways: the sidebar has no NoConnectionBar, and the article uses only
 * the "container" class.
 */
using Phoenix.Base.Frontend.Components.Dialogs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Common;

public class FaqLayout : LayoutComponentBase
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

		builder.OpenElement(7, "div");
		builder.AddAttribute(8, "class", "container position-relative");
		builder.OpenComponent<NewNavMenu>(9);
		builder.CloseComponent();
		builder.OpenComponent<DesktopNavMenu>(10);
		builder.CloseComponent();
		builder.CloseElement();

		builder.CloseElement();

		builder.OpenElement(11, "article");
		builder.AddAttribute(12, "class", "container");
		builder.AddContent(13, Body);
		builder.CloseElement();

		builder.CloseElement();

		builder.OpenComponent<MobileMenu>(14);
		builder.CloseComponent();
		builder.OpenComponent<Footer>(15);
		builder.CloseComponent();

		builder.CloseElement();

		builder.OpenComponent<DialogOutlet>(16);
		builder.CloseComponent();
	}
}
