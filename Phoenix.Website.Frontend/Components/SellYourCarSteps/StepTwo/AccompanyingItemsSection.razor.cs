/*
 * Renders the accompanying-items part of the step-two form. It shows a static heading and hint
 * list, then a Yes/No button select bound to Model.Vehicle.HasAnyAdditionalItems, then an
 * ExpandArea holding a list input for Model.Vehicle.AdditionalItems. The two controls are linked
 * only through the shared Model. Each select change calls StateHasChanged, and the next
 * BuildRenderTree pass reads HasAnyAdditionalItems again to decide whether the area is expanded.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Effects;
using Phoenix.Base.Frontend.Components.Forms;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Components.Selects;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps.StepTwo;


/// <summary>
/// Part of SellYourCarPage - Step 2
/// Contains additional item information
/// </summary>
public class AccompanyingItemsSection : ComponentBase
{
    /// <summary>
    /// Read on every render through Model.Vehicle, so Model and its Vehicle must both be non-null
    /// before the first render.
    /// </summary>
    [Parameter]
    public required SubmissionDto Model { get; set; }

    /// <summary>
    /// Sequence numbers are constants that rise in source order, including inside the nested
    /// fragments. The renderer matches frames between renders by these numbers, so computing them
    /// at run time or reusing one would defeat that matching.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"head mb-3 mt-3\"><h2><span>Accompanying</span> Items</h2>\n\t<p class=\"p-0 mb-0\">Do you have additional items included in the auction? Additional items may be:</p></div>\n");
        builder.AddMarkupContent(1, "<ul class=\"list hint-list\"><li>Additional key fobs</li>\n\t<li>Winter or summer tyres</li>\n\t<li>Another set of wheels</li>\n\t<li>Car cover</li>\n\t<li>Winter or summer mats</li></ul>\n\n");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "form-grid pt-0");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "form-item label");
        builder.OpenComponent<FormField>(6);
        // Passed as an expression rather than a value so FormField receives the bound member
        // itself. The bool is converted to object inside the expression tree.
        builder.AddComponentParameter(7, "Property", (Expression<Func<object>>)(() => Model.Vehicle.HasAnyAdditionalItems));
        builder.AddComponentParameter(8, "ClassName", "span-2");
        builder.AddComponentParameter(9, "TestId", "additional-items-option-wrapper");
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(field =>
        {
            field.AddMarkupContent(11, "<label>Any additional items included?</label>\n\t\t\t");
            field.OpenComponent<ButtonSelect<bool>>(12);
            // Re-renders this component after each selection, so the ExpandArea below picks up
            // whatever HasAnyAdditionalItems holds at that point. Without it, the area would keep
            // its state from the previous render.
            field.AddComponentParameter(13, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<bool>>(this, StateHasChanged));
            field.AddAttribute(14, "ChildContent", (RenderFragment)(options =>
            {
                options.OpenComponent<Option<bool>>(15);
                options.AddComponentParameter(16, "Value", false);
                options.AddComponentParameter(17, "Text", "No");
                options.AddComponentParameter(18, "TestId", "no-additional-items");
                options.CloseComponent();
                options.AddMarkupContent(19, "\n\t\t\t\t");
                options.OpenComponent<Option<bool>>(20);
                options.AddComponentParameter(21, "Value", true);
                options.AddComponentParameter(22, "Text", "Yes");
                options.AddComponentParameter(23, "TestId", "yes-additional-items");
                options.CloseComponent();
            }));
            field.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(24, "\n\t");
        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "form-item label span-2");
        builder.OpenComponent<ExpandArea>(27);
        // Evaluated once per render, so the area opens or closes only when this component
        // re-renders, for example through the OnChange callback above.
        builder.AddComponentParameter(28, "IsExpanded", Model.Vehicle.HasAnyAdditionalItems);
        builder.AddComponentParameter(29, "TestId", "additional-item-input-wrapper");
        builder.AddAttribute(30, "ChildContent", (RenderFragment)(area =>
        {
            area.OpenComponent<FormField>(31);
            area.AddComponentParameter(32, "Property", (Expression<Func<object>>)(() => Model.Vehicle.AdditionalItems));
            area.AddAttribute(33, "ChildContent", (RenderFragment)(field =>
            {
                field.AddMarkupContent(34, "<label>Item included</label>\n\t\t\t\t");
                field.OpenComponent<ListInput>(35);
                field.AddComponentParameter(36, "PlaceholderText", "Example: Winter mats");
                field.AddComponentParameter(37, "TestId", "additional-item-input");
                field.CloseComponent();
            }));
            area.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // Closes the form-grid div opened at sequence 2. Every Open call must be matched before
        // BuildRenderTree returns.
        builder.CloseElement();
    }
}
