// Stand-in backend: the host's side of IRenderingContext while it prerenders a page for an HTTP request.
using Phoenix.Base.Shared.Services;

namespace Phoenix.Website.Backend.Services;

public class ServerRenderingContext(IHttpContextAccessor httpContextAccessor) : IRenderingContext
{
    private readonly TaskCompletionSource _ready = new(TaskCreationOptions.RunContinuationsAsynchronously);

    public bool IsPrerendering => true;

    public int ResponseStatusCode
    {
        get => httpContextAccessor.HttpContext?.Response.StatusCode ?? 200;
        set { if (httpContextAccessor.HttpContext is { Response.HasStarted: false } http) http.Response.StatusCode = value; }
    }

    public dynamic? HttpContextAccessor => httpContextAccessor;

    public void Ready() => _ready.TrySetResult();

    public Task WaitAsync() => _ready.Task;
}
