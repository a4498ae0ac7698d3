/*
 * Link wrapper that takes content, a URL, a target and an extra CSS class.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Utility;

namespace Phoenix.Website.Frontend.Components.Base;

public partial class Link : ComponentBase
{
	[Parameter] public RenderFragment? ChildContent { get; set; }
	[Parameter] public string ClassName { get; set; } = "";
	[Parameter] public string? URL { get; set; }
	[Parameter] public string? Target { get; set; }

	/// <summary>
	/// Rebuilt on every read; it always starts with base-link, and ClassName may be empty.
	/// </summary>
	private List<string> Classes => new()
	{
		"base-link",
		ClassName
	};
}
