using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Utility;

namespace Phoenix.Base.Frontend.Components.Effects;

/// <summary>
/// Defines an area that be expanded and collapsed via the property IsExpanded
/// </summary>
public class ExpandArea : ComponentBase
{
	/// <summary>
	/// The control to expand/collapse
	/// </summary>
	[Parameter]
	public RenderFragment? ChildContent { get; set; }

	/// <summary>
	/// When true, the expanded style will be applied, default: false
	/// </summary>
	[Parameter]
	public bool IsExpanded { get; set; } = false;

	/// <summary>
	/// Value used for tests
	/// </summary>
	[Parameter]
	public string? TestId { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Classes are collected in a list so Join drops blanks; the result is "expand-area" or
		// "expand-area expanded".
		List<string> classes = new List<string>();
		classes.Add("expand-area");
		if (IsExpanded)
		{
			classes.Add("expanded");
		}

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", StyleUtility.Join(classes));
		// A null TestId omits the attribute.
		builder.AddAttribute(2, "data-testid", TestId);
		builder.AddAttribute(3, "b-hb8q4ekbn1");
		// A null ChildContent leaves the div empty but still rendered.
		builder.AddContent(4, ChildContent);
		builder.CloseElement();
	}
}
