/*
 * Holds the subset of system settings that SystemConfigurationDto.ToPublic produces.
 */
namespace Phoenix.Website.Shared.Dtos.Configurations
{
    public class PublicSystemConfigurationDto
    {
        public bool IsBuildVersionVisible { get; set; }
    }
}
