/*
 * Lets the user report a comment with a reason and an optional explanation, then sends the report
 * through the comment service and closes the dialog with Result true on success. Failures and the
 * missing-explanation case show an inline alert through AlertType and AlertMessage and keep the
 * dialog open. Success is announced through the shared AlertService instead. Cancel closes with
 * Result false.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Comment;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Services;

namespace Phoenix.Website.Frontend.Components.Dialogs
{
	public partial class FlagCommentDialog : Dialog<bool>
	{
		[Parameter] public CommentDto CommentDto { get; set; } = new();

		[Inject] public ICommentService CommentService { get; set; }
		[Inject] public AlertService AlertService { get; set; }

		private string AlertMessage { get; set; } = "";
		private AlertType AlertType { get; set; }
		private CommentReportDto CommentReportDto { get; set; } = new();
		public bool IsBusy { get; set; }
		private void HandleReportReasonExplanation(InputChangeEventArgs<string> e)
		{
			CommentReportDto.Explanation = e.Value;
			// Re-renders at once so the typed explanation shows up in the bound report.
			this.StateHasChanged();
		}

		private async Task HandleFlagCommentClick()
		{
			// Only the Other reason needs an explanation; for example, Other with "  " is rejected
			// here, while any other reason may be sent with no text.
			if (CommentReportDto.Reason == ReportReason.Other && string.IsNullOrWhiteSpace(CommentReportDto.Explanation))
			{
				ShowAlert(AlertType.Error, "Please specify a reason for reporting the comment.");
				return;
			}
			CommentReportDto.CommentId = CommentDto.CommentId;
			CommentReportDto.ReporterUserProfileId = 0;

			this.IsBusy = true;
			var result = await this.CommentService.ReportCommentAsync(CommentReportDto);
			// Cleared before the result is checked so both the error and success paths re-enable
			// the dialog.
			this.IsBusy = false;

			if (result.Exception != null)
			{
				ShowAlert(AlertType.Error, "Something went wrong, please try again later.");
				return;
			}

			AlertService.Add(AlertType.Success, "You have successfully submitted a report.");
			// Replaces the report so the next opening starts without the old reason and
			// explanation.
			CommentReportDto = new();
			Result = true;
			IsVisible = false;
		}

		private async Task HandleCancelClick()
		{
			Result = false;
			IsVisible = false;
		}

		private void ShowAlert(AlertType type, string message)
		{
			this.AlertType = type;
			this.AlertMessage = message;
			this.StateHasChanged();
		}

		private void HideAlert()
		{
			// An empty message is the hidden state, the same as the initial value.
			this.AlertMessage = "";
			this.StateHasChanged();
		}
	}
}
