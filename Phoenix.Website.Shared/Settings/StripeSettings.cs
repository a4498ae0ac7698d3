/*
 * Holds a Stripe public key that can be set only during object initialization.
 */
namespace Phoenix.Website.Shared.Settings;

#nullable enable

public class StripeSettings
{
    public string PublicKey { get; init; } = "";
}
