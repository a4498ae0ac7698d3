/*
 * Wraps a JavaScript rich-text editor through the Interop.RichTextArea functions. On first render
 * it initializes the editor with a .NET reference to this component, the element and the current
 * value, then focuses it if AutoFocus is set. The editor calls back into HandleInput,
 * HandleEnterPressed and HandleSelectionChange, which forward to the parent's callbacks.
 * HandleInput stores the new value first. That way, when the parent passes the same value back,
 * the Value setter finds no change and sends nothing back to the editor. Other values from the
 * parent are pushed to the editor only once it has been initialized.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Common.Types;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Website.Frontend.Components.Comments;

public partial class RichTextArea : ComponentBase
{
    private bool _hasEnterHandling;

    [Parameter]
    public bool HasEnterHandling
    {
        get => _hasEnterHandling;
        set
        {
            // Returns early when the value is unchanged, so setting the same value again does not
            // trigger a re-render.
            if (value == _hasEnterHandling)
                return;
            _hasEnterHandling = value;
            StateHasChanged();
        }
    }
    
    [Parameter]
    public string Placeholder { set; get; } = "";
    /// <summary>
    /// Not a parameter: the focus and blur handlers set it to "focus" or "".
    /// </summary>
    public string ClassName { set; get; } = "";

    [Parameter]
    public string? TestId { get; set; }
    
    [Parameter]
    public bool AutoFocus { get; set; }

    [Parameter]
    public EventCallback<RichText> OnChange { get; set; }
    
    [Parameter]
    public EventCallback OnEnterPressed { get; set; }
    
    [Parameter]
    public EventCallback<Selection> OnSelectionChange { get; set; }

    [Parameter]
    public RichText Value
    {
        get => _value;
        set
        {
            // Returns early when the value equals what is already held, for example one that
            // HandleInput just stored, which avoids a SetValue round-trip.
            if (value == _value)
                return;
            _value = value;
            // Before the first render the editor does not exist yet. In that case the value is
            // only stored, and Initialize later passes it to the editor.
            if (_isRendered)
                RenderAsync().AndForget();
        }
    }

    [Inject]
    protected IJSRuntime JSRuntime { get; set; } = null!;
   
    /// <summary>
    /// Starts as an empty RichText, so Initialize never receives null.
    /// </summary>
    private RichText _value = new ();
    private ElementReference _element;
    private bool _isRendered;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await JSRuntime.InvokeVoidAsync("Interop.RichTextArea.Initialize", DotNetObjectReference.Create(this), _element, _value);
            // Set only after Initialize finishes; from then on, Value changes are sent to the
            // editor.
            _isRendered = true;
            if (AutoFocus)
                await JSRuntime.InvokeVoidAsync("Interop.RichTextArea.Focus", _element);
        }
    }

    [JSInvokable]
    public async Task HandleInput(RichText richText)
    {
        // Stored directly in the backing field rather than through the Value setter, so the
        // editor's own input is not sent back to it.
        _value = richText;
        await OnChange.InvokeAsync(richText);
    }

    [JSInvokable]
    public async Task HandleEnterPressed()
    {
        await OnEnterPressed.InvokeAsync();
    }
    
    [JSInvokable]
    public async Task HandleSelectionChange(Selection selection)
    {
        await OnSelectionChange.InvokeAsync(selection);
    }

    public async Task SetSelectionAsync(int startIndex, int endIndex)
    {
        // Calls the editor through _element, so it is meaningful only after the first render has
        // initialized the editor.
        await JSRuntime.InvokeVoidAsync("Interop.RichTextArea.SetSelection", _element, startIndex, endIndex);
    }

    private async Task RenderAsync()
    {
        await JSRuntime.InvokeVoidAsync("Interop.RichTextArea.SetValue", _element, _value);
    }
    
    private void HandleRichTextFocus()
    {
        ClassName = "focus";
    }
    
    private void HandleRichTextBlur()
    {
        ClassName = "";
    }
}
