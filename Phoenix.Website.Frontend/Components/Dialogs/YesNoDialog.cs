/*
 * Asks a yes-or-no question in a dialog showing Title as a heading and Message below it. Show
 * clears Result to false, and each footer button writes its answer to Result before hiding the
 * dialog, so callers read true only after Yes was clicked during the current showing.
 */
using Phoenix.Base.Frontend.Components;
using Phoenix.Base.Frontend.Components.Dialogs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Dialogs;

public class YesNoDialog: Dialog<bool>
{
    [Parameter] public string Title { get; set; } = "";
    [Parameter] public string Message { get; set; } = "";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogFrame>(0);
        builder.AddComponentParameter(1, "For", this);
        builder.AddAttribute(2, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(3, "div");
            body.AddAttribute(4, "class", "title-wrapper");
            body.OpenElement(6, "h2");
            body.AddContent(8, Title);
            body.CloseElement();
            body.CloseElement();
            body.AddMarkupContent(9, "\n\n        ");
            body.OpenElement(10, "h3");
            body.AddAttribute(11, "class", "heading-3");
            body.AddContent(13, Message);
            body.CloseElement();
        }));
        // Two buttons share the close icon and differ only in text, styling and handler.
        builder.AddAttribute(14, "Footer", (RenderFragment)(footer =>
        {
            footer.OpenComponent<Button>(15);
            footer.AddComponentParameter(16, "ClassName", "dark ml-0 mt-2");
            footer.AddComponentParameter(17, "Image", "Assets/Icons/close.svg");
            footer.AddComponentParameter(18, "Text", "Yes");
            footer.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create(this, HandleYesClick));
            footer.CloseComponent();
            footer.AddMarkupContent(20, "\n        ");
            footer.OpenComponent<Button>(21);
            footer.AddComponentParameter(22, "ClassName", "ml-0 mt-2");
            footer.AddComponentParameter(23, "Image", "Assets/Icons/close.svg");
            footer.AddComponentParameter(24, "Text", "No");
            footer.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create(this, HandleNoClick));
            footer.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override void Show()
    {
        base.Show();
        // Clearing Result on each showing keeps an earlier Yes from carrying over, so closing
        // without a click reads as false.
        Result = false;
    }

    private async Task HandleYesClick()
    {
        // Result is set before the dialog hides, so the answer is in place by the time it closes.
        Result = true;
        IsVisible = false;
    }

    private async Task HandleNoClick()
    {
        // Sets false explicitly, matching the default that Show already applied.
        Result = false;
        IsVisible = false;
    }
}
