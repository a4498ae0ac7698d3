/*
 * Groups user settings: ID and phone verification both default to required, and the newsletter
 * settings start as a fresh non-null instance.
 */
using Phoenix.Website.Shared.Dtos.Configurations.Newsletter;

namespace Phoenix.Website.Shared.Dtos.Configurations
{
    public class UsersConfigurationDto
    {
        public bool IsIDVerificationRequired { get; set; } = true;
        public bool IsPhoneVerificationRequired { get; set; } = true;
        public NewsletterConfigurationDto NewsletterConfiguration { get; set; } = new NewsletterConfigurationDto();
    }
}
