/*
 * Shows a small dialog with a title heading, a message paragraph and a single Back button that
 * hides it. It derives from Dialog<bool> but never sets Result, so it acts purely as an
 * acknowledgement with no answer to read.
 */
using Phoenix.Base.Frontend.Components;
using Phoenix.Base.Frontend.Components.Dialogs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Dialogs;

public class WarningDialog: Dialog<bool>
{
    [Parameter] public string Title { get; set; } = "";
    [Parameter] public string Message { get; set; } = "";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogFrame>(0);
        builder.AddComponentParameter(1, "For", this);
        // Size is fixed at Small, unlike SignDialog, which varies it per step.
        builder.AddComponentParameter(2, "Size", DialogSize.Small);
        builder.AddAttribute(3, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(4, "div");
            body.AddAttribute(5, "class", "title-wrapper");
            body.OpenElement(7, "h3");
            body.AddContent(9, Title);
            body.CloseElement();
            body.CloseElement();
            body.AddMarkupContent(10, "\n    ");
            body.OpenElement(11, "p");
            body.AddContent(13, Message);
            body.CloseElement();
        }));
        builder.AddAttribute(14, "Footer", (RenderFragment)(footer =>
        {
            footer.OpenComponent<Phoenix.Website.Frontend.Components.Base.Button>(15);
            footer.AddComponentParameter(16, "ClassName", "dark mb-4 mt-4");
            footer.AddComponentParameter(17, "Image", "Assets/Icons/arrow-square-left.svg");
            footer.AddComponentParameter(18, "Text", "Back");
            // Back only hides the dialog; no value is recorded.
            footer.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create(this, ModalClose));
            footer.CloseComponent();
        }));
        builder.CloseComponent();
    }
    
    void ModalClose()
    {
        IsVisible = false;
    }
}
