/*
 * Tests the dialog system on a page holding a DialogOutlet and one dialog component. ShowAsync
 * opens the dialog in the outlet and returns a task that completes with the dialog's Result once
 * it closes. The tests check that the dialog's markup exists only while it is open, that a picked
 * value comes back, and that Escape or the close button complete the task with null.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Phoenix.Base.Frontend.Components;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Base.Frontend.Services;
using Phoenix.Base.Shared.Services;

namespace Phoenix.Tests.BaseFrontend;

public class DialogTests : FrontendTestContext
{
    /// <summary>
    /// A dialog as the site writes them: a DialogFrame for itself, whose body sets the result and closes it.
    /// </summary>
    private class PickColorDialog : Dialog<string>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The dialog passes itself to DialogFrame through For and sets a test id so tests can
            // find its markup. The Red button sets Result before hiding the dialog, and the test
            // expects "red" from the shown task.
            builder.OpenComponent<DialogFrame>(0);
            builder.AddComponentParameter(1, nameof(DialogFrame.For), this);
            builder.AddComponentParameter(2, nameof(DialogFrame.TestId), "pick-color");
            builder.AddComponentParameter(3, nameof(DialogFrame.Body), (RenderFragment)(body =>
            {
                body.OpenComponent<Button>(0);
                body.AddComponentParameter(1, nameof(Button.Text), "Red");
                body.AddComponentParameter(2, nameof(Button.OnClick), EventCallback.Factory.Create(this, () =>
                {
                    Result = "red";
                    IsVisible = false;
                }));
                body.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// ShowAsync has to run on the renderer's dispatcher, so it is called inside InvokeAsync. The
    /// outer await waits only for that dispatch, and the inner task is returned unawaited so the
    /// test can see that it is still open.
    /// </summary>
    private static async Task<Task<string>> ShowAsync(IRenderedComponent<IComponent> page, PickColorDialog dialog)
    {
        Task<string> shown = null!;
        await page.InvokeAsync(() => { shown = dialog.ShowAsync(); });
        return shown;
    }

    private (IRenderedComponent<IComponent> Page, PickColorDialog Dialog) RenderPage()
    {
        // The outlet and the dialog are siblings on the page. The dialog renders nothing there
        // until it is shown, as the first assertion of the first test confirms.
        var page = Render(b =>
        {
            b.OpenComponent<DialogOutlet>(0);
            b.CloseComponent();
            b.OpenComponent<PickColorDialog>(1);
            b.CloseComponent();
        });
        return (page, page.FindComponent<PickColorDialog>().Instance);
    }

    [Fact]
    public async Task Dialog_opens_in_the_outlet_and_returns_the_result_picked()
    {
        var (page, dialog) = RenderPage();
        Assert.Empty(page.FindAll("[data-testid=pick-color]"));

        var shown = await ShowAsync(page, dialog);
        Assert.False(shown.IsCompleted);
        Assert.Contains("Red", page.Find("[data-testid=pick-color] .modal-body").TextContent);

        page.Find("[data-testid=pick-color] .modal-body button").Click();
        Assert.Equal("red", await shown);
        Assert.Empty(page.FindAll("[data-testid=pick-color]"));
    }

    [Fact]
    public async Task Escape_in_the_window_or_the_close_button_closes_the_dialog_without_a_result()
    {
        var (page, dialog) = RenderPage();
        // Cast to the concrete service so HandleKeyUp can be called directly as a key press in the
        // window. The call runs inside InvokeAsync because it changes rendered state.
        var window = (DOMWindowService)Services.GetRequiredService<IDOMWindowService>();

        var shown = await ShowAsync(page, dialog);
        await page.InvokeAsync(() => window.HandleKeyUp("Escape"));
        Assert.Null(await shown);
        Assert.Empty(page.FindAll("[data-testid=pick-color]"));

        // The same dialog instance opens again after closing, and the close button ends it with
        // null.
        shown = await ShowAsync(page, dialog);
        page.Find("[data-testid=close-dialog-button]").Click();
        Assert.Null(await shown);
    }
}
