namespace Phoenix.Base.Shared.Services;

/// <summary>
/// Where the components are rendering: prerendered by the host for an HTTP request, or interactive in the browser.
/// </summary>
public interface IRenderingContext
{
    bool IsPrerendering { get; }

    /// <summary>
    /// Status code of the HTTP response while prerendering (e.g. 404 for a missing listing).
    /// </summary>
    int ResponseStatusCode { get; set; }

    /// <summary>
    /// The host's Microsoft.AspNetCore.Http.IHttpContextAccessor while prerendering, else null. Typed dynamic because this
    /// library also runs in the browser, where ASP.NET Core's HTTP types don't exist; callers use HttpContext.Response.Redirect.
    /// </summary>
    dynamic? HttpContextAccessor { get; }

    /// <summary>
    /// Called by the root component once the application state is loaded.
    /// </summary>
    void Ready();

    /// <summary>
    /// Completes once the application state is loaded.
    /// </summary>
    Task WaitAsync();
}
