/*
 * Typed input contract that adds a typed Value through IView<T> and Blazor EventCallback
 * parameters for change, focus, blur and key press.
 */
using Phoenix.Base.Frontend.Components.Views;
using Microsoft.AspNetCore.Components;

namespace Phoenix.Base.Frontend.Components.Inputs;

public interface IInput<T> : IInput, IView<T>
{
    EventCallback<InputChangeEventArgs<T>> OnChange { get; set; }
    
    EventCallback OnFocus { get; set; }
    
    EventCallback OnBlur { get; set; }
    
    EventCallback<InputKeyEventArgs> OnKeyPress { get; set; }
}
