/*
 * Holds four double-valued timing settings for when a newsletter prompt is shown and when it is
 * suppressed, including after three closures.
 */
namespace Phoenix.Website.Shared.Dtos.Configurations.Newsletter
{
    public class NewsletterConfigurationDto
    {
        public double ShowAfter { get; set; }

        public double DontShowAgainFor { get; set; }

        public double DurationInWhichNewsletterIsShown3Times { get; set; }

        public double After3ClosuresDontShowAgainFor { get; set; }
    }
}
