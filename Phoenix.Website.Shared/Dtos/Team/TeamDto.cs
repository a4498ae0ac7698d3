/*
 * A team record holding its members in list order.
 */
namespace Phoenix.Website.Shared.Dtos.Team;

public class TeamDto
{
    public long Id { get; set; }

    public List<TeamMemberDto> TeamMembers { get; set; } = [];
}
