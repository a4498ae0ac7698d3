/*
 * Base for modal dialogs whose markup is not rendered where the component sits: BuildRenderTree is
 * empty, and Render(frame) builds the modal for a DialogFrame, which hands it through
 * DialogContent to DialogService for DialogOutlet to display. Visibility lives in IsVisible.
 * Changing it calls the subclass Show or Hide, fires OnIsVisibleChanged without awaiting, and
 * requests a render. Pressing Escape (via IDOMWindowService.OnKeyUp, subscribed in OnInitialized
 * and removed in Dispose) or clicking the default close button sets IsVisible to false.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Frontend.Utility;
using Phoenix.Base.Shared.Services;

namespace Phoenix.Base.Frontend.Components.Dialogs;

public abstract class BaseDialog : ComponentBase, IDisposable
{
	[Parameter]
	public EventCallback<bool> OnIsVisibleChanged { get; set; }

    [Parameter]
    public string TestId { get; set; }

    [Parameter]
    public string ClassName { get; set; } = "";

	[Parameter]
	public string ModalDialogClassName { get; set; } = "";

    private bool isVisible;

	[Parameter]
	public bool IsVisible
	{
		get { return isVisible; }
		set
		{
			// The early return means Show, Hide and the callback run only on a real transition, so
			// setting true on an open dialog does nothing.
			if (value == isVisible)
			{
				return;
			}

			isVisible = value;

			if (isVisible)
			{
				Show();
			}
			else
			{
				Hide();
			}

			// A property setter cannot await, so the callback is started and left to finish on its
			// own.
			OnIsVisibleChanged.InvokeAsync(isVisible).AndForget();

			StateHasChanged();
		}
	}

	internal DialogFrame? Frame { get; set; }

	[Inject]
	private IDOMWindowService DomWindowService { get; set; } = default!;

	protected override void OnInitialized()
	{
		DomWindowService.OnKeyUp += HandleKeyUp;
	}

	public void Dispose()
	{
		DomWindowService.OnKeyUp -= HandleKeyUp;

		// Dispose clears the field directly instead of going through IsVisible, so Hide still runs
		// but no callback or render is requested on a disposed component.
		if (isVisible)
		{
			isVisible = false;
			Hide();
		}
	}

	/// <summary>
	/// Hides the dialog if escape is pressed
	/// </summary>
	private void HandleKeyUp(string pressedKey)
    {
		// Escape closes the dialog by assigning IsVisible, so the subclass Hide runs just as it
		// does for the close button.
		if (pressedKey == "Escape")
		{
			IsVisible = false;
		}
    }

	private void HandleXClick()
	{
		IsVisible = false;
	}

	protected abstract void Show();
	protected abstract void Hide();

	//We can not override the render-tree,
	//because we have to render two layers in two different DOM elements.
	protected override void BuildRenderTree(RenderTreeBuilder __builder)  { }

    /// <summary>
    /// Returns a fragment that emits nothing while hidden; otherwise it builds modal &gt;
    /// modal-dialog &gt; modal-content with header, body and optional footer from the frame's
    /// fragments.
    /// </summary>
    internal RenderFragment Render(DialogFrame frame) => __builder =>
    {
		if (IsVisible == false)
		{
			return;
		}

		// For example, ClassName "a", frame.ClassName "b" and Size Large give the list "modal",
		// "a", "b", "large-dialog", which is passed to StyleUtility.Join.
		var classNames = new List<string>() { "modal", ClassName, frame.ClassName };

		switch (frame.Size)
		{
			case DialogSize.Small:
                classNames.Add("small-dialog"); 
				break;
			case DialogSize.Normal:
                classNames.Add("normal-dialog");
				break;
			case DialogSize.Large:
                classNames.Add("large-dialog");
				break;
			case DialogSize.ExtraLarge:
                classNames.Add("xlarge-dialog");
				break;
			// Any other DialogSize value adds no size class.
			default: break;
		}

		// The fixed sequence numbers let the renderer diff this tree; each position keeps its own
		// number, so new elements need numbers not used elsewhere in this fragment.
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", StyleUtility.Join(classNames));
		__builder.AddAttribute(2, "data-testid", frame.TestId);
		// The element is only emitted while visible, so it is forced to display inline instead of
		// relying on CSS toggling.
		__builder.AddAttribute(3, "style", "display:block");
		__builder.AddAttribute(4, "aria-modal", "true");
		__builder.AddAttribute(5, "role", "dialog");

        __builder.OpenElement(6, "div");
        __builder.AddAttribute(7, "class", "modal-dialog modal-dialog-centered modal-dialog-scrollable " + ModalDialogClassName);
		{
            __builder.OpenElement(8, "div");
			__builder.AddAttribute(9, "class", "modal-content");
			{
                __builder.OpenElement(10, "div");
				__builder.AddAttribute(11, "class", "modal-header");
	            {

                // Without a Header fragment, a default header with a logo and a close button is
                // used. A custom header replaces both, so that dialog has no close button unless
                // the header supplies one.
                if (frame.Header == null)
                {
                    __builder.AddMarkupContent(12, "<div></div>\n\t\t\t\t\t\t\t");

                    __builder.OpenComponent<Image>(13);
					__builder.AddComponentParameter(14, "ClassName", "logo");
					__builder.AddComponentParameter(15, "Src", "/Assets/Logos/evtaro-cars-sb-2024.svg");
					__builder.CloseComponent();

					__builder.OpenComponent<Button>(16);
                    __builder.AddComponentParameter(17, "TestId", "close-dialog-button");
                    __builder.AddComponentParameter(18, "Image", "/Assets/Icons/delete.svg");
					__builder.AddComponentParameter(19, "ClassName", "close");
					// The close button routes through HandleXClick, which clears IsVisible and so
					// runs Hide and the callback.
					__builder.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create(this, HandleXClick));
					__builder.CloseComponent();
				}
                else
                {
                    __builder.AddContent(21, frame.Header);
				}
                
            }

                __builder.CloseElement();

                __builder.AddMarkupContent(22, "\n\n\t\t\t\t\t");

                __builder.OpenElement(23, "div");
				__builder.AddAttribute(24, "class", "modal-body");
                __builder.AddAttribute(25, "data-testid", "modal-body-wrapper");
                __builder.AddContent(26, frame.Body);

                __builder.CloseElement();

                // The body wrapper is always emitted, even for a null Body, while the footer
                // wrapper appears only when a Footer is given.
                if (frame.Footer != null)
                {

                    __builder.OpenElement(27, "div");
                    __builder.AddAttribute(28, "class", "modal-footer");
                    __builder.AddContent(29, frame.Footer);

                    __builder.CloseElement();
                }

            }

            __builder.CloseElement();

        }

        __builder.CloseElement();

        __builder.CloseElement();
    };
}
