/*
 * Code-behind for a searchable country picker with a pop-up balloon. Search edits and balloon
 * toggles only update local state and re-render. Picking a country stores it, clears the search,
 * closes the balloon, then passes the value to OnChange.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Phoenix.Common;
using Phoenix.Common.Data;
using Phoenix.Website.Frontend.Components.Dropdowns;

namespace Phoenix.Website.Frontend.Components.Selectors;

public partial class CountrySelector
{
	#region Members

	[Parameter]
	public CountryData Value
	{
		get;
		set;
	}

	[Parameter]
	public string TestId
	{
		get;
		set;
	}

	[Parameter]
	public EventCallback<CountryData> OnChange
	{
		get;
		set;
	}

	private string searchText = "";
	private bool isBalloonOpen;

	#endregion

	#region Methods

	private async Task HandleSearchTextChanged( string value )
	{
		searchText = value;

		StateHasChanged();
	}

	private async Task HandleCountrySelectionAsync( CountryData countryData )
	{
		Value = countryData;
		searchText = "";
		isBalloonOpen = false;

		// Local state is reset before the parent's callback is awaited, so the picker already
		// shows closed and cleared whatever the handler does.
		await OnChange.InvokeAsync( Value );
	}

	private void HandleOpenChange( bool isOpen )
	{
		isBalloonOpen = isOpen;

		StateHasChanged();
	}

	#endregion
}
