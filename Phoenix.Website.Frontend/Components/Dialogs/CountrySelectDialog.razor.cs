/*
 * Shows a single-choice list of countries with their counts, headed by an "ALL" row that totals
 * every count. Show seeds Result from SelectedCountries. A click sets Result to an empty list for
 * ALL, or to a one-element list for a country, and then clears IsVisible. Row highlighting reads
 * SelectedCountries, not Result.
 */
using System.Collections.Generic;
using System.Linq;
using Phoenix.Base.Frontend.Components.Dialogs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Common;
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Data;

namespace Phoenix.Website.Frontend.Components.Dialogs;

public class CountrySelectDialog : Dialog<List<CountryCode>>
{
    /// <summary>
    /// Both accessors below copy with ToList, so the caller and the dialog never share one list
    /// instance.
    /// </summary>
    private List<CountryCode> selectedCountries = new ();

    [Parameter]
    public List<CountryCode> SelectedCountries
    {
        get => selectedCountries.ToList();
        set => selectedCountries = value.ToList();
    }

    [Parameter]
    public List<ListingCountryEntry> Entries { get; set; } = new ();

    public CountrySelectDialog()
    {
        // An empty list is the "all countries" value that HandleClick also uses.
        Result = new List<CountryCode>();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogFrame>(0);
        builder.AddComponentParameter(1, "For", this);
        builder.AddAttribute(2, "Body", (RenderFragment)(body =>
        {
            body.AddMarkupContent(3, "<h3>Select country</h3>");
            body.AddMarkupContent(4, "<p class=\"mb-3\">Filter vehicles by country</p>");
            body.OpenElement(5, "ul");
            body.AddAttribute(6, "class", "select-list");

            body.OpenElement(7, "li");
            body.AddAttribute(8, "class", "select-list-item " + (SelectedCountries.Count == 0 ? "selected" : ""));
            // CountryCode.NONE marks the ALL row, and HandleClick maps it to an empty list.
            body.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleClick(CountryCode.NONE)));
            body.AddMarkupContent(10, "ALL ");
            body.OpenElement(11, "span");
            // For example, entries with counts 3 and 5 render "ALL 8".
            body.AddContent(12, Entries.Sum(e => e.Count));
            body.CloseElement();
            body.CloseElement();

            foreach (var entry in Entries)
            {
                // Sequence numbers 13 to 19 repeat on every iteration, which Blazor allows because
                // they mark the same code position.
                body.OpenElement(13, "li");
                body.AddAttribute(14, "class", "select-list-item " + (SelectedCountries.Contains(entry.CountryCode) ? "selected" : ""));
                // Each iteration captures its own entry, so every row reports its own country.
                body.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleClick(entry.CountryCode)));
                body.AddContent(16, CountryUtility.GetCountryName(entry.CountryCode));
                body.AddContent(17, " ");
                body.OpenElement(18, "span");
                body.AddContent(19, entry.Count);
                body.CloseElement();
                body.CloseElement();
            }

            body.CloseElement();
        }));
        builder.CloseComponent();
    }

    protected override void Show()
    {
        base.Show();
        // Runs after base.Show, so Result holds a copy of the current selection until an item is
        // clicked.
        Result = SelectedCountries;
    }

    /// <summary>
    /// Each click replaces the whole list, so at most one country is ever selected.
    /// </summary>
    private void HandleClick(CountryCode countryCode)
    {
        if (countryCode == CountryCode.NONE)
        {
            Result = new List<CountryCode>();
        }
        else
        {
            Result = new List<CountryCode>{countryCode};
        }
        
        IsVisible = false;
    }
}
