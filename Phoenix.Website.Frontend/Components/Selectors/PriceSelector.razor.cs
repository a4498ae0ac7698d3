/*
 * Renders a fixed price range display: a wallet icon with "from", the From string after a dollar
 * sign, a "to" label, and the To string after another dollar sign. Nothing here can be selected or
 * clicked. Both values are plain string parameters shown exactly as given, so formatting such as
 * thousands separators must already be in them.
 */
using Phoenix.Website.Frontend.Services;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Selectors
{
  public class PriceSelector : ComponentBase
  {
     /// <summary>
     /// Bare attribute matched by the component's scoped stylesheet.
     /// </summary>
     private const string CssScope = "b-z1qvktmten";

     [Parameter]
     public string? Title { get; set; }

     [Parameter]
     public string From { get; set; } = "100,000";

     [Parameter]
     public string To { get; set; } = "999,999";

     [Inject]
     public IListingService ListingService { get; set; }

     private List<decimal> listingPrice = new();

     protected override void BuildRenderTree(RenderTreeBuilder builder)
     {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "selector-group");
        builder.AddAttribute(2, CssScope);

        // The heading is skipped only for null; an empty Title still renders an empty h3.
        if (Title != null)
        {
           builder.OpenElement(3, "h3");
           builder.AddAttribute(4, "class", "heading-3");
           builder.AddAttribute(5, CssScope);
           builder.AddContent(6, Title);
           builder.CloseElement();
        }

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "multi-selector-wrapper");
        builder.AddAttribute(9, CssScope);

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "section-fragment");
        builder.AddAttribute(12, CssScope);
        builder.OpenComponent<ImageWithText>(13);
        builder.AddComponentParameter(14, "ClassName", "simple");
        builder.AddComponentParameter(15, "Image", "/Assets/Icons/wallet-money.svg");
        builder.AddComponentParameter(16, "Text", "from");
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(17, "\n\t\t");

        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "selector-item");
        builder.AddAttribute(20, CssScope);
        // The dollar sign is literal markup in front of the span, so a From value that carries its
        // own symbol would show two.
        builder.AddMarkupContent(21, "\n\t\t\t$");
        builder.OpenElement(22, "span");
        builder.AddAttribute(23, CssScope);
        builder.AddContent(24, From);
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(25, "\n\t\t");
        // The "to" label is raw markup with the scope attribute written in by hand.
        builder.AddMarkupContent(26, $"<div class=\"section-fragment\" {CssScope}><span {CssScope}>to</span></div>\n\t\t");

        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "selector-item");
        builder.AddAttribute(29, CssScope);
        builder.AddMarkupContent(30, "\n\t\t\t$");
        builder.OpenElement(31, "span");
        builder.AddAttribute(32, CssScope);
        builder.AddContent(33, To);
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
     }
  }
}
