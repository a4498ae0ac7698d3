/*
 * Holds one feature flag, SingleSignOn, which defaults to false when unset.
 */
namespace Phoenix.Website.Shared.Settings;

public class FeaturesSettings
{
	public bool SingleSignOn { get; set; }
}
