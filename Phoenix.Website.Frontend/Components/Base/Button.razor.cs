/*
 * Holds the parameters of a reusable button component and forwards clicks to the parent's OnClick
 * callback unless the button is marked disabled.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Components.Base;

public partial class Button : ComponentBase
{
	[Parameter]
	public EventCallback OnClick { get; set; }

	[Parameter]
	public string Type { get; set; } = "button";
	[Parameter]
	public bool IsBusy { get; set; }
	[Parameter]
	public string? Text { get; set; }
	[Parameter]
	public bool IsDisabled { get; set; }
	[Parameter]
	public string? Image { get; set; }
	[Parameter]
	public string TestId { get; set; } = default!;
	[Parameter]
	public string? ClassName { get; set; }

	private async Task HandleClickAsync()
	{
		// The disabled check happens here, so a click that reaches this handler while IsDisabled
		// is true does nothing.
		if (IsDisabled) return;
		await OnClick.InvokeAsync();
	}
}
