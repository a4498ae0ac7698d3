/*
 * Holds app-wide state in one mutable object: the current user, settings, configuration and
 * content lists, each initialized to an empty instance rather than null.
 */
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Settings;
using Phoenix.Website.Shared.Dtos.Configurations;
using Phoenix.Website.Shared.Dtos.Image;
using Phoenix.Website.Shared.Dtos.Press;

namespace Phoenix.Website.Shared;

public class ApplicationState
{
	/// <summary>
	/// Null means no user has been set; it is the only member without an initial instance.
	/// </summary>
	public UserDto? User { get; set; }
	public SharedSettings SharedSettings { get; set; } = new();
	public SocialConfigurationDto SocialConfiguration { get; set; } = new();
	public UsersConfigurationDto UsersConfiguration { get; set; } = new();
	public PublicSystemConfigurationDto SystemConfiguration { get; set; } = new();

	public List<HeroSlideDto> HeroSlides { get; set; } = new();
	public List<TeamMemberDto> TeamMembers { get; set; } = new();
	public List<PressSectionDto> PressSlides { get; set; } = new();
}
