/*
 * Renders a text input used as a search box, with an icon that switches between a search icon and
 * a clear button. Typing and clearing both update the stored text and raise a change marked as
 * made by the user. Setting Value from outside stores it and raises a change only if the text
 * differs. Key-down events go straight to the OnKeyDown callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Frontend.Utility;

namespace Phoenix.Base.Frontend.Components.Inputs;

public class SearchInput : StringInput<string>
{
	/// <summary>
	/// Starts as an empty string, so the icon check on Value.Length has a string to measure before
	/// any input.
	/// </summary>
	private string value = "";

	[Parameter]
	public string? TestId { get; set; }

    [Parameter]
    public override string Value
    {
        get => value;
        set
        {
            // This is plain string comparison, so assigning the same text again raises nothing.
            if (value == this.value) return;
            this.value = value;
            RaiseChangeAsync(value).AndForget();
        }
    }

    [Parameter]
    public EventCallback<KeyboardEventArgs> OnKeyDown { get; set; }

    /// <summary>
    /// The callback task is not awaited, so the handler returns before OnKeyDown's work completes.
    /// </summary>
    private void HandleKeyDown(KeyboardEventArgs e)
    {
        OnKeyDown.InvokeAsync(e);
    }

    async Task HandleInputAsync(ChangeEventArgs args)
	{
		// A null input value is treated as empty text, which keeps the field non-null.
		value = args.Value?.ToString() ?? "";
		await RaiseChangeAsync(value, true);
	}

	async Task HandleXClickAsync()
	{
		// Clearing goes through the same path as typing: the text becomes empty and a user change
		// is raised. On the next render this swaps the clear icon back to the search icon.
		value = "";
		await RaiseChangeAsync(value, true);
	}

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{ 
		#line (1,2)-(123,1) 33 "Components/Inputs/SearchInput.razor"

		List<string> classList = new List<string>() { "input-group", "search-dropdown", ClassName };

	#line default
	#line hidden

		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", StyleUtility.Join(
		#nullable restore
		#line (35,27)-(35,43) 37 "Components/Inputs/SearchInput.razor"
  classList

		#line default
		#line hidden
		#nullable disable
		));
		__builder.AddAttribute(2, "data-testid", 
		#nullable restore
		#line (35,57)-(35,64) 37 "Components/Inputs/SearchInput.razor"
    TestId

		#line default
		#line hidden
		#nullable disable
		);
		__builder.AddAttribute(3, "b-6pjjovkktz");
		__builder.OpenElement(4, "input");
		__builder.AddAttribute(5, "type", "text");
		__builder.AddAttribute(6, "id", "input-control");
		__builder.AddAttribute(7, "class", "input-control");
		__builder.AddAttribute(8, "placeholder", 
#nullable restore
#line (37,44)-(37,64) 39 "Components/Inputs/SearchInput.razor"
                                  PlaceholderText

#line default
#line hidden
#nullable disable
		);
		// The input's value is bound one way to the field. Changes come back only through the
		// oninput handler, which fires on every edit rather than when the field loses focus.
		__builder.AddAttribute(9, "value", 
#nullable restore
#line (38,16)-(38,21) 40 "Components/Inputs/SearchInput.razor"
  value

#line default
#line hidden
#nullable disable
		);
		__builder.AddAttribute(10, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, HandleInputAsync));
		__builder.AddAttribute(11, "onkeydown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, 
#nullable restore
#line (39,25)-(39,39) 41 "Components/Inputs/SearchInput.razor"
                  HandleKeyDown

#line default
#line hidden
#nullable disable
		));
		__builder.AddAttribute(12, "aria-label", "Search");
		__builder.AddAttribute(13, "aria-describedby", "search");
		__builder.AddAttribute(14, "b-6pjjovkktz");
		// Stores the rendered input element in inputElement. It is filled in after rendering and
		// can then be used for later element calls.
		__builder.AddElementReferenceCapture(15, (__value) => {
#nullable restore
#line (40,21)-(40,26) 44 "Components/Inputs/SearchInput.razor"
                inputElement = __value;

#line default
#line hidden
#nullable restore
		} );
		__builder.CloseElement();
		__builder.AddMarkupContent(16, "\n\n\n\t");
		__builder.OpenElement(17, "span");
		__builder.AddAttribute(18, "class", "input-icon");
		__builder.AddAttribute(19, "b-6pjjovkktz");
#nullable restore
#line (43,2)-(49,1) 47 "Components/Inputs/SearchInput.razor"
	// Empty text shows the search icon, and any text shows a clickable clear icon instead. For
	// example, after typing "ab", Length is 2, so the delete icon wired to HandleXClickAsync
	// appears.
	if (Value.Length == 0) 
	{

#line default
#line hidden
#nullable disable
		__builder.OpenComponent<Image>(20);
		__builder.AddComponentParameter(21, "Src", "/Assets/Icons/search.svg");
		__builder.AddComponentParameter(22, "Alt", "Search");
		__builder.AddComponentParameter(23, "Width", "14");
		__builder.AddComponentParameter(24, "Height", "14");
		__builder.CloseComponent();
#nullable restore
#line (48,5)-(73,1) 53 "Components/Inputs/SearchInput.razor"
	} 
	else 
	{

#line default
#line hidden
#nullable disable
		__builder.OpenComponent<Image>(25);
		__builder.AddComponentParameter(26, "ClassName", "close");
		__builder.AddComponentParameter(27, "Src", "/Assets/Icons/delete.svg");
		__builder.AddComponentParameter(28, "Alt", "Search");
		__builder.AddComponentParameter(29, "Width", "14");
		__builder.AddComponentParameter(30, "Height", "14");
		__builder.AddComponentParameter(31, "OnClick", (Microsoft.AspNetCore.Components.EventCallback)Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
#nullable restore
#line (66,22)-(66,37) 55 "Components/Inputs/SearchInput.razor"
                 HandleXClickAsync

#line default
#line hidden
#nullable disable
		));
		__builder.CloseComponent();
#nullable restore
#line (72,4)-(73,1) 58 "Components/Inputs/SearchInput.razor"
    }

#line default
#line hidden
#nullable disable
		__builder.CloseElement();
		__builder.CloseElement();
	}
}
