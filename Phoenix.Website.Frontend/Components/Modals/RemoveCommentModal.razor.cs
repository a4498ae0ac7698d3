/*
 * Confirmation dialog for deleting one comment, built as a hand-written render tree inside the
 * shared DialogFrame. The body shows a fixed prompt and the comment's text reduced to plain text.
 * The footer holds Cancel and Delete buttons. Cancel raises ModalCancel and hides the dialog.
 * Delete marks the dialog busy and re-renders, hands Comment to OnRemoveCommentClicked, then hides
 * the dialog and clears the busy flag.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Shared.Dtos.Comment;

namespace Phoenix.Website.Frontend.Components.Modals;

public class RemoveCommentModal : Dialog
{
    /// <summary>
    /// Added as a valueless attribute on the elements and markup this class writes itself, so the
    /// component's isolated style rules match them; the Button children do not receive it.
    /// </summary>
    private const string CssScope = "b-q3o9hnnos5";

    [Parameter] public EventCallback<CommentDto> OnRemoveCommentClicked { get; set; }

    [Parameter] public EventCallback ModalCancel { get; set; }

    [Parameter] public bool IsBusy { get; set; }

    /// <summary>
    /// Defaults to an empty instance so RenderBody can read Comment.Text even when the parent
    /// passes no comment.
    /// </summary>
    [Parameter] public CommentDto Comment { get; set; } = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogFrame>(0);
        builder.AddComponentParameter(1, "For", (BaseDialog)this);
        builder.AddComponentParameter(2, "ClassName", "delete-comment-dialog");
        builder.AddAttribute(3, "Body", new RenderFragment(RenderBody));
        builder.AddAttribute(4, "Footer", new RenderFragment(RenderFooter));
        builder.CloseComponent();
    }

    private void RenderBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "data-testid", TestId);
        builder.AddAttribute(2, "class", "title-wrapper gap-0 p-0 mb-4");
        builder.AddAttribute(3, CssScope);
        builder.AddMarkupContent(4, $"<h3 {CssScope}>Delete comment</h3>\n\t\t\t");
        builder.AddMarkupContent(5, $"<div class=\"hint mt-2\" {CssScope}>\n\t\t\t\tAre you sure you want to delete the comment?\n\t\t\t</div>");
        builder.CloseElement();
        builder.AddMarkupContent(6, "\n\t\t");
        builder.OpenElement(7, "p");
        builder.AddAttribute(8, "data-testid", "comment-content");
        builder.AddAttribute(9, "class", "flag mb-0");
        builder.AddAttribute(10, CssScope);
        // AddContent emits an encoded text node rather than markup, so any angle brackets left
        // after RichText.ToPlainText display literally instead of being parsed.
        builder.AddContent(11, RichText.ToPlainText(Comment.Text));
        builder.CloseElement();
    }

    private void RenderFooter(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "content-wrapper down-button");
        builder.AddAttribute(2, CssScope);

        builder.OpenComponent<Button>(3);
        builder.AddComponentParameter(4, "ClassName", "secondary m-0");
        builder.AddComponentParameter(5, "TestId", "cancel-button");
        builder.AddComponentParameter(6, "Text", "Cancel");
        builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create(this, HandleModalCloseAsync));
        builder.CloseComponent();

        builder.AddMarkupContent(8, "\n\n            ");

        builder.OpenComponent<Button>(9);
        builder.AddComponentParameter(10, "ClassName", "dark m-0");
        builder.AddComponentParameter(11, "TestId", "confirm-button");
        builder.AddComponentParameter(12, "Text", "Delete comment");
        builder.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create(this, HandleRemoveCommentClickedAsync));
        // Binding IsBusy here lets the Delete button show the busy state that
        // HandleRemoveCommentClickedAsync sets.
        builder.AddComponentParameter(14, "IsBusy", IsBusy);
        builder.CloseComponent();

        builder.CloseElement();
    }

    private async Task HandleModalCloseAsync()
    {
        // The parent's cancel handler finishes before the flags reset. Because the callback was
        // created with this as receiver, the component re-renders after the method returns, and
        // that render applies the hidden state.
        await ModalCancel.InvokeAsync();
        IsBusy = false;
        IsVisible = false;
    }

    private async Task HandleRemoveCommentClickedAsync()
    {
        IsBusy = true;
        // Renders before the await so the busy state is on screen while the parent's removal runs.
        StateHasChanged();
        await OnRemoveCommentClicked.InvokeAsync(Comment);
        IsVisible = false;
        IsBusy = false;
        // Renders again after the await so the hidden, non-busy state is drawn.
        StateHasChanged();
    }
}
