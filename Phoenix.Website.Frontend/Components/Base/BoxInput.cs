/*
 * Renders one text input showing whatever the parent set in Value, which is a plain property
 * rather than a parameter. After the first render it hands itself and its element reference to the
 * parent through OnElementCreated. Input of one character goes to OnChange and longer input to
 * OnPaste. A Backspace key press goes to OnChange as the string "Backspace".
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Components.Base
{
	/// <summary>
	/// One character box of a <see cref="MultipleInput"/>: reports a typed character or "Backspace" through OnChange,
	/// and a longer text (a paste) through OnPaste; the parent sets its Value.
	/// </summary>
	public class BoxInput : ComponentBase
	{
		private ElementReference element;

		public string Value { get; set; } = "";

		[Parameter] public EventCallback<(BoxInput, ElementReference)> OnElementCreated { get; set; }
		[Parameter] public EventCallback OnFocus { get; set; }
		[Parameter] public EventCallback<string> OnPaste { get; set; }
		[Parameter] public EventCallback<string> OnChange { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "input");
			builder.AddAttribute(1, "class", "box-input");
			builder.AddAttribute(2, "type", "text");
			builder.AddAttribute(3, "autocomplete", "off");
			builder.AddAttribute(4, "value", Value);
			builder.AddAttribute(5, "onfocus", OnFocus);
			builder.AddAttribute(6, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleInputAsync));
			builder.AddAttribute(7, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDownAsync));
			// The reference is filled during rendering, so it is only valid from
			// OnAfterRenderAsync on, which is why OnElementCreated waits for it.
			builder.AddElementReferenceCapture(8, reference => element = reference);
			builder.CloseElement();
		}

		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			if (firstRender)
				await OnElementCreated.InvokeAsync((this, element));
		}

		private async Task HandleInputAsync(ChangeEventArgs e)
		{
			var text = e.Value?.ToString() ?? "";
			// Empty input, as when the box is cleared, raises nothing; only the Backspace key
			// press reports a deletion.
			if (text.Length > 1)
				await OnPaste.InvokeAsync(text);
			else if (text.Length == 1)
				await OnChange.InvokeAsync(text);
		}

		private async Task HandleKeyDownAsync(KeyboardEventArgs e)
		{
			if (e.Key == "Backspace")
				await OnChange.InvokeAsync(e.Key);
		}
	}
}
