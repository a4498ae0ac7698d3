using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Extensions;

namespace Phoenix.Base.Frontend.Components.Inputs;

/// <summary>
/// A specialized input component for handling lists of strings, allowing dynamic addition and
/// removal of input fields. Each input field represents a single string value in the list.
/// </summary>
/// <remarks>
/// The component always ensures that there is at least one input field in the list.
/// </remarks>
public class ListInput : Input<List<string>>
{
	private const string CssScope = "b-9vd026m6v1";

	/// <summary>
	/// Gets or sets the test ID attribute for the input element, used for testing purposes.
	/// </summary>
	[Parameter] public string? TestId { get; set; }

	/// <summary>
	/// Gets or sets the placeholder text for each individual input field within the list.
	/// </summary>
	[Parameter] public string PlaceholderText { get; set; } = "";

	/// <summary>
	/// Gets or sets the list of string values. Each item in the list corresponds to a separate
	/// input field.
	/// </summary>
	[Parameter]
	public override List<string> Value
	{
		get { return _value; }
		set
		{
			// This compares references only. A new list with equal items is still taken as new.
			if (_value == value) return;
			// The list is copied so the caller's list is never edited. An empty list gets one
			// blank entry so there is always a field to type into.
			_value = value.ToList();
			if (_value.Count == 0)
				_value.Add("");
			RaiseChangeAsync(value, false).AndForget();
		}
	}
	private List<string> _value = [""];

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "list-input-wrapper");
		builder.AddAttribute(2, "data-testid", TestId);
		builder.AddAttribute(3, CssScope);
		for (int i = 0; i < _value.Count; i++)
		{
			// The index is copied per iteration. Capturing the for variable i would make every
			// callback see its final value, _value.Count.
			int index = i;
			bool isLast = i == _value.Count - 1;

			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "input-item");
			builder.AddAttribute(6, CssScope);

			builder.OpenComponent<TextInput>(7);
			builder.AddComponentParameter(8, "ClassName", "no-icon");
			builder.AddComponentParameter(9, "PlaceholderText", PlaceholderText);
			builder.AddComponentParameter(10, "IsReadOnly", IsReadOnly);
			builder.AddComponentParameter(11, "Value", _value[index]);
			builder.AddComponentParameter(12, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<string>>(this, args => HandleInput(index, args)));
			builder.AddComponentParameter(13, "OnFocus", EventCallback.Factory.Create(this, HandleFocusAsync));
			builder.AddComponentParameter(14, "OnBlur", EventCallback.Factory.Create(this, HandleBlurAsync));
			builder.AddComponentParameter(15, "OnKeyPress", EventCallback.Factory.Create<InputKeyEventArgs>(this, HandleKeyPressAsync));
			builder.CloseComponent();

			if (!IsReadOnly)
			{
				// Every row except the last gets Remove, and the last row gets Add instead. A
				// single row therefore shows only Add and cannot be removed by a button.
				if (_value.Count > 1 && !isLast)
				{
					builder.OpenComponent<Button>(16);
					builder.AddComponentParameter(17, "ClassName", "text");
					builder.AddComponentParameter(18, "TestId", "remove-button");
					builder.AddComponentParameter(19, "Text", "- Remove");
					builder.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create(this, () => HandleRemoveButtonClick(index)));
					builder.CloseComponent();
				}
				else if (isLast)
				{
					builder.OpenComponent<Button>(21);
					builder.AddComponentParameter(22, "ClassName", "text");
					builder.AddComponentParameter(23, "TestId", "add-button");
					builder.AddComponentParameter(24, "Text", "+ Add new");
					builder.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create(this, HandleAddButtonClick));
					builder.CloseComponent();
				}
			}
			builder.CloseElement();
		}
		builder.CloseElement();
	}

	private void HandleInput(int index, InputChangeEventArgs<string> args)
	{
		// A fresh list is raised on every edit so the parent receives a new reference.
		_value = _value.ToList();
		_value[index] = args.Value;
		RaiseChangeAsync(_value, true).AndForget();
	}

	private async Task HandleFocusAsync()
	{
		await RaiseFocusAsync();
	}

	private async Task HandleBlurAsync()
	{
		await RaiseBlurAsync();
	}

	private async Task HandleKeyPressAsync(InputKeyEventArgs args)
	{
		await RaiseKeyPressAsync(args.Key);
	}

	private void HandleAddButtonClick()
	{
		_value = _value.ToList();
		// The blank entry becomes the new last row and takes over the Add button.
		_value.Add("");
		RaiseChangeAsync(_value, true).AndForget();
	}

	private void HandleRemoveButtonClick(int index)
	{
		_value = _value.ToList();
		// index was captured at render time and refers to the list as it was then.
		_value.RemoveAt(index);
		RaiseChangeAsync(_value, true).AndForget();
	}
}
