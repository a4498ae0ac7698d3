/*
 * Event signature for an input change, carrying the input and its change arguments.
 */
namespace Phoenix.Base.Frontend.Components.Inputs;

public delegate void InputChangeDelegate(IInput input, InputChangeEventArgs args);
