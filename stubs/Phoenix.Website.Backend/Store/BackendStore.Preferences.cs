// Stand-in backend: each person's notification preferences (what they are told of, by e-mail, on the site, by text message).
// Until a person saves theirs, they are told of everything by e-mail and on the site, and get the marketing e-mails they
// agreed to at sign-up; those defaults come back with no id, so that the settings page creates them.
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.Notification;
using Phoenix.Website.Shared.Dtos.Notification.NotificationModels;
using Phoenix.Base.Shared.Exceptions;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    public Dictionary<long, NotificationConfigurationDto> Preferences { get; } = new();

    public NotificationConfigurationDto PreferencesOf(UserRecord user)
    {
        lock (Sync)
            return Preferences.TryGetValue(user.User.Id, out var saved) ? saved : DefaultPreferences(user);
    }

    /// <summary>Saves the person's preferences: a first save gives them their id; later saves keep it.</summary>
    public Result<NotificationConfigurationDto> SavePreferences(UserRecord user, NotificationConfigurationDto dto, bool create)
    {
        lock (Sync)
        {
            var saved = Preferences.GetValueOrDefault(user.User.Id);
            if (saved is null && !create)
                return new EntityNotFoundException();
            dto.Id = saved?.Id ?? NextId();
            return Preferences[user.User.Id] = dto;
        }
    }

    private static NotificationConfigurationDto DefaultPreferences(UserRecord user)
    {
        var marketing = user.User.IsSubscribedToNewsletter;
        var dto = new NotificationConfigurationDto
        {
            NotificationMarketing = new MarketingConfigurationDto { WeeklyAuctions = marketing, NoReserveListings = marketing, SiteUpdatesAndNews = marketing },
        };
        foreach (var group in new object[] { dto.General, dto.Watchlist, dto.Bidder, dto.Seller })
            foreach (var state in group.GetType().GetProperties().Select(p => p.GetValue(group)).OfType<NotificationStatesDto>())
                state.Email = state.Site = true;
        return dto;
    }
}
