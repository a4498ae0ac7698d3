using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Pages;

/// <summary>
/// Renders a page interactively in WebAssembly, prerendered on the server or not.
/// </summary>
internal sealed class RenderModeInteractiveWebAssemblyAttribute(bool prerender) : RenderModeAttribute
{
	/// <summary>
	/// Creates a new mode on every read, passing on the prerender flag given to the attribute.
	/// </summary>
	public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender);
}
