/*
 * Delegates and interface for watching the browser window: subscribers get resize, scroll (window
 * Y), key-up (pressed key) and message (origin and data) events, and can read the window's width.
 */
namespace Phoenix.Base.Shared.Services;

public delegate void DOMWindowServiceDelegate();
public delegate void DOMWindowServiceScrollDelegate(int windowY);
public delegate void DOMWindowServiceKeyDelegate(string pressedKey);
public delegate void DOMWindowServiceMouseDelegate(int x, int y);
public delegate void DOMWindowServiceMessageDelegate(string origin, string data);

/// <summary>
/// Size and events of the browser window.
/// </summary>
public interface IDOMWindowService
{
    event DOMWindowServiceDelegate? OnResize;
    event DOMWindowServiceScrollDelegate? OnScroll;
    event DOMWindowServiceKeyDelegate? OnKeyUp;
    event DOMWindowServiceMessageDelegate? OnMessage;

    int Width { get; }
}
