/*
 * Email text field that keeps its value in a private field and forwards DOM input, focus, blur and
 * key events to the shared Input<T> raise methods, marking changes from the input event as made by
 * the user.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Extensions;

namespace Phoenix.Base.Frontend.Components.Inputs;

public partial class EmailInput : StringInput<string>
{
    private string value = "";

    [Parameter]
    public string TestId { get; set; }
    
    [Parameter]
    public override string Value
    {
        get => value;
        set
        {
            // Equal values return early, so a parent re-render that passes the same parameter
            // raises no change.
            if (value == this.value)
                return;
            
            this.value = value;
            RaiseChangeAsync(value, false).AndForget();
        }
    }

    private async Task HandleInputAsync(ChangeEventArgs args)
    {
        await RaiseChangeAsync(args.Value?.ToString() ?? "", true);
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
