/*
 * Dropdown that toggles a balloon and registers itself with a JavaScript interop module while it
 * is open, so that a click elsewhere can call HandleOutsideClick to close it. Each open or close
 * calls AddActiveDropdown or RemoveActiveDropdown with a new DotNetObjectReference and the
 * rendered element. The new open state is then reported through OnIsOpenChange. Disposal also
 * calls RemoveActiveDropdown for this element.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Website.Frontend.Enums;

namespace Phoenix.Website.Frontend.Components.Dropdowns;

public partial class SelectorDropdown : IAsyncDisposable
{
    /// <summary>
    /// Reference to the rendered dropdown element, passed with each interop call.
    /// </summary>
    private ElementReference _element;

	[Parameter] public string TestId { get; set; }
	[Parameter] public bool IsDisabled { get; set; }
	[Parameter] public RenderFragment ChildContent { get; set; } = null!;
	[Parameter] public string ClassName { get; set; } = null!;
	[Parameter] public string DropdownClass { get; set; } = null!;
	[Parameter] public string Id { get; set; }
	[Parameter] public string SearchInputTestId { get; set; } = null!;
	[Parameter] public string Image { get; set; } = null!;
	[Parameter] public string Text { get; set; } = null!;
	[Parameter] public string Badge { get; set; } = null!;
    [Parameter] public bool HasSearch { get; set; }
    [Parameter] public bool AutoFocus { get; set; } = true;
    [Parameter] public string SearchText { get; set; } = "";
    [Parameter] public string Placeholder { get; set; } = "Search";
    [Parameter] public FormState FormState { get; set; }
	[Parameter] public EventCallback<string> OnChange { get; set; }
    [Parameter] public EventCallback<bool> OnIsOpenChange { get; set; }
    [Parameter] public bool IsBalloonOpen { get; set; }

    [Inject] private IJSRuntime JSRuntime { get; set; } = null!;

    public async ValueTask DisposeAsync()
    {
        await JSRuntime.InvokeVoidAsync("Interop.Dropdown.RemoveActiveDropdown",
                                        DotNetObjectReference.Create(this),
                                        _element);
    }

    private async Task ToggleAsync()
    {
	    // When the dropdown is disabled the state is not flipped, but the interop call and
	    // OnIsOpenChange below still run with the current state.
	    if (!IsDisabled)
	    {
		    IsBalloonOpen = !IsBalloonOpen;
	    }

	    if (IsBalloonOpen)
	    {
		    await JSRuntime.InvokeVoidAsync("Interop.Dropdown.AddActiveDropdown",
		                                    DotNetObjectReference.Create(this),
		                                    _element);
	    }
	    else
	    {
		    await JSRuntime.InvokeVoidAsync("Interop.Dropdown.RemoveActiveDropdown",
		                                    DotNetObjectReference.Create(this),
		                                    _element);
	    }

	    await OnIsOpenChange.InvokeAsync(IsBalloonOpen);
    }

    /// <summary>
    /// Called from JavaScript, which is outside Blazor's event handling, so StateHasChanged is
    /// needed to re-render. The callback is not awaited because this method is synchronous.
    /// </summary>
    [JSInvokable]
    public void HandleOutsideClick()
    {
        if (!IsBalloonOpen)
        {
            return;
        }

        IsBalloonOpen = false;
        StateHasChanged();

        OnIsOpenChange.InvokeAsync(IsBalloonOpen)
                      .AndForget();
    }
}
