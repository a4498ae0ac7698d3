/*
 * Dropdown select that collects Option<T> children through AddOption and RemoveOption and shows
 * them filtered by a search text. Opening registers the component and its element with JavaScript
 * interop so an outside click can call HandleOutsideClick back; closing or disposing unregisters
 * it. Arrow keys move a wrapping highlight over the filtered options, and Enter picks one, which,
 * like a click, stores the value, closes the list and raises a change made by the user. Setting
 * Value as a parameter raises a change not made by the user.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Frontend.Utility;
using Phoenix.Base.Frontend.Components.Inputs;

using System.Linq;

using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace Phoenix.Base.Frontend.Components.Selects;

[CascadingTypeParameter(nameof(T))]
public partial class Select<T> : Input<T>, ISelect<T>, IAsyncDisposable
{
    private T value;
    
    private ElementReference element;
    
    private SearchInput searchInput;
    
    [Parameter]
    public string PlaceholderText { get; set; } = "Select...";
    
    [Parameter]
    public string PlaceholderImagePath { get; set; } = "";
    
    [Parameter]
    public string TestId { get; set; }

    protected List<Option<T>> options = new List<Option<T>>();
    /// <summary>
    /// Keyboard navigation uses this as an index into the filtered list; it is reset to 0 whenever
    /// the dropdown opens or closes or the search text changes.
    /// </summary>
    protected int HighlightedIndex { get; set; }

    private string searchText = "";

    [Parameter]
    public override T Value
    {
        get => value;
        set
        {
            // The static Equals also handles nulls, so setting null over null counts as no change.
            if (Equals(value, this.value))
                return;
            
            this.value = value;
            RaiseChangeAsync(this.value, false).AndForget();
        }
    }
    
    [Parameter]
    public EventCallback<bool> OnIsOpenChange { get; set; }
    
    [Parameter]
    public EventCallback OnClick { get; set; }
    
    private bool isOpen = false;

    [Parameter]
    public bool IsOpen
    {
        get => isOpen;
        set
        {
            if (value == isOpen)
                return;
            
            isOpen = value;
            StateHasChanged();
            
            // Registration follows the new state; the interop calls are not awaited, so the setter
            // stays synchronous.
            if (IsOpen)
                RegisterOpenDropdownAsync().AndForget();
            else
                UnregisterOpenDropdownAsync().AndForget();

            HighlightedIndex = 0;
            
            OnIsOpenChange.InvokeAsync(isOpen).AndForget();
        }
    }

    [Parameter]
    public bool IsDisabled { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }
        
    [Parameter]
    public string Badge { get; set; }

    [Parameter]
    public bool HasSearch { get; set; }
    
    [Inject] 
    protected IJSRuntime JSRuntime { get; set;}
    
    [Inject]
    protected ILogger<Select<T>> Logger { get; set; }

    // ======================================================================================
    protected override void OnInitialized()
    {
        base.OnInitialized();
    }

    public async ValueTask DisposeAsync()
    {
        await UnregisterOpenDropdownAsync();
    }
    
    // ======================================================================================
    private async Task HandleKeyDown(KeyboardEventArgs e)
    {
        // Navigation works over the current search results, so the highlight wraps within the
        // filtered list rather than all options.
        var foundOptions = Search(searchText).ToList();
        if (this.options == null || !foundOptions.Any())
            return;
        
        if (e.Key == "ArrowDown")
        {
            // With 3 results, ArrowDown at index 2 gives (2+1)%3 = 0 and wraps to the top.
            HighlightedIndex = (HighlightedIndex + 1) % foundOptions.Count;
            
            StateHasChanged();
            
            // The short delay gives the queued render time to update the DOM before JavaScript
            // scrolls to the option by its id.
            await Task.Delay(5);
            
            await JSRuntime.InvokeVoidAsync("scrollToView", $"option-{HighlightedIndex}");
        }
        else if (e.Key == "ArrowUp")
        {
            // Adding Count keeps the result non-negative: with 3 results, ArrowUp at index 0 gives
            // (0-1+3)%3 = 2.
            HighlightedIndex = (HighlightedIndex - 1 + foundOptions.Count) % foundOptions.Count;
            
            StateHasChanged();
            
            await Task.Delay(5);
            
            await JSRuntime.InvokeVoidAsync("scrollToView", $"option-{HighlightedIndex}");
        }
        else if (e.Key == "Enter")
        {
            if (HighlightedIndex >= 0)
            {
                await HandleOptionClickAsync(foundOptions[HighlightedIndex]);
                HighlightedIndex = 0;
            }
        }
        StateHasChanged();
    }

    protected virtual IEnumerable<Option<T>> Search(string searchText)
    {
        // This is a case-insensitive substring match on Text or SubText; an empty search text
        // matches every option.
        return options
            .Where(o => o.Text.Contains(searchText, StringComparison.OrdinalIgnoreCase)
                     || o.SubText.Contains(searchText, StringComparison.OrdinalIgnoreCase));
    }

    // ======================================================================================
    [JSInvokable]
    public void HandleOutsideClick()
    {
        // JavaScript calls this; it acts only when the list is open, and closing through IsOpen
        // also unregisters the dropdown.
        if (!IsOpen) return;

        IsOpen = false;
    }
    
    public void HandleXButton()
    {   
        IsOpen = !IsOpen;
    }
    
    // ======================================================================================
    public void AddOption(Option<T> option)
    {
        options.Add(option);
    }
    
    public void RemoveOption(Option<T> option)
    {
        options.Remove(option);
    }
    
    // ======================================================================================
    private async Task HandleClickAsync()
    {
        if (IsDisabled) return;
        
        IsOpen = !IsOpen;

        // Each opening with search clears the previous query and, after a render, focuses the
        // search box; searchInput is checked because it may not be set.
        if (IsOpen && HasSearch)
        {
            searchText = "";
            
            StateHasChanged();
            
            await Task.Delay(5);
            
            if (searchInput != null)
                await searchInput.FocusAsync();
        }
    }
    
    private async Task HandleBlurAsync()
    {
    }
    
    private async Task HandleSearch(InputChangeEventArgs<string> args)
    {
        HighlightedIndex = 0;
        
        // Lower-casing changes no results, since Search ignores case.
        searchText = args.Value.ToLower();
        
        StateHasChanged();
        
        await Task.Delay(5);
            
        // Results restart at the top, so the list is scrolled back to the first option.
        await JSRuntime.InvokeVoidAsync("scrollToView", $"option-{0}");
    }

    // ======================================================================================
    private async Task HandleOptionClickAsync(Option<T> option)
    {
        // The field is written directly instead of through Value, so the change is raised only
        // once and marked as made by the user.
        value = option.Value;
        IsOpen = false;
        
        HighlightedIndex = options.IndexOf(option);
        StateHasChanged();
        
        await RaiseChangeAsync(value, true);
    }
    
    // ======================================================================================
    private async Task RegisterOpenDropdownAsync()
    {
        // The reference is used to identify the dropdown in the active dropdowns list
        await JSRuntime.InvokeVoidAsync("Interop.Dropdown.AddActiveDropdown", DotNetObjectReference.Create(this), element);
    }
    
    private async Task UnregisterOpenDropdownAsync()
    {
        // This runs on close and from DisposeAsync, so a disposed select does not stay registered
        // for outside clicks.
        await JSRuntime.InvokeVoidAsync("Interop.Dropdown.RemoveActiveDropdown", DotNetObjectReference.Create(this), element);
    }
}
