using System.Collections.Generic;
using Phoenix.Base.Frontend.Components.Toggles;
using Phoenix.Base.Frontend.Utility;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Shared.Extensions;
using Phoenix.Base.Frontend.Extensions;
using System.Threading.Tasks;
using System.Linq;

namespace Phoenix.Base.Frontend.Components.Inputs;

/// <summary>
/// A specialized input component that provides a list of checkboxes for string values,
/// allowing multiple selection and the addition of custom options.
/// </summary>
public class CheckboxListInput : Input<List<string>>
{
	private const string CssScope = "b-tsq78tkojp";

	/// <summary>
	/// Gets or sets the test ID attribute for the input element, used for testing purposes.
	/// </summary>
	[Parameter] public string? TestId { get; set; }
	/// <summary>
	/// Gets or sets the initial set of selectable values for the list.
	/// </summary>
	/// <remarks>
	/// Defaults to an empty list.
	/// </remarks>
	[Parameter] public IReadOnlyList<string> SuggestedValues { get; set; } = new List<string>();

	/// <summary>
	/// Gets or sets the title displayed above the input.
	/// </summary>
	[Parameter] public string? Title { get; set; } = "";
	/// <summary>
	/// Gets or sets the placeholder text for the input field.
	/// </summary>
	[Parameter] public string? PlaceholderText { get; set; } = "";

	/// <summary>
	/// Gets or sets the selected value as a list of strings.
	/// </summary>
	[Parameter]
	public override List<string> Value
	{
		get { return value; }
		set
		{
			// object.Equals on two lists compares references. A new list with the same items
			// counts as a change, but the same instance changed in place does not.
			if (object.Equals(value, this.value)) return;
			this.value = value;
			// False marks this change as coming from code rather than the user. The task is not
			// awaited.
			RaiseChangeAsync(this.value, false).AndForget();
		}
	}
	private List<string> value = [];


	/// <summary>
	/// Gets or sets a string containing the option to be added to the list.
	/// </summary>
	private string OptionToAdd { get; set; } = "";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		var classNames = new List<string> { "checkbox-list-input", "checkbox-list-wrapper", ClassName };
		// Union lists the suggested values first, then any selected values not among them, with
		// duplicates dropped. A custom option added by the user shows as a checkbox only while it
		// is in Value, so unchecking it makes it disappear on the next render.
		var options = SuggestedValues.Union(Value);

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", StyleUtility.Join(classNames));
		builder.AddAttribute(2, "data-testid", TestId);
		builder.AddAttribute(3, CssScope);

		builder.OpenElement(4, "h3");
		builder.AddAttribute(5, "class", "heading-3");
		builder.AddAttribute(6, CssScope);
		builder.AddContent(7, Title);
		builder.CloseElement();
		builder.AddMarkupContent(8, "\n\t");

		builder.OpenElement(9, "div");
		// With no options, the grid drops its padding and bottom border.
		builder.AddAttribute(10, "class", "list-grid " + (options.Any() ? "" : "p-0 border-bottom-0"));
		builder.AddAttribute(11, CssScope);
		foreach (var item in options)
		{
			builder.OpenComponent<Checkbox>(12);
			builder.AddComponentParameter(13, "Value", Value.Contains(item));
			builder.AddComponentParameter(14, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<bool>>(this, args => HandleChangeAsync(item, args)));
			builder.AddComponentParameter(15, "ClassName", "blue");
			builder.AddComponentParameter(16, "IsReadOnly", IsReadOnly);
			builder.AddAttribute(17, "ChildContent", (RenderFragment)(childBuilder =>
			{
				childBuilder.OpenElement(18, "span");
				childBuilder.AddAttribute(19, CssScope);
				childBuilder.AddContent(20, item);
				childBuilder.CloseElement();
			}));
			builder.CloseComponent();
		}
		builder.CloseElement();

		// In read-only mode the add controls are not rendered at all.
		if (!IsReadOnly)
		{
			builder.OpenElement(21, "div");
			builder.AddAttribute(22, "class", "add-option-container");
			builder.AddAttribute(23, CssScope);
			builder.OpenElement(24, "div");
			builder.AddAttribute(25, "class", "input-wrapper");
			builder.AddAttribute(26, CssScope);
			builder.AddMarkupContent(27, $"<label {CssScope}>Add Option</label>\n\t\t\t\t");
			builder.OpenComponent<TextInput>(28);
			builder.AddComponentParameter(29, "Value", OptionToAdd);
			builder.AddComponentParameter(30, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<string>>(this, HandleInputChangeAsync));
			builder.AddComponentParameter(31, "PlaceholderText", PlaceholderText);
			builder.AddComponentParameter(32, "OnKeyPress", EventCallback.Factory.Create<InputKeyEventArgs>(this, HandleKeyPressAsync));
			builder.CloseComponent();
			builder.AddMarkupContent(33, "\n\t\t\t\t");
			builder.OpenComponent<Button>(34);
			builder.AddComponentParameter(35, "Text", "Add Option");
			builder.AddComponentParameter(36, "OnClick", EventCallback.Factory.Create(this, HandleAddClickAsync));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
		}
		builder.CloseElement();
	}

	/// <summary>
	/// Handles the change event for individual checkboxes. Updates the Value list (if ByUser is true) and raises a change event.
	/// </summary>
	/// <param name="item">The string value of the changed checkbox.</param>
	/// <param name="args">The event arguments, including the new value and whether the change was made by the user.</param>
	/// <returns>A task that completes when the change event has been handled.</returns>
	private async Task HandleChangeAsync(string item, InputChangeEventArgs<bool> args)
	{
		// Only user-made toggles edit the list. Events with ByUser false are ignored.
		if (!args.ByUser) return;
		// The list is copied before it is changed, so the list the parent passed in is never
		// mutated. The new reference also lets an Equals check on the parent side see the change.
		value = value.ToList();
		if (args.Value)
			value.AddUnique(item);
		else
			value.RemoveAll(item);
		// Re-render before awaiting the change event so the checkbox shows its new state at once.
		StateHasChanged();
		await RaiseChangeAsync(value, true);
	}

	private async Task HandleInputChangeAsync(InputChangeEventArgs<string> args)
	{
		OptionToAdd = args.Value;
	}

	private async Task HandleAddClickAsync()
	{
		// Blank or whitespace-only text adds nothing. The text is not trimmed, so "a" and " a" are
		// different entries.
		if (string.IsNullOrWhiteSpace(OptionToAdd)) return;
		value = value.ToList();
		value.AddUnique(OptionToAdd);
		// Clearing OptionToAdd empties the text box on the next render, because it is passed as
		// the TextInput Value.
		OptionToAdd = "";
		await RaiseChangeAsync(value, true);
	}
	/// <summary>
	/// Pressing Enter in the text box adds the option the same way the button does.
	/// </summary>
	private async Task HandleKeyPressAsync(InputKeyEventArgs args)
	{
		if (args.Key == "Enter")
			await HandleAddClickAsync();
	}
}
