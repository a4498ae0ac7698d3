/*
 * Dialog that sends a free-text inquiry about a listing through ChatService and records start and
 * completion events with the Meta pixel and Google Analytics. Unlike the seller contact dialog, it
 * names no recipient, only the listing. A failed send shows an inline error and keeps the dialog
 * open. A successful one posts a thank-you alert, clears the text and closes the dialog.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.Dialogs;

public partial class InquireDialog : Dialog
{
	[Parameter]
	public long ListingId { get; set; }

	[Inject]
	private ChatService ChatService { get; set; }

	[Inject]
	protected AlertService AlertService { get; set; }
	
	[Inject]
	private MetaPixelService MetaPixelService { get; set; }

	[Inject]
	private GoogleAnalyticsService GoogleAnalyticsService { get; set; }

	private bool isBusy;
	private string message = "";
	private Alert alert = new();

	protected override void Hide()
	{
		base.Hide();
	}

	protected override void Show()
	{
		base.Show();
		MetaPixelService.TrackCustom("InitiateInquire");
		GoogleAnalyticsService.Track("inquire_start");
	}

	private void HandleInput(string input)
	{
		message = input;
	}

	private async Task HandleSendAsync()
	{
		isBusy = true;
		
		var response = await ChatService.SendInquiryAsync(message, ListingId);
		
		isBusy = false;

		// The failure is read from the response, so the typed inquiry stays in place for another
		// attempt.
		if (response.Exception != null)
		{
			alert.Type = AlertType.Error;
			alert.Message = "Could not send your message";
			StateHasChanged();
			return;
		}
		
		MetaPixelService.TrackCustom("Inquire");
		GoogleAnalyticsService.Track("inquire_complete");
		AlertService.Add(AlertType.Success, "Thank you for your interest. A specialist will be in touch with you soon.");
		// Clears an inline error left by a previous failed send before the dialog closes.
		HideAlert();
		message = "";
		IsVisible = false;
	}
	
	private void HideAlert()
	{
		alert.Message = "";
		StateHasChanged();
	}
}
