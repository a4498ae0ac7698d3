/*
 * Renders a section heading with an optional count badge. When ShowCountryFilter is set, it also
 * shows a clickable summary of the selected countries that forwards clicks to OnFilterClick. It
 * subscribes to the window service's scroll event on initialization and unsubscribes in Dispose,
 * and scroll positions toggle a border-none class on the filter.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Shared.Services;
using CountryUtility = Phoenix.Common.CountryUtility;
using Phoenix.Common.Enums;

namespace Phoenix.Website.Frontend.Components.Base;

public class Title : ComponentBase, IDisposable
{
	[Parameter]
	public string Text { get; set; } = default!;
	
	[Parameter] 
	public string? ClassName { get; set; }
	
	[Parameter]
	public string? BadgeCounter { get; set; }

	[Parameter]
	public bool ShowCountryFilter { get; set; }
	[Parameter]
	public List<CountryCode> SelectedCountryCodes { get; set; } = new();
	[Parameter]
	public EventCallback OnFilterClick { get; set; }

	[Inject]
	private IDOMWindowService DomWindowService { get; set; } = default!;
	
	/// <summary>
	/// Holds either an empty string or " border-none"; HandleScroll is the only code that changes
	/// it.
	/// </summary>
	private string _countryFilterClassName = "";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "title-container " + ClassName);

		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "title");
		builder.AddContent(4, Text);
		if(BadgeCounter is not null)
		{
			builder.OpenComponent<Badge>(5);
			builder.AddComponentParameter(6, "ClassName", "section-badge");
			// The badge text is the counter in brackets, so "12" shows as "(12)".
			builder.AddComponentParameter(7, "Text", "(" + BadgeCounter + ")");
			builder.AddComponentParameter(8, "TestId", "auctions-counter");
			builder.CloseComponent();
		}
		builder.CloseElement();

		if(ShowCountryFilter)
		{
			builder.OpenElement(9, "div");
			builder.AddAttribute(10, "class", "countries-filter " + _countryFilterClassName);
			builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleFilterClick));

			// The summary depends on the count: no selection reads "Country: ALL", one shows that
			// country's name, and three shows "3 COUNTRIES SELECTED".
			switch(SelectedCountryCodes.Count)
			{
				case 0:
					builder.AddContent(12, "Country: ");
					builder.OpenElement(13, "span");
					builder.AddContent(14, "ALL");
					builder.CloseElement();
					break;
				case 1:
					builder.AddContent(15, "Country: ");
					builder.OpenElement(16, "span");
					builder.AddContent(17, CountryUtility.GetCountryName(SelectedCountryCodes[0]));
					builder.CloseElement();
					break;
				default:
					builder.AddContent(18, SelectedCountryCodes.Count + " COUNTRIES SELECTED");
					break;
			}

			builder.CloseElement();
		}

		builder.CloseElement();
	}

	protected override void OnInitialized()
	{
		DomWindowService.OnScroll += HandleScroll;
	}

	public void Dispose()
	{
		DomWindowService.OnScroll -= HandleScroll;
	}

	private void HandleScroll(int windowY)
	{
		if(ShowCountryFilter)
		{
			// The Contains checks stop the suffix from being appended twice. A scroll to 400 adds
			// it once, further scrolls at or past 390 change nothing, and a scroll back to 300
			// removes it. Re-rendering happens only on these transitions, and nothing changes
			// while the filter is hidden.
			if(!_countryFilterClassName.Contains(" border-none") && windowY >= 390)
			{
				_countryFilterClassName += " border-none";
				StateHasChanged();
			}
			else if(_countryFilterClassName.Contains(" border-none") && windowY < 390)
			{
				_countryFilterClassName = _countryFilterClassName.Replace(" border-none", "");
				StateHasChanged();
			}
		}
	}

	private async Task HandleFilterClick()
	{
		await OnFilterClick.InvokeAsync();
	}

}
