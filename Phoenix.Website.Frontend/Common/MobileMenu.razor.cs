/*
 * Container for mobile navigation. MenuService.IsProfileMenu decides between the profile menu,
 * which receives the ProfileSummary parameter, and the regular navigation menu. The component
 * re-renders on each mobile visibility change from the service and unsubscribes in Dispose. It
 * never reads the visibility flag itself, only the profile-or-navigation choice.
 */
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Common;

public class MobileMenu : ComponentBase, IDisposable
{
	[Inject] protected MenuService MenuService { get; set; } = null!;

	[Parameter]
	public ProfileSummaryDto ProfileSummary { get; set; } = new();

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "mobile-nav-container");

		if(MenuService.IsProfileMenu)
		{
			builder.OpenComponent<MobileProfileMenu>(2);
			builder.AddComponentParameter(3, "ProfileSummary", ProfileSummary);
			builder.CloseComponent();
		}
		else
		{
			builder.OpenComponent<MobileNavMenu>(4);
			builder.CloseComponent();
		}

		builder.CloseElement();
	}

	protected override void OnInitialized()
	{
		MenuService.OnIsMobileVisibleChange += MenuService_OnIsMobileVisibleChange;
	}

	public void Dispose()
	{
		MenuService.OnIsMobileVisibleChange -= MenuService_OnIsMobileVisibleChange;
	}

	private void MenuService_OnIsMobileVisibleChange()
	{
		StateHasChanged();
	}
}
