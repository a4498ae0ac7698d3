/*
 * Asks the user to confirm making a payment card the default and sends that card to the card
 * service. The constructor sets Result to false, so the dialog reports no change unless the call
 * succeeds. On failure an inline alert appears and the dialog stays open. On success the shared
 * AlertService shows a message, Result becomes true and the dialog closes.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Website.Backend.Dtos;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.Dialogs
{
    public partial class MakeCardDefaultDialog : Dialog<bool>
    {
        public MakeCardDefaultDialog()
        {
            this.Result = false;
        }

        private void ShowAlert(AlertType type, string message)
        {
            this.AlertType = type;
            this.AlertMessage = message;
        }

        private void HideAlert()
        {
            this.AlertMessage = "";
        }


        /// <summary>
        /// May be null; it is passed to the card service without a check.
        /// </summary>
        [Parameter] public PaymentCardDto? PaymentCardDto { get; set; }
        [Inject] protected CardService CardService { get; set; }
        [Inject] protected AlertService AlertService { get; set; }

        private bool IsBusy { get; set; }
        private AlertType AlertType { get; set; }
        private string AlertMessage { get; set; } = "";


        private async Task HandleMakeDefaultClickAsync()
        {
            IsBusy = true;

            var result = await CardService.ChangeDefaultCardAsync(PaymentCardDto);
            // Reset before the result check so the busy state ends on both outcomes.
            IsBusy = false;

            if (result.Exception != null)
            {
                ShowAlert(AlertType.Error, "Something went wrong. Please try again later.");
                return;
            }

            AlertService.Add(AlertType.Success, "You have changed your default payment card successfully!");
            Result = true;
            IsVisible = false;
        }
    }
}
