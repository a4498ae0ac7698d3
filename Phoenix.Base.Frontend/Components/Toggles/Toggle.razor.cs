/*
 * Renders a boolean switch: a label wraps a native checkbox and an empty toggle-item span, so a
 * click anywhere on the label flips the input. Parameter sets come in through Value and user input
 * through SetValueAsync.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Frontend.Components.Inputs;

namespace Phoenix.Base.Frontend.Components.Toggles;

public class Toggle : Input<bool>
{
    private bool _value;
    [Parameter]
    public override bool Value
    {
        get
        {
            return _value;
        }
        set
        {
            if (_value == value)
            {
                return;
            }

            _value = value;
            RaiseChangeAsync(value, false).AndForget();
        }
    }

    private async Task SetValueAsync(bool value)
    {
        // Input equal to the stored value is ignored. Otherwise it writes the field, skipping the
        // setter, and raises once with true.
        if (value == _value)
        {
            return;
        }

        _value = value;
        await RaiseChangeAsync(_value, true);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "label");
        __builder.AddAttribute(1, "class", "toggle-wrapper " + ClassName);
        __builder.AddAttribute(2, "b-5f1g8jaa2i");
        __builder.OpenElement(3, "input");
        __builder.AddAttribute(4, "type", "checkbox");
        __builder.AddAttribute(5, "checked", BindConverter.FormatValue(_value));
        __builder.AddAttribute(6, "oninput", EventCallback.Factory.CreateBinder(this, SetValueAsync, _value));
        // Marks checked as the attribute that oninput updates, so the renderer keeps the element's
        // state in step for later diffs.
        __builder.SetUpdatesAttributeName("checked");
        __builder.AddAttribute(7, "b-5f1g8jaa2i");
        __builder.CloseElement();
        __builder.AddMarkupContent(8, "\n    <span class=\"toggle-item\" b-5f1g8jaa2i></span>");
        __builder.CloseElement();
    }
}
