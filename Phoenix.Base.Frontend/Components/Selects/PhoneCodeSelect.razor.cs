/*
 * Phone-prefix picker over Select<CountryCode>. Each option shows a country's phone prefix as Text
 * and the country name as SubText, and the placeholder defaults to the United States entry. Search
 * replaces the inherited filtering. A query of digits, after leading plus signs are dropped, is
 * matched against prefixes, and any other query against country names. Matches at the start rank
 * ahead of matches found further in.
 */
using Phoenix.Common.Data;
using Phoenix.Common.Enums;

namespace Phoenix.Base.Frontend.Components.Selects;

public class PhoneCodeSelect : Select<CountryCode>
{
    public PhoneCodeSelect() : base()
    {
        HasSearch = true;
        // Enum ToString gives the member name, so this path ends in UnitedStates.svg. First throws
        // InvalidOperationException if the list has no such entry.
        PlaceholderImagePath = $"/Assets/Icons/{CountryData.countryDataList.First(x => x.CountryCode == CountryCode.UnitedStates).CountryCode}.svg";
        PlaceholderText = CountryData.countryDataList.First(x => x.CountryCode == CountryCode.UnitedStates).PhonePrefix ?? "";
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        foreach (CountryData country in CountryData.countryDataList)
        {
            var option = new Option<CountryCode>
            {
                Parent = this,
                Value = country.CountryCode,
                Text = country.PhonePrefix,
                SubText = country.Name
            };

            AddOption(option);
        }
    }

    protected override IEnumerable<Option<CountryCode>> Search(string searchText)
    {
        // The base order is by country name, and an empty or whitespace query gets it unchanged.
        IEnumerable<Option<CountryCode>> sortedOptionList = options.OrderBy(x => x.SubText);
        if (string.IsNullOrWhiteSpace(searchText))
        {
            return sortedOptionList;
        }

        searchText = searchText.TrimStart('+');

        // After trimming, "+" alone leaves an empty string, which All accepts. That query takes
        // the prefix path, and every option matches.
        if (searchText.All(char.IsDigit))
        {
            sortedOptionList = SortCountriesBasedOnPrefix(sortedOptionList, searchText);
        }
        else
        {
            sortedOptionList = SortCountriesBasedOnCountryName(sortedOptionList, searchText);
        }

        return sortedOptionList;
    }

    private IEnumerable<Option<CountryCode>> SortCountriesBasedOnPrefix(IEnumerable<Option<CountryCode>> options, string searchText)
    {
        var sortedResult1 = new List<Option<CountryCode>>();
        var sortedResult2 = new List<Option<CountryCode>>();

        // Groups keep prefix order, and ties keep name order because OrderBy is stable. Searching
        // "1" puts +1 and +1268 first, then +61, which only contains 1; prefixes without a 1 are
        // dropped.
        foreach (Option<CountryCode> option in options.OrderBy(x => x.Text.TrimStart('+')))
        {
            if (option.Text.TrimStart('+').StartsWith(searchText))
            {
                sortedResult1.Add(option);
            }
            else if (option.Text.Contains(searchText))
            {
                sortedResult2.Add(option);
            }
        }

        var sortedOptionList = new List<Option<CountryCode>>(sortedResult1.Count + sortedResult2.Count);
        sortedOptionList.AddRange(sortedResult1);
        sortedOptionList.AddRange(sortedResult2);
        return sortedOptionList;
    }

    private IEnumerable<Option<CountryCode>> SortCountriesBasedOnCountryName(IEnumerable<Option<CountryCode>> options, string searchText)
    {
        searchText = searchText.ToUpper();
        // ToUpper makes the match case-insensitive, so "ger" ranks Germany before Algeria and
        // Niger, with each group sorted by name. SortedList.Add throws on a name repeated within a
        // group.
        var sortedResult1 = new SortedList<string, Option<CountryCode>>();
        var sortedResult2 = new SortedList<string, Option<CountryCode>>();
        foreach (Option<CountryCode> option in this.options)
        {
            if (option.SubText.ToUpper().StartsWith(searchText))
            {
                sortedResult1.Add(option.SubText, option);
            }
            else if (option.SubText.ToUpper().Contains(searchText))
            {
                sortedResult2.Add(option.SubText, option);
            }
        }

        var sortedOptionList = new List<Option<CountryCode>>(sortedResult1.Count + sortedResult2.Count);
        sortedOptionList.AddRange(sortedResult1.Values);
        sortedOptionList.AddRange(sortedResult2.Values);
        return sortedOptionList;
    }
}
