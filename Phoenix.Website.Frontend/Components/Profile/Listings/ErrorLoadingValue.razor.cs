/*
 * Renders an error placeholder in the listing-empty layout: a fixed info icon with the given text
 * and subtext, plus an optional button with a reload icon that forwards clicks to OnClick.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Profile.Listings;

public class ErrorLoadingValue : ComponentBase
{
    private const string CssScope = "b-n5crp320ex";

    [Parameter]
    public string? Image { get; set; }
    [Parameter]
    public string? Text { get; set; }
    [Parameter]
    public string? SubText { get; set; }
    [Parameter]
    public bool IsBusy { get; set; }
    [Parameter]
    public string? BtnText { get; set; }
    [Parameter]
    public EventCallback OnClick { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "listing-empty");
        builder.AddAttribute(2, CssScope);

        builder.OpenComponent<ImageWithText>(3);
        builder.AddComponentParameter(4, "Image", "/Assets/Icons/info-b.svg");
        builder.AddComponentParameter(5, "Text", Text);
        builder.AddComponentParameter(6, "SubText", SubText);
        builder.CloseComponent();

        // Shown only when BtnText is non-null. IsBusy reaches only this button, since the info
        // block always renders, unlike the empty state, which swaps in a loading effect.
        if (BtnText != null)
        {
            builder.OpenComponent<Button>(7);
            builder.AddComponentParameter(8, "ClassName", "dark my-0 z-1");
            builder.AddComponentParameter(9, "Image", "/Assets/Icons/reload.svg");
            builder.AddComponentParameter(10, "Text", BtnText);
            builder.AddComponentParameter(11, "OnClick", EventCallback.Factory.Create(this, OnClick));
            builder.AddComponentParameter(12, "IsBusy", IsBusy);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}
