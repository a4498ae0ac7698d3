/*
 * Tab component that flips its selected state each time AddClass runs, and takes a tab parameter.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Auctions;

public partial class SectionTab : ComponentBase
    {
    [Parameter] public string? Tab { get; set; }

    private bool IsSelected { get; set; }

    private void AddClass()
    {
        IsSelected = !IsSelected;
    }
}
