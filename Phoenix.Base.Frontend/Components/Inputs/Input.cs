/*
 * Base for form inputs: each input registers with a cascaded parent when initialized and removes
 * itself on dispose. Every change, focus, blur or key press first fires a plain C# event for that
 * parent and then the component's EventCallback parameter. Change notifications also re-render the
 * input. Subclasses own the storage behind Value, and ValueAsObject lets callers get or set it
 * without knowing T.
 */
using Microsoft.AspNetCore.Components;

using Phoenix.Base.Frontend.Components.Views;
using Phoenix.Common.Search.Utility;

namespace Phoenix.Base.Frontend.Components.Inputs;

public class InputChangeEventArgs
{
    public required object Value { get; init; }
    public required bool ByUser { get; init; }
}

public class InputChangeEventArgs<T>
{
    public required T Value { get; init; }
    public required bool ByUser { get; init; }
    
    /// <summary>
    /// The widening conversion lets a typed change be passed where untyped args are expected,
    /// boxing Value as object.
    /// </summary>
    public static implicit operator InputChangeEventArgs(InputChangeEventArgs<T> args)
    {
        return new InputChangeEventArgs
        {
            Value = args.Value,
            ByUser = args.ByUser,
        };
    }
}

public class InputKeyEventArgs
{
    public required string Key { get; init; }
}

public abstract class Input<T> : ComponentBase, IInput<T>, IDisposable
{
    [CascadingParameter]
    public IInputParent Parent { get; set; }
    
    [Parameter]
    public EventCallback<InputChangeEventArgs<T>> OnChange { get; set; }

    [Parameter]
    public EventCallback OnFocus { get; set; }

    [Parameter]
    public EventCallback OnBlur { get; set; }

    [Parameter]
    public EventCallback<InputKeyEventArgs> OnKeyPress { get; set; }
    
    [Parameter]
    public string ClassName { get; set; } = "";

    /// <summary>
    /// Can the user change the value? Though it will be set as readonly to prevent input.
    /// </summary>
    [Parameter]
    public bool IsReadOnly { get; set; }

    public abstract T Value { get; set; }
    
    public object ValueAsObject
    {
        get => Value;
        // An untyped value is converted to T through TypeUtility before it reaches the subclass
        // setter, so the setter's own change logic still runs.
        set => Value = (T) TypeUtility.ConvertValue(value, typeof(T));
    }

    public event InputChangeDelegate OnChangeInvoking;

    public event InputDelegate OnFocusInvoking;

    public event InputDelegate OnBlurInvoking;

    public event InputKeyDelegate OnKeyPressInvoking;

    protected override void OnInitialized()
    {
        // Parent comes from a cascading parameter and may be absent, in which case registration is
        // skipped.
        Parent?.AddInput(this);
    }
    
    public void Dispose()
    {
        Parent?.RemoveInput(this);
    }

    protected async Task RaiseChangeAsync(T value, bool byUser = false)
    {
        var args = new InputChangeEventArgs<T> { Value = value, ByUser = byUser};
        
        // The plain event fires before the callback, so a listening parent sees the change before
        // the component's own OnChange handler runs.
        OnChangeInvoking?.Invoke(this, args);

        await OnChange.InvokeAsync(args);
        // Re-render after the handlers have run so the input shows any state they changed.
        StateHasChanged();
    }
    
    protected async Task RaiseFocusAsync()
    {
        OnFocusInvoking?.Invoke(this);
        
        await OnFocus.InvokeAsync();
    }
    
    protected async Task RaiseBlurAsync()
    {
        OnBlurInvoking?.Invoke(this);
        
        await OnBlur.InvokeAsync();
    }
    
    protected async Task RaiseKeyPressAsync(string key)
    {
        var args = new InputKeyEventArgs { Key = key };
        
        OnKeyPressInvoking?.Invoke(this, args);

        await OnKeyPress.InvokeAsync(args);
    }
}

public abstract class StringInput<T> : Input<T>
{
    protected ElementReference inputElement;
    
    [Parameter]
    public bool AutoFocus { get; set; }
    
    public async Task FocusAsync()
    {
        await inputElement.FocusAsync();
    }
    
    [Parameter]
    public string IconPath { get; set; } = "";

    [Parameter]
    public string PlaceholderText { get; set; } = "";
}
