/*
 * A text search box whose value comes in through Value and goes out through ValueChanged. Input
 * events update Value and notify the parent. The icon span shows a search image while Value is
 * blank and a delete image, which clears Value, once there is text. After each render the input is
 * passed to a JS interop call and focused when AutoFocus is set. FocusAsync lets a parent focus it
 * at any time.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Forms;

public class SearchInput : ComponentBase
{
	/// <summary>
	/// This reference is set by the capture during render, so it can be used only after rendering.
	/// That is why it is read in OnAfterRenderAsync.
	/// </summary>
	ElementReference _element;

	[Parameter] public bool AutoFocus { get; set; }
	[Parameter] public string SearchInputTestId { get; set; }
	[Parameter] public string SearchIcon { get; set; } = "/Assets/Icons/search.svg";
	[Parameter] public EventCallback OnXClick { get; set; }
	[Parameter] public EventCallback OnFocus { get; set; }
	[Parameter] public EventCallback<String> ValueChanged { get; set; }
	[Parameter] public String Value { get; set; } = "";

	[Parameter] public string Placeholder { get; set; } = "";

	[Parameter] public string ClassName { get; set; }
	[Parameter] public EventCallback<KeyboardEventArgs> OnKeyDown { get; set; }

	[Inject] IJSRuntime JSRuntime { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "input-group " + ClassName);
		// KeyboardEventArgs from any child element are forwarded to the parent's OnKeyDown.
		__builder.AddAttribute(2, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyDown));
		__builder.AddAttribute(3, "data-testid", SearchInputTestId);
		__builder.AddAttribute(4, "b-iwavvylphl");
		__builder.OpenElement(5, "input");
		__builder.AddAttribute(6, "type", "text");
		__builder.AddAttribute(7, "class", "input-control");
		__builder.AddAttribute(8, "placeholder", Placeholder);
		// UpdateValue also assigns Value, so the next render writes back the text the user just
		// typed.
		__builder.AddAttribute(9, "value", Value);
		__builder.AddAttribute(10, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, UpdateValue));
		__builder.AddAttribute(11, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, OnFocus));
		__builder.AddAttribute(12, "aria-label", "Search");
		__builder.AddAttribute(13, "aria-describedby", "search");
		__builder.AddAttribute(14, "b-iwavvylphl");
		__builder.AddElementReferenceCapture(15, element => _element = element);
		__builder.CloseElement();
		__builder.AddMarkupContent(16, "\n\n\t");
		__builder.OpenElement(17, "span");
		__builder.AddAttribute(18, "class", "input-icon");
		// Clicking the span forwards to OnXClick whichever icon is shown.
		__builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleXClickAsync));
		__builder.AddAttribute(20, "b-iwavvylphl");

		// Null, empty and whitespace-only values all show the search icon. For example, "  " shows
		// search, not delete.
		if (string.IsNullOrWhiteSpace(Value))
		{
			__builder.OpenComponent<Image>(21);
			__builder.AddComponentParameter(22, "Src", SearchIcon);
			__builder.AddComponentParameter(23, "Alt", "Search");
			__builder.AddComponentParameter(24, "Width", "14");
			__builder.AddComponentParameter(25, "Height", "14");
			__builder.CloseComponent();
		}
		else
		{
			__builder.OpenElement(26, "div");
			__builder.AddAttribute(27, "b-iwavvylphl");
			__builder.OpenComponent<Image>(28);
			__builder.AddComponentParameter(29, "ClassName", "close");
			__builder.AddComponentParameter(30, "Src", "/Assets/Icons/delete.svg");
			__builder.AddComponentParameter(31, "Alt", "Search");
			__builder.AddComponentParameter(32, "Width", "14");
			__builder.AddComponentParameter(33, "Height", "14");
			__builder.AddComponentParameter(34, "OnClick", EventCallback.Factory.Create(this, ResetValue));
			__builder.CloseComponent();
			__builder.CloseElement();
		}

		__builder.CloseElement();
		__builder.CloseElement();
	}

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		// firstRender is not checked, so both calls run after every render. With AutoFocus set,
		// the input is refocused on each re-render.
		await JSRuntime.InvokeVoidAsync("Interop.Cursor.PreventArrowMovement", _element);

		if (AutoFocus)
		{
			await _element.FocusAsync();
		}
	}

	void UpdateValue(ChangeEventArgs e)
	{
		// A null event value becomes "". The callback is started without being awaited.
		Value = e.Value?.ToString() ?? "";
		ValueChanged.InvokeAsync(Value);
	}

	void ResetValue()
	{
		// The delete icon clears the text and reports "" to the parent in the same way as typing
		// does.
		Value = String.Empty;
		ValueChanged.InvokeAsync(Value);
	}

	async Task HandleXClickAsync()
	{
		await OnXClick.InvokeAsync();
	}

	public async Task FocusAsync()
	{
		// This needs at least one completed render so that _element is set.
		await _element.FocusAsync();
	}
}
