/*
 * Renders a searchable dropdown of languages, each shown with a country flag, and reports the
 * picked language to the parent through OnChange. Text typed in the dropdown's search box comes
 * back through HandleSearchTextChanged, is stored in searchText and triggers a re-render. That
 * re-render filters LanguageData.languageDataList against it. Clicking an item runs
 * HandleCountryCodeSelectionAsync, which sets Value, clears the search and then raises OnChange.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Common.Data;
using Phoenix.Website.Frontend.Components.Forms;
using Phoenix.Website.Backend.phoenix.website.shared.Utilities;

namespace Phoenix.Website.Frontend.Components.Selectors
{
	public class LanguageSelector : ComponentBase
	{

		/// <summary>
		/// Raised after Value has already been set to the clicked language, so a handler sees the
		/// same object this component now shows.
		/// </summary>
		[Parameter]
		public EventCallback<LanguageData> OnChange { get; set; }
		
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenComponent<global::Phoenix.Website.Frontend.Components.Dropdowns.SelectorDropdown>(0);
			__builder.AddComponentParameter(1, "ClassName", (object)"icon-circle");
			// The closed dropdown shows only the flag of the current Value, loaded from the path
			// built from its CountryCode.
			__builder.AddComponentParameter(2, "Image", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>($"/Assets/Countries/{Value.CountryCode}.svg"));
			__builder.AddComponentParameter(3, "Id", (object)"language");
			__builder.AddComponentParameter(4, "HasSearch", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
			__builder.AddComponentParameter(5, "Placeholder", (object)"Search");
			__builder.AddComponentParameter(6, "SearchText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(searchText));
			// The dropdown calls this back with the search text, which keeps searchText and the
			// filter below in step with the box.
			__builder.AddComponentParameter(7, "OnChange", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>((Microsoft.AspNetCore.Components.EventCallback<string> )((EventCallback.Factory.Create<string>((object)this, (Func<string, System.Threading.Tasks.Task>)(new Func<string, System.Threading.Tasks.Task>(HandleSearchTextChanged)))))));
			__builder.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
				__builder2.OpenComponent<global::Phoenix.Website.Frontend.Components.Forms.SelectList>(9);
				__builder2.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
					// A case-insensitive substring match on Language. With searchText empty,
					// Contains("") is true, so every language is listed.
					foreach (var languageData in LanguageData.languageDataList.Where(x => x.Language.ToLower().Contains(searchText.ToLower())))
					{
						__builder3.OpenComponent<global::Phoenix.Website.Frontend.Components.Forms.SelectItem>(11);
						__builder3.AddComponentParameter(12, "Image", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>($"/Assets/Countries/{languageData.CountryCode}.svg"));
						__builder3.AddComponentParameter(13, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(languageData.Language));
						// Each pass of foreach has its own languageData, so each item's click
						// handler selects the language it was rendered for.
						__builder3.AddComponentParameter(14, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>((Microsoft.AspNetCore.Components.EventCallback<string> )((EventCallback.Factory.Create<string>((object)this, (Func<System.Threading.Tasks.Task>)(async ()=>  { await HandleCountryCodeSelectionAsync(languageData); }))))));
						__builder3.CloseComponent();
					}
				}
				));
				__builder2.CloseComponent();
			}
			));
			__builder.CloseComponent();
		}			

		/// <summary>
		/// Without a value from the parent, this is the first language named "Arabic";
		/// Enumerable.First throws InvalidOperationException if the list has none.
		/// </summary>
		[Parameter]
		public LanguageData Value { get; set; } = Enumerable.First(LanguageData.languageDataList, x => x.Language == "Arabic");
		
		private string searchText = string.Empty;

		private async Task HandleSearchTextChanged(string searchValue)
		{
			searchText = searchValue;
			StateHasChanged();
		}

		private void OnSearchTextChanged(string newText)
		{
			searchText = newText;
		}

		/// <summary>
		/// Clearing searchText here means the next time the dropdown opens, the full language list
		/// is shown again.
		/// </summary>
		private async Task HandleCountryCodeSelectionAsync(LanguageData languageData)
		{
			Value = languageData;
			searchText = "";
			await OnChange.InvokeAsync(Value);
		}
	}
}
