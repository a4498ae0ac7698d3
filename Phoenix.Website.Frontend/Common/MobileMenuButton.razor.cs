/*
 * Keeps a toggle in step with MenuService: user input writes the mobile visibility to the service,
 * and the service's change event copies it back into IsChecked.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Common;

public partial class MobileMenuButton : ComponentBase
{
   
	[Inject]
	protected MenuService MenuService { get; set; } = null!;

	private bool IsChecked { get; set; }

	protected override void OnInitialized()
	{
		MenuService.OnIsMobileVisibleChange += HandleIsVisibleChange;
	}

	void HandleInput(ChangeEventArgs args)
	{
		MenuService.IsProfileMenu = false;
		// A null value counts as false.
		MenuService.IsMobileVisible = (bool?)args.Value == true;
	}

	private void HandleIsVisibleChange()
	{
		IsChecked = MenuService.IsMobileVisible;
		StateHasChanged();
	}

}
