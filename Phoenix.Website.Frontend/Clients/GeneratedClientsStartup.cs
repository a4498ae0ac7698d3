/*
 * Extension that registers the typed API clients listed below as scoped services, so each
 * dependency-injection scope gets its own instance of each, and returns the collection for
 * chaining.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Phoenix.Website.Frontend.Clients;

public static class GeneratedClientsServiceCollectionExtensions
{
    public static IServiceCollection AddGeneratedClients(this IServiceCollection self)
    {
        // Each client's own constructor dependencies, such as the HttpClient that ContactClient
        // takes, must be registered elsewhere for these to resolve; since every type here is
        // distinct, their order does not matter.
        self.AddScoped<NotificationsPreferenceClient>();
        self.AddScoped<PressClient>();
        self.AddScoped<CommentsClient>();
        self.AddScoped<YotiClient>();
        self.AddScoped<ProfileClient>();
        self.AddScoped<SellYourCarClient>();
        self.AddScoped<NotificationsClient>();
        self.AddScoped<FavoritesClient>();
        self.AddScoped<CategoriesClient>();
        self.AddScoped<WatchListClient>();
        self.AddScoped<ListingsClient>();
        self.AddScoped<TeamClient>();
        self.AddScoped<SandboxClient>();
        self.AddScoped<ChatClient>();
        self.AddScoped<SettingsClient>();
        self.AddScoped<BidClient>();
        self.AddScoped<AuthClient>();
        self.AddScoped<MentionClient>();
        self.AddScoped<CardsClient>();
        self.AddScoped<SnippetClient>();
        self.AddScoped<InvoicesClient>();
        self.AddScoped<IdentityVerificationClient>();
        self.AddScoped<ContactClient>();
        return self;
    }
}
