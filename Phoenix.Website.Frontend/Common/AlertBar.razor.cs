/*
 * Shows a dismissible alert strip for a message and an AlertType, and shows nothing at all when
 * the message is empty. BuildRenderTree puts a CSS class for the type on the outer div. It renders
 * the message through ImageWithText only for Success and Error, and always adds a close Button. A
 * click on that button is passed to the parent's OnXClicked callback without waiting for it to
 * finish.
 */
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Common;

public class AlertBar : ComponentBase
{
	[Parameter]
	public string? ClassName { get; set; }

	[Parameter]
	public string Message { get; set; } = "";

	[Parameter]
	public AlertType Type { get; set; }

	[Parameter]
	public EventCallback OnXClicked { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// An empty Message hides the whole bar, close button included, so a parent removes the bar
		// by setting Message back to "".
		if(Message == "") return;

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", $"alert-bar {GetClassName(Type)} {ClassName}");
		builder.AddAttribute(2, "data-testid", "alert-bar");

		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "container");

		if(Type == AlertType.Success)
		{
			AddMessage(builder, 5, "alert-bar-successful", "successfully");
		}
		else if(Type == AlertType.Error)
		{
			AddMessage(builder, 6, "alert-bar-error", "error");
		}

		builder.OpenComponent<Button>(7);
		builder.AddComponentParameter(8, "ClassName", "icon");
		builder.AddComponentParameter(9, "Image", "/Assets/Icons/delete.svg");
		builder.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create(this, HandleXClick));
		builder.CloseComponent();

		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// OpenRegion gives each call its own sequence space, so the inner numbers 0 to 3 do not clash
	/// with the caller's numbers; the caller keys the region with 5 for Success and 6 for Error.
	/// </summary>
	void AddMessage(RenderTreeBuilder builder, int sequence, string testId, string className)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<ImageWithText>(0);
		builder.AddComponentParameter(1, "TestId", testId);
		builder.AddComponentParameter(2, "ClassName", className);
		builder.AddComponentParameter(3, "Text", Message);
		builder.CloseComponent();
		builder.CloseRegion();
	}

	string GetClassName(AlertType type) =>
		type switch
		{
			AlertType.Success => "successfull",
			AlertType.Error => "error",
			_ => ""
		};

	void HandleXClick()
	{
		OnXClicked.InvokeAsync().AndForget();
	}
}
