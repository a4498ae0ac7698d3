// Stand-in backend: the application state the host writes into the page for the client (signed-in user, settings
// pointing the hub at this server, the stand-ins' public keys, hero slides, team, press).
using System.Security.Claims;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared;
using Phoenix.Website.Shared.Services;

namespace Phoenix.Website.Backend.Services;

public class ApplicationStateProvider(BackendStore store, IHttpContextAccessor httpContextAccessor, IConfiguration configuration)
    : IApplicationStateProvider
{
    public ApplicationState State { get; } = new();

    public Task LoadAsync()
    {
        var http = httpContextAccessor.HttpContext!;
        var origin = $"{http.Request.Scheme}://{http.Request.Host}";
        lock (store.Sync)
        {
            State.User = long.TryParse(http.User.FindFirstValue(ClaimTypes.NameIdentifier), out var id) ? store.FindUser(id)?.User : null;
            State.HeroSlides = store.HeroSlides.ToList();
            State.TeamMembers = store.TeamMembers.ToList();
            State.PressSlides = store.PressSections.ToList();
        }

        var settings = State.SharedSettings;
        settings.Hub.URL = origin + "/hub";
        settings.Features.SingleSignOn = configuration.GetValue<bool>("SingleSignOn");
        settings.Stripe = new() { PublicKey = "pk_test_stand_in" };
        settings.ReCaptcha.SiteKey = Controllers.ReCaptchaController.SiteKeyV3;
        settings.ReCaptcha.SiteKeyV2 = Controllers.ReCaptchaController.SiteKeyV2;
        settings.Phone.SmsCooldownInSeconds = 30;
        // the newsletter pop-up's timing, in seconds: after 20 s on the site; once closed, not again for a day
        var newsletter = State.UsersConfiguration.NewsletterConfiguration;
        (newsletter.ShowAfter, newsletter.DontShowAgainFor) = (20, TimeSpan.FromDays(1).TotalSeconds);
        (newsletter.DurationInWhichNewsletterIsShown3Times, newsletter.After3ClosuresDontShowAgainFor) =
            (TimeSpan.FromDays(7).TotalSeconds, TimeSpan.FromDays(30).TotalSeconds);
        return Task.CompletedTask;
    }
}
