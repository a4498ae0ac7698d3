/*
 * Renders a checkbox input inside a div, with a label tied to it by Id. RenderInput is split out
 * so a subclass can put the same input in other markup. A click reaches HandleChangeAsync through
 * the binder, which stores the new state and then raises OnChange and OnManualChange, in that
 * order.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Base
{
	/// <summary>
	/// A checkbox with its label; a click by the user raises OnChange and OnManualChange with the new value.
	/// </summary>
	public class OldCheckbox : ComponentBase
	{
		[Parameter] public string? Id { get; set; }
		[Parameter] public string? TestId { get; set; }
		[Parameter] public bool Value { get; set; }
		[Parameter] public EventCallback<bool> OnChange { get; set; }
		[Parameter] public EventCallback<bool> OnManualChange { get; set; }
		[Parameter] public RenderFragment? ChildContent { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "checkbox");
			builder.AddAttribute(2, "data-testid", TestId);
			RenderInput(builder, 3);
			builder.OpenElement(4, "label");
			builder.AddAttribute(5, "for", Id);
			builder.AddContent(6, ChildContent);
			builder.CloseElement();
			builder.CloseElement();
		}

		protected void RenderInput(RenderTreeBuilder builder, int sequence)
		{
			// The region gives the input its own sequence numbers, so a caller can place it at any
			// sequence without clashing with its own numbers.
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "input");
			builder.AddAttribute(1, "id", Id);
			builder.AddAttribute(2, "type", "checkbox");
			builder.AddAttribute(3, "checked", BindConverter.FormatValue(Value));
			builder.AddAttribute(4, "onchange", EventCallback.Factory.CreateBinder(this, HandleChangeAsync, Value));
			builder.SetUpdatesAttributeName("checked");
			builder.CloseElement();
			builder.CloseRegion();
		}

		protected virtual async Task HandleChangeAsync(bool value)
		{
			// Stored locally so the box renders the new state at once; a parent that re-renders
			// passes its own Value again and replaces this one.
			Value = value;
			await OnChange.InvokeAsync(value);
			await OnManualChange.InvokeAsync(value);
		}
	}
}
