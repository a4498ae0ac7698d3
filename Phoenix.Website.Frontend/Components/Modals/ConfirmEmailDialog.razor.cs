/*
 * Code-behind state for a dialog on the shared Dialog base: it gets the user service injected,
 * exposes a cancel callback to its parent, and holds a busy flag and a phone number that starts
 * empty.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Common.Data;
using Phoenix.Common.Enums;
using Phoenix.Common.Extensions;
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Components.Forms;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Data;


namespace Phoenix.Website.Frontend.Components.Modals;

public partial class ConfirmEmailDialog : Dialog
{
	[Inject] protected UserService UserService { get; set; }

	[Parameter] public EventCallback ModalCancel { get; set; }

	private bool IsBusy { get; set; }
	private string PhoneNumber { get; set; } = "";
}
