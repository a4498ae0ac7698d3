/*
 * Edits a list of FileReference paths as a column of text boxes, one per entry, each followed by a
 * Remove or Add button. The setter never leaves the list empty; it puts in one blank entry
 * instead. Every edit replaces _value with a copy before changing it, then raises a user change
 * with the new list. Rows are rebuilt from _value on each render, and each row's handlers capture
 * that row's index.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Common.Types;

namespace Phoenix.Base.Frontend.Components.Inputs;

#pragma warning disable CS1998
public class URLListInput : Input<List<FileReference>>
{
	/// <summary>
	/// Starts with one blank path, so a fresh input shows a single empty box to type into.
	/// </summary>
	private List<FileReference> _value = new List<FileReference> { new FileReference() { Path = "" } };

	[Parameter]
	public string? TestId { get; set; }

	[Parameter]
	public string PlaceholderText { get; set; } = "";

	[Parameter]
	public override List<FileReference> Value {
		get => _value;
		set 
		{
			if (_value == value) return;
			// ToList copies the incoming list, so later edits here do not alter the caller's list.
			_value = value.ToList();
			// An empty list gets one blank entry, so at least one row, and with it the Add button,
			// is rendered.
			if (_value.Count == 0)
			{
				_value.Add(new FileReference() { Path = "" });
			}
            RaiseChangeAsync(value).AndForget();
		}
	}

	void HandleInput(int index, InputChangeEventArgs<string> args)
	{
		// Copying first means the list sent with the previous change keeps its old contents.
		_value = _value.ToList();
		// The edited row is replaced by a new FileReference that holds only the typed path. Any
		// other property the old reference had is not carried over.
		_value[index] = new FileReference() { Path = args.Value };
		RaiseChangeAsync(_value, true).AndForget();
	}

	async Task HandleFocusAsync()
	{
		await RaiseFocusAsync();
	}

	async Task HandleBlurAsync()
	{
		await RaiseBlurAsync();
	}

	async Task HandleKeyPressAsync(InputKeyEventArgs args)
	{
		await RaiseKeyPressAsync(args.Key);
	}

	void HandleAddButtonClick()
	{
		_value = _value.ToList();
		_value.Add(new FileReference() { Path = "" });
		RaiseChangeAsync(_value, true).AndForget();
	}

	void HandleRemoveButtonClick(int index)
	{
		_value = _value.ToList();
		// The index comes from the row that rendered the button. Remove is never offered on the
		// last row, so the list keeps at least one entry.
		_value.RemoveAt(index);
        RaiseChangeAsync(_value, true).AndForget();
    }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{ 
		#line (1,2)-(52,1) 47 "Components/Inputs/URLListInput.razor"

		#line default
		#line hidden

		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "list-input-wrapper");
		__builder.AddAttribute(2, "data-testid", 
#nullable restore
#line (51,31)-(51,38) 49 "Components/Inputs/URLListInput.razor"
                         TestId

#line default
#line hidden
#nullable disable
		);
		__builder.AddAttribute(3, "b-9fblnrvpyu");
#nullable restore
#line (52,6)-(89,1) 50 "Components/Inputs/URLListInput.razor"
	for (int index = 0; index < _value.Count; index++)
	{
        // The loop variable is copied because the lambdas below run later. If they captured index
        // itself, they would all see its final value, _value.Count, which points past the list.
        int currentIndex = index;

#line default
#line hidden
#nullable disable
		__builder.OpenElement(4, "div");
		__builder.AddAttribute(5, "class", "input-item");
		__builder.AddAttribute(6, "b-9fblnrvpyu");
		__builder.OpenComponent<TextInput>(7);
		__builder.AddComponentParameter(8, "ClassName", "no-icon");
		__builder.AddComponentParameter(9, "IsReadOnly", (
#nullable restore
#line (55,33)-(55,52) 54 "Components/Inputs/URLListInput.razor"
            IsReadOnly

#line default
#line hidden
#nullable disable
		));
		__builder.AddComponentParameter(10, "PlaceholderText", 
#nullable restore
#line (55,64)-(55,74) 54 "Components/Inputs/URLListInput.razor"
                     PlaceholderText

#line default
#line hidden
#nullable disable
		);
		__builder.AddComponentParameter(11, "Value", 
#nullable restore
#line (56,18)-(56,48) 55 "Components/Inputs/URLListInput.razor"
                        _value[index].Path

#line default
#line hidden
#nullable disable
		);
		__builder.AddComponentParameter(12, "OnChange", (Microsoft.AspNetCore.Components.EventCallback<InputChangeEventArgs<string>>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<InputChangeEventArgs<string>>(this, 
#nullable restore
#line (57,20)-(57,63) 56 "Components/Inputs/URLListInput.razor"
                  args => HandleInput(currentIndex, args)

#line default
#line hidden
#nullable disable
		));
		__builder.AddComponentParameter(13, "OnFocus", (Microsoft.AspNetCore.Components.EventCallback)Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
#nullable restore
#line (58,17)-(58,36) 57 "Components/Inputs/URLListInput.razor"
          HandleFocusAsync

#line default
#line hidden
#nullable disable
		));
		__builder.AddComponentParameter(14, "OnBlur", (Microsoft.AspNetCore.Components.EventCallback)Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
#nullable restore
#line (59,16)-(59,34) 58 "Components/Inputs/URLListInput.razor"
         HandleBlurAsync

#line default
#line hidden
#nullable disable
		));
		__builder.AddComponentParameter(15, "OnKeyPress", (Microsoft.AspNetCore.Components.EventCallback<InputKeyEventArgs>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<InputKeyEventArgs>(this, 
#nullable restore
#line (60,20)-(60,43) 59 "Components/Inputs/URLListInput.razor"
             HandleKeyPressAsync

#line default
#line hidden
#nullable disable
		));
		__builder.CloseComponent();
#nullable restore
#line (61,5)-(85,1) 60 "Components/Inputs/URLListInput.razor"
		// Read-only mode hides both buttons and leaves just the text boxes.
		if (!IsReadOnly) 
		{
			// Each row gets one button. When there is more than one row, every row except the last
			// gets Remove, and the last row gets Add. For example, with 3 entries rows 0 and 1
			// show Remove and row 2 shows Add; with 1 entry, row 0 shows only Add.
			if (_value.Count > 1 && index != _value.Count - 1)
			{

#line default
#line hidden
#nullable disable
		__builder.OpenComponent<Button>(16);
		__builder.AddComponentParameter(17, "ClassName", "text");
		__builder.AddComponentParameter(18, "TestId", "remove-button");
		__builder.AddComponentParameter(19, "Text", "- Remove");
		__builder.AddComponentParameter(20, "OnClick", (Microsoft.AspNetCore.Components.EventCallback)Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
#nullable restore
#line (65,23)-(65,54) 64 "Components/Inputs/URLListInput.razor"
                                 () => HandleRemoveButtonClick(currentIndex)

#line default
#line hidden
#nullable disable
		));
		__builder.CloseComponent();
#nullable restore
#line (66,9)-(84,1) 65 "Components/Inputs/URLListInput.razor"
			}
			else if (index == _value.Count - 1)
			{

#line default
#line hidden
#nullable disable
		__builder.OpenComponent<Button>(21);
		__builder.AddComponentParameter(22, "ClassName", "text");
		__builder.AddComponentParameter(23, "TestId", "add-button");
		__builder.AddComponentParameter(24, "Text", "+ Add new");
		__builder.AddComponentParameter(25, "OnClick", (Microsoft.AspNetCore.Components.EventCallback)Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
#nullable restore
#line (70,21)-(70,42) 68 "Components/Inputs/URLListInput.razor"
                          HandleAddButtonClick

#line default
#line hidden
#nullable disable
		));
		__builder.CloseComponent();
#nullable restore
#line (71,6)-(84,1) 69 "Components/Inputs/URLListInput.razor"
			}
		}

#line default
#line hidden
#nullable disable
		__builder.CloseElement();
#nullable restore
#line (85,4)-(86,1) 72 "Components/Inputs/URLListInput.razor"
	}

#line default
#line hidden
#nullable disable
		__builder.CloseElement();
	}
}
#pragma warning restore CS1998
