/*
 * Asks the user to confirm removing a saved payment card, shows that card, and removes it through
 * CardService when the user confirms. Result starts false and becomes true only after a successful
 * removal, so any other way of closing reports false. Failures appear on the dialog's own AlertBar
 * through ShowAlert. Success is reported through the shared AlertService, because the dialog hides
 * itself straight afterwards.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Website.Backend.Dtos;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Profile;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.Dialogs
{
	public class RemoveCardDialog : Dialog<bool>
	{
		private const string ScopeId = "b-gr8knmdo8f";

		/// <summary>
		/// Must be set before the first render, because BuildBody reads Brand, LastFourDigits and
		/// the expiry fields without null checks.
		/// </summary>
		[Parameter] public PaymentCardDto PaymentCardDto { get; set; }
		[Inject] protected CardService CardService { get; set; }
		[Inject] protected AlertService AlertService { get; set; }
		private bool IsBusy { get; set; } = false;
		private AlertType AlertType { get; set; }
		private string AlertMessage { get; set; } = "";
		public RemoveCardDialog ()
		{
			Result = false;
		}

		protected override void BuildRenderTree ( RenderTreeBuilder builder )
		{
			builder.OpenComponent<DialogFrame>(0);
			builder.AddComponentParameter(1, "For", (BaseDialog)this);
			builder.AddComponentParameter(2, "TestId", "remove-card-dialog");
			builder.AddComponentParameter(3, "Body", (RenderFragment)BuildBody);
			builder.CloseComponent();
		}

		private void BuildBody ( RenderTreeBuilder builder )
		{
			builder.AddMarkupContent(4, $"<h3 {ScopeId}>Remove card</h3>");
			builder.AddMarkupContent(5, $"<p {ScopeId}>Are you sure you want to remove this card?</p>");

			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "form-item option");
			builder.AddAttribute(8, ScopeId);
			builder.OpenComponent<CardItem>(9);
			// The brand is lowercased to pick the icon file, so a brand of Visa loads
			// /Assets/Icons/Cards/visa.svg.
			builder.AddComponentParameter(10, "Image", "/Assets/Icons/Cards/" + PaymentCardDto.Brand.ToLower() + ".svg");
			builder.AddComponentParameter(11, "Num", PaymentCardDto.LastFourDigits);
			// Month and year are joined with a slash, so 3 and 2027 render as 3/2027.
			builder.AddComponentParameter(12, "Date", $"{PaymentCardDto.ExpirationMonth}/{PaymentCardDto.ExpirationYear}");
			builder.AddComponentParameter(13, "IsOptions", false);
			builder.CloseComponent();
			builder.CloseElement();

			builder.OpenElement(15, "div");
			builder.AddAttribute(16, "class", "form-item");
			builder.AddAttribute(17, ScopeId);
			builder.OpenElement(18, "div");
			builder.AddAttribute(19, "class", "tips");
			builder.AddAttribute(20, ScopeId);
			builder.OpenComponent<ImageWithText>(21);
			builder.AddComponentParameter(22, "ClassName", "tip yellow");
			builder.AddComponentParameter(23, "Image", "/Assets/Icons/info-circle.svg");
			builder.AddComponentParameter(24, "Text", "You will no longer be able to use this card in your account.");
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(26, "div");
			builder.AddAttribute(27, "class", "footer-container mt-3");
			builder.AddAttribute(28, ScopeId);
			builder.OpenComponent<Button>(29);
			builder.AddComponentParameter(30, "TestId", "remove-card-button");
			builder.AddComponentParameter(31, "ClassName", "dark");
			builder.AddComponentParameter(32, "Text", "Remove anyway");
			builder.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create(this, HandleRemoveClickAsync));
			builder.AddComponentParameter(34, "IsBusy", IsBusy);
			builder.CloseComponent();
			builder.CloseElement();

			builder.OpenComponent<AlertBar>(36);
			builder.AddComponentParameter(37, "ClassName", "modal-alert");
			// Shows whatever ShowAlert last stored, on the next render of the dialog.
			builder.AddComponentParameter(38, "Type", AlertType);
			builder.AddComponentParameter(39, "Message", AlertMessage);
			builder.CloseComponent();
		}

		private void ShowAlert ( AlertType type, string message )
		{
			AlertType = type;
			AlertMessage = message;
		}

		private void HideAlert ()
		{
			AlertMessage = "";
		}

		private async Task HandleRemoveClickAsync ()
		{

			// Passed to the Remove button as IsBusy on each render while the request is pending.
			IsBusy = true;
			Phoenix.Common.Results.Result response = await CardService.RemoveCardAsync(PaymentCardDto);
			IsBusy = false;

			// On failure the alert shows a generic message rather than the exception text. Result
			// stays false and the dialog stays open, so the user can retry or close it.
			if (response.Exception is not null)
			{
				ShowAlert(AlertType.Error, "Something went wrong. Please try again later.");
				return;
			}

			AlertService.Add(AlertType.Success, "Your payment card has been removed.");

			// Result is set before hiding, so whatever observes the close sees true.
			Result = true;
			IsVisible = false;
		}
	}
}
