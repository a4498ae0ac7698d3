/*
 * Shows a large, unpadded dialog hosting AddIDStep without a try-again option, and turns the
 * step's outcome into a boolean result. Success sets the result to true, an error sets it to
 * false, and both hide the dialog.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Components.Dialogs.SignSteps;

namespace Phoenix.Website.Frontend.Components.Dialogs;

public class AddIDDialog : Dialog<bool>
{
	public AddIDDialog()
	{
		// The result starts false, so it reads false until HandleSuccess runs.
		Result = false;
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DialogFrame>(0);
		builder.AddComponentParameter(1, "For", (BaseDialog)this);
		builder.AddComponentParameter(2, "Size", DialogSize.Large);
		builder.AddComponentParameter(3, "ClassName", "no-padding");
		builder.AddComponentParameter(4, "TestId", "add-id-dialog");
		builder.AddComponentParameter(5, "Body", (RenderFragment)(body =>
		{
			body.OpenComponent<AddIDStep>(6);
			body.AddComponentParameter(7, "OnSuccess", EventCallback.Factory.Create(this, HandleSuccess));
			body.AddComponentParameter(8, "OnError", EventCallback.Factory.Create(this, HandleError));
			body.AddComponentParameter(9, "ShowTryAgain", false);
			body.CloseComponent();
		}));
		builder.CloseComponent();
	}

	private void HandleSuccess()
	{
		Result = true;
		IsVisible = false;
	}

	private void HandleError()
	{
		// Setting false here makes the error outcome independent of whatever Result held before.
		Result = false;
		IsVisible = false;
	}
}
