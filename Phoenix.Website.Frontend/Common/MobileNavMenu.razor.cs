/*
 * Gives the component one parameter: an event callback the parent component can supply.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Common;

public partial class MobileNavMenu : ComponentBase
{
	#region Parameters

	[Parameter]
	public EventCallback OnNavBtnClick { get; set; }

	#endregion
}
