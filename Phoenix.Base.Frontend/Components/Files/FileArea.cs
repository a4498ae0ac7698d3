/*
 * Renders a drop zone with an icon, a prompt and an optional list of supported formats, plus a
 * hidden file input. After the first render it gives JS interop a .NET reference to this component
 * together with the captured drop-zone and input elements. JS then calls back into HandleDrop or
 * HandleChange with the selected files as DOMFile objects. Both callbacks pass the list straight
 * on to OnFilesSelected, so the parent gets the same shape of data whether files were dropped or
 * browsed. Drag enter and drag leave only toggle a highlight class.
 */
using Phoenix.Base.Frontend.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace Phoenix.Base.Frontend.Components.Files;

public class FileArea : ComponentBase
{
	private List<FileUpload> Uploads { get; } = new();
	/// <summary>
	/// Both element references are filled in by the capture callbacks during render, so they can
	/// only be used after the first render.
	/// </summary>
	private ElementReference areaElement;
	private ElementReference inputElement;

	[Parameter]
	public string ClassName { get; set; }

	[Parameter]
	public string? TestId { get; set; }

	[Parameter]
	public string Image { get; set; } = "/Assets/Icons/clean.svg";

	[Parameter]
	public string Text { get; set; } = "Drag & drop files or click to browse";

	/// <summary>
	/// Maps to the input's multiple attribute; Blazor leaves a false boolean attribute out
	/// entirely, so only single selection is allowed.
	/// </summary>
	[Parameter]
	public bool AllowMultiple { get; set; } = true;

	/// <summary>
	/// Passed verbatim as the input's accept attribute and also shown to the user; an empty string
	/// hides the formats line.
	/// </summary>
	[Parameter]
	public string AcceptedFiles { get; set; } = "";

	[Parameter]
	public EventCallback<List<DOMFile>> OnFilesSelected { get; set; }

	[Inject]
	public IJSRuntime JSRuntime { get; set; }

	private bool IsDragOver { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "file-area-container " + ClassName);
		__builder.AddAttribute(2, "data-testid", TestId);
		__builder.AddAttribute(3, "b-pac0ithhna");
		__builder.OpenElement(4, "div");
		// The drag-over class is driven by IsDragOver, which the drag handlers set before forcing
		// a re-render.
		__builder.AddAttribute(5, "class", "file-area-box " + (IsDragOver ? "drag-over" : ""));
		// An inline handler that returns false cancels the browser's default dragover behaviour;
		// without that, the browser does not treat the box as a drop target.
		__builder.AddAttribute(6, "ondragover", "return false;");
		__builder.AddAttribute<DragEventArgs>(7, "ondragenter", EventCallback.Factory.Create<DragEventArgs>(this, HandleDragEnter));
		__builder.AddAttribute<DragEventArgs>(8, "ondragleave", EventCallback.Factory.Create<DragEventArgs>(this, HandleDragLeave));
		__builder.AddAttribute<MouseEventArgs>(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClickAsync));
		__builder.AddAttribute(10, "b-pac0ithhna");
		__builder.AddElementReferenceCapture(11, (__value) => {
			areaElement = __value;
		}
		);
		__builder.OpenComponent<Image>(12);
		__builder.AddComponentParameter(13, "Src", Image);
		__builder.AddComponentParameter(14, "Alt", "Drop and down file");
		__builder.AddComponentParameter(15, "Width", "40");
		__builder.AddComponentParameter(16, "Height", "40");
		__builder.CloseComponent();
		__builder.AddMarkupContent(17, "\n\t\t");
		__builder.AddContent(18, Text);
		if (AcceptedFiles != "")
		{
			__builder.OpenElement(19, "span");
			__builder.AddAttribute(20, "b-pac0ithhna");
			__builder.AddContent(21, "Supported formats: ");
			// Turns the accept list into a display label, for example ".png,.jpg" becomes
			// ".PNG,.JPG" and then "PNG,JPG".
			__builder.AddContent(22, AcceptedFiles.ToUpper().Replace(".", ""));
			__builder.CloseElement();
		}
		__builder.CloseElement();
		__builder.AddMarkupContent(23, "\n\n\t<div class=\"file-list-container\" b-pac0ithhna></div>\n\n\t");
		__builder.OpenElement(24, "input");
		__builder.AddAttribute(25, "type", "file");
		__builder.AddAttribute(26, "style", "display: none");
		__builder.AddAttribute(27, "class", "hidden-file-input");
		__builder.AddAttribute(28, "multiple", AllowMultiple);
		__builder.AddAttribute(29, "accept", AcceptedFiles);
		__builder.AddAttribute(30, "b-pac0ithhna");
		__builder.AddElementReferenceCapture(31, (__value) => {
			inputElement = __value;
		}
		);
		__builder.CloseElement();
		__builder.CloseElement();
	}

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		// The subscriptions must wait for the first render, because only then are areaElement and
		// inputElement captured; repeating them on later renders would register the same handlers
		// again.
		if (firstRender)
		{
			await JSRuntime.InvokeVoidAsync("Interop.Files.SubscribeDropEvent", DotNetObjectReference.Create(this), areaElement);
			// Each call creates its own DotNetObjectReference to this component, so JS holds two
			// separate handles to it.
			await JSRuntime.InvokeVoidAsync("Interop.Files.SubscribeChangeEvent", DotNetObjectReference.Create(this), inputElement, true);
		}
	}

	[JSInvokable]
	public void HandleDrop(List<DOMFile> domFiles)
	{
		OnFilesSelected.InvokeAsync(domFiles);
	}

	[JSInvokable]
	public void HandleChange(List<DOMFile> domFiles)
	{
		OnFilesSelected.InvokeAsync(domFiles);
	}

	private void HandleDragEnter(DragEventArgs obj)
	{
		IsDragOver = true;
		StateHasChanged();
	}

	private void HandleDragLeave(DragEventArgs obj)
	{
		IsDragOver = false;
		StateHasChanged();
	}

	/// <summary>
	/// The file input is hidden with display none, so clicking the visible box asks the JS side to
	/// act on that input instead.
	/// </summary>
	private async Task HandleClickAsync()
	{
		await JSRuntime.InvokeVoidAsync("Interop.Files.ClickInput", inputElement);
	}
}
