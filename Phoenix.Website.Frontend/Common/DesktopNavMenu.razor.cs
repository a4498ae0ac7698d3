/*
 * Renders the slide-out desktop navigation panel and opens or closes it to match
 * MenuService.IsDesktopVisible. When the service reports a change, the handler copies the flag
 * into IsOpen and re-renders. It also registers or unregisters the panel's element with the
 * JavaScript dropdown interop, which can call HandleOutsideClick back to close the menu through
 * the service. Dispose unsubscribes and unregisters. All interop calls are skipped during
 * prerendering.
 */
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;

namespace Phoenix.Website.Frontend.Common;

public class DesktopNavMenu : ComponentBase, IDisposable
{
	[Inject] protected ApplicationState ApplicationState { get; set; } = null!;
	[Inject] protected MenuService MenuService { get; set; } = null!;
	[Inject] protected IJSRuntime JSRuntime { get; set; } = null!;
	[Inject] IRenderingContext RenderingContext { get; set; } = null!;

	/// <summary>
	/// BuildRenderTree captures this on each render; the interop calls hand it to JavaScript, so
	/// they depend on the panel having rendered at least once.
	/// </summary>
	ElementReference element;
	bool IsOpen { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		// When IsOpen is false the class is "desktop-nav-wrapper " with a trailing space, which
		// has no effect in HTML.
		builder.AddAttribute(1, "class", "desktop-nav-wrapper " + (IsOpen ? "open" : ""));
		builder.AddElementReferenceCapture(2, value => element = value);

		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "desktop-nav-container side-menu");

		builder.OpenElement(5, "ul");

		AddNavItem(builder, 6, "auctions", "Auctions");
		// The true flag gives Preview and Results the nav-item and nav-link classes; the other
		// entries are plain list items.
		AddNavItem(builder, 7, "preview", "Preview", true);
		AddNavItem(builder, 8, "results", "Results", true);
		AddNavItem(builder, 9, "sell-your-vehicle", "Sell Your Vehicle");
		AddNavItem(builder, 10, "about-us", "About Us");
		AddNavItem(builder, 11, "team", "Team");
		AddNavItem(builder, 12, "press", "Press");
		AddNavItem(builder, 13, "careers", "Careers");
		AddNavItem(builder, 14, "contact-us", "Contact Us");

		builder.OpenElement(15, "li");
		builder.AddMarkupContent(16,
			"<div class=\"powered-by\"><span>Powered by</span> " +
			"<a href=\"https://partner.example/\" target=\"_blank\">" +
			"<img src=\"/Assets/Logos/valvivia.svg\" alt=\"ValviVia\"></a></div>");

		// The configuration only decides whether the build block appears; the text inside it is
		// fixed.
		if(ApplicationState.SystemConfiguration.IsBuildVersionVisible)
		{
			builder.OpenElement(17, "div");
			builder.AddAttribute(18, "class", "build");
			builder.OpenElement(19, "span");
			builder.AddMarkupContent(20, "Build:<br>");
			builder.AddContent(21, "2024-09-13 08:14:26");
			builder.CloseElement();
			builder.CloseElement();
		}

		builder.CloseElement();

		builder.CloseElement();
		builder.CloseElement();

		builder.AddMarkupContent(22, "<div class=\"desktop-nav-shadow\"></div>");

		builder.CloseElement();
	}

	/// <summary>
	/// Each item sits in a region keyed by the caller's sequence, so the fixed inner numbers 0 to 5
	/// can repeat across calls. The text goes in as markup inside a span, used as NavLink's
	/// ChildContent.
	/// </summary>
	void AddNavItem(RenderTreeBuilder builder, int sequence, string href, string text, bool isNavItem = false)
	{
		builder.OpenRegion(sequence);
		builder.OpenElement(0, "li");
		if(isNavItem) builder.AddAttribute(1, "class", "nav-item");

		builder.OpenComponent<NavLink>(2);
		if(isNavItem) builder.AddComponentParameter(3, "class", "nav-link");
		builder.AddComponentParameter(4, "href", href);
		builder.AddAttribute(5, "ChildContent",
			(RenderFragment)(content => content.AddMarkupContent(0, $"<span>{text}</span>")));
		builder.CloseComponent();

		builder.CloseElement();
		builder.CloseRegion();
	}

	protected override void OnInitialized()
	{
		MenuService.OnIsDesktopVisibleChange += MenuService_OnIsDesktopVisibleChange;
	}

	public void Dispose()
	{
		MenuService.OnIsDesktopVisibleChange -= MenuService_OnIsDesktopVisibleChange;
		UnregisterOpenDropdownAsync().AndForget();
	}

	private void MenuService_OnIsDesktopVisibleChange()
	{
		IsOpen = MenuService.IsDesktopVisible;
		// InvokeAsync runs the re-render on the renderer's dispatcher, whatever thread raised the
		// service event.
		InvokeAsync(StateHasChanged).AndForget();
		if(MenuService.IsDesktopVisible) RegisterOpenDropdownAsync().AndForget();
		else UnregisterOpenDropdownAsync().AndForget();
	}

	async Task RegisterOpenDropdownAsync()
	{
		// During prerendering there is no browser side to call, so registration is skipped.
		if(RenderingContext.IsPrerendering) return;

		await JSRuntime.InvokeVoidAsync(
			"Interop.Dropdown.AddActiveDropdown",
			DotNetObjectReference.Create(this),
			element);
	}

	async Task UnregisterOpenDropdownAsync()
	{
		if(RenderingContext.IsPrerendering) return;

		await JSRuntime.InvokeVoidAsync(
			"Interop.Dropdown.RemoveActiveDropdown",
			DotNetObjectReference.Create(this),
			element);
	}

	/// <summary>
	/// The dropdown script calls this through the DotNetObjectReference passed at registration.
	/// Clearing the flag closes the menu through the same service event that the toggle button
	/// uses.
	/// </summary>
	[JSInvokable]
	public void HandleOutsideClick()
	{
		MenuService.IsDesktopVisible = false;
	}
}
