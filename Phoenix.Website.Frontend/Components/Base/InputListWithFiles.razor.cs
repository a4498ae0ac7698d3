/*
 * Parameters for an input list with files, plus a window resize subscription that re-renders the
 * component whenever the size changes.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Shared.Services;

namespace Phoenix.Website.Frontend.Components.Base;

public partial class InputListWithFiles : ComponentBase, IDisposable
{
	[Inject] protected IDOMWindowService DOMWindowService { get; set; } = null!;
	[Parameter]
	public string? Placeholder { get; set; }
	[Parameter] public EventCallback OnChange { get; set; }
	[Parameter] public EventCallback OnRemove { get; set; }
	[Parameter] public EventCallback OnAdd { get; set; }
	[Parameter] public int Count { get; set; } = 1;
	[Parameter] public string Value { get; set; } = "";
	
	private bool IsImageTooltip { get; set; } = false;

	protected override void OnInitialized()
	{
		// Unsubscribed in Dispose, so the window service keeps no handler after teardown.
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

	private void ShowImageTooltip()
	{
		// Each call flips the flag, so a second click hides the tooltip.
		IsImageTooltip = !IsImageTooltip;
	}

	private void OnDelte()
	{
		
	}
}
