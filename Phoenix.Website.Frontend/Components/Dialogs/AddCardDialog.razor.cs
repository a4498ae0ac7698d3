/*
 * Shows a small dialog holding the card-only AddCardStep with skipping disabled, and yields a
 * boolean result. The result is false unless the step reports that a card was added, in which case
 * it becomes true and the dialog hides.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Components.Dialogs.SignSteps;

namespace Phoenix.Website.Frontend.Components.Dialogs;

public class AddCardDialog : Dialog<bool>
{
	public AddCardDialog()
	{
		// Until HandleAdded runs, the result stays false.
		Result = false;
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DialogFrame>(0);
		builder.AddComponentParameter(1, "For", (BaseDialog)this);
		builder.AddComponentParameter(2, "Size", DialogSize.Small);
		builder.AddComponentParameter(3, "TestId", "add-card-dialog");
		builder.AddComponentParameter(4, "Body", (RenderFragment)(body =>
		{
			body.OpenComponent<AddCardStep>(5);
			body.AddComponentParameter(6, "ShowCardOnly", true);
			body.AddComponentParameter(7, "CanSkip", false);
			body.AddComponentParameter(8, "OnAdded", EventCallback.Factory.Create(this, HandleAdded));
			body.CloseComponent();
		}));
		builder.CloseComponent();
	}

	private void HandleAdded()
	{
		// Result is set before the dialog is hidden, so it already holds true when visibility
		// changes.
		Result = true;
		
		IsVisible = false;
	}
}
