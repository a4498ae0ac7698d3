/*
 * Re-renders a sell-your-car form section each time the injected window service reports a resize.
 * The handler is attached in OnInitialized and detached in Dispose.
 */
using System;
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps.StepTwo;

public partial class Vehicle4Section : IDisposable
{
	#region External Members

	[Parameter]
	public required SubmissionDto Model
	{
		get;
		set;
	}

	[Inject]
	protected IDOMWindowService DOMWindowService
	{
		get;
		set;
	}

	#endregion

	#region Life Cycle Methods

	protected override void OnInitialized()
	{
		DOMWindowService.OnResize += DOMWindowService_OnResize;
	}

	public void Dispose()
	{
		// Without this, the service keeps a reference to the component and would still call
		// StateHasChanged after disposal.
		DOMWindowService.OnResize -= DOMWindowService_OnResize;
	}

	#endregion

	#region Methods

	private void DOMWindowService_OnResize()
	{
		StateHasChanged();
	}

	#endregion
}
