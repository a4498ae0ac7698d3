using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Phoenix.Tests.Site;
using Phoenix.Website.Backend.Hubs;
using Phoenix.Website.Backend.Store;

namespace Phoenix.Tests.SiteServices;

/// <summary>
/// The services the pages rest on, registered by the client's Program.ConfigureServices, talking to the backend stand-in
/// whose one-second clock is stopped: what reaches the client's hub connection is only what the test pushes.
/// </summary>
public abstract class ServiceTest() : SiteTest(WithoutClock())
{
    private static WebApplicationFactory<BackendStore> WithoutClock()
    {
        var backend = new WebApplicationFactory<BackendStore>();
        backend.UseKestrel(0); // before WithWebHostBuilder: the derived factory starts the server the parent sets up
        return backend.WithWebHostBuilder(host => host.ConfigureTestServices(services =>
            services.Remove(services.Single(s => s.ImplementationType == typeof(TimeStampBroadcaster)))));
    }

    protected T Get<T>() where T : notnull => Services.GetRequiredService<T>();

    /// <summary>Sends a hub message to every client, again every 200 ms (a connection may still be starting) until it shows.</summary>
    protected async Task PushUntilAsync(string method, object message, Func<bool> arrived)
    {
        var hub = Backend.Services.GetRequiredService<IHubContext<WebsiteHub>>();
        // Each pass sends first, then waits 200 ms, for up to ten seconds.
        for (var end = DateTime.UtcNow.AddSeconds(10); !arrived() && DateTime.UtcNow < end; await Task.Delay(200))
            await hub.Clients.All.SendAsync(method, message);
        Assert.True(arrived(), $"{method} did not arrive");
    }

    protected static async Task WaitUntilAsync(Func<bool> condition, double seconds)
    {
        // Polls every 100 ms. The assert after the loop turns a timeout into a failure.
        for (var end = DateTime.UtcNow.AddSeconds(seconds); !condition() && DateTime.UtcNow < end;)
            await Task.Delay(100);
        Assert.True(condition());
    }
}
