// Stand-in for the site's real backend (a BFF in front of the platform services, not part of this repository).
// It serves the site the way the real one does: it renders App on the server with interactive WebAssembly render mode,
// prerendering the pages with the client's own services, serves the WebAssembly client and its static files, and answers
// the API calls and the SignalR hub the site uses, from data in memory (Store/, seeded from Data/seed.json).
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Backend;
using Phoenix.Website.Backend.Hubs;
using Phoenix.Website.Backend.Services;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Frontend;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared;
using Phoenix.Website.Shared.Services;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets(); // the client's files from its build output, as `dotnet run` starts it in any environment
var services = builder.Services;

// The client's own services, registered the way the browser registers them, then what differs on the server.
Phoenix.Website.Frontend.Program.ConfigureServices(services, new ServerHostEnvironment(builder.Environment.EnvironmentName));
services.AddHttpContextAccessor();
services.AddSingleton<BackendStore>();
services.AddScoped<IApplicationStateProvider, ApplicationStateProvider>();
services.AddScoped<IRenderingContext, ServerRenderingContext>();
services.AddScoped<IConnectionService, PrerenderConnectionService>();
services.AddScoped<IDOMWindowService, ServerWindowService>();
services.AddScoped(sp => sp.GetRequiredService<IApplicationStateProvider>().State);
services.AddScoped(sp => sp.GetRequiredService<ApplicationState>().SharedSettings);
services.AddScoped(sp =>
{
    // prerendering calls this server's API as the person's browser would: same origin, same cookies
    var request = sp.GetRequiredService<IHttpContextAccessor>().HttpContext!.Request;
    var client = new HttpClient { BaseAddress = new Uri($"{request.Scheme}://{request.Host}/") };
    client.DefaultRequestHeaders.Add("X-CSRF", "1");
    if (request.Headers.Cookie.Count > 0)
        client.DefaultRequestHeaders.Add("Cookie", request.Headers.Cookie.ToString());
    return client;
});

services.AddRazorComponents().AddInteractiveWebAssemblyComponents();
services.AddControllers().AddJsonOptions(o => BackendJson.Apply(o.JsonSerializerOptions));
services.AddSignalR(); // SignalR's own JSON, which the client's HubConnection reads (enums as numbers)
services.AddHostedService<TimeStampBroadcaster>();
services.AddHostedService<NotificationPusher>();
services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme).AddCookie(o =>
{
    o.Cookie.Name = "phoenix-session";
    o.Events.OnRedirectToLogin = context => { context.Response.StatusCode = 401; return Task.CompletedTask; };
});

var app = builder.Build();

app.UseThirdPartyStandIns();
// A page that sets 404 itself (CategoryPage for an unknown path) gets no body from .NET 10's prerendering unless the request
// is re-executed as a status-code page: a browser's page requests are, so the person sees the not-found page with its 404.
app.UseWhen(context => context.Request.Headers.Accept.ToString().Contains("text/html"),
    page => page.UseStatusCodePagesWithReExecute("/{0}", createScopeForStatusCodePages: true));
app.UseStaticFiles();
app.UseRouting();
app.UsePlaceholderImages();
app.UseAuthentication();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapControllers();
app.MapHub<WebsiteHub>("/hub");
app.MapRazorComponents<App>().AddInteractiveWebAssemblyRenderMode();

app.Run();

/// <summary>The client's host environment, as its services see it when the server prerenders.</summary>
internal class ServerHostEnvironment(string environment) : IWebAssemblyHostEnvironment
{
    public string Environment { get; } = environment;
    public string BaseAddress => "http://localhost/";
}

public partial class Program;
