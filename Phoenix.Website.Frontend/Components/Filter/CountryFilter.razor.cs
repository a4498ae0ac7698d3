/*
 * Renders a titled filter section whose tab content comes from the parent's ChildContent,
 * optionally followed by an add-country button. ClassName is appended to the container's classes.
 * The add button forwards its clicks to the parent's AddCounty callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Filter;
public class CountryFilter : ComponentBase
{
    private const string CssScope = "b-11zj8eqy93";

    [Parameter]
    public string Text { get; set; }
    [Parameter]
    public string ClassName { get; set; }
    [Parameter]
    public bool IsAddCountry { get; set; }
    [Parameter]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    public EventCallback OnMap { get; set; }

    [Parameter]
    public EventCallback AddCounty { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "article");
        // With ClassName null the result is "filter-container container " with a trailing space,
        // since string concatenation treats null as empty.
        builder.AddAttribute(1, "class", "filter-container container " + ClassName);
        builder.AddAttribute(2, CssScope);

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "filter-title");
        builder.AddAttribute(5, CssScope);
        builder.AddContent(6, Text);
        builder.CloseElement();

        builder.AddMarkupContent(7, "\n\t");

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "filter-tabs");
        builder.AddAttribute(10, CssScope);
        builder.AddContent(11, ChildContent);
        builder.CloseElement();

        // The optional block keeps its own fixed sequence numbers 12 to 19. Toggling IsAddCountry
        // between renders therefore adds or removes just this div without disturbing the frames
        // around it.
        if (IsAddCountry)
        {
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "filter-add");
            builder.AddAttribute(14, CssScope);

            builder.OpenComponent<Button>(15);
            builder.AddComponentParameter(16, "ClassName", "add");
            builder.AddComponentParameter(17, "Image", "/Assets/Icons/world-w.svg");
            builder.AddComponentParameter(18, "Text", "+ Add another country");
            builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create(this, AddCounty));
            builder.CloseComponent();

            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
