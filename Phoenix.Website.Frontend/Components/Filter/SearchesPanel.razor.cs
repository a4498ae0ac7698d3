/*
 * Renders a row of four grey saved-search buttons that share one icon and one class. Only the
 * first label comes from the parent, through SearchTitle. The other three labels are fixed
 * strings.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Filter;
public class SearchesPanel : ComponentBase
{
    /// <summary>
    /// Shared by all four buttons so they stay visually identical; changing it restyles the whole
    /// row at once.
    /// </summary>
    private const string SearchButtonClass = "grey m-0";
    private const string SearchButtonImage = "/Assets/Icons/filter-tick.svg";

    /// <summary>
    /// Defaults to "Panameras" when the parent leaves it unset, so the first button shows a label
    /// unless null is passed explicitly.
    /// </summary>
    [Parameter]
    public string SearchTitle { get; set; } = "Panameras";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "searches-wrapper");
        builder.AddAttribute(2, "b-o2xm41bzho");

        builder.OpenComponent<Button>(3);
        builder.AddComponentParameter(4, "ClassName", SearchButtonClass);
        builder.AddComponentParameter(5, "Text", SearchTitle);
        builder.AddComponentParameter(6, "Image", SearchButtonImage);
        builder.CloseComponent();

        // Whitespace text between the buttons. If the buttons render inline, removing these
        // entries changes the gaps between them.
        builder.AddMarkupContent(7, "\n\t");

        builder.OpenComponent<Button>(8);
        builder.AddComponentParameter(9, "ClassName", SearchButtonClass);
        builder.AddComponentParameter(10, "Text", "Cool Ferrari");
        builder.AddComponentParameter(11, "Image", SearchButtonImage);
        builder.CloseComponent();

        builder.AddMarkupContent(12, "\n\t");

        builder.OpenComponent<Button>(13);
        builder.AddComponentParameter(14, "ClassName", SearchButtonClass);
        builder.AddComponentParameter(15, "Text", "GTR");
        builder.AddComponentParameter(16, "Image", SearchButtonImage);
        builder.CloseComponent();

        builder.AddMarkupContent(17, "\n\t");

        builder.OpenComponent<Button>(18);
        builder.AddComponentParameter(19, "ClassName", SearchButtonClass);
        builder.AddComponentParameter(20, "Text", "Weekend drive cabrios");
        builder.AddComponentParameter(21, "Image", SearchButtonImage);
        builder.CloseComponent();

        builder.CloseElement();
    }
}
