/*
 * Runs a search box with suggestions. Each keystroke trims and stores the term, opens the list,
 * marks it busy and hands LoadSuggestionInfo to the debouncer. That method fetches suggestions
 * from IListingService, clears the busy flag and re-renders. Choosing a suggestion or searching
 * navigates to the search page and closes the list.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Components.Auctions;

public partial class SectionNav : ComponentBase
{
	[Parameter] public string? Text { get; set; }
    [Parameter] public string? SubText { get; set; }
    [Parameter] public string? ClassName { get; set; }
    [Parameter] public string? BadgeCounter { get; set; }
    [Parameter] public bool IsSearch { get; set; }
	[Parameter] public RenderFragment? ChildContent { get; set; }
	[Parameter] public bool ShowCountryFilter { get; set; }
	[Parameter] public EventCallback OnFilterClick { get; set; }
	[Inject] protected NavigationManager NavigationManager { get; set; }
	[Inject] protected IListingService ListingService { get; set; }

    [Parameter] public List<CountryCode> SelectedCountryCodes { get; set; } = new();
    private bool IsSelected { get; set; } = true;

    private SuggestionDataDto suggestionData = new();
	private string searchTerm = "";
	private Debouncer debouncer = new Debouncer(TimeSpan.FromSeconds(.5f));
	/// <summary>
	/// Starts at 1, so a typed search asks for a single suggestion until a call without a term
	/// raises the limit.
	/// </summary>
	private int suggestionLimit = 1;
	private const int suggestionLimitIncrement = 20;
	private const int suggestionLimitDefault = 5;

	private bool IsListOpen;
	private bool isBusy;
	private ElementReference _element;

	private void AddClass()
    {
		IsSelected = !IsSelected;
    }

	private async Task LoadSuggestionInfo(string searchedTerm = "")
    {
		if (string.IsNullOrWhiteSpace(searchedTerm))
        {
            // A call without a term grows the limit by the increment and reuses the stored
            // searchTerm, so the limit goes 1, 21, 41. int.Max picks the larger of the old and
            // grown values.
            suggestionLimit = int.Max(suggestionLimit, suggestionLimitIncrement + suggestionLimit);
			suggestionData = await ListingService.GetSuggestionsAsync(suggestionLimit, searchTerm);
		}
        else
        {
            suggestionData = await ListingService.GetSuggestionsAsync(suggestionLimit, searchedTerm);
        }

		// An empty result resets the limit to 5, so later requests start from the default again.
		if(suggestionData.Suggestions.Count == 0)
        {
			suggestionLimit = suggestionLimitDefault;
		}
        isBusy = false;
		StateHasChanged();
    }

    private void Search(string title)
    {
        searchTerm = title;
        NavigationManager.NavigateTo($"/search/?s={title}", false);
		IsListOpen = false;
    }

    private void HandleSearchInputChange(string value)
    {
		searchTerm = value.TrimStart();
		IsListOpen = !string.IsNullOrWhiteSpace(value);

		isBusy = true;
		StateHasChanged();
        // The lambda reads searchTerm when it runs, so it uses the latest trimmed input. AndForget
        // drops the returned task, so the handler returns without waiting for suggestions.
        debouncer.InvokeAsync(async () => { await LoadSuggestionInfo(searchTerm); }).AndForget();
	}

	/// <summary>
	/// The index refers to the suggestionData loaded most recently.
	/// </summary>
	private void HandleSelected(int index)
	{
		Search(suggestionData.Suggestions[index].Title);
	}
}
