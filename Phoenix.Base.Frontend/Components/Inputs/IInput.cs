/*
 * Untyped input contract exposing plain events for change, focus, blur and key press without the
 * value type.
 */
using Phoenix.Base.Frontend.Components.Views;

namespace Phoenix.Base.Frontend.Components.Inputs;

public interface IInput : IView
{
    public event InputChangeDelegate OnChangeInvoking;

    public event InputDelegate OnFocusInvoking;

    public event InputDelegate OnBlurInvoking;

    public event InputKeyDelegate OnKeyPressInvoking;
}
