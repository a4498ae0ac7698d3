/*
 * Renders the seller-notes box: a paper-clip image, a heading, and the en-gb seller notes. A list
 * of known flaws, each shown in en-gb, is added only when there are any.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Common.Types;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class Note : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "note-box");

        builder.OpenComponent<Phoenix.Website.Frontend.Components.Base.Image>(2);
        builder.AddComponentParameter(3, "ClassName", "clip");
        builder.AddComponentParameter(4, "Src", "/Assets/Icons/paper-clip.svg");
        builder.AddComponentParameter(5, "Alt", "Paper clip");
        builder.AddComponentParameter(6, "Width", "40");
        builder.AddComponentParameter(7, "Height", "40");
        builder.CloseComponent();
        builder.AddMarkupContent(8, "\n\t");

        builder.OpenElement(9, "div");
        builder.AddMarkupContent(10, "<h2 class=\"heading-2\">Seller Notes</h2>\n\t\t");
        builder.OpenElement(11, "p");
        // Only the en-gb text is shown. Any other languages held in the Localized value are
        // ignored here.
        builder.AddContent(12, SellerNotes["en-gb"]);
        builder.CloseElement();

        // An empty list leaves out both the heading and the ul, so no empty list is rendered.
        if (KnownFlaws.Count > 0)
        {
            builder.AddMarkupContent(13, "<h3 class=\"heading-2\">Known Flaws</h3>\n\t\t\t");
            builder.OpenElement(14, "ul");
            foreach (var flaw in KnownFlaws)
            {
                // Sequence numbers 15 and 16 repeat on every pass of the loop. Because no key is
                // set, items are matched by their order when the list changes.
                builder.OpenElement(15, "li");
                builder.AddContent(16, flaw["en-gb"]);
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        // This closes the inner div first, then the outer note-box div.
        builder.CloseElement();
        builder.CloseElement();
    }

    [Parameter] public Localized<string> SellerNotes { get; set; } = new();

    [Parameter] public List<Localized<string>> KnownFlaws { get; set; } = [];
}
