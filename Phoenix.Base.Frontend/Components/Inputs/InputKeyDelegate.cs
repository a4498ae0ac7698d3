/*
 * Event signature for key presses, carrying the input and key arguments.
 */
namespace Phoenix.Base.Frontend.Components.Inputs;

public delegate void InputKeyDelegate(IInput input, InputKeyEventArgs args);
