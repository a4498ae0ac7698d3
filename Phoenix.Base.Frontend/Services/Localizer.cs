using Phoenix.Common.Types;

namespace Phoenix.Base.Frontend.Services;

/// <summary>
/// Base class for localization services to be derived from.
/// </summary>
public class Localizer
{
	/// <summary>
	/// The locale used to look up localized values.
	/// </summary>
	public string CurrentLocale { get; } = "en-gb";

	/// <summary>
	/// Null gives ""; otherwise CurrentLocale, then "en-gb", then "" when neither is present.
	/// </summary>
	public string ToLocal(Localized<string>? localized)
	{
		if (localized == null)
			return "";

		if (localized.TryGetValue(CurrentLocale, out string? value))
		{
			return value;
		}

		if (localized.TryGetValue("en-gb", out value))
		{
			return value;
		}

		return "";
	}
}
