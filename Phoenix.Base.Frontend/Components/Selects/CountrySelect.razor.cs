/*
 * Country picker over Select<CountryCode>, with search on and a world-icon placeholder.
 * OnInitialized adds one option per CountryData entry, valued by its code and labelled by its
 * name. These options are registered by calling AddOption directly, not through the component
 * lifecycle.
 */
using Phoenix.Common.Data;
using Phoenix.Common.Enums;

namespace Phoenix.Base.Frontend.Components.Selects;

public class CountrySelect : Select<CountryCode>
{
    public CountrySelect() : base()
    {
        HasSearch = true;
        PlaceholderImagePath = "/Assets/Icons/world-w.svg";
        PlaceholderText = "Select Country...";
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
                Text = country.Name
            };

            AddOption(option);
        }
    }
}
