/*
 * Renders a multi-line text area and reports its typing, focus, blur and key presses through the
 * base input's raise methods. The Value setter stores a new string and raises a change when it
 * differs. Typed text is raised as a user change without being written to _value, so the stored
 * text follows only when Value is set again. After the first render the element takes focus if
 * AutoFocus is on.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Frontend.Utility;

namespace Phoenix.Base.Frontend.Components.Inputs;

public class TextAreaInput : StringInput<string>
{
    ElementReference element;

    [Parameter]
    public int? Cols { get; set; }

	[Parameter]
	public int? MaxLength { get; set; }

	[Parameter]
	public string? TestId { get; set; }

    /// <summary>
    /// Defaults to four visible rows. Cols and MaxLength have no default and stay null.
    /// </summary>
    [Parameter]
    public int? Rows { get; set; } = 4;

    private string _value;

    [Parameter]
    public override string Value
    {
        get => _value;
        set
        {
            // Setting the same string again returns early without raising a change.
            if (_value == value) return;
            _value = value;
            RaiseChangeAsync(value).AndForget();
        }
    }

    async Task HandleInputAsync(ChangeEventArgs args)
	{
		// A null input value is reported as an empty string. The true flag marks the change as
		// coming from the user, unlike the setter's call.
		await RaiseChangeAsync(args.Value?.ToString() ?? "", true);
	}

	async Task HandleFocusAsync()
	{
		await RaiseFocusAsync();
	}

	async Task HandleBlurAsync()
	{
		await RaiseBlurAsync();
	}

	/// <summary>
	/// Only the key name is passed on, not the modifier state.
	/// </summary>
	async Task HandleKeyPressAsync(KeyboardEventArgs args)
	{
		await RaiseKeyPressAsync(args.Key);
	}

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{ 
		#line (1,2)-(58,1) 65 "Components/Inputs/TextAreaInput.razor"

		List<string> classList = new List<string>() { "text-area", ClassName };

	#line default
	#line hidden

		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", StyleUtility.Join(
		#nullable restore
		#line (60,39)-(60,55) 67 "Components/Inputs/TextAreaInput.razor"
  classList

		#line default
		#line hidden
		#nullable disable
		));
		__builder.AddAttribute(2, "data-testid", 
		#nullable restore
		#line (60,69)-(60,76) 67 "Components/Inputs/TextAreaInput.razor"
    TestId

		#line default
		#line hidden
		#nullable disable
		);
		__builder.AddAttribute(3, "b-uene7og30v");
		__builder.OpenElement(4, "textarea");
		__builder.AddAttribute(5, "value", 
#nullable restore
#line (62,15)-(62,20) 69 "Components/Inputs/TextAreaInput.razor"
Value

#line default
#line hidden
#nullable disable
		);
		__builder.AddAttribute(6, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, 
#nullable restore
#line (63,18)-(63,37) 70 "Components/Inputs/TextAreaInput.razor"
          HandleInputAsync

#line default
#line hidden
#nullable disable
		));
		__builder.AddAttribute(7, "onfocus", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, 
#nullable restore
#line (64,18)-(64,37) 71 "Components/Inputs/TextAreaInput.razor"
          HandleFocusAsync

#line default
#line hidden
#nullable disable
		));
		__builder.AddAttribute(8, "onblur", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, 
#nullable restore
#line (65,17)-(65,35) 72 "Components/Inputs/TextAreaInput.razor"
         HandleBlurAsync

#line default
#line hidden
#nullable disable
		));
		__builder.AddAttribute(9, "onkeypress", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, 
#nullable restore
#line (66,22)-(66,45) 73 "Components/Inputs/TextAreaInput.razor"
             HandleKeyPressAsync

#line default
#line hidden
#nullable disable
		));
		// Read-only mode adds a readonly class next to textarea for styling, on top of the
		// readonly attribute set further down.
		__builder.AddAttribute(10, "class", "textarea " + (
#nullable restore
#line (69,39)-(69,53) 75 "Components/Inputs/TextAreaInput.razor"
          IsReadOnly ?

#line default
#line hidden
#nullable disable
#nullable restore
#line (69,55)-(69,69) 75 "Components/Inputs/TextAreaInput.razor"
              "readonly" : ""

#line default
#line hidden
#nullable disable
		)
	);
		// Cols, Rows and MaxLength are nullable. A null value leaves that attribute off the
		// element, so the browser's default applies.
		__builder.AddAttribute(11, "cols", 
#nullable restore
#line (70,15)-(70,19) 76 "Components/Inputs/TextAreaInput.razor"
Cols

#line default
#line hidden
#nullable disable
		);
		__builder.AddAttribute(12, "rows", 
#nullable restore
#line (70,27)-(70,31) 76 "Components/Inputs/TextAreaInput.razor"
      Rows

#line default
#line hidden
#nullable disable
		);
		__builder.AddAttribute(13, "maxlength", 
#nullable restore
#line (71,22)-(71,30) 77 "Components/Inputs/TextAreaInput.razor"
          MaxLength

#line default
#line hidden
#nullable disable
		);
		// A bool attribute is rendered only when true, so an editable area carries no readonly
		// attribute.
		__builder.AddAttribute(14, "readonly", 
#nullable restore
#line (72,19)-(72,29) 78 "Components/Inputs/TextAreaInput.razor"
   IsReadOnly

#line default
#line hidden
#nullable disable
		);
		__builder.AddAttribute(15, "placeholder", 
#nullable restore
#line (73,23)-(73,33) 79 "Components/Inputs/TextAreaInput.razor"
           PlaceholderText

#line default
#line hidden
#nullable disable
		);
		__builder.AddAttribute(16, "b-uene7og30v");
		__builder.AddElementReferenceCapture(17, (__value) => {
#nullable restore
#line (74,21)-(74,26) 81 "Components/Inputs/TextAreaInput.razor"
                // This captured element is the one OnAfterRenderAsync focuses.
                inputElement = __value;

#line default
#line hidden
#nullable restore
		} );
		__builder.CloseElement();
		__builder.CloseElement();
	}

#pragma warning restore 1998
	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		// Focusing only on the first render keeps later re-renders from pulling focus back while
		// the user works elsewhere.
		if (firstRender && AutoFocus)
		{
			await inputElement.FocusAsync();
		}
	}
}
