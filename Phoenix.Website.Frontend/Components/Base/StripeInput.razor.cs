/*
 * Hosts a Stripe input inside a Blazor component. It renders an empty container div. After the
 * first render it passes that element, the input Type and the configured Stripe public key to a
 * JavaScript mount function, along with a reference to itself. Script then calls back through the
 * two JS-invokable methods: HandleSubmit forwards to OnPressedEnter, and HandleStripeChange
 * updates the shown error text and reports completion through OnChange.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Stripe;
using Phoenix.Website.Shared.Settings;

namespace Phoenix.Website.Frontend.Components.Base;

public class StripeInput : ComponentBase
{
	private ElementReference _element;

	[Parameter]
	public string Label { get; set; } = null!;
	[Parameter]
	public EventCallback OnPressedEnter { get; set; }
	[Parameter]
	public string? Id { get; set; }
	[Parameter]
	public string ClassName { get; set; } = default!;
	[Parameter]
	public string Icon { get; set; } = "";
	[Parameter]
	public string Type { get; set; } = default!;
	[Parameter]
	public string? ErrorText { get; set; }
	[Parameter]
	public bool IsSuccessful { get; set; }
	[Parameter]
	public bool IsFailed { get; set; }
	[Parameter]
	public bool IsVerified { get; set; }
	[Parameter]
	public EventCallback<bool> OnChange { get; set; }
	[Parameter]
	public FormState FormState { get; set; }

	[Inject]
	private IJSRuntime JSRuntime { get; set; } = null!;
	[Inject]
	public SharedSettings Settings { get; private set; } = default!;

	/// <summary>
	/// Sequence numbers are fixed per source position, including inside the conditional blocks, so
	/// the renderer's diff can match frames between renders; keep them constant when editing.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "input-wrapper " + ClassName);

		if(Id is not null)
		{
			builder.OpenElement(2, "label");
			builder.AddAttribute(3, "for", Id);
			builder.AddContent(4, Label);
			builder.CloseElement();
		}

		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "id", Id);
		builder.AddAttribute(7, "class", "form-control input-content");
		// The reference captured here is what OnAfterRenderAsync hands to the script as the mount
		// target.
		builder.AddElementReferenceCapture(8, reference => _element = reference);
		builder.CloseElement();

		if(Icon != "")
		{
			builder.OpenComponent<Image>(9);
			builder.AddComponentParameter(10, "ClassName", "input");
			builder.AddComponentParameter(11, "Src", Icon);
			builder.AddComponentParameter(12, "Alt", Type);
			builder.AddComponentParameter(13, "Width", "20");
			builder.AddComponentParameter(14, "Height", "20");
			builder.CloseComponent();
		}

		if(ErrorText is not null)
		{
			builder.OpenElement(15, "span");
			builder.AddAttribute(16, "class", "error-text");
			builder.AddContent(17, ErrorText);
			builder.CloseElement();
		}

		builder.CloseElement();
	}

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		// Mounting runs only on the first render because the element reference is filled in only
		// after the element exists in the DOM; running it on every render would call Mount again.
		if (firstRender)
		{
			await JSRuntime.InvokeVoidAsync("Interop.Stripe.Mount", DotNetObjectReference.Create(this), _element, Type, Settings.Stripe.PublicKey);
		}
	}

	[JSInvokable]
	public async Task HandleSubmit()
	{
		await OnPressedEnter.InvokeAsync();
	}

	[JSInvokable]
	public void HandleStripeChange(StripeChangeEvent e)
	{
		// A completed input triggers a re-render even when the error is unchanged. Error text is
		// replaced only when the message differs and is cleared once Stripe reports no error, so
		// repeated events with the same message cause no extra render.
		if(e.Complete)
		{
			StateHasChanged();
		}
		
		if(e.Error is not null)
		{
			if(ErrorText != e.Error.Message)
			{
				ErrorText = e.Error.Message;
				StateHasChanged();
			}
		}
		else if(ErrorText is not null)
		{
			ErrorText = null;
			StateHasChanged();
		}

		// The completion flag goes to OnChange without being awaited, so the JS call returns
		// without waiting for the parent's handler.
		OnChange.InvokeAsync(e.Complete).AndForget();
	}

}
