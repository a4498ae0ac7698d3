/*
 * Defines a fixed table of five languages, each tying a locale code to a country and a language
 * name. The private constructor means entries can be created only inside this class. Readonly only
 * stops reassignment of the list itself; its contents and the entries' properties can still
 * change.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Website.Backend.phoenix.website.shared.Utilities;

#nullable enable

public class LanguageData
{
    private LanguageData(
        string locale,
        CountryCode countryCode,
        string language)
    {
        Locale = locale;
        CountryCode = countryCode;
        Language = language;
    }

    public string Locale { get; set; }
    public CountryCode CountryCode { get; set; }
    public string Language { get; set; }

    public static readonly List<LanguageData> languageDataList = new()
    {
        new LanguageData("en-gb", CountryCode.UnitedKingdom, "English"),
        new LanguageData("ar-ae", CountryCode.UnitedArabEmirates, "Arabic"),
        new LanguageData("fr-fr", CountryCode.France, "French"),
        new LanguageData("es-es", CountryCode.Spain, "Spanish"),
        new LanguageData("de-de", CountryCode.Germany, "German"),
    };
}
