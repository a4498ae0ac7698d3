/*
 * Single flag for hiding Stripe elements, which defaults to false.
 */
namespace Phoenix.Website.Shared.Settings;

public class ScreenshotSettings
{
    public bool HideStripeElements { get; set; }
}
