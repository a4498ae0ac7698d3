using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Base
{
	/// <summary>
	/// An on/off switch: the checkbox drawn as a toggle; a click by the user also raises ToggleChecked.
	/// </summary>
	public class OldToggle : OldCheckbox
	{
		[Parameter] public string? ClassName { get; set; }
		[Parameter] public Action<bool>? ToggleChecked { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The label wraps both the input and the span, so a click anywhere on the drawn switch
			// toggles the checkbox.
			builder.OpenElement(0, "label");
			builder.AddAttribute(1, "class", "toggle-wrapper " + ClassName);
			builder.AddAttribute(2, "for", Id);
			RenderInput(builder, 3);
			builder.AddMarkupContent(4, "<span class=\"toggle-item\"></span>");
			builder.CloseElement();
		}

		protected override async Task HandleChangeAsync(bool value)
		{
			// Runs synchronously before the base handler, so ToggleChecked sees the new value
			// before OnChange and OnManualChange.
			ToggleChecked?.Invoke(value);
			await base.HandleChangeAsync(value);
		}
	}
}
