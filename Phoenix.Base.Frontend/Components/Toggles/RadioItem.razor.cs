/*
 * Renders one radio button whose label shows an optional icon, Text and optional SubText. Name
 * groups it with other radio inputs, Id links the label and the input, and Text becomes the
 * input's value. The boolean Value drives the checked attribute, and browser change events go to
 * the inherited OnChange handler.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Frontend.Components.Inputs;

namespace Phoenix.Base.Frontend.Components.Toggles;

public class RadioItem : Input<bool>
{
    [Parameter] public string? Icon { get; set; }
    [Parameter] public string? Id { get; set; }
    [Parameter] public string? Text { get; set; }
    [Parameter] public string? SubText { get; set; } = "";
    [Parameter] public string? Name { get; set; }

    private bool _value;
    public override bool Value
    {
        get
        {
            return _value;
        }
        // Only a different value raises a change. Unlike the Checkbox and Toggle setters, which
        // pass false, this setter raises with true.
        set
        {
            if (_value == value)
            {
                return;
            }

            _value = value;
            RaiseChangeAsync(value, true).AndForget();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "radio-item " + ClassName);
        // The input sits inside its label, so a click on the icon or the text also selects it, in
        // addition to the for link to Id.
        __builder.OpenElement(2, "label");
        __builder.AddAttribute(3, "for", Id);
        __builder.OpenElement(4, "input");
        __builder.AddAttribute(5, "type", "radio");
        __builder.AddAttribute(6, "id", Id);
        __builder.AddAttribute(7, "value", Text);
        __builder.AddAttribute(8, "name", Name);
        // The bool goes in as is; the renderer emits checked when it is true and leaves it out
        // when it is false.
        __builder.AddAttribute(9, "checked", Value);
        __builder.AddAttribute<InputChangeEventArgs<bool>>(10, "onchange", OnChange);
        __builder.CloseElement();
        __builder.AddMarkupContent(11, "\n        ");
        __builder.OpenElement(12, "span");
        __builder.AddAttribute(13, "class", "text-label");
        // The icon is skipped only for null, while SubText is skipped only for the empty string. A
        // null SubText passes the check and draws an empty sub-text span.
        if (Icon != null)
        {
            __builder.OpenComponent<Image>(14);
            __builder.AddComponentParameter(15, "Src", Icon);
            __builder.AddComponentParameter(16, "Alt", "Radio button icon");
            __builder.AddComponentParameter(17, "Width", "30");
            __builder.AddComponentParameter(18, "Height", "30");
            __builder.CloseComponent();
        }
        __builder.OpenElement(19, "span");
        __builder.AddAttribute(20, "class", "text-label-content");
        __builder.AddContent(21, Text);
        if (SubText != "")
        {
            __builder.OpenElement(22, "span");
            __builder.AddAttribute(23, "class", "sub-text-label");
            __builder.AddContent(24, SubText);
            __builder.CloseElement();
        }
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
