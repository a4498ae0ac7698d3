/*
 * Accepts a CSS class from the parent, empty rather than null by default.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Common;

public partial class FrequentlyAskedQuestionsSection : ComponentBase
{
	[Parameter]
	public string ClassName { get; set; } = "";
}
