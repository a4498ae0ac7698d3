/*
 * Defines the parameters of a banner component: an optional class name and flags that hide its
 * image or its text, with text hidden by default.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Banners;

public partial class CarBanner : ComponentBase
{
    [Parameter]
    public string? ClassName { get; set; }
    [Parameter]
    public bool HiddenImage { get; set; }
    [Parameter]
    public bool HiddenText { get; set; } = true;
}
