/*
 * Loads and saves notification settings through api/v1/NotificationsPreference, using
 * NotificationConfigurationDto for every call.
 */
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.Notification;

namespace Phoenix.Website.Frontend.Clients;

public class NotificationsPreferenceClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/NotificationsPreference")
    
{
    public Task<Result<NotificationConfigurationDto>> GetNotificationSettingsAsync() => GetAsync<NotificationConfigurationDto>("GetNotificationSettings");
    
    /// <summary>
    /// Create posts the DTO and gets a NotificationConfigurationDto back, while update posts the
    /// same type and returns only a plain Result.
    /// </summary>
    public Task<Result<NotificationConfigurationDto>> CreateNotificationsPreferenceAsync(NotificationConfigurationDto dto) => PostAsync<NotificationConfigurationDto>("CreateNotificationsPreference", dto);
    public Task<Result> UpdateNotificationsPreferenceAsync(NotificationConfigurationDto dto) => PostAsync("UpdateNotificationsPreference", dto);
}
