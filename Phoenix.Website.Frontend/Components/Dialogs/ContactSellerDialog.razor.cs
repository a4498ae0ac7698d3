/*
 * Dialog that sends a message to a seller about a listing and records start and completion events
 * with the Meta pixel and Google Analytics. Opening the dialog records the start. HandleSendAsync
 * sends the typed text through ChatService. A failed send shows an inline error and leaves the
 * dialog open. A successful one records completion, posts a success alert, clears the text and
 * closes the dialog.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.Dialogs;

public partial class ContactSellerDialog : Dialog
{
	[Parameter]
	public long SellerUserProfileId { get; set; }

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
		MetaPixelService.TrackCustom("InitiateContactSeller");
		GoogleAnalyticsService.Track("contact_seller_start");
	}

	private void HandleInput(string input)
	{
		message = input;
	}

	private async Task HandleSendAsync()
	{
		// Set before the await so the view can show progress while the send is in flight.
		isBusy = true;
		
		var response = await ChatService.SendMessageAsync(SellerUserProfileId, message, ListingId);
		
		isBusy = false;

		// Send failures come back in response.Exception rather than as a thrown exception, so the
		// dialog stays open and the typed message is kept for a retry.
		if (response.Exception != null)
		{
			alert.Type = AlertType.Error;
			alert.Message = "Could not send your message";
			StateHasChanged();
			return;
		}
		
		MetaPixelService.TrackCustom("ContactSeller");
		GoogleAnalyticsService.Track("contact_seller_complete");
		AlertService.Add(AlertType.Success, "Your message has been sent");
		// Clears any inline error left by an earlier failed attempt, so it does not reappear the
		// next time the dialog opens.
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
