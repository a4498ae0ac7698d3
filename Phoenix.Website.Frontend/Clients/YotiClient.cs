/*
 * Forwards a YotiNotification to the Notify action of api/v1/Yoti by POST and returns only a plain
 * Result.
 */
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos;

namespace Phoenix.Website.Frontend.Clients;

public class YotiClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Yoti")
{
    public Task<Result> NotifyAsync(YotiNotification request) => PostAsync("Notify", request);
}
