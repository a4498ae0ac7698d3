/*
 * Renders one ValidationError as its message text inside a validation-error-view div; the member
 * path and result are not shown.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Base.Frontend.Components.Forms;

public class ValidationErrorView: ComponentBase
{
	[Parameter]
	public required ValidationError Value { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "validation-error-view");
		__builder.AddContent(2, Value.Message);
		__builder.CloseElement();
	}
}
