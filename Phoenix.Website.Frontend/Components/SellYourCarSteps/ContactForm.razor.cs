/*
 * Code-behind for a Blazor form component that takes a SubmissionDto from its parent and
 * re-renders whenever the injected UserService reports a user change. The handler is attached in
 * OnInitialized and detached in Dispose, so the service stops calling into the component once it
 * is removed.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps;

public partial class ContactForm : IDisposable
{
	private Phoenix.Base.Frontend.Components.Forms.FormField _contactCountryFormField = null!;
	private Phoenix.Base.Frontend.Components.Forms.FormField _contactPersonPhoneFormField = null!;
	private Phoenix.Base.Frontend.Components.Forms.FormField _itemCountryFormField = null!;
	private Phoenix.Base.Frontend.Components.Forms.FormField _issueCountryFormField = null!;
	private bool _isContactCountryChanged;
	private bool _isContactPersonPhoneChanged;
	private bool _isItemCountryChanged;
	private bool _isIssueCountryChanged;

	[Parameter]
	public required SubmissionDto Model { get; set; }

	[Inject]
	protected UserService UserService { get; set; } = null!;

	private bool IsReadOnly { get; set; }
	private bool IsDisabled { get; set; }

	protected override void OnInitialized()
	{
		UserService.OnUserChanged += UserService_OnUserChanged;
	}

	public void Dispose()
	{
		// Without this, the service would keep a reference to this component after it leaves the
		// page.
		UserService.OnUserChanged -= UserService_OnUserChanged;
	}

	private void UserService_OnUserChanged()
	{
		// The event carries no data, so the handler only queues a re-render of this component.
		StateHasChanged();
	}


	private void HandlePhoneChange(Phoenix.Base.Frontend.Components.Inputs.InputChangeEventArgs<Phoenix.Common.Types.PhoneNumber> args)
	{
		if (args.ByUser)
		{
		}
	}
}
