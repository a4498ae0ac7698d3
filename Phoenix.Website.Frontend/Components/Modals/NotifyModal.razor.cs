/*
 * Dialog for requesting notifications on one listing: the parent passes the listing id and car
 * details, and the handlers either hide it and raise ModalCancel, or fill a notification with
 * listing and username, then raise ModalOk.
 */
using Phoenix.Base.Frontend.Components.Dialogs;
using Microsoft.AspNetCore.Components;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Notification;
using Phoenix.Website.Frontend.Enums;

namespace Phoenix.Website.Frontend.Components.Modals;

public partial class NotifyModal : Dialog
{
	[Parameter] public EventCallback ModalOk { get; set; }
	[Parameter] public EventCallback ModalCancel { get; set; }
	[Parameter] public long ListingId { get; set; }
	[Parameter] public string[] CarImages { get; set; }
	[Parameter] public string CarIcon { get; set; } = "/Assets/Icons/Cars/audi.svg";
	[Parameter] public string CarName { get; set; } = "Audi R8";

	[Inject] private NotificationService NotificationService { get; set; }
	[Inject] private AlertService AlertService { get; set; }
	[Inject] private UserService UserService { get; set; }

	/// <summary>
	/// One instance lives for the component's lifetime, so repeated calls overwrite its fields.
	/// </summary>
	private MakeModelNotification MakeModelNotification = new MakeModelNotification();

	protected override async Task OnInitializedAsync()
	{

	}
	private async Task HandleCloseAsync()
	{
		// Hides the dialog before the parent hears of the cancel.
		IsVisible = false;
		await ModalCancel.InvokeAsync();
	}
	private async Task AddNotification()
	{
		MakeModelNotification.ListingId = ListingId;
		// With no username the method returns before ModalOk, so the parent gets no signal, though
		// ListingId is already set.
		if (UserService.User?.Username == null)
		{
			// we shouldn't allow this may never happen
			return;
		}
		MakeModelNotification.Username = UserService.User.Username;


		await ModalOk.InvokeAsync();
	}

}
