/*
 * Holds a single-line input's text in a private field and reports it through the base
 * StringInput's Raise methods. Text set by the parent raises a change flagged false, which the
 * setter does not await; typing raises one flagged true and awaits it. Focus, blur and key presses
 * are forwarded, and AutoFocus focuses the element after the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Extensions;

namespace Phoenix.Base.Frontend.Components.Inputs;

/// <summary>
/// Single-line text input (used by the phone number, list and URL list inputs and the site's forms).
/// </summary>
public partial class TextInput : StringInput<string>
{
    private string value = "";

    [Parameter]
    public string? TestId { get; set; }

    [Parameter]
    public override string Value
    {
        get => value;
        set
        {
            // Parameters are reassigned on each parent render, so an unchanged value raises
            // nothing.
            if (value == this.value)
                return;

            this.value = value;
            RaiseChangeAsync(value, false).AndForget();
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender && AutoFocus)
            await inputElement.FocusAsync();
    }

    private async Task HandleInputAsync(ChangeEventArgs args)
    {
        value = args.Value?.ToString() ?? "";
        await RaiseChangeAsync(value, true);
    }

    private async Task HandleFocusAsync()
    {
        await RaiseFocusAsync();
    }

    private async Task HandleBlurAsync()
    {
        await RaiseBlurAsync();
    }

    private async Task HandleKeyPressAsync(KeyboardEventArgs args)
    {
        await RaiseKeyPressAsync(args.Key);
    }
}
