/*
 * Shows a fixed "No Results Found" heading above a caller-supplied explanation, inside a div that
 * carries a test id for UI tests to find.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components;

public class NoResultsFound : ComponentBase
{
    [Parameter]
    public string Text { get; set; } = "";

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "no-results-found");
        __builder.AddAttribute(2, "data-testid", "no-results-wrapper");
        __builder.AddAttribute(3, "b-egzvpyhkpr");
        __builder.AddMarkupContent(4, "<h3 class=\"heading-3 title\" b-egzvpyhkpr>No Results Found</h3>\n    ");
        __builder.OpenElement(5, "p");
        __builder.AddAttribute(6, "b-egzvpyhkpr");
        // Text defaults to an empty string, so an unset parameter leaves an empty paragraph under
        // the heading.
        __builder.AddContent(7, Text);
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
