/*
 * Fetches the SharedSettings object from api/v1/Settings; its parameterless GetAsync calls the
 * inherited generic helper with the Get action.
 */
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Base.Frontend.Services;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Settings;

namespace Phoenix.Website.Frontend.Clients;

public class SettingsClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Settings")
{
    public Task<Result<SharedSettings>> GetAsync() => GetAsync<SharedSettings>("Get");
}
