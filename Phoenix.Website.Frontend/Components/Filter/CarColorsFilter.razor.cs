/*
 * Renders a fixed palette of seven colour swatches, wrapped in a filter-container div and a
 * filter-group div. Each swatch is a FilterColorItem with the "position" class and one hex colour.
 * No callback is passed to the swatches and the component takes no parameters, so the palette is
 * identical on every render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Filter;

public class CarColorsFilter : ComponentBase
{
    #region Markup

    /// <summary>
    /// Each integer is a fixed sequence number used by Blazor's diffing. They rise in code order,
    /// so a new swatch needs new numbers placed in order rather than reused ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "filter-container");
        // Scoped-CSS marker for this component's isolated styles, repeated on each element it
        // owns.
        builder.AddAttribute(2, "b-pu8he3hw6h");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "filter-group");
        builder.AddAttribute(5, "b-pu8he3hw6h");

        builder.OpenComponent<FilterColorItem>(6);
        builder.AddComponentParameter(7, "ClassName", "position");
        // The colour is a CSS hex string passed unchanged to the swatch; the order of these blocks
        // sets the display order.
        builder.AddComponentParameter(8, "Color", "#EB6969");
        builder.CloseComponent();
        // Whitespace markup between swatches matches what hand-written markup would produce.
        builder.AddMarkupContent(9, "\n\t\t");

        builder.OpenComponent<FilterColorItem>(10);
        builder.AddComponentParameter(11, "ClassName", "position");
        builder.AddComponentParameter(12, "Color", "#79D69A");
        builder.CloseComponent();
        builder.AddMarkupContent(13, "\n\t\t");

        builder.OpenComponent<FilterColorItem>(14);
        builder.AddComponentParameter(15, "ClassName", "position");
        builder.AddComponentParameter(16, "Color", "#BF77D8");
        builder.CloseComponent();
        builder.AddMarkupContent(17, "\n\t\t");

        builder.OpenComponent<FilterColorItem>(18);
        builder.AddComponentParameter(19, "ClassName", "position");
        builder.AddComponentParameter(20, "Color", "#70C1F1");
        builder.CloseComponent();
        builder.AddMarkupContent(21, "\n\t\t");

        builder.OpenComponent<FilterColorItem>(22);
        builder.AddComponentParameter(23, "ClassName", "position");
        builder.AddComponentParameter(24, "Color", "#F6E06F");
        builder.CloseComponent();
        builder.AddMarkupContent(25, "\n\t\t");

        builder.OpenComponent<FilterColorItem>(26);
        builder.AddComponentParameter(27, "ClassName", "position");
        builder.AddComponentParameter(28, "Color", "#6B6B6B");
        builder.CloseComponent();
        builder.AddMarkupContent(29, "\n\t\t");

        builder.OpenComponent<FilterColorItem>(30);
        builder.AddComponentParameter(31, "ClassName", "position");
        // The last swatch has no trailing whitespace, so the group closes directly after it.
        builder.AddComponentParameter(32, "Color", "#FFFFFF");
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    #endregion Markup
}
