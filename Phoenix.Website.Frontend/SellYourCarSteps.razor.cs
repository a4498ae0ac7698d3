/*
 * Wraps SellYourCarStepsPage in a component rendered with interactive WebAssembly, where passing
 * true prerenders it on the server first, and sets no IsDemo parameter.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend;

[SellYourCarRoutes.WebAssemblyRenderModeAttribute]
public class SellYourCarRoutes : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder) {
		builder.OpenComponent<Pages.SellYourCarStepsPage>(0);
		builder.CloseComponent();
	}

	private sealed class WebAssemblyRenderModeAttribute : RenderModeAttribute
	{
		public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(true);
	}
}
