/*
 * Starts the WebAssembly client: builds the host with its services, reads the ApplicationState
 * from the page through JavaScript interop into a static field, signals the page that the app is
 * ready, forces several services to be created, then runs. ApplicationState and SharedSettings are
 * registered through factories that return that static field at resolution time, so anything
 * depending on them must not be resolved before the interop call assigns it, or it receives the
 * empty default instance. The hub connection reads its URL from SharedSettings and follows the
 * same rule.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Http.Connections.Client;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

using Phoenix.Base.Frontend.Clients;
using Phoenix.Base.Frontend.Components.Forms;
using Phoenix.Base.Frontend.Services;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.MessageHandlers;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Frontend.Services.Policies;
using Phoenix.Website.Shared;
using Phoenix.Website.Shared.Services;
using Phoenix.Website.Shared.Settings;

namespace Phoenix.Website.Frontend;

public class Program
{
    public static async Task Main(string[] args)
    {
        Console.WriteLine($"Built on {BuildInfo.DateTime}");
        
        // Settings
        WebAssemblyHostBuilder builder = WebAssemblyHostBuilder.CreateDefault(args);
        ConfigureServices(builder.Services, builder.HostEnvironment);
        WebAssemblyHost host = builder.Build();
        
        // Sets a process-wide origin for static files, computed by GetStaticFileOrigin from only
        // the host name of the navigation base URI, without scheme, port or path.
        Phoenix.Base.Shared.Utility.ImageUtility.StaticFileOrigin = Phoenix.Base.Shared.Utility.ImageUtility.GetStaticFileOrigin(new Uri(host.Services.GetRequiredService<NavigationManager>().BaseUri).Host);

        // Load state
        IJSRuntime jsRuntime = host.Services.GetRequiredService<IJSRuntime>();
        // Assigns the static field that the CreateApplicationState and CreateSharedSettings
        // factories return; it has to happen before the eager loads below.
        applicationState = await jsRuntime.InvokeAsync<ApplicationState>("Interop.Application.GetState");
        // Called only after the state has been read, so the page-side signal follows a completed
        // GetState call.
        await jsRuntime.InvokeVoidAsync("Interop.Application.SetReady");

        // Eager load
        host.Services.GetRequiredService<IDOMWindowService>();
        // Resolving these creates their instances now, after the state is available, rather than
        // when a component first injects them.
        host.Services.GetRequiredService<TimerService>();
        host.Services.GetRequiredService<IConnectionService>();
        host.Services.GetRequiredService<MetaPixelService>();
        
        // Run
        await host.RunAsync();
    }

    /// <summary>
    /// Registers every client service as scoped; the local factories capture hostEnvironment or
    /// read the static applicationState at the moment a service is resolved, not at registration.
    /// </summary>
    public static void ConfigureServices(IServiceCollection services, IWebAssemblyHostEnvironment hostEnvironment)
    {
        // Static local function, so it cannot capture hostEnvironment; it returns whichever
        // instance the static field holds when resolution happens.
        static ApplicationState CreateApplicationState(IServiceProvider provider)
        {
            return applicationState;
        }

        // Reads SharedSettings from the current applicationState at resolution time, so it
        // reflects the state loaded in Main only if resolved afterwards.
        SharedSettings CreateSharedSettings(IServiceProvider provider)
        {
            return applicationState.SharedSettings;
        }

        HttpClient CreateDefaultHttpClient(IServiceProvider sp)
        {
            // Relative request URIs are resolved against the host's base address, and every
            // request this client sends carries the header X-CSRF with value 1.
            return new HttpClient
            {
                BaseAddress = new Uri(hostEnvironment.BaseAddress),
                DefaultRequestHeaders =
                {
                    { "X-CSRF", "1" }
                }
            };
        }
        
        HubConnection CreateHubConnection(IServiceProvider provider)
        {
            ILogger _ = provider.GetRequiredService<ILogger<HubConnection>>();
            
            SharedSettings settings = provider.GetRequiredService<SharedSettings>();
            IHubConnectionBuilder connectionBuilder = new HubConnectionBuilder()
                .WithUrl(settings.Hub.URL, options =>
                {
                    // Each hub HTTP request passes through an IncludeCredentialsMessagHandler that
                    // wraps the default handler passed in as next.
                    options.HttpMessageHandlerFactory = next => new IncludeCredentialsMessagHandler { InnerHandler = next };
                    
                    // SkipNegotiation is only allowed when WebSockets is the sole transport, so
                    // these two settings must change together; the client connects straight to
                    // settings.Hub.URL over a WebSocket without a negotiate request.
                    options.Transports = HttpTransportType.WebSockets;
                    options.SkipNegotiation = true;
                });
            // The SignalR client takes an IRetryPolicy from the builder's services for automatic
            // reconnection, so ForeverRetryPolicy decides the delay before each reconnect attempt
            // and when to stop.
            connectionBuilder.Services.AddSingleton<IRetryPolicy>(new ForeverRetryPolicy());
            return connectionBuilder.Build();
        }

        services.AddScoped(CreateApplicationState);
        services.AddScoped(CreateSharedSettings);
        services.AddScoped<DialogService>();
        services.AddScoped<Localizer>(); 
        services.AddScoped(CreateDefaultHttpClient);
        
        services.AddGeneratedClients();
        
        services.AddScoped<BffClient>();
        services.AddScoped(CreateHubConnection);

        services.AddScoped<TimerService>();
        services.AddScoped<IConnectionService, ConnectionService>();
        services.AddScoped<IRenderingContext, RenderingContext>();

        services.AddScoped<IReCaptchaClientService, ReCaptchaClientService>();
        services.AddScoped<MenuService>();
        services.AddScoped<BiddingService>();
        services.AddScoped<NotificationService>();
        services.AddScoped<FavoritesService>();
        services.AddScoped<WatchlistService>();
        services.AddScoped<ICommentService, CommentService>();
        services.AddScoped<UserService>();
        services.AddScoped<IListingService, ListingService>();
        services.AddScoped<ICategoryService, CategoryService>();
        
        services.AddScoped<AlertService>();
        services.AddScoped<CardService>();
        services.AddScoped<MentionService>();

        services.AddScoped<IdentityVerificationService>();
        services.AddScoped<IDOMWindowService, DOMWindowService>();
        
        services.AddScoped<StatusCodeService>();
        services.AddScoped<EmailService>();
        services.AddScoped<ChatService>();

        services.AddScoped<IFormValidator, DefaultFormValidator>();
        services.AddScoped<AutoSaveIndicatorService>();
        
        services.AddScoped<NewsletterService>();

        services.AddScoped<MetaPixelService>();
        services.AddScoped<GoogleAnalyticsService>();
        
        services.AddScoped<IFormValidator, DefaultFormValidator>();        
        services.AddScoped<LocalStateContainer>();
    }

    // State
    private static ApplicationState applicationState = new();
} 
