/*
 * Lets the user choose individual or company by clicking one of two cards, and the chosen card
 * gets a "selected" class. Clicks and parent-set values both go through SetValueAsync. It stores
 * the value, then reports it through the base class's RaiseChangeAsync with a flag that says
 * whether the user made the change.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Selects;

public class LegalEntityTypeSelect : Input<LegalEntityType>
{
    private LegalEntityType value;

    [Parameter]
    public override LegalEntityType Value
    {
        get
        {
            return value;
        }
        // Parameter setters are synchronous, so the change is started without being awaited.
        // SetValueAsync assigns the field before its first await, so the getter already returns
        // the new value when the setter returns. Setting an equal value raises nothing.
        set
        {
            if (value == this.value)
            {
                return;
            }

            SetValueAsync(value, byUser: false).AndForget();
        }
    }

    /// <summary>
    /// Unlike the setter, the click handlers do not compare with the current value. Clicking the
    /// card that is already selected still raises a change with byUser true.
    /// </summary>
    private async Task HandleIndividualClickAsync()
    {
        await SetValueAsync(LegalEntityType.Individual, byUser: true);
    }

    private async Task HandleCompanyClickAsync()
    {
        await SetValueAsync(LegalEntityType.Company, byUser: true);
    }

    private async Task SetValueAsync(LegalEntityType value, bool byUser)
    {
        this.value = value;

        await RaiseChangeAsync(value, byUser);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "legal-entity-type-select");
        __builder.AddAttribute(2, "b-xlho1ejmws");
        __builder.OpenElement(3, "div");
        // Example: with Value set to Company, this card gets "legal-entity-type-option " (with a
        // trailing space) and the dealer card gets "legal-entity-type-option selected".
        __builder.AddAttribute(4, "class", "legal-entity-type-option " + (Value == LegalEntityType.Individual ? "selected" : ""));
        __builder.AddAttribute(5, "data-testid", "private-party-option");
        __builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleIndividualClickAsync));
        __builder.AddAttribute(7, "b-xlho1ejmws");
        __builder.OpenComponent<ImageWithText>(8);
        __builder.AddComponentParameter(9, "Text", "Private Party");
        __builder.AddComponentParameter(10, "SubText", "I am an individual and want to sell my own vehicle");
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(11, "\n\n    ");
        __builder.OpenElement(12, "div");
        __builder.AddAttribute(13, "class", "legal-entity-type-option " + (Value == LegalEntityType.Company ? "selected" : ""));
        __builder.AddAttribute(14, "data-testid", "dealer-option");
        __builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCompanyClickAsync));
        __builder.AddAttribute(16, "b-xlho1ejmws");
        __builder.OpenComponent<ImageWithText>(17);
        __builder.AddComponentParameter(18, "Text", "Dealer");
        __builder.AddComponentParameter(19, "SubText", "I am a car dealer and want to sell inventory or a consignment");
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
