/*
 * Response carrying a single statistic as a string.
 */
namespace Phoenix.UserProfiles.Api.Contracts.Responses;

public class GetUserStatisticsResponse
{
    public string Statistic { get; set; }
}
