/*
 * Renders the placeholder for a profile listing section with nothing to show. While IsBusy is set,
 * a loading effect replaces the image-and-text block, and whenever BtnText is given a button is
 * added that forwards clicks to OnClick.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Profile.Listings;

public class EmptyListing : ComponentBase
{
    private const string CssScope = "b-bknrzhsta5";

    [Parameter]
    public string? ClassName { get; set; }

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
        builder.AddAttribute(1, "class", "listing-empty " + ClassName);
        // The test id is fixed, so every instance carries the same one regardless of the text
        // shown.
        builder.AddAttribute(2, "data-testid", "no-listings-found");
        builder.AddAttribute(3, CssScope);

        if (IsBusy)
        {
            builder.OpenComponent<LoadingEffect>(4);
            builder.AddComponentParameter(5, "ClassName", "dark empty-row-loading");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<ImageWithText>(6);
            builder.AddComponentParameter(7, "Image", Image);
            builder.AddComponentParameter(8, "Text", Text);
            builder.AddComponentParameter(9, "SubText", SubText);
            builder.CloseComponent();
        }

        // The button depends only on BtnText being non-null, so it also appears while busy, with
        // IsBusy passed through to it; an empty string still renders a button.
        if (BtnText != null)
        {
            builder.OpenComponent<Button>(10);
            builder.AddComponentParameter(11, "ClassName", "dark");
            builder.AddComponentParameter(12, "Text", BtnText);
            builder.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create(this, OnClick));
            builder.AddComponentParameter(14, "IsBusy", IsBusy);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}
