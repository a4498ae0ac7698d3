/*
 * Renders the summary of one wizard step through StepItem, with an optional icon after it.
 * IsCompleted and IsLocked add CSS classes, and a locked step also gets no click handler.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.StepsLine;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps
{
	/// <summary>
	/// A folded step of the sell-your-vehicle wizard: its number, title and summary; a click opens it unless it is locked.
	/// </summary>
	public class CompletedStep : ComponentBase
	{
		[Parameter] public string? Step { get; set; }
		[Parameter] public string? Text { get; set; }
		[Parameter] public string? SubText { get; set; }
		[Parameter] public string? Icon { get; set; }
		[Parameter] public bool IsCompleted { get; set; }
		[Parameter] public bool IsLocked { get; set; }
		[Parameter] public EventCallback OnClick { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			// A completed, locked step gets "completed-step completed locked".
			builder.AddAttribute(1, "class", "completed-step" + (IsCompleted ? " completed" : "") + (IsLocked ? " locked" : ""));
			builder.AddAttribute(2, "data-testid", $"completed-step-{Step}");
			// With no onclick attribute, clicks on a locked step do nothing at all.
			if (!IsLocked)
				builder.AddAttribute(3, "onclick", OnClick);

			builder.OpenComponent<StepItem>(4);
			// A null Step is passed on as an empty string, and the test id then ends in
			// "completed-step-".
			builder.AddComponentParameter(5, "Number", Step ?? "");
			builder.AddComponentParameter(6, "Text", Text);
			builder.AddComponentParameter(7, "SubText", SubText);
			builder.CloseComponent();

			if (!string.IsNullOrEmpty(Icon))
			{
				builder.OpenElement(8, "img");
				builder.AddAttribute(9, "src", Icon);
				builder.AddAttribute(10, "alt", "");
				builder.CloseElement();
			}

			builder.CloseElement();
		}
	}
}
