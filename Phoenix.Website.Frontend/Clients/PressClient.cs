/*
 * Loads press content from api/v1/Press as one PressDto through a parameterless GET.
 */
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.Press;

namespace Phoenix.Website.Frontend.Clients;

public class PressClient(HttpClient httpClient)
    : BaseClient(httpClient, "api/v1/Press")
{
    public Task<Result<PressDto>> LoadPressAsync() => GetAsync<PressDto>("LoadPress");
}
