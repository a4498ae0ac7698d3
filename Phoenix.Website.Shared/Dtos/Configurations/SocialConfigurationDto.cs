/*
 * Toggles commenting and contacting the seller; both start true, so they stay on unless set false.
 */
namespace Phoenix.Website.Shared.Dtos.Configurations
{
    public class SocialConfigurationDto
    {
        public bool IsCommentingEnabled { get; set; } = true;
        public bool IsContactingSellerEnabled { get; set; } = true;
    }
}
