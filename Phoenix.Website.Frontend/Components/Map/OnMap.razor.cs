/*
 * Shows a country filter bar above a map, plus modals whose visibility is kept in private bool
 * properties. Callbacks are created with this component as receiver, so it re-renders after each
 * handler and the changed flags take effect. It starts with the choose-country modal open and no
 * country tabs. ModalOk shows a tab for each entry in CountriesList and changes the filter label.
 * A tab's close button hides the tabs again and reopens the choose-country modal.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Filter;
using Phoenix.Website.Frontend.Components.Modals.Map;

namespace Phoenix.Website.Frontend.Components.Map;

public class OnMap : ComponentBase
{
	private const string CssScope = "b-0nd8wktpkn";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "section");
		builder.AddAttribute(1, CssScope);

		builder.OpenComponent<CountryFilter>(2);
		// The label switches once ModalOk sets IsCountrySelected, and nothing shown here sets that
		// flag back to false.
		builder.AddComponentParameter(3, "Text", IsCountrySelected ? "Auctions near me" : "Find auctions near me");
		builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
		{
			// CountriesList builds a new one-entry list on every access, so each render walks a
			// fresh list.
			foreach (Countries country in CountriesList)
			{
				// While IsRemove is true every country is skipped and no tabs appear. It starts
				// true, and only ModalOk and Remove change it.
				if (IsRemove)
				{
					continue;
				}

				content.OpenElement(5, "div");
				content.AddAttribute(6, "class", "country-tab");
				content.AddAttribute(7, CssScope);

				content.OpenComponent<FilterItem>(8);
				content.AddComponentParameter(9, "ClassName", IsRemove ? "map-filter-item remove" : "map-filter-item");
				content.AddComponentParameter(10, "Image", country.CountryImage);
				content.AddComponentParameter(11, "Text", country.Country);
				content.AddComponentParameter(12, "IsCloseButton", true);
				content.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create(this, Remove));
				content.CloseComponent();

				content.AddMarkupContent(14, "\n\t\t\t\t\t");

				content.OpenComponent<Button>(15);
				content.AddComponentParameter(16, "ClassName", "dark");
				content.AddComponentParameter(17, "Image", "/Assets/Icons/map-b.svg");
				content.AddComponentParameter(18, "Text", "Search by ZIP");
				content.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create(this, ZipModalShow));
				content.CloseComponent();

				content.CloseElement();
			}
		}));
		builder.CloseComponent();

		builder.AddMarkupContent(20, "\n\n\t");

		builder.OpenElement(21, "article");
		builder.AddAttribute(22, "class", "map-wrapper");
		builder.AddAttribute(23, CssScope);

		// Each modal exists in the tree only while its flag is set, so clearing the flag in
		// ModalOk is what closes it.
		if (showChooseCountryModal)
		{
			builder.OpenComponent<AddCountryModal>(24);
			builder.AddComponentParameter(25, "ModalOk", EventCallback.Factory.Create(this, ModalOk));
			builder.CloseComponent();
		}

		if (showZipModal)
		{
			builder.OpenComponent<ZipModal>(26);
			builder.AddComponentParameter(27, "ModalOk", EventCallback.Factory.Create(this, ModalOk));
			builder.CloseComponent();
		}

		if (showAddCountryModal)
		{
			builder.OpenComponent<AddCountryModal>(28);
			builder.AddComponentParameter(29, "ModalOk", EventCallback.Factory.Create(this, ModalOk));
			builder.CloseComponent();
		}

		// Clicks on the Map are passed straight through to this component's own OnClick parameter.
		builder.OpenComponent<Map>(30);
		builder.AddComponentParameter(31, "OnClick", EventCallback.Factory.Create(this, OnClick));
		builder.CloseComponent();

		builder.CloseElement();
		builder.CloseElement();
	}

	[Parameter]
	public EventCallback OnClick { get; set; }

	private class Countries
	{
		public string Country { get; set; }
		public string CountryImage { get; set; }
	}
	private bool showZipModal { get; set; } = false;

	private bool showAddCountryModal { get; set; } = false;

	private bool IsCountrySelected { get; set; } = false;

	private bool showChooseCountryModal { get; set; } = true;

	private bool IsRemove { get; set; } = true;

	private void ChooseCountryModalShow()
	{
		showChooseCountryModal = true;
	}

	private void ZipModalShow()
	{
		showZipModal = true;
	}

	/// <summary>
	/// Shared confirm handler for the modals: it closes the choose-country and ZIP modals, shows
	/// the country tabs and marks a country as chosen.
	/// </summary>
	private void ModalOk()
	{
		showChooseCountryModal = false;
		showZipModal = false;
		IsRemove = false;
		IsCountrySelected = true;
	}

	/// <summary>
	/// Toggles IsRemove rather than setting it. From the visible-tabs state (false), it hides the
	/// tabs, reopens the choose-country modal and closes the ZIP modal.
	/// </summary>
	private void Remove()
	{
		IsRemove = !IsRemove; 
		showChooseCountryModal = true;
		showZipModal = false;
	}

	List<Countries> CountriesList => new()
	{
		new()
		{
			Country = "USA",
			CountryImage = "/Assets/Countries/USA.svg"
		}
	};
}
