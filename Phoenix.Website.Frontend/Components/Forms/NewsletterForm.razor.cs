/*
 * Collects an email address and subscribes it to the newsletter. The Input's OnChange and OnBlur
 * handlers keep Email and the EmailField validation state current. Clicking Subscribe, or pressing
 * Enter anywhere inside the wrapper, runs HandleSubscribeNewsletter. That method validates the
 * address, calls NewsletterService, reports the outcome through AlertService, and on success
 * clears the field, notifies the parent, sends tracking events and resets the state after three
 * seconds. The component also listens to UserService.OnUserChanged from OnInitialized until
 * Dispose, refilling Email from the current user.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.Forms;

public class NewsletterForm : ComponentBase, IDisposable
{
	/// <summary>
	/// This is the validation state passed to the Input as FormState. It is set to Normal while
	/// typing, Error on a bad address and Success after subscribing.
	/// </summary>
	private FormState EmailField;
	/// <summary>
	/// This is true only during the three-second window after a successful subscription.
	/// </summary>
	private bool isSubscribed;

	[Parameter] public EventCallback OnSubscribeNewsletterClicked { get; set; }
	[Inject] protected AlertService AlertService { get; set; }
	[Inject] protected UserService UserService { get; set; }
	[Parameter] public string ClassName { get; set; } = "";
	[Parameter] public string FormName { get; set; } = "";
	[Parameter] public string Id { get; set; } = "newsletter";

	/// <summary>
	/// Email flows into the Input's Value. HandleEmailInput, HandleUserChanged and a successful
	/// subscribe (which clears it) write to it.
	/// </summary>
	string Email { get; set; } = "";
	string AlertMessage { get; set; } = "";
	AlertType AlertType { get; set; }
	/// <summary>
	/// IsBusy is passed to the Button and is true only while the subscribe request is awaited.
	/// </summary>
	bool IsBusy { get; set; }

	[Inject] NewsletterService NewsletterService { get; set; }
	[Inject] private MetaPixelService MetaPixelService { get; set; }
	[Inject] private GoogleAnalyticsService GoogleAnalyticsService { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "newsletter-form " + ClassName);
		// Keydown events from child elements, including the email input, bubble up to this div, so
		// pressing Enter inside the input submits the form.
		__builder.AddAttribute(2, "onkeydown", new Func<KeyboardEventArgs, Task>(HandleKeyDown));
		__builder.AddAttribute(3, "b-xr5zikml0k");
		__builder.OpenElement(4, "div");
		__builder.AddAttribute(5, "class", "form-floating d-flex align-items-center position-relative gap-3");
		__builder.AddAttribute(6, "b-xr5zikml0k");
		__builder.OpenComponent<Input>(7);
		__builder.AddComponentParameter(8, "Type", "email");
		__builder.AddComponentParameter(9, "Placeholder", "Email Address");
		__builder.AddComponentParameter(10, "IsRequired", true);
		__builder.AddComponentParameter(11, "Value", Email);
		__builder.AddComponentParameter(12, "OnChange", EventCallback.Factory.Create<string>(this, HandleEmailInput));
		__builder.AddComponentParameter(13, "OnBlur", EventCallback.Factory.Create(this, HandleEmailBlur));
		__builder.AddComponentParameter(14, "Id", Id);
		__builder.AddComponentParameter(15, "TestId", FormName + "-email-subscription-input");
		__builder.AddComponentParameter(16, "FormState", EmailField);
		__builder.CloseComponent();
		__builder.AddMarkupContent(17, "\n\n\t\t");
		__builder.OpenComponent<Button>(18);
		__builder.AddComponentParameter(19, "TestId", "subscribe-button");
		__builder.AddComponentParameter(20, "ClassName", "dark");
		__builder.AddComponentParameter(21, "Text", "Subscribe");
		__builder.AddComponentParameter(22, "OnClick", EventCallback.Factory.Create(this, HandleSubscribeNewsletter));
		__builder.AddComponentParameter(23, "IsBusy", IsBusy);
		__builder.CloseComponent();
		__builder.CloseElement();
		__builder.AddMarkupContent(24, "\n\n\t");
		__builder.AddMarkupContent(25, "<style b-xr5zikml0k>\n\t\t#newsletter-success\n\t\t{\n\t\t\tcolor: green;\n\t\t}\n\n\t\t#newsletter-error, #newsletter-validation\n\t\t{\n\t\t\tcolor: red;\n\t\t}\n\n\t\t.busy\n\t\t{\n\t\t\tpointer-events: none;\n\t\t\topacity: 0.6;\n\t\t}\n\t</style>\n\n\t");
		__builder.AddMarkupContent(26, "<div id=\"newsletter-success\" hidden=\"hidden\" b-xr5zikml0k>Thank you for subscribing!</div>\n    ");
		__builder.AddMarkupContent(27, "<div id=\"newsletter-error\" hidden=\"hidden\" b-xr5zikml0k>Sorry, there was a problem :(</div>\n    ");
		__builder.AddMarkupContent(28, "<div id=\"newsletter-validation\" hidden=\"hidden\" b-xr5zikml0k>Please enter a valid email.</div>");
		__builder.CloseElement();
	}

	protected override void OnInitialized()
	{
		// Dispose removes this same handler, so the service stops calling into the component once
		// it is torn down.
		UserService.OnUserChanged += HandleUserChanged;
	}

	private void HandleUserChanged()
	{
		// A null user or null email becomes "", which clears the box. StateHasChanged is needed
		// because this event comes from the service, not from a UI event that would trigger a
		// render on its own.
		Email = UserService.User?.Email ?? "";
		StateHasChanged();
	}

	public void Dispose()
	{
		UserService.OnUserChanged -= HandleUserChanged;
	}

	private void HandleEmailInput(string value)
	{
		// A null value is ignored and Email keeps its previous text. Any real input resets
		// EmailField to Normal, so an error shown on blur disappears as soon as the user edits the
		// address.
		if (value == null)
		{
			return;
		}

		Email = value;

		EmailField = FormState.Normal;
	}

	private void HandleEmailBlur()
	{
		// On blur, an empty box gives Normal, a non-empty invalid address gives Error, and a valid
		// address is switched back to Normal. For example, "abc" gives Error and "" gives Normal.
		EmailField = !String.IsNullOrEmpty(Email)
			? FormState.Error
			: FormState.Normal;

		if (ValidationUtility.IsEmailValid(Email))
		{
			EmailField = FormState.Normal;
		}
	}

	async Task HandleSubscribeNewsletter()
	{
		// An address that fails IsEmailValid stops here: the field is marked Error and no request
		// is sent.
		if (!ValidationUtility.IsEmailValid(Email))
		{
			EmailField = FormState.Error;
			return;
		}

		var dto = new SubscribeNewsletterDto
		{
			Email = Email,
			FormName = FormName
		};

		// IsBusy is raised around the await so the Button shows its busy state while the request
		// is pending.
		IsBusy = true;
		Result result = await NewsletterService.SubscribeNewsletterAsync(dto);
		IsBusy = false;

		// Failure is signalled by a non-null Exception on the Result, and its message is shown to
		// the user unchanged.
		if (result.Exception != null)
		{
			AlertService.Add(AlertType.Error, result.Exception.Message);
		}

		else
		{
			AlertService.Add(AlertType.Success, "You have successfully subscribed to the newsletter");

			Email = "";
			EmailField = FormState.Success;

			await OnSubscribeNewsletterClicked.InvokeAsync(dto);
			isSubscribed = true;
			// This renders the Success state right away, before the tracking calls and the delay.
			StateHasChanged();

			MetaPixelService.Track("Lead");
			GoogleAnalyticsService.Track("email_subscription");

			// After 3000 ms the field returns to Normal and isSubscribed is cleared. An explicit
			// render shows that change.
			await Task.Delay(3000);
			EmailField = FormState.Normal;
			isSubscribed = false;
			StateHasChanged();
		}
	}

	private async Task HandleKeyDown(KeyboardEventArgs e)
	{
		// Only the "Enter" key submits. All other keys fall through with no effect.
		if (e.Key == "Enter")
		{
			await HandleSubscribeNewsletter();
		}
	}
}
