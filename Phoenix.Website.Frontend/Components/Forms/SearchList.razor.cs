/*
 * Shows search results inside a dropdown balloon. The parent's items go into a SelectList,
 * followed by either a load-more button or a loading indicator depending on the busy state.
 * Clicking load more sets IsBusy, which hides the items and shows the indicator, then invokes the
 * parent's OnLoadMore; the parent ends the busy state by passing IsBusy false back in. On
 * disposal, a JavaScript cursor routine is called through IJSRuntime.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace Phoenix.Website.Frontend.Components.Forms;

public class SearchList : ComponentBase, IAsyncDisposable
{
    /// <summary>
    /// Backing field for IsBusy; the render code reads it directly.
    /// </summary>
    private   bool   isBusy;
    private   bool   isSearches;

    #region Render

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Dropdowns.DropdownBalloon>(0);
        builder.AddComponentParameter(1, "ClassName", "search-list");
        // The balloon's content is built as a nested RenderFragment. Sequence numbers continue
        // from the outer builder so each frame keeps a distinct, fixed number.
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(balloonBuilder =>
        {
            balloonBuilder.OpenComponent<SelectList>(3);
            balloonBuilder.AddComponentParameter(4, "TestId", "found-items-list");
            balloonBuilder.AddComponentParameter(5, "ClassName", IsExpanded ? "expanded" : "");
            balloonBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(listBuilder =>
            {
                // While busy, the list content is omitted, so the current items vanish until the
                // busy state ends.
                if (!isBusy)
                {
                    listBuilder.AddContent(7, ChildContent);
                }
            }));
            balloonBuilder.CloseComponent();

            // The saved-searches panels appear only when isSearches is true; it starts false.
            if (isSearches)
            {
                balloonBuilder.OpenComponent<Filter.OptionsPanel>(8);
                balloonBuilder.AddComponentParameter(9, "OptionTitle", "Saved searches");
                balloonBuilder.CloseComponent();
                balloonBuilder.AddMarkupContent(10, "\n\t\t");
                balloonBuilder.OpenComponent<Filter.SearchesPanel>(11);
                balloonBuilder.CloseComponent();
            }

            // The button shows only when items are listed, nothing is loading and more are
            // available. Otherwise a busy list shows the loading effect, and an empty or exhausted
            // list shows neither. Example: IsListEmpty false, CanLoadMore true and isBusy true
            // gives the loading effect.
            if (!IsListEmpty && !isBusy && CanLoadMore)
            {
                balloonBuilder.OpenComponent<Base.Button>(12);
                balloonBuilder.AddComponentParameter(13, "TestId", "more-found-items-button");
                balloonBuilder.AddComponentParameter(14, "ClassName", "more");
                balloonBuilder.AddComponentParameter(15, "Image", "/Assets/Icons/ellipsis.svg");
                balloonBuilder.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create(this, LoadMoreAsync));
                balloonBuilder.CloseComponent();
            }
            else if (IsBusy)
            {
                balloonBuilder.OpenComponent<Base.LoadingEffect>(17);
                balloonBuilder.AddComponentParameter(18, "ClassName", "dark py-4");
                balloonBuilder.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    #endregion Render

    #region Markup

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public EventCallback OnLoadMore { get; set; }

    [Parameter]
    public bool IsListEmpty { get; set; }

    [Parameter]
    public bool CanLoadMore { get; set; }

    [Parameter]
    public bool IsBusy
    {
        get => isBusy;
        set
        {
            // Calling StateHasChanged in the setter re-renders right away, both when LoadMoreAsync
            // sets the flag and when the parent assigns the parameter.
            isBusy = value;
            StateHasChanged();
        }
    }

    /// <summary>
    /// When true, adds the expanded class to the inner list; it starts false.
    /// </summary>
    private bool IsExpanded { get; set; }

    #endregion Markup

    #region Injects

    [Inject]
    private IJSRuntime JSRuntime { get; set; } = default!;

    #endregion Injects

    #region Methods

    /// <summary>
    /// Sets busy first so the indicator is shown before the parent's load runs. The flag is not
    /// cleared here.
    /// </summary>
    private async Task LoadMoreAsync()
    {
        IsBusy = true;
        await OnLoadMore.InvokeAsync();
    }

    #endregion Methods

    #region Dispose

    /// <summary>
    /// Awaits the Interop.Cursor.Dispose JavaScript function when the component is removed, so an
    /// error from that call surfaces from disposal.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        await JSRuntime.InvokeVoidAsync("Interop.Cursor.Dispose");
    }

    #endregion Dispose
}
