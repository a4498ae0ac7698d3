/*
 * Shows a listing's description in a collapsible panel whose toggle controls appear only when the
 * text is taller than 70 pixels. The height is unknown until the browser has laid out the text, so
 * the first render treats the text as short. OnAfterRenderAsync then measures the captured span
 * through JavaScript interop, stores the result in textHeightPx and calls StateHasChanged, and the
 * second render shows the arrow and button when needed. Both controls call OnFullDescription,
 * which flips IsOpen and so swaps the "open" class and the button label.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;
public class CarDescription : ComponentBase
{
	private double textHeightPx;
	/// <summary>
	/// Threshold for the short/long decision; text exactly this tall still counts as short.
	/// </summary>
	private const double readMoreVisibleHeightPx = 70;
	private ElementReference element;
	[Parameter]
	public string Text { get; set; } = "";

	[Parameter]
	public bool IsOpen { get; set; }

	[Inject]
	private IJSRuntime JsRuntime { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// Before the first measurement textHeightPx is 0, so this is true and the arrow and the
		// Read button stay hidden.
		var isShort = textHeightPx <= readMoreVisibleHeightPx;
		// The "open" class is added when IsOpen is false and left out when it is true; the arrow
		// and the content block share it.
		var openClass = IsOpen ? "" : "open";

		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "car-description-container");
		__builder.AddAttribute(2, "b-zfmlbsp3c3");

		__builder.OpenElement(3, "div");
		__builder.AddAttribute(4, "class", "header");
		__builder.AddAttribute(5, "b-zfmlbsp3c3");
		__builder.AddMarkupContent(6, "<h2 class=\"heading-2\" b-zfmlbsp3c3>Description</h2>\n\t\t");
		__builder.OpenElement(7, "div");
		// For short text the arrow stays in the markup with the "invisible" class, so its click
		// handler remains attached.
		__builder.AddAttribute(8, "class", "arrow " + openClass + " " + (isShort ? "invisible" : ""));
		__builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnFullDescription));
		__builder.AddAttribute(10, "b-zfmlbsp3c3");
		__builder.OpenComponent<Phoenix.Website.Frontend.Components.Base.Image>(11);
		__builder.AddComponentParameter(12, "Src", "/Assets/Icons/arrow-up.svg");
		__builder.CloseComponent();
		__builder.CloseElement();
		__builder.CloseElement();

		__builder.AddMarkupContent(13, "\n\t");
		__builder.OpenElement(14, "div");
		__builder.AddAttribute(15, "class", "description-content " + openClass + " " + (isShort ? "no-description" : ""));
		__builder.AddAttribute(16, "b-zfmlbsp3c3");
		// The span reference is captured in both branches, so the JavaScript height call always
		// receives a rendered element, including the "No description" placeholder.
		if (Text == "")
		{
			__builder.OpenElement(17, "div");
			__builder.AddAttribute(18, "b-zfmlbsp3c3");
			__builder.OpenElement(19, "span");
			__builder.AddAttribute(20, "data-testid", "description-wrapper");
			__builder.AddAttribute(21, "b-zfmlbsp3c3");
			__builder.AddElementReferenceCapture(22, reference => element = reference);
			__builder.AddMarkupContent(23, "\n\t\t\t\t\tNo description\n\t\t\t\t");
			__builder.CloseElement();
			__builder.CloseElement();
		}
		else
		{
			__builder.OpenElement(24, "div");
			__builder.AddAttribute(25, "b-zfmlbsp3c3");
			__builder.OpenElement(26, "span");
			__builder.AddAttribute(27, "data-testid", "description-wrapper");
			__builder.AddAttribute(28, "b-zfmlbsp3c3");
			__builder.AddElementReferenceCapture(29, reference => element = reference);
			__builder.AddContent(30, new MarkupString(Text));
			__builder.CloseElement();
			__builder.CloseElement();
			if (!isShort)
			{
				__builder.OpenComponent<Phoenix.Website.Frontend.Components.Base.Button>(31);
				__builder.AddComponentParameter(32, "ClassName", "dark mt-3 z-2");
				__builder.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create(this, OnFullDescription));
				// The label follows IsOpen: true shows "Read more" and false shows "Read less".
				__builder.AddComponentParameter(34, "Text", IsOpen ? "Read more" : "Read less");
				__builder.CloseComponent();
			}
		}
		__builder.CloseElement();
		__builder.CloseElement();
	}

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		// Measures only on the first render, so a later change of Text keeps the old height and
		// the old short/long decision.
		if (firstRender)
		{
			var height = await JsRuntime.InvokeAsync<double>("Interop.Desc.GetTextHeight", element);
			textHeightPx = height;
			// Needed because textHeightPx is a plain field; without this call the new height would
			// not reach the markup until some other event re-rendered the component.
			StateHasChanged();
		}
	}

	private void OnFullDescription()
	{
		// With empty Text the toggle is ignored, so the placeholder never switches state. When
		// Text is not empty, the EventCallback re-renders the component after the flip.
		if (Text != "")
			IsOpen = !IsOpen;
	}
}
