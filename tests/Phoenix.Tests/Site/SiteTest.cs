using System.Text.Json;
using System.Text.RegularExpressions;
using Bunit;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Settings;

namespace Phoenix.Tests.Site;

/// <summary>
/// A job of the site, the way a person meets it: the backend stand-in runs in-process on a real port and serves the page;
/// the client's services are registered by the client's own Program.ConfigureServices, on the host's address, with the
/// application state the served page hands the client. The browser's Interop script is not here: JS calls answer with defaults.
/// </summary>
public abstract class SiteTest : BunitContext, IAsyncLifetime
{
    protected WebApplicationFactory<BackendStore> Backend { get; }
    protected Uri Origin { get; }
    protected BackendStore Store => Backend.Services.GetRequiredService<BackendStore>();

    protected SiteTest() : this(new WebApplicationFactory<BackendStore>()) { }

    /// <summary>With the backend stand-in set up otherwise by the test (WithWebHostBuilder).</summary>
    protected SiteTest(WebApplicationFactory<BackendStore> backend)
    {
        Backend = backend;
        // Kestrel on port 0 lets the system pick a free port. The hub's WebSocket and the separate
        // HttpClient in LoadState need a real socket, which an in-memory test server does not give
        // them.
        Backend.UseKestrel(0);
        Backend.StartServer();
        // The base address is read only after StartServer, once it carries the chosen port.
        Origin = Backend.ClientOptions.BaseAddress;

        JSInterop.Mode = JSRuntimeMode.Loose;
        // The client's registrations go first. Those added later (LoadState, ShareCookiesWithHub)
        // are resolved in their place, because the last registration of a service wins.
        Phoenix.Website.Frontend.Program.ConfigureServices(Services, new ClientEnvironment(Origin));
        Services.AddLogging();
        this.AddBunitPersistentComponentState();
        // This runs in the constructor so that every test has an ApplicationState before any
        // client service is resolved.
        LoadState();
    }

    /// <summary>The HttpClient the client's services share: it holds the session cookie once someone signs in.</summary>
    protected HttpClient Http => Services.GetRequiredService<HttpClient>();

    /// <summary>Reads the application state from the page the host serves, as Interop.Application.GetState does.</summary>
    protected ApplicationState LoadState(string path = "/")
    {
        using var browser = new HttpClient { BaseAddress = Origin };
        var html = browser.GetStringAsync(path).GetAwaiter().GetResult();
        // Singleline lets "." cross the JSON's line breaks, and the lazy group stops at the first
        // closing script tag. If the tag is missing, the group is empty and Deserialize throws.
        var json = Regex.Match(html, "<script id=\"application-state\" type=\"application/json\">(.*?)</script>", RegexOptions.Singleline).Groups[1].Value;
        var state = JsonSerializer.Deserialize<ApplicationState>(json)!;
        Services.AddScoped(_ => state);
        Services.AddScoped(_ => state.SharedSettings);
        return state;
    }

    /// <summary>
    /// The client's HttpClient and HubConnection (registered as Program does) sharing one cookie jar, as a browser's requests
    /// and WebSocket share the site's cookies: the hub then knows who is signed in and reaches their pages with what is meant
    /// for them. Call before the client's services are first used.
    /// </summary>
    protected void ShareCookiesWithHub()
    {
        var cookies = new System.Net.CookieContainer();
        Services.AddScoped(_ => new HttpClient(new HttpClientHandler { CookieContainer = cookies }) { BaseAddress = Origin, DefaultRequestHeaders = { { "X-CSRF", "1" } } });
        Services.AddScoped(sp => new HubConnectionBuilder().WithUrl(sp.GetRequiredService<SharedSettings>().Hub.URL, options =>
        {
            options.Cookies = cookies;
            // When negotiation is skipped, SignalR requires the WebSockets transport. The cookies
            // then go with the WebSocket handshake.
            options.Transports = HttpTransportType.WebSockets;
            options.SkipNegotiation = true;
        }).Build());
    }

    /// <summary>Signs in through the client's UserService and waits until the hub connection it renews knows the person.</summary>
    protected async Task SignInWithHubAsync(string email, string password)
    {
        var reconnected = new TaskCompletionSource();
        // This subscribes before signing in, because the forced reconnect may come before
        // SignInAsync returns. TrySetResult allows it to fire more than once.
        Services.GetRequiredService<IConnectionService>().OnForcedReconnect += () => reconnected.TrySetResult();
        var signedIn = await Services.GetRequiredService<UserService>().SignInAsync(new SignInDto { Email = email, Password = password });
        Assert.Null(signedIn.Exception);
        // After ten seconds this throws and fails the test instead of hanging.
        await reconnected.Task.WaitAsync(TimeSpan.FromSeconds(10));
    }

    Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

    async Task IAsyncLifetime.DisposeAsync()
    {
        // The client and its hub connection are disposed first, while the backend is still
        // running.
        await base.DisposeAsync();
        await Backend.DisposeAsync();
    }

    private class ClientEnvironment(Uri origin) : IWebAssemblyHostEnvironment
    {
        public string Environment => "Production";
        public string BaseAddress => origin.ToString();
    }
}
