/*
 * Renders a boolean input as a native checkbox beside a label that holds ChildContent, tied
 * together by a per-instance id. Parameter updates come in through the Value setter and user input
 * through SetValueAsync, and both raise through the inherited RaiseChangeAsync.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Utility;

namespace Phoenix.Base.Frontend.Components.Toggles;

public class Checkbox : Input<bool>
{
    [Parameter] public string? TestId { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }
    private string UniqueId { get; set; }

    /// <summary>
    /// Static and shared by all instances. The first checkbox built gets checkbox-0 and the next
    /// checkbox-1, so each label's for attribute reaches only its own input.
    /// </summary>
    private static int NextUniqueId;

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
            // Only a changed value raises, passing false, whereas user input passes true.
            if (_value == value)
            {
                return;
            }

            _value = value;
            RaiseChangeAsync(value, false).AndForget();
        }
    }

    public Checkbox()
    {
        UniqueId = "checkbox-" + NextUniqueId;
        NextUniqueId += 1;
    }

    private async Task SetValueAsync(bool value)
    {
        // The oninput binder calls this with the parsed bool. Writing the field skips the setter,
        // so only one raise happens.
        _value = value;
        await RaiseChangeAsync(_value, true);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        var classes = new List<string>();
        classes.Add("checkbox");
        classes.Add(ClassName);
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", StyleUtility.Join(classes));
        __builder.AddAttribute(2, "data-testid", TestId);
        __builder.AddAttribute(3, "b-ex9v7px1u9");
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", "form-group");
        __builder.AddAttribute(6, "b-ex9v7px1u9");
        __builder.OpenElement(7, "input");
        __builder.AddAttribute(8, "id", UniqueId);
        __builder.AddAttribute(9, "type", "checkbox");
        // When read-only, an inline handler that returns false cancels the browser's default
        // click, so the box does not toggle.
        __builder.AddAttribute(10, "onclick", IsReadOnly ? "return false;" : "");
        __builder.AddAttribute(11, "checked", BindConverter.FormatValue(_value));
        __builder.AddAttribute(12, "oninput", EventCallback.Factory.CreateBinder(this, SetValueAsync, _value));
        // Records that oninput changes checked, so the renderer tracks the element's live state.
        __builder.SetUpdatesAttributeName("checked");
        __builder.AddAttribute(13, "b-ex9v7px1u9");
        __builder.CloseElement();
        __builder.AddMarkupContent(14, "\n\n        ");
        __builder.OpenElement(15, "label");
        __builder.AddAttribute(16, "for", UniqueId);
        __builder.AddAttribute(17, "b-ex9v7px1u9");
        __builder.AddContent(18, ChildContent);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
