/*
 * Loads team data from api/v1/Team as one TeamDto via a parameterless GET.
 */
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.Team;

namespace Phoenix.Website.Frontend.Clients;

public class TeamClient(HttpClient httpClient)
    : BaseClient(httpClient, "api/v1/Team")
{
    public Task<Result<TeamDto>> LoadTeamAsync() => GetAsync<TeamDto>("LoadTeam");
}
