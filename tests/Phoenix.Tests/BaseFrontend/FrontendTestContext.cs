using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Phoenix.Base.Frontend.Components.Forms;
using Phoenix.Base.Frontend.Services;
using Phoenix.Base.Shared.Services;

namespace Phoenix.Tests.BaseFrontend;

/// <summary>
/// A bunit context with 001's services registered the way the site's Program registers them.
/// The browser's Interop script is not here: JS calls answer with defaults.
/// </summary>
public abstract class FrontendTestContext : BunitContext, IAsyncLifetime
{
    protected FrontendTestContext()
    {
        // In loose mode JS calls not set up return defaults instead of failing the test.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddLogging();
        Services.AddScoped<DialogService>();
        Services.AddScoped<IRenderingContext, RenderingContext>();
        Services.AddScoped<IDOMWindowService, DOMWindowService>();
        // Forms resolve their validator from here; without it Form cannot validate.
        Services.AddScoped<IFormValidator, DefaultFormValidator>();
    }

    // DOMWindowService is only async-disposable: xunit disposes the context this way first.
    Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

    Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();
}
