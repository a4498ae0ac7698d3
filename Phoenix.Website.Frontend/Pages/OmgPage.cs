/*
 * Renders the page routed at /omg. It sets the browser title and adds sharing meta tags and a
 * canonical link to the document head. The body is a two-column block: a logo and warning text on
 * the left, five video items on the right. The injected navigation manager is read while
 * rendering, so og:url and og:image follow whatever address the page was reached at.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Video;
namespace Phoenix.Website.Frontend.Pages;

[Route("/omg")]
public class OmgPage : ComponentBase, IPageAssemblyMarker
{
	/// <summary>
	/// Injected before the first render; Uri and BaseUri are read inside the head fragment, so it
	/// must be set by then.
	/// </summary>
	[Inject] private NavigationManager NavManager { get; set; }
	
	/// <summary>
	/// Each integer argument is a sequence number the renderer uses to diff successive renders, so
	/// each must stay tied to one position in this method when lines are edited.
	/// </summary>
	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		// PageTitle sets the document title; its text goes in as a child-content fragment.
		__builder.OpenComponent<Microsoft.AspNetCore.Components.Web.PageTitle>(0);
		__builder.AddAttribute(1, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
		{
			__builder2.AddContent(2, "EVTARO Cars | OMG!");
		}
		));
		__builder.CloseComponent();
		__builder.AddMarkupContent(3, "\n\n");
		// HeadContent places its fragment in the page head.
		__builder.OpenComponent<Microsoft.AspNetCore.Components.Web.HeadContent>(4);
		__builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
		{
			// Fixed tags go out as one markup string. They carry the same valueless attribute as
			// every element on this page, which this page's scoped styles select on, so new
			// elements need it too.
			__builder2.AddMarkupContent(6, "<meta property=\"og:title\" content=\"EVTARO Cars | OMG!\" b-ubxr1wnjob>\n\t<meta property=\"og:description\" content=\"EVTARO Cars | OMG!\" b-ubxr1wnjob>\n\t<meta name=\"description\" content=\"EVTARO Cars | OMG!\" b-ubxr1wnjob>\n\t<meta property=\"og:site_name\" content=\"EVTARO Cars\" b-ubxr1wnjob>\n    ");
			__builder2.OpenElement(7, "meta");
			__builder2.AddAttribute(8, "property", "og:url");
			// Uri is the full current address, so a visit such as /omg?x=1 publishes that exact
			// address as og:url, while the canonical link below stays fixed.
			__builder2.AddAttribute(9, "content", NavManager.Uri);
			__builder2.AddAttribute(10, "b-ubxr1wnjob");
			__builder2.CloseElement();
			__builder2.AddMarkupContent(11, "\n    <meta property=\"og:type\" content=\"website\" b-ubxr1wnjob>\n\t");
			__builder2.OpenElement(12, "meta");
			__builder2.AddAttribute(13, "property", "og:image");
			// BaseUri ends with a slash, so appending a path with no leading slash yields an
			// absolute URL with a single separator.
			__builder2.AddAttribute(14, "content", NavManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");
			__builder2.AddAttribute(15, "b-ubxr1wnjob");
			__builder2.CloseElement();
			__builder2.AddMarkupContent(16, "\n\t<link href=\"https://selvavo.com/omg\" rel=\"canonical\" b-ubxr1wnjob>");
		}
		));
		__builder.CloseComponent();
		__builder.AddMarkupContent(17, "\n\n");
		// The row stacks both columns at full width on small screens (col-12) and splits them 5/7
		// from the sm breakpoint up.
		__builder.OpenElement(18, "section");
		__builder.AddAttribute(19, "class", "omg-container");
		__builder.AddAttribute(20, "b-ubxr1wnjob");
		__builder.OpenElement(21, "article");
		__builder.AddAttribute(22, "class", "container video-container");
		__builder.AddAttribute(23, "b-ubxr1wnjob");
		__builder.OpenElement(24, "div");
		__builder.AddAttribute(25, "class", "row");
		__builder.AddAttribute(26, "b-ubxr1wnjob");
		__builder.OpenElement(27, "div");
		__builder.AddAttribute(28, "class", "col-12 col-sm-5 d-flex flex-column justify-content-center");
		__builder.AddAttribute(29, "b-ubxr1wnjob");
		__builder.OpenComponent<Phoenix.Website.Frontend.Components.Base.Image>(30);
		__builder.AddComponentParameter(31, "ClassName", "omg-logo");
		__builder.AddComponentParameter(32, "Src", "/Assets/Logos/omg-logo.svg");
		__builder.AddComponentParameter(33, "Alt", "OMG!");
		__builder.AddComponentParameter(34, "Width", "150");
		__builder.AddComponentParameter(35, "Height", "110");
		__builder.CloseComponent();
		__builder.AddMarkupContent(36, "\n\t\t\t\t");
		__builder.AddMarkupContent(37, "<h1 b-ubxr1wnjob>Warning!</h1>\n\t\t\t\t");
		__builder.AddMarkupContent(38, "<p b-ubxr1wnjob>\n\t\t\t\t\tYou are about to enter the World's most exclusive <br b-ubxr1wnjob>\n\t\t\t\t\tmarketplace for ultra rare supercars.\n\t\t\t\t</p>");
		__builder.CloseElement();
		__builder.AddMarkupContent(39, "\n\t\t\t");
		__builder.OpenElement(40, "div");
		__builder.AddAttribute(41, "class", "col-12 col-sm-7");
		__builder.AddAttribute(42, "b-ubxr1wnjob");
		// The grid holds three columns with one, two and two video items, five in all.
		__builder.OpenElement(43, "div");
		__builder.AddAttribute(44, "class", "video-grid gap-4");
		__builder.AddAttribute(45, "b-ubxr1wnjob");
		__builder.OpenElement(46, "div");
		__builder.AddAttribute(47, "class", "video-col gap-4");
		__builder.AddAttribute(48, "b-ubxr1wnjob");
		__builder.OpenComponent<Phoenix.Website.Frontend.Components.Video.VideoItem>(49);
		// Each item gets its own video path; the timer text is the same literal for all five.
		__builder.AddComponentParameter(50, "Video", "/Assets/Videos/tiktok1.mp4");
		__builder.AddComponentParameter(51, "VideoTimer", "2:41");
		__builder.CloseComponent();
		__builder.CloseElement();
		__builder.AddMarkupContent(52, "\n\t\t\t\t\t");
		__builder.OpenElement(53, "div");
		__builder.AddAttribute(54, "class", "video-col gap-4");
		__builder.AddAttribute(55, "b-ubxr1wnjob");
		__builder.OpenComponent<Phoenix.Website.Frontend.Components.Video.VideoItem>(56);
		__builder.AddComponentParameter(57, "Video", "/Assets/Videos/tiktok2.mp4");
		__builder.AddComponentParameter(58, "VideoTimer", "2:41");
		__builder.CloseComponent();
		__builder.AddMarkupContent(59, "\n\t\t\t\t\t\t");
		__builder.OpenComponent<Phoenix.Website.Frontend.Components.Video.VideoItem>(60);
		__builder.AddComponentParameter(61, "Video", "/Assets/Videos/tiktok3.mp4");
		__builder.AddComponentParameter(62, "VideoTimer", "2:41");
		__builder.CloseComponent();
		__builder.CloseElement();
		__builder.AddMarkupContent(63, "\n\t\t\t\t\t");
		__builder.OpenElement(64, "div");
		__builder.AddAttribute(65, "class", "video-col gap-4");
		__builder.AddAttribute(66, "b-ubxr1wnjob");
		__builder.OpenComponent<Phoenix.Website.Frontend.Components.Video.VideoItem>(67);
		__builder.AddComponentParameter(68, "Video", "/Assets/Videos/tiktok4.mp4");
		__builder.AddComponentParameter(69, "VideoTimer", "2:41");
		__builder.CloseComponent();
		__builder.AddMarkupContent(70, "\n\t\t\t\t\t\t");
		__builder.OpenComponent<Phoenix.Website.Frontend.Components.Video.VideoItem>(71);
		__builder.AddComponentParameter(72, "Video", "/Assets/Videos/tiktok5.mp4");
		__builder.AddComponentParameter(73, "VideoTimer", "2:41");
		__builder.CloseComponent();
		__builder.CloseElement();
		// These five closes end, in order, the video grid, the wider column, the row, the article
		// and the section; one too many or too few unbalances the tree.
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.CloseElement();
	}
}
