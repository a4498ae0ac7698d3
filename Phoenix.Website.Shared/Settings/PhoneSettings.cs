/*
 * Holds an SMS cooldown in seconds, with zero as the default value.
 */
namespace Phoenix.Website.Shared.Settings;

public class PhoneSettings
{
	public int SmsCooldownInSeconds { get; set; } = 0;
}
