/*
 * Currency picker over Select<CurrencyCode> with search on. OnInitialized adds one option per
 * CurrencyData entry, showing the code's enum name as Text and the currency name as SubText.
 */
using Phoenix.Common.Data;
using Phoenix.Common.Enums;

namespace Phoenix.Base.Frontend.Components.Selects;

public class CurrencySelect : Select<CurrencyCode>
{
    public CurrencySelect()
    {
        HasSearch = true;
        PlaceholderText = "Select";
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        foreach (CurrencyData currency in CurrencyData.currencyDataList)
        {
            var option = new Option<CurrencyCode>
            {
                Parent = this,
                Value = currency.CurrencyCode,
                Text = currency.CurrencyCode.ToString(),
                SubText = currency.CurrencyName
            };

            AddOption(option);
        }
    }
}
