/*
 * Collects an email address and subscribes it to the newsletter through NewsletterService. The
 * body's Input updates Email and its FormState on change and blur. The Button runs the subscribe
 * handler, and so does Enter pressed anywhere in the body. Email is prefilled from UserService on
 * each parameter update and again whenever OnUserChanged fires; that subscription is taken in
 * OnInitialized and released in Dispose. A successful subscription raises a success alert,
 * notifies the parent and hides the dialog.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.Dialogs
{
	public class NewsletterDialog : Dialog<bool>, IDisposable
	{
		private const string ScopeId = "b-q20jpqo45l";

		private string Email { get; set; } = "";
		/// <summary>
		/// Normal while typing or once the address is valid, Invalid after a blur with a rejected
		/// address, Error after a rejected submit, and Success after subscribing.
		/// </summary>
		private FormState EmailField;
		private bool isSubscribed = false;
		[Parameter] public EventCallback OnSubscribeNewsletterClicked { get; set; }
		[Parameter] public string FormName { get; set; } = "Popup";
		[Parameter] public string Id { get; set; } = "newsletter";
		[Inject] protected AlertService AlertService { get; set; }
		[Inject] protected UserService UserService { get; set; }
		[Inject] private NewsletterService NewsletterService { get; set; }
		private AlertType AlertType { get; set; }
		private string AlertMessage { get; set; } = "";
		private bool IsBusy { get; set; } = false;

		protected override void BuildRenderTree ( RenderTreeBuilder builder )
		{
			builder.OpenComponent<DialogFrame>(0);
			builder.AddComponentParameter(1, "For", (BaseDialog)this);
			builder.AddComponentParameter(2, "Body", (RenderFragment)BuildBody);
			builder.CloseComponent();
		}

		private void BuildBody ( RenderTreeBuilder builder )
		{
			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "newsletter-dialog");
			builder.AddAttribute(5, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
			// ScopeId is added as a bare attribute here and in every literal tag below, so one
			// attribute marks all the markup the dialog emits.
			builder.AddAttribute(6, ScopeId);
			builder.AddMarkupContent(7, $"<div class=\"title-wrapper text-center\" {ScopeId}><h2 {ScopeId}>Stay Updated</h2></div>");
			builder.AddMarkupContent(8, $"<p class=\"subtitle\" {ScopeId}>Subscribe to our newsletter and stay up to date with the latest EVTARO Cars news</p>");

			builder.OpenElement(9, "div");
			builder.AddAttribute(10, "class", "form-floating d-flex align-items-center position-relative gap-3");
			builder.AddAttribute(11, ScopeId);

			builder.OpenComponent<Input>(12);
			builder.AddComponentParameter(13, "Type", "email");
			builder.AddComponentParameter(14, "Placeholder", "Email Address");
			builder.AddComponentParameter(15, "IsRequired", true);
			builder.AddComponentParameter(16, "Value", Email);
			builder.AddComponentParameter(17, "OnChange", EventCallback.Factory.Create<string>(this, HandleEmailInput));
			builder.AddComponentParameter(18, "OnBlur", EventCallback.Factory.Create(this, HandleEmailBlur));
			builder.AddComponentParameter(19, "Id", Id);
			builder.AddComponentParameter(20, "FormState", EmailField);
			builder.CloseComponent();

			builder.OpenComponent<Button>(22);
			builder.AddComponentParameter(23, "ClassName", "gold");
			builder.AddComponentParameter(24, "Text", "Subscribe");
			builder.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create(this, HandleSubscribeNewsletter));
			builder.AddComponentParameter(26, "IsBusy", IsBusy);
			builder.CloseComponent();

			builder.CloseElement();
			builder.CloseElement();
		}

		protected override void OnInitialized ()
		{
			base.OnInitialized();
			UserService.OnUserChanged += HandleUserChanged;
		}

		public new void Dispose ()
		{
			base.Dispose();
			// Stops UserService from calling HandleUserChanged on this component after it is
			// disposed.
			UserService.OnUserChanged -= HandleUserChanged;
		}

		/// <summary>
		/// Runs on every parameter update, so a parent re-render while a user is signed in resets
		/// Email to the account address and replaces any typed text.
		/// </summary>
		protected override void OnParametersSet ()
		{
			if (UserService.User is not null)
			{
				Email = UserService.User.Email;
				StateHasChanged();
			}
		}

		private void HandleUserChanged ()
		{
			// On sign-out User is null, so the field is cleared instead of keeping the previous
			// account's address.
			Email = UserService.User?.Email ?? "";
			StateHasChanged();
		}

		private void HandleEmailInput (string? value)
		{
			if (value is null)
			{
				return;
			}

			Email = value;
			EmailField = FormState.Normal;
		}

		private void HandleEmailBlur ()
		{
			// An empty field stays Normal, so leaving an untouched field shows no error. Any other
			// value is Invalid unless IsEmailValid accepts it, so a half-typed address ends
			// Invalid.
			EmailField = string.IsNullOrEmpty(Email) ? FormState.Normal : FormState.Invalid;

			if (ValidationUtility.IsEmailValid(Email))
			{
				EmailField = FormState.Normal;
			}
		}

		private async Task HandleSubscribeNewsletter ()
		{
			// Checked before IsBusy is set, so a rejected address marks the field Error and
			// returns without calling the service.
			bool isEmailValid = ValidationUtility.IsEmailValid(Email);
			if (!isEmailValid)
			{
				EmailField = FormState.Error;
				return;
			}

			SubscribeNewsletterDto dto = new SubscribeNewsletterDto()
			{
				Email = Email,
				FormName = FormName,
			};

			IsBusy = true;
			Result response = await NewsletterService.SubscribeNewsletterAsync(dto);
			IsBusy = false;

			// A failed result raises an alert with its exception message and returns early,
			// leaving the dialog open and Email kept for a retry.
			if (response.Exception is not null)
			{
				AlertService.Add(AlertType.Error, response.Exception.Message);
				return;
			}

			AlertService.Add(AlertType.Success, "You have successfully subscribed to the newsletter");

			Email = "";
			EmailField = FormState.Success;

			// The parent receives the DTO that was sent, which still holds the address even though
			// Email has already been cleared.
			await OnSubscribeNewsletterClicked.InvokeAsync(dto);

			isSubscribed = true;
			StateHasChanged();

			IsVisible = false;
		}

		private async Task HandleKeyDown (KeyboardEventArgs e)
		{
			if (e.Key == "Enter")
			{
				await HandleSubscribeNewsletter();
			}
		}
	}
}
