/*
 * Renders a single-choice picker. Option<T> children declared in ChildContent receive this
 * instance through a fixed cascade and register with AddOption. The component then draws each
 * registered option as a clickable row whose classes mark the current choice. A click stores that
 * option's value and raises a change through the inherited RaiseChangeAsync.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Utility;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Base.Frontend.Components.Selects;

/// <summary>
/// Lets Option children inside ChildContent infer T from this select.
/// </summary>
[CascadingTypeParameter(nameof(T))]
public class ButtonSelect<T> : Input<T>, ISelect<T>
{
    /// <summary>
    /// Rows appear in registration order. Adding or removing only edits this list and does not ask
    /// for a render.
    /// </summary>
    private List<Option<T>> options = new();
    [Parameter] public RenderFragment? ChildContent { get; set; }
    private T value;
    [Parameter]
    public override T Value
    {
        get
        {
            return value;
        }
        // An equal value returns early, so a parent that passes the same value again raises
        // nothing. A new value raises with false, while a click raises with true. A setter cannot
        // await, so the task goes to AndForget.
        set
        {
            if (Equals(value, this.value))
            {
                return;
            }

            this.value = value;
            RaiseChangeAsync(this.value, false).AndForget();
        }
    }

    public void AddOption(Option<T> option)
    {
        options.Add(option);
    }

    public void RemoveOption(Option<T> option)
    {
        options.Remove(option);
    }

    private async Task HandleOptionClickAsync(Option<T> option)
    {
        if (IsReadOnly)
        {
            return;
        }

        // The field is written directly so the setter does not raise as well. There is no equality
        // check, so clicking the option that is already selected still raises a change.
        value = option.Value;
        await RaiseChangeAsync(value, true);
    }

    /// <summary>
    /// Options register in their own initialization, which runs after the first BuildRenderTree has
    /// already drawn an empty list. One more render is requested to show them.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            StateHasChanged();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        var classes = new List<string>();
        classes.Add("button-select");
        classes.Add(ClassName);
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", StyleUtility.Join(classes));
        __builder.AddAttribute(2, "b-juqueny306");
        __builder.OpenComponent<CascadingValue<ButtonSelect<T>>>(3);
        __builder.AddComponentParameter(4, "Value", this);
        __builder.AddComponentParameter(5, "IsFixed", true);
        __builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.AddContent(7, ChildContent);
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(8, "\n\n    ");
        __builder.OpenElement(9, "div");
        __builder.AddAttribute(10, "class", "options");
        __builder.AddAttribute(11, "b-juqueny306");
        foreach (Option<T> option in options)
        {
            var optionClasses = new List<string>();
            optionClasses.Add("option");
            // object.Equals compares boxed value types by value. With T as int and value 3, the
            // row whose Value is 3 gets the option and selected classes plus its own ClassName.
            if (Equals(option.Value, value))
            {
                optionClasses.Add("selected");
            }
            optionClasses.Add(option.ClassName);
            __builder.OpenElement(12, "div");
            __builder.AddAttribute(13, "class", StyleUtility.Join(optionClasses));
            __builder.AddAttribute(14, "data-testid", option.TestId);
            __builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleOptionClickAsync(option)));
            __builder.AddAttribute(16, "b-juqueny306");
            __builder.OpenElement(17, "span");
            __builder.AddAttribute(18, "class", "text-label");
            __builder.AddAttribute(19, "b-juqueny306");
            // ImagePath and SubText default to the empty string, so the image and the sub-text
            // appear only when an option sets them.
            if (option.ImagePath != "")
            {
                __builder.OpenComponent<Image>(20);
                __builder.AddComponentParameter(21, "Src", option.ImagePath);
                __builder.AddComponentParameter(22, "Alt", option.Text);
                __builder.AddComponentParameter(23, "Width", "30");
                __builder.AddComponentParameter(24, "Height", "30");
                __builder.CloseComponent();
            }
            __builder.OpenElement(25, "span");
            __builder.AddAttribute(26, "class", "text-label-content");
            __builder.AddAttribute(27, "b-juqueny306");
            __builder.AddContent(28, option.Text);
            if (option.SubText != "")
            {
                __builder.OpenElement(29, "span");
                __builder.AddAttribute(30, "class", "sub-text-label");
                __builder.AddAttribute(31, "b-juqueny306");
                __builder.AddContent(32, option.SubText);
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
