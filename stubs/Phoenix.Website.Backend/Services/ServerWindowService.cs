// Stand-in backend: the host's side of IDOMWindowService while it prerenders a page. There is no browser window yet, so it
// has no size and raises no events; the client's DOMWindowService would call JavaScript, which prerendering can't.
using Phoenix.Base.Shared.Services;

namespace Phoenix.Website.Backend.Services;

public class ServerWindowService : IDOMWindowService
{
    public event DOMWindowServiceDelegate? OnResize { add { } remove { } }
    public event DOMWindowServiceScrollDelegate? OnScroll { add { } remove { } }
    public event DOMWindowServiceKeyDelegate? OnKeyUp { add { } remove { } }
    public event DOMWindowServiceMessageDelegate? OnMessage { add { } remove { } }

    public int Width => 0;
}
