/*
 * Renders a fixed row of five car-brand filter tiles inside a filter-container div and a
 * filter-group div. Each tile is a FilterItem with a logo and a brand name. Every tile gets the
 * same click callback, so whichever brand is clicked, the string it raises reaches the parent
 * through this component's OnFilterClick parameter.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Filter;

public class CarBrandFilter : ComponentBase
{
    #region Render

    /// <summary>
    /// Builds the markup by hand with RenderTreeBuilder. The integer on each call is a sequence
    /// number that Blazor's diffing uses to match frames between renders. Each number must stay
    /// fixed for its position and rise in code order, so a new tile needs fresh numbers rather than
    /// reused ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "filter-container");
        // The valueless b- attribute is the scoped-CSS marker that lets this component's isolated
        // stylesheet rules select the element. It is repeated on each element the component owns;
        // child components such as FilterItem are not marked.
        builder.AddAttribute(2, "b-pxqznwvioh");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "filter-group");
        builder.AddAttribute(5, "b-pxqznwvioh");

        builder.OpenComponent<FilterItem>(6);
        // Hands this component's OnFilterClick down to the tile, so a click on any tile invokes
        // the parent's handler with that tile's string.
        builder.AddComponentParameter(7, "OnFilterClick", EventCallback.Factory.Create<string>(this, OnFilterClick));
        builder.AddComponentParameter(8, "ClassName", "horizontal");
        builder.AddComponentParameter(9, "Image", "/Assets/Icons/Cars/corvette.svg");
        builder.AddComponentParameter(10, "Text", "Corvette");
        builder.CloseComponent();
        // Literal newline and tab markup between tiles reproduces the whitespace of hand-written
        // markup; removing it can change the spacing between inline tiles.
        builder.AddMarkupContent(11, "\n\t\t");

        builder.OpenComponent<FilterItem>(12);
        builder.AddComponentParameter(13, "OnFilterClick", EventCallback.Factory.Create<string>(this, OnFilterClick));
        builder.AddComponentParameter(14, "ClassName", "horizontal");
        builder.AddComponentParameter(15, "Image", "/Assets/Icons/Cars/dodge-ram.svg");
        builder.AddComponentParameter(16, "Text", "Dodge");
        builder.CloseComponent();
        builder.AddMarkupContent(17, "\n\t\t");

        builder.OpenComponent<FilterItem>(18);
        builder.AddComponentParameter(19, "OnFilterClick", EventCallback.Factory.Create<string>(this, OnFilterClick));
        builder.AddComponentParameter(20, "ClassName", "horizontal");
        builder.AddComponentParameter(21, "Image", "/Assets/Icons/Cars/ford-logo-flat.svg");
        builder.AddComponentParameter(22, "Text", "Ford");
        builder.CloseComponent();
        builder.AddMarkupContent(23, "\n\t\t");

        builder.OpenComponent<FilterItem>(24);
        builder.AddComponentParameter(25, "OnFilterClick", EventCallback.Factory.Create<string>(this, OnFilterClick));
        builder.AddComponentParameter(26, "ClassName", "horizontal");
        builder.AddComponentParameter(27, "Image", "/Assets/Icons/Cars/pontiac.svg");
        builder.AddComponentParameter(28, "Text", "Pontiac");
        builder.CloseComponent();
        builder.AddMarkupContent(29, "\n\t\t");

        builder.OpenComponent<FilterItem>(30);
        builder.AddComponentParameter(31, "OnFilterClick", EventCallback.Factory.Create<string>(this, OnFilterClick));
        builder.AddComponentParameter(32, "ClassName", "horizontal");
        builder.AddComponentParameter(33, "Image", "/Assets/Icons/Cars/oldsmobile-v3-automarken-logo.svg");
        builder.AddComponentParameter(34, "Text", "Oldsmobile");
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    #endregion Render

    #region Markup

    /// <summary>
    /// Set by the parent. If nothing is bound, invoking it completes without effect, so the tiles
    /// still render but clicks do nothing.
    /// </summary>
    [Parameter]
    public EventCallback<string> OnFilterClick { get; set; }
    #endregion Markup
}
