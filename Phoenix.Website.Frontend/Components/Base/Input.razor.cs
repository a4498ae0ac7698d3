/*
 * Backs a text input component: typed text is stored in Value and passed to the parent through
 * OnChange, an Enter key press reports the current Value through OnPressedEnter, and GetRef
 * returns the stored element reference to callers.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Phoenix.Website.Frontend.Enums;

namespace Phoenix.Website.Frontend.Components.Base;

public partial class Input : ComponentBase
{
	[Inject] private IJSRuntime JSRuntime { get; set; } = default!;

	[Parameter]
	public string? Label { get; set; } = default!;
	[Parameter]
	public string Placeholder { get; set; } = "";
	[Parameter]
	public bool IsRequired { get; set; }
	[Parameter]
	public bool IsReadOnly { get; set; }
	[Parameter]
	public string Icon { get; set; } = "";
	[Parameter]
	public string? Id { get; set; }
	[Parameter]
	public string? TestId { get; set; }
	[Parameter]
	public bool IconHidden { get; set; }
	[Parameter]
	public string? ClassName { get; set; }
	[Parameter]
	public string? Type { get; set; }

	[Parameter]
	public string? ErrorText { get; set; }
	[Parameter]
	public bool IsSuccessful { get; set; }
	[Parameter]
	public bool IsFailed { get; set; }
	[Parameter]
	public bool IsVerified { get; set; }

	[Parameter]
	public EventCallback OnBlur { get; set; }

	private string _value = "";

	[Parameter]
	public string Value
	{
		get => _value;
		set
		{
			// Skipping an equal value avoids calling StateHasChanged again each time the parent
			// passes the same text back in.
			if (_value == value) return;
			_value = value;
			StateHasChanged();
		}
	}

	[Parameter]
	public EventCallback<string> OnChange { get; set; }
	[Parameter]
	public EventCallback<string> OnPressedEnter { get; set; }

	[Parameter]
	public FormState FormState { get; set; }
	private async Task HandleInputAsync(ChangeEventArgs e)
	{
		// The event value is treated as non-null; its string form becomes Value before OnChange is
		// raised, so the callback receives the updated text.
		Value = e.Value!.ToString()!;
		await OnChange.InvokeAsync(Value);
	}

	private async Task HandleKeyDown(KeyboardEventArgs e)
	{
		// Only the Enter key raises a callback; other keys pass through without effect.
		if (e.Key == "Enter")
		{
			await OnPressedEnter.InvokeAsync(Value);
		}
	}
	private ElementReference inputRef;

	public ElementReference GetRef()
	{
		return inputRef;
	}
}
