/*
 * Renders one search-result row that highlights the first case-insensitive occurrence of the
 * search term in the item text. A counter sits beside the text, and clicks are forwarded to the
 * parent's OnClick. The text is split into up to three pre elements: the part before the match,
 * the highlighted match, and the part after it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Components.Forms;

public class SearchListItem : ComponentBase
{
    #region Render

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Both strings are lowercased before searching, so Item and SearchTerm must not be null.
        // An empty term gives 0 here, which the check below treats as no match.
        var matchIndex = Item.ToLower().IndexOf(SearchTerm.ToLower());

        builder.OpenElement(0, "li");
        builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        builder.AddAttribute(2, "class", "search-list-item " + ClassName);
        builder.AddAttribute(3, "b-qbtfcgx2h8");

        // A whitespace-only or empty term, or a term that is not found, renders the item as plain
        // text.
        if (string.IsNullOrWhiteSpace(SearchTerm) || matchIndex == -1)
        {
            builder.AddContent(4, Item);
        }
        else
        {
            // Example: Item "Ford Mustang" with SearchTerm "must" gives matchIndex 5 and matchEnd
            // 9. The pieces are "Ford ", the highlighted "Must" and "ang".
            var matchEnd = matchIndex + SearchTerm.Length;

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "wrapper");
            builder.AddAttribute(7, "data-testid", "found-item-wrapper");
            builder.AddAttribute(8, "b-qbtfcgx2h8");

            if (matchIndex > 0)
            {
                builder.OpenElement(9, "pre");
                builder.AddAttribute(10, "b-qbtfcgx2h8");
                builder.AddContent(11, Item.Substring(0, matchIndex));
                builder.CloseElement();

                // When the prefix ends in a space, a non-breaking space is also emitted between
                // the prefix and the highlight; in the example Item[4] is a space, so one is
                // added.
                if (Item[matchIndex - 1] == ' ')
                {
                    builder.AddContent(12, "\u00A0");
                }
            }

            builder.OpenElement(13, "pre");
            builder.AddAttribute(14, "class", "highlighted");
            builder.AddAttribute(15, "b-qbtfcgx2h8");
            // Taken from Item rather than the lowercased copy, so the highlight keeps the item's
            // own casing.
            builder.AddContent(16, Item.Substring(matchIndex, SearchTerm.Length));
            builder.CloseElement();

            // Skipped when the match reaches the end of the text, so no empty trailing element is
            // made; likewise a space right after the match adds a non-breaking space.
            if (matchEnd < Item.Length)
            {
                if (Item[matchEnd] == ' ')
                {
                    builder.AddContent(17, "\u00A0");
                }

                builder.OpenElement(18, "pre");
                builder.AddAttribute(19, "b-qbtfcgx2h8");
                builder.AddContent(20, Item.Substring(matchEnd));
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        // The counter is rendered for both the plain and highlighted forms.
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "counter");
        builder.AddAttribute(23, "b-qbtfcgx2h8");
        builder.AddContent(24, Count);
        builder.CloseElement();

        builder.CloseElement();
    }

    #endregion Render

    #region Markup

    [Parameter]
    public EventCallback OnClick { get; set; }

    [Parameter]
    public string Item { get; set; } = "";

    [Parameter]
    public string Count { get; set; } = "";

    [Parameter]
    public string SearchTerm { get; set; } = "";

    [Parameter]
    public string ClassName { get; set; } = "";

    #endregion Markup
}
