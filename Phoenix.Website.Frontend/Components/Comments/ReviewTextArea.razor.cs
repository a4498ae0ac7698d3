/*
 * Text area that keeps its own Value and character count and passes each edit up through
 * OnValueChanged. MaxLength defaults to 200 characters.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Shared.Dtos;

namespace Phoenix.Website.Frontend.Components.Comments;

public partial class ReviewTextArea : ComponentBase
{
	[Parameter]
	public EventCallback<string> OnValueChanged { get; set; }
	
	[Parameter]
    public EventCallback OnSubmit { get; set; }
    
    [Inject]
    protected CommentsClient CommentsClient { get; set; } = null!;
    
    [Parameter]
    public int MaxLength { get; set; } = 200;
    
    [Parameter]
    public string Placeholder { get; set; } = "";
    
    [Parameter]
    public string Value { get; set; } = "";

    private int CurrentCharCount { get; set; }

    private async Task HandleTextInputAsync(InputChangeEventArgs<string> args)
    {
        // Updates the local Value right away, so the count and the callback use the new text
        // before the parent re-renders.
        Value = args.Value;
        // Counts only on input, so it stays 0 until the first edit, even when Value was passed in
        // with text.
        CurrentCharCount = Value.Length;
        await OnValueChanged.InvokeAsync(Value);
    }
}
