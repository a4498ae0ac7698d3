/*
 * Triggers the MoveImages action of api/v1/Sandbox by GET, passing start and count as named
 * values.
 */
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;

namespace Phoenix.Website.Frontend.Clients;

public class SandboxClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Sandbox")
{
    public Task<Result> MoveImagesAsync(int start, int count) => GetAsync("MoveImages", new { start, count });
}
