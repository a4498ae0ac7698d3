/*
 * Methods a SignalR hub can call on this client: a text notification and a timestamp.
 */
using Phoenix.Website.Shared.Types;
using System;
using System.Threading.Tasks;

namespace Phoenix.Website.Frontend.Hubs;

public interface IUserHubClient
{

    Task OnNotificationReceived(string message);
    Task OnTimeStampReceived(DateTimeOffset timestamp);
}
