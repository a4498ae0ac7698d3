/*
 * Loading indicator parameters: an extra CSS class and a size flag that is small by default.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Base;

public partial class LoadingEffect : ComponentBase
{
	[Parameter] public string ClassName { get; set; } = "";
	[Parameter] public bool IsSmall { get; set; } = true;
}
