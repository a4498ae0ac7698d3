/*
 * Profile menu whose dropdown balloon state lives in IsBalloonOpen. After the first render, the
 * element is registered with the JavaScript dropdown interop, which calls HandleOutsideClick back
 * to close the balloon. Toggling registers or unregisters the element, and async disposal
 * unregisters it. Window resizes trigger a re-render, and the mobile click sets MenuService flags
 * instead of opening the balloon.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.Base;

public partial class MyProfileNav : ComponentBase, IAsyncDisposable, IDisposable
{
	/// <summary>
	/// Captures the dropdown element; it is only usable after rendering, which is why registration
	/// waits for OnAfterRenderAsync.
	/// </summary>
	private ElementReference _element;
	
	[Inject] protected IDOMWindowService DOMWindowService { get; set; } = null!;
	[Inject] protected IJSRuntime JSRuntime { get; set; } = null!;
	[Inject] protected MenuService MenuService { get; set; } = null!;
	[Inject] private UserService UserService { get; set; }  = null!;
	[Parameter] public string? Image { get; set; }
	[Parameter] public string? Text { get; set; }
	[Parameter] public EventCallback OnSignOut { get; set; }

	private bool IsBalloonOpen { get; set; } = false;
	
	protected override void OnInitialized()
	{
		DOMWindowService.OnResize += DOMWindowService_OnResize;
	}

	public void Dispose()
	{
		DOMWindowService.OnResize -= DOMWindowService_OnResize;
	}

	private void DOMWindowService_OnResize()
	{
		StateHasChanged();
	}

	[JSInvokable]
	public void HandleOutsideClick()
	{
		// Re-renders only when the balloon actually closes, so outside clicks while it is closed
		// do nothing.
		if (IsBalloonOpen)
		{
			IsBalloonOpen = false;
			StateHasChanged();
		}
	}
	
	public async ValueTask DisposeAsync()
	{
		await JSRuntime.InvokeVoidAsync("Interop.Dropdown.RemoveActiveDropdown", DotNetObjectReference.Create(this), _element);
	}
	
	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if (firstRender)
		{
			await JSRuntime.InvokeVoidAsync("Interop.Dropdown.AddActiveDropdown", DotNetObjectReference.Create(this), _element);
		}
	}


	private async Task OpenDropdown()
	{
		IsBalloonOpen = !IsBalloonOpen;

		if (IsBalloonOpen)
		{
			await JSRuntime.InvokeVoidAsync("Interop.Dropdown.AddActiveDropdown", DotNetObjectReference.Create(this), _element);
		}
		else
		{
			await JSRuntime.InvokeVoidAsync("Interop.Dropdown.RemoveActiveDropdown", DotNetObjectReference.Create(this), _element);
		}
	}

	private void HideDropdown()
	{
		IsBalloonOpen = false;
		StateHasChanged();
	}

	private void HandleMobileProfileClick()
	{
		MenuService.IsProfileMenu = true;
		MenuService.IsMobileVisible = true;
	}
}
