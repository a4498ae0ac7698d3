/*
 * Groups six settings sections into one object, each created empty up front so nested reads such
 * as Stripe.PublicKey need no null check on the section.
 */
namespace Phoenix.Website.Shared.Settings;

#nullable enable

public class SharedSettings
{
    public StripeSettings Stripe { get; set; } = new();
    public FeaturesSettings Features { get; set; } = new();
    public HubSettings Hub { get; set; } = new();
    public PublicReCaptchaSettings ReCaptcha { get; set; } = new();
    public ScreenshotSettings Screenshot { get; set; } = new();
    public PhoneSettings Phone { get; set; } = new();
}

#nullable disable
