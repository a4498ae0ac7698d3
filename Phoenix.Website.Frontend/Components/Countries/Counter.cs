using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Countries
{
	/// <summary>
	/// The count of further items beside a row of pictures (the cars of a country box).
	/// </summary>
	public class Counter : ComponentBase
	{
		[Parameter] public string? ItemCounter { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "span");
			builder.AddAttribute(1, "class", "counter");
			// A null ItemCounter renders an empty span, and any text is shown exactly as passed.
			builder.AddContent(2, ItemCounter);
			builder.CloseElement();
		}
	}
}
