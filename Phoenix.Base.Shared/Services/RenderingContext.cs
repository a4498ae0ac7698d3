namespace Phoenix.Base.Shared.Services;

/// <summary>
/// The rendering context of the WebAssembly client: it never prerenders, answers no HTTP request, and is ready
/// from the start (Program loads the application state before the client runs).
/// </summary>
public class RenderingContext : IRenderingContext
{
    public bool IsPrerendering => false;
    public int ResponseStatusCode { get; set; } = 200;
    public dynamic? HttpContextAccessor => null;

    public void Ready()
    {
    }

    public Task WaitAsync() => Task.CompletedTask;
}
