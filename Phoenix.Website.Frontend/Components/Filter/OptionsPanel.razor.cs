/*
 * Renders a wrapper holding one borderless option button, labelled with OptionTitle, whose click
 * invokes the parent's OnAllRead callback. When no title is passed, the button gets the default
 * empty text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Filter;
public class OptionsPanel : ComponentBase
{
    [Parameter]
    public EventCallback OnAllRead { get; set; }
    [Parameter]
    public string OptionTitle { get; set; } = "";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "options-wrapper");
        // The valueless scope attribute lets this component's isolated styles target the wrapper;
        // the Button inside is not marked with it.
        builder.AddAttribute(2, "b-5wq1zshm97");

        builder.OpenComponent<Button>(3);
        builder.AddComponentParameter(4, "ClassName", "option-btn no-border");
        builder.AddComponentParameter(5, "Text", OptionTitle);
        builder.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create(this, OnAllRead));
        builder.CloseComponent();

        builder.CloseElement();
    }
}
