/*
 * Renders a clickable filter chip with an optional icon, a label, an optional user-avatar counter
 * and an optional close button. Clicking anywhere toggles a private "selected" class. Clicking the
 * icon or label also reports Text to the parent through OnFilterClick. The close button invokes
 * the parent's OnClick, and the avatar images and counter are handed straight to CarUsersList.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Cars;
using System;

namespace Phoenix.Website.Frontend.Components.Filter;
public class FilterItem : ComponentBase
{
    private const string CssScope = "b-eilaj0b28p";

    [Parameter]
    public string Text { get; set; }
    [Parameter]
    public string ClassName { get; set; }
    [Parameter]
    public string Image { get; set; } = "";
    [Parameter]
    public bool IsCounter { get; set; }
    /// <summary>
    /// Image1 to Image3 and Counter reach the output only when IsCounter is true.
    /// </summary>
    [Parameter]
    public string Image1 { get; set; } = "/Assets/Images/People/p1.jpg";
    [Parameter]
    public string Image2 { get; set; } = "/Assets/Images/People/p2.jpg";
    [Parameter]
    public string Image3 { get; set; } = "/Assets/Images/People/p3.jpg";
    [Parameter]
    public string Counter { get; set; } = "24";
    private bool IsSelected { get; set; }

    private void AddClass()
    {
        IsSelected = !IsSelected;
    }
    [Parameter]
    public bool IsCloseButton { get; set; }
    [Parameter]
    public EventCallback OnClick { get; set; }
    [Inject] NavigationManager nav { get; set; }
    [Parameter]
    public EventCallback<string> OnFilterClick { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var selectedClass = IsSelected ? "selected" : "";

        builder.OpenElement(0, "div");
        // A click on the outer div flips IsSelected and re-renders, including a click that bubbles
        // up from the inner content or the close button.
        builder.AddAttribute(1, "class", "filter-item " + ClassName + " " + selectedClass);
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddClass));
        builder.AddAttribute(3, CssScope);

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "item-content");
        // The inner content raises OnFilterClick with the current Text. The DOM event then bubbles
        // to the outer div, so the same click also toggles selection.
        builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await OnFilterClick.InvokeAsync(Text)));
        builder.AddAttribute(7, CssScope);

        // An empty Image hides the icon. Base.Image is qualified because inside this class the
        // bare name Image refers to the string parameter.
        if (Image != "")
        {
            builder.OpenComponent<Base.Image>(8);
            builder.AddComponentParameter(9, "Src", Image);
            builder.AddComponentParameter(10, "Alt", "Filter image");
            builder.AddComponentParameter(11, "Width", "30");
            builder.AddComponentParameter(12, "Height", "30");
            builder.CloseComponent();
        }

        builder.OpenElement(13, "span");
        builder.AddAttribute(14, CssScope);
        builder.AddContent(15, Text);
        builder.CloseElement();

        builder.CloseElement();

        if (IsCounter)
        {
            builder.OpenComponent<CarUsersList>(16);
            builder.AddComponentParameter(17, "Image1", Image1);
            builder.AddComponentParameter(18, "Image2", Image2);
            builder.AddComponentParameter(19, "Image3", Image3);
            builder.AddComponentParameter(20, "UsersCounter", Counter);
            builder.CloseComponent();
        }

        // The close button sits outside the inner content, so it invokes OnClick but not
        // OnFilterClick; its click still bubbles up to the outer div.
        if (IsCloseButton)
        {
            builder.OpenComponent<Button>(21);
            builder.AddComponentParameter(22, "ClassName", "icon");
            builder.AddComponentParameter(23, "Image", "/Assets/Icons/delete.svg");
            builder.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create(this, OnClick));
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}
