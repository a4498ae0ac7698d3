/*
 * Wraps a labelled HTML textarea whose text is held in the Value parameter. Each input event
 * copies the browser's value into Value and then passes it to OnInput. When FormState is Error,
 * the textarea gets a class with an error border.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Enums;

namespace Phoenix.Website.Frontend.Components.Base;

public class Textarea : ComponentBase
{
	private string? _value;

	[Parameter]
	public string? Id { get; set; }

	[Parameter]
	public string? TestId { get; set; }

	[Parameter]
	public EventCallback<KeyboardEventArgs> OnKeyUp { get; set; }

	private string? _cols;
	[Parameter]
	public string? Label { get; set; }

	[Parameter]
	public string Cols
	{
		get => _cols!;
		set => _cols = value;
	}

	[Parameter]
	public string Rows { get; set; } = "2";

	[Parameter]
	public string? Placeholder { get; set; }

	[Parameter]
	public RenderFragment ChildContent { get; set; } = null!;

	[Parameter]
	public int MaxLength { get; set; } = 50;

	[Parameter]
	public string? Value
	{
		get
		{
			return _value;
		}
		set
		{
			// Assigning the same text does nothing, so setting Value from the parent or from
			// HandleInputAsync re-renders only when the text actually changes.
			if(_value == value)
			{
				return;
			}
			
			_value = value;
			StateHasChanged();
		}
	}

	[Parameter]
	public FormState FormState { get; set; }
	/// <summary>
	/// Only FormState.Error adds error-border; every other state uses the plain textarea class.
	/// </summary>
	private string TextAreaClass => FormState == FormState.Error ? "textarea error-border" : "textarea";

	[Parameter]
	public EventCallback<string> OnInput { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "textarea-wrapper");
		builder.AddAttribute(2, "data-testid", TestId);

		builder.OpenElement(3, "label");
		builder.AddAttribute(4, "for", Id);
		builder.AddContent(5, Label);
		builder.CloseElement();

		builder.AddMarkupContent(6, "\n\t");

		builder.OpenElement(7, "textarea");
		builder.AddAttribute(8, "value", Value);
		builder.AddAttribute(9, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleInputAsync));
		builder.AddAttribute(10, "id", Id);
		builder.AddAttribute(11, "name", Id);
		builder.AddAttribute(12, "class", TextAreaClass);
		builder.AddAttribute(13, "cols", Cols);
		builder.AddAttribute(14, "rows", Rows);
		builder.AddAttribute(15, "placeholder", Placeholder);
		// ChildContent is emitted inside the textarea element, alongside the value attribute set
		// above.
		builder.AddContent(16, ChildContent);
		builder.CloseElement();

		builder.CloseElement();
	}

	private async Task HandleInputAsync(ChangeEventArgs e)
	{
		// The new text is stored before OnInput fires, so the parent's handler finds Value already
		// matching the string it receives.
		Value = e.Value!.ToString();

		await OnInput.InvokeAsync(Value);
	}
}
