/*
 * Renders a searchable dropdown of countries showing phone prefixes, with the current Value's
 * prefix on the closed button, and reports a picked country through OnChange. Each search callback
 * rebuilds _countryDataList from the full country list sorted by name. Text made only of digits,
 * once leading '+' signs are removed, is ranked by phone prefix. Any other text is ranked by
 * country name. Both rankings put items that start with the text before those that only contain
 * it, and the render loop lists _countryDataList in that order.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Common.Data;
using Phoenix.Website.Frontend.Components.Forms;

namespace Phoenix.Website.Frontend.Components.Selectors
{
	public class PhoneCodeSelector : ComponentBase
	{
		[Parameter]
		public EventCallback<CountryData> OnChange { get; set; }

		[Parameter]
		public string? TestId { get; set; }
		
		[Parameter]
		public string? SearchInputTestId { get; set; }

		/// <summary>
		/// Holds the text shown in the search box. It is briefly replaced with a copy stripped of
		/// '+' while the sort methods run, because they read it directly.
		/// </summary>
		private string _searchText = "";
		
		/// <summary>
		/// Until the first search, the list keeps the order of CountryData.countryDataList.
		/// </summary>
		private List<CountryData> _countryDataList = CountryData.countryDataList.ToList();
		
		private async Task HandleSearchTextChanged(string searchValue)
		{
			// Both sort methods filter whatever _countryDataList already holds, so it is reset to
			// the full list first. Otherwise each keystroke would only narrow the previous result.
			_countryDataList = CountryData.countryDataList.OrderBy(x => x.Name).ToList();
			if (string.IsNullOrWhiteSpace(searchValue))
			{
				_searchText = "";
				return;
			}

			// For "+44" the sort sees "44". A lone "+" leaves "", and All on an empty string is
			// true. It then takes the prefix path, where StartsWith("") matches every country, so
			// all are listed in numeric prefix order.
			_searchText = searchValue.TrimStart('+');
			if (_searchText.All(char.IsDigit))
			{
				_countryDataList = SortCountriesBasedOnPrefix();
			}
			else
			{
				_countryDataList = SortCountriesBasedOnCountryName();
			}

			// Restores exactly what was typed, '+' included, so the box keeps the user's text
			// while the list reflects the trimmed search.
			_searchText = searchValue;
			StateHasChanged();
		}

		private void OnSearchTextChanged(string newText)
		{
			_countryDataList = CountryData.countryDataList.OrderBy(x => x.Name).ToList();
			if (string.IsNullOrWhiteSpace(newText))
			{
				_searchText = "";
				return;
			}
			
			_searchText = newText;
			StateHasChanged();
		}

		private async Task HandleCountryCodeSelectionAsync(CountryData countryData)
		{
			Value = countryData;
			_searchText = "";
			await OnChange.InvokeAsync(Value);
		}

		/// <summary>
		/// Countries are walked in numeric order of their prefix, which int.Parse reads after the
		/// '+' is trimmed. For search "1", a prefix "+1…" goes to the first group. "+31" does not
		/// start with "1" but contains it, so it goes to the second. Prefixes with no "1" are
		/// dropped. Each group keeps the numeric order.
		/// </summary>
		private List<CountryData> SortCountriesBasedOnPrefix()
		{
			List<CountryData> prefixStartingWithList = new List<CountryData>();
			List<CountryData> prefixContainingList = new List<CountryData>();
			foreach (CountryData item in _countryDataList.OrderBy(x => int.Parse(x.PhonePrefix.TrimStart('+'))))
			{
				if (item.PhonePrefix.TrimStart('+').StartsWith(_searchText))
				{
					prefixStartingWithList.Add(item);
					continue;
				}

				if (item.PhonePrefix.Contains(_searchText))
				{
					prefixContainingList.Add(item);
				}
			}

			List<CountryData> list = new List<CountryData>(prefixStartingWithList.Count + prefixContainingList.Count);
			list.AddRange(prefixStartingWithList);
			list.AddRange(prefixContainingList);
			return list;
		}

		/// <summary>
		/// Matching ignores case by upper-casing both sides. SortedList keys each match by Name, so
		/// each group comes out alphabetical. Two countries with the same Name would make Add throw
		/// ArgumentException.
		/// </summary>
		private List<CountryData> SortCountriesBasedOnCountryName()
		{
			string text = _searchText.ToUpper();
			SortedList<string, CountryData> sortedList = new SortedList<string, CountryData>();
			SortedList<string, CountryData> sortedList2 = new SortedList<string, CountryData>();
			foreach (CountryData item in _countryDataList)
			{
				if (item.Name.ToUpper().StartsWith(text))
				{
					sortedList.Add(item.Name, item);
					continue;
				}

				if (item.Name.ToUpper().Contains(text))
				{
					sortedList2.Add(item.Name, item);
				}
			}

			List<CountryData> list = new List<CountryData>(sortedList.Count + sortedList2.Count);
			list.AddRange(sortedList.Values);
			list.AddRange(sortedList2.Values);
			return list;
		}

		/// <summary>
		/// Without a value from the parent, this is the first country whose CountryCode casts to
		/// 840. First throws InvalidOperationException if none does.
		/// </summary>
		[Parameter]
		public CountryData Value { get; set; } = Enumerable.First(CountryData.countryDataList, (CountryData x) => (int)x.CountryCode == 840);

		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenComponent<global::Phoenix.Website.Frontend.Components.Dropdowns.SelectorDropdown>(0);
			__builder.AddComponentParameter(1, "TestId", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(TestId));
			__builder.AddComponentParameter(2, "ClassName", (object)"icon-circle");
			__builder.AddComponentParameter(3, "SearchInputTestId", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(SearchInputTestId));
			__builder.AddComponentParameter(4, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Value.PhonePrefix));
			__builder.AddComponentParameter(5, "HasSearch", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
			__builder.AddComponentParameter(6, "DropdownClass", (object)"tel");
			__builder.AddComponentParameter(7, "SearchText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_searchText));
			__builder.AddComponentParameter(8, "OnChange", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>((Microsoft.AspNetCore.Components.EventCallback<string> )((EventCallback.Factory.Create<string>((object)this, (Func<string, System.Threading.Tasks.Task>)(new Func<string, System.Threading.Tasks.Task>(HandleSearchTextChanged)))))));
			__builder.AddAttribute(9, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
					__builder2.OpenComponent<global::Phoenix.Website.Frontend.Components.Forms.SelectList>(10);
					__builder2.AddAttribute(11, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
						// The list order here is whatever the last sort produced; nothing is
						// re-filtered at render time.
						foreach (var countryData in _countryDataList) {
							__builder3.OpenComponent<global::Phoenix.Website.Frontend.Components.Forms.SelectItem>(12);
							__builder3.AddComponentParameter(13, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(countryData.PhonePrefix));
							__builder3.AddComponentParameter(14, "SubText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("(" + countryData.Name + ")"));
							// The foreach variable is fresh on each pass, so each click handler
							// selects its own country.
							__builder3.AddComponentParameter(15, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>((Microsoft.AspNetCore.Components.EventCallback<string> )((EventCallback.Factory.Create<string>((object)this, (Func<System.Threading.Tasks.Task>)(async ()=>  { await HandleCountryCodeSelectionAsync(countryData); }))))));
							__builder3.CloseComponent();
						}
					}
					));
					__builder2.CloseComponent();
				}
				));
			__builder.CloseComponent();
		}
	}
}
