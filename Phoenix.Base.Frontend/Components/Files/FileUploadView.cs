/*
 * Shows one FileUpload as its file name, its progress as a whole percentage and a delete button.
 * Progress.ToString("P0") rounds the 0 to 1 fraction, so 0.25 is shown as 25 percent in the
 * current culture's format. The button does not cancel the upload itself; it raises OnCancel with
 * the upload, and the parent decides what to do, for example calling FileUpload.Cancel and
 * removing the view.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Base.Frontend.Components.Files;

public class FileUploadView : ComponentBase
{
	[Parameter]
	public required FileUpload Value { get; set; }

	[Parameter]
	public EventCallback<FileUpload> OnCancel { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "file-upload-view");
		__builder.AddAttribute(2, "b-ma0z12tz2h");
		__builder.OpenElement(3, "p");
		__builder.AddAttribute(4, "b-ma0z12tz2h");
		__builder.AddContent(5, Value.FileName);
		__builder.CloseElement();
		__builder.AddMarkupContent(6, "\n\t");
		__builder.OpenElement(7, "p");
		__builder.AddAttribute(8, "class", "m-0");
		__builder.AddAttribute(9, "b-ma0z12tz2h");
		__builder.AddContent(10, Value.Progress.ToString("P0"));
		__builder.CloseElement();
		__builder.AddMarkupContent(11, "\n\t");
		__builder.OpenElement(12, "div");
		__builder.AddAttribute(13, "class", "upload-item");
		__builder.AddAttribute(14, "b-ma0z12tz2h");
		__builder.OpenComponent<Button>(15);
		__builder.AddComponentParameter(16, "ClassName", "delete");
		__builder.AddComponentParameter(17, "Image", "/Assets/Icons/delete.svg");
		__builder.AddComponentParameter(18, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(EventCallback.Factory.Create(this, HandleRemoveClickAsync)));
		__builder.CloseComponent();
		__builder.CloseElement();
		__builder.CloseElement();
	}

	private async Task HandleRemoveClickAsync()
	{
		await OnCancel.InvokeAsync(Value);
	}
}
