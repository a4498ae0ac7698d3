/*
 * Shows a small dialog that asks the user to verify their phone, and builds its UI with
 * RenderTreeBuilder calls instead of Razor markup. OnInitialized takes the current user's phone
 * from UserService before the first render. BuildRenderTree wraps RenderBody in a DialogFrame.
 * RenderBody draws a close button, the phone number, a MultipleInput for the code, and two footer
 * buttons, each wired to the ModalCancel callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.Modals;

public class ConfirmPhoneDialog: Dialog
{
	[Inject]
	protected UserService UserService { get; set; } = null!;
	[Parameter]
	public EventCallback ModalCancel { get; set; }
	private bool IsBusy { get; set; }
	private PhoneNumber Phone { get; set; } = new PhoneNumber();

	protected override void OnInitialized()
	{
		base.OnInitialized();
		// If there is no user or the user has no phone, the default empty PhoneNumber stays, so
		// Phone.ToString() in RenderBody has an object to call.
		Phone = UserService.User?.Phone ?? Phone;
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Blazor diffs by sequence number, so each number must stay fixed for its call site.
		// RenderBody runs as a separate fragment and can restart at 0 without clashing with these.
		builder.OpenComponent<DialogFrame>(0);
		builder.AddComponentParameter(1, "For", (BaseDialog)this);
		builder.AddComponentParameter(2, "Size", DialogSize.Small);
		// The method group becomes a RenderFragment, so DialogFrame decides where the body
		// appears.
		builder.AddAttribute(3, "Body", (RenderFragment)RenderBody);
		builder.CloseComponent();
	}

	private void RenderBody(RenderTreeBuilder builder)
	{
		// The inline display:block overrides any stylesheet rule that hides the modal class, so
		// the dialog shows as soon as it renders.
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "modal reset");
		builder.AddAttribute(2, "id", "myModal");
		builder.AddAttribute(3, "style", "display:block");
		builder.AddAttribute(4, "aria-modal", "true");
		builder.AddAttribute(5, "role", "dialog");
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "modal-dialog modal-dialog-centered   small-dialog");
		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "modal-content");

		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "modal-header");
		builder.OpenComponent<Button>(12);
		builder.AddComponentParameter(13, "Image", "/Assets/Icons/delete.svg");
		builder.AddComponentParameter(14, "ClassName", "close");
		builder.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create(this, ModalCancel));
		builder.CloseComponent();
		builder.CloseElement();

		builder.AddMarkupContent(16, "\n\n                    \n                    ");
		builder.OpenElement(17, "div");
		builder.AddAttribute(18, "class", "modal-body");
		builder.AddMarkupContent(19, "<h3>Please verify</h3>\n                        ");
		builder.AddMarkupContent(20, "<p class=\"mb-3\">Almost done! Please verify your phone.</p>\n                        ");
		builder.OpenElement(21, "div");
		builder.AddAttribute(22, "class", "form-grid one-column pt-0");

		builder.OpenElement(23, "div");
		builder.AddAttribute(24, "class", "form-item flex-column justify-content-center gap-2 mb-2");
		builder.AddMarkupContent(25, "<p class=\"mb-0 w-100\">We sent a verification code to:</p>\n                                ");
		builder.OpenComponent<ImageWithText>(26);
		builder.AddComponentParameter(27, "ClassName", "tel");
		// Phone is assigned only in OnInitialized, so this shows the phone the user had when the
		// component was first set up.
		builder.AddComponentParameter(28, "Text", Phone.ToString());
		builder.CloseComponent();
		builder.CloseElement();

		builder.AddMarkupContent(29, "\n                            ");
		builder.OpenElement(30, "div");
		builder.AddAttribute(31, "class", "form-item flex-column justify-content-center gap-2 mb-3");
		builder.AddMarkupContent(32, "<p class=\"mb-1 w-100\">Please enter the verification code</p>\n                                ");
		builder.OpenComponent<MultipleInput>(33);
		builder.AddComponentParameter(34, "ClassName", "w-auto");
		builder.CloseComponent();
		builder.CloseElement();

		builder.AddMarkupContent(35, "\n                            ");
		builder.OpenElement(36, "div");
		builder.AddAttribute(37, "class", "footer-container");
		builder.OpenComponent<Button>(38);
		builder.AddComponentParameter(39, "ClassName", "dark mr-0");
		builder.AddComponentParameter(40, "Image", "/Assets/Icons/shield-tick.svg");
		builder.AddComponentParameter(41, "Text", "Verify phone");
		builder.AddComponentParameter(42, "OnClick", EventCallback.Factory.Create(this, ModalCancel));
		// Both footer buttons get the same IsBusy value, read from this component's private
		// property.
		builder.AddComponentParameter(43, "IsBusy", IsBusy);
		builder.CloseComponent();
		builder.AddMarkupContent(44, "\n                                ");
		builder.OpenComponent<Button>(45);
		builder.AddComponentParameter(46, "ClassName", "no-border inactive ml-0");
		builder.AddComponentParameter(47, "Text", "Skip for now");
		builder.AddComponentParameter(48, "OnClick", EventCallback.Factory.Create(this, ModalCancel));
		builder.AddComponentParameter(49, "IsBusy", IsBusy);
		builder.CloseComponent();
		builder.CloseElement();

		// These five closes end, in order, form-grid, modal-body, modal-content, modal-dialog and
		// the outer modal div. Every OpenElement needs a matching close or the render tree is
		// malformed.
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}
}
