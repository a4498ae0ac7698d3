/*
 * Partial component class; the framework injects a NavigationManager into it.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Pages;

public partial class PrivacyPolicyPage : IPageAssemblyMarker
{
	/// <summary>
	/// Filled by dependency injection; null! only silences nullable-reference warnings.
	/// </summary>
	[Inject]
	private NavigationManager NavManager { get; set; } = null!;
}
