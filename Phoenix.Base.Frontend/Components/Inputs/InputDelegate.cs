/*
 * Event signature carrying only the input, used for both focus and blur.
 */
namespace Phoenix.Base.Frontend.Components.Inputs;

public delegate void InputDelegate(IInput input);
