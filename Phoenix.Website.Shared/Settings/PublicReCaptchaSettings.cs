/*
 * Holds two reCAPTCHA site keys, each an empty string by default.
 */
namespace Phoenix.Website.Shared.Settings;

#nullable enable

public class PublicReCaptchaSettings
{
    public string SiteKey { get; set; } = "";
    public string SiteKeyV2 { get; set; } = "";
}
