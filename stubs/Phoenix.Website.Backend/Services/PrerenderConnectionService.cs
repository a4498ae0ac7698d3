// Stand-in backend: the host's side of the client's hub connection while it prerenders a page. The page in the browser
// opens the person's own connection once it starts; a prerendered page has none (else every served page would connect
// the server to its own hub and join, and count a view on, the listing it shows).
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Backend.Services;

public class PrerenderConnectionService : IConnectionService
{
    public event Action? OnIsConnectedChange { add { } remove { } }
    public event Action? OnForcedReconnect { add { } remove { } }

    public bool? IsConnected => null;

    public Task ReconnectAsync() => Task.CompletedTask;

    public Task InvokeAsync(string methodName, object arg1) => Task.CompletedTask;

    public IDisposable On<T1>(string methodName, Action<T1> handler) => new NoSubscription();

    public IDisposable On<T1>(string methodName, Func<T1, Task> handler) => new NoSubscription();

    private class NoSubscription : IDisposable
    {
        public void Dispose() { }
    }
}
