using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Common;

namespace Phoenix.Website.Frontend;

/// <summary>
/// The router of the site, rendered by <see cref="App"/>: interactive in WebAssembly (prerendered on the server), so
/// the whole site runs in the browser. It finds the pages in the assembly of <see cref="IPageAssemblyMarker"/> and
/// shows them in <see cref="MainLayout"/> unless a page names its own layout.
/// </summary>
[AppRoutes.InteractiveWebAssemblyRenderMode]
public class AppRoutes : ComponentBase
{
	/// <summary>
	/// Resolved once per process; Router searches this assembly for routable pages.
	/// </summary>
	private static readonly Assembly PageAssembly = typeof(IPageAssemblyMarker).Assembly;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Sequence numbers are fixed literals, so diffing stays stable across renders. Each must
		// stay unique within its builder.
		builder.OpenComponent<Router>(0);
		builder.AddComponentParameter(1, "AppAssembly", PageAssembly);
		builder.AddComponentParameter(2, "Found", (RenderFragment<RouteData>)(routeData => found =>
		{
			found.OpenComponent<RouteView>(3);
			found.AddComponentParameter(4, "RouteData", routeData);
			found.AddComponentParameter(5, "DefaultLayout", typeof(MainLayout));
			found.CloseComponent();
		}));
		builder.AddComponentParameter(6, "NotFound", (RenderFragment)(notFound =>
		{
			// Not-found content is static markup shown inside MainLayout.
			notFound.OpenComponent<LayoutView>(7);
			notFound.AddComponentParameter(8, "Layout", typeof(MainLayout));
			notFound.AddComponentParameter(9, "ChildContent", (RenderFragment)(content =>
				content.AddMarkupContent(10, "<section class=\"not-found-section\"><h1>404</h1><p>This page got lost in conversation.</p></section>")));
			notFound.CloseComponent();
		}));
		builder.CloseComponent();
	}

	/// <summary>
	/// Lets the render mode be set as an attribute on this class; passing true turns prerendering
	/// on.
	/// </summary>
	private sealed class InteractiveWebAssemblyRenderModeAttribute : RenderModeAttribute
	{
		public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(true);
	}
}
