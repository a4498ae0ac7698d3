/*
 * Code-behind for a searchable currency picker in the navigation. Its value defaults to the
 * currencyDataList entry whose code is "AED". Typing re-renders the list filter, and choosing a
 * currency stores it, clears the search and reports it through OnChange.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Phoenix.Common.Data;
using Phoenix.Website.Frontend.Components.Dropdowns;

namespace Phoenix.Website.Frontend.Components.Selectors;

public partial class CurrencyNavSelector
{

	#region External Members

	[Parameter]
	public CurrencyData Value
	{
		get;
		set;
	} = CurrencyData.currencyDataList.First(x => x.CurrencyCode.ToString() == "AED");

	[Parameter]
	public EventCallback<CurrencyData> OnChange
	{
		get;
		set;
	}

	#endregion

	#region Fields / Properties

	private string SearchText
	{
		get;
		set;
	} = "";

	#endregion

	#region Methods

	private async Task HandleSearchTextChanged( string searchValue )
	{
		SearchText = searchValue;

		StateHasChanged();
	}

	private async Task HandleCountryCodeSelectionAsync( CurrencyData currencyData )
	{
		// Value is a parameter, so a later render by the parent can overwrite this local
		// assignment with whatever it binds.
		Value = currencyData;
		SearchText = "";

		await OnChange.InvokeAsync( Value );
	}

	#endregion
}
