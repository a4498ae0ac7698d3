/*
 * Renders only an empty filter-section element. It also holds private view flags and handlers that
 * move it between a list view, a map view and several modal dialogs. Most handlers assign fixed
 * values to a subset of the flags and leave the rest unchanged, so the state is the combined
 * result of all calls so far; Remove and ShowFilter instead flip one flag from its previous value.
 * The component accepts a selected-filters callback and the listings to filter, and keeps two
 * built-in country lists.
 */
using Phoenix.Website.Shared.Dtos.Listing;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Website.Frontend.Components.Filter;

public class FiltersBar : ComponentBase
{
    #region  Render
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The markup is a static string with no bindings, so none of the flags or parameters below
        // affect what this renders.
        builder.AddMarkupContent(0, "<section class=\"filter-section\"></section>");
    }
    #endregion  Render

    #region  Fields
    private bool IsOpen { get; set; }
    private bool IsModel { get; set; }
    private bool IsMap {get;set;}
    private bool IsCountries {get;set;}
    private bool IsAddCountry {get;set;}
    private bool IsAddCountryButton {get;set;}
    private bool IsCountrySelected {get;set;}
    private bool showZipModal {get;set;}
    private bool showAddCountryModal {get;set;}
    private bool showRemoveFilterModal {get;set;}
    private bool IsRemove {get;set;}
    /// <summary>
    /// Starting state: brand, auctions and categories are shown and the choose-country modal is
    /// open. Every other flag starts false.
    /// </summary>
    private bool IsBrand {get;set;} = true;
    private bool IsAuctions {get;set;} = true;
    private bool IsCategories {get;set;} = true;
    private bool showChooseCountryModal {get;set;} = true;
    #endregion Fields


    #region  Events
    [Parameter]
    public EventCallback<ListingQueryDto> OnSelectedFilters { get; set; }

    [Parameter]
    public required List<ListingDto> Listings { get; set; }
    #endregion  Events

    #region  Methods

    /// <summary>
    /// Flips remove mode, always reopens the choose-country modal and hides the zip modal. Calling
    /// it twice restores IsRemove, but the modal stays open.
    /// </summary>
    private void Remove(){
        IsRemove = !IsRemove;
        showChooseCountryModal = true;
        showZipModal = false;
    }

    private void OnTabRemove(){
        IsMap = false;
    }
    /// <summary>
    /// Switches to the map with the countries panel. Auctions and categories are hidden, and the
    /// selected-country and add-country flags are cleared.
    /// </summary>
    private void OnMap(){
        IsMap = true;
        IsAuctions = false;
        IsCountries = true;
        IsCountrySelected = false;
        IsCategories = false;
        IsAddCountry = false;
    }
    /// <summary>
    /// Switches to the map with the add-country panel instead of the countries list. Categories
    /// stay visible.
    /// </summary>
    private void OnAddCountry(){
        IsMap = true;
        IsAuctions = false;
        IsCountries = false;
        IsCategories = true;
        IsAddCountry = true;
    }
    /// <summary>
    /// Leaves the map and restores auctions, countries and categories together. It also marks a
    /// country as selected and enables the add-country button, reversing OnMap and OnAddCountry for
    /// these flags.
    /// </summary>
    private void CloseMap(){
        IsMap = false;
        IsAuctions = true;        
        IsCountries = true;
        IsCategories = true;
        IsCountrySelected = true;
        IsAddCountryButton = true;
        IsAddCountry = false;

    }
    /// <summary>
    /// Confirms the choose-country modal: it and the zip modal close, remove mode ends and a
    /// country counts as selected.
    /// </summary>
    private void ModalOk(){
        showChooseCountryModal = false;
        showZipModal = false;
        IsRemove = false;
        IsCountrySelected = true;
    }
    /// <summary>
    /// Closes the add-country modal and moves the map straight to the add-country panel.
    /// </summary>
    private void AddCountryModalOk(){
        showAddCountryModal = false;
        IsMap = true;
        IsCountries = false;
        IsAddCountry = true;
    }
    /// <summary>
    /// Opens the zip modal over the map with the countries panel. Categories and any add-country
    /// modal are hidden, and the selection is cleared.
    /// </summary>
    private void ZipModalShow(){
        showZipModal = true;
        showAddCountryModal = false;
        IsCategories = false;
        IsCountries = true;
        IsCountrySelected = false;
        IsMap = true;

    }
    /// <summary>
    /// Opens the add-country modal over the map. The zip modal, the countries panel and the
    /// add-country panel are all hidden.
    /// </summary>
    private void AddCountryModalShow(){
        showAddCountryModal = true;
        IsMap = true;
        showZipModal = false;
        IsCountries = false;
        IsAddCountry = false;
    }
    /// <summary>
    /// Toggles IsOpen but always sets showRemoveFilterModal to true. Closing the filter with a
    /// second call therefore leaves that flag true.
    /// </summary>
    private void ShowFilter(){
        IsOpen = !IsOpen;
        showRemoveFilterModal = true;
    }

    /// <summary>
    /// Expression-bodied, so each read builds a new list of seven countries; changes made to a
    /// returned list are lost on the next read.
    /// </summary>
    private List<Countries> CountriesList =>
        new(){
            new Countries(){Country = "USA", CountryImage = "/Assets/Countries/USA.svg"},
			new Countries(){Country = "Australia", CountryImage = "/Assets/Countries/AUS.svg"},
            new Countries(){Country = "Canada", CountryImage = "/Assets/Countries/CAN.svg"},
			new Countries(){Country = "Germany", CountryImage = "/Assets/Countries/DEU.svg"},
            new Countries(){Country = "Spain", CountryImage = "/Assets/Countries/ESP.svg"},
			new Countries(){Country = "UAE", CountryImage = "/Assets/Countries/ARE.svg"},
            new Countries(){Country = "UK", CountryImage = "/Assets/Countries/GBR.svg"},
        };
    /// <summary>
    /// Also rebuilt on each read; it holds just the USA entry.
    /// </summary>
    private List<Countries> CountriesList2 =>
        new(){
            new Countries(){Country = "USA", CountryImage = "/Assets/Countries/USA.svg"}
        };
    /// <summary>
    /// Pairs a display name with a flag image path. null! only silences the nullability warning;
    /// both lists above set both values in their initializers.
    /// </summary>
    private class Countries
    {
        public string Country {get;set;} = null!;
        public string CountryImage {get;set;} = null!;
    }

    #endregion Methods
}
