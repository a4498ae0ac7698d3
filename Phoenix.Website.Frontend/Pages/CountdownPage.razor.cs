/*
 * Renders a coming-soon landing page by building its render tree by hand: a page title, head meta
 * tags, a nested layout with a logo, a heading, subscribe text and a newsletter form, and finally
 * an inline style block. RenderHead is passed as the head component's child content, so it runs
 * inside that component's own builder and reads the navigation manager's URIs at render time.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Pages
{
	public class CountdownPage : ComponentBase, IPageAssemblyMarker
	{
		/// <summary>
		/// Added as a value-less attribute to every element so scoped CSS selectors match. The same
		/// token is also written literally inside the markup strings, so changing this constant
		/// alone leaves those strings with the old token.
		/// </summary>
		private const string ScopeId = "b-18kyid6i4w";
		private const string PageTitleText = "Velora Auto | Coming Soon";

		[Parameter]
		public DateTime LaunchTime { get; set; }

		[Inject]
		private NavigationManager NavManager { get; set; } = null!;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<PageTitle>(0);
			builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, PageTitleText)));
			builder.CloseComponent();
			builder.AddMarkupContent(3, "\n\n");

			builder.OpenComponent<HeadContent>(4);
			builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderHead);
			builder.CloseComponent();
			builder.AddMarkupContent(17, "\n\n");

			builder.OpenElement(18, "section");
			builder.AddAttribute(19, "class", "page-container first");
			builder.AddAttribute(20, ScopeId);

			builder.OpenElement(21, "article");
			builder.AddAttribute(22, "class", "container");
			builder.AddAttribute(23, ScopeId);

			builder.OpenElement(24, "div");
			builder.AddAttribute(25, "class", "row");
			builder.AddAttribute(26, ScopeId);

			builder.OpenElement(27, "div");
			builder.AddAttribute(28, "class", "col-12");
			builder.AddAttribute(29, ScopeId);

			builder.OpenElement(30, "div");
			builder.AddAttribute(31, "class", "head");
			builder.AddAttribute(32, ScopeId);
			builder.OpenComponent<Phoenix.Base.Frontend.Components.Image>(33);
			builder.AddComponentParameter(34, "ClassName", "logo mb-5");
			builder.AddComponentParameter(35, "Src", "/Assets/Logos/velora-auto-full-2024.svg");
			builder.CloseComponent();
			builder.AddMarkupContent(36, "\n\t\t\t\t\t");
			builder.AddMarkupContent(37, "<h1 b-18kyid6i4w><span b-18kyid6i4w>2 April 2024</span></h1>");
			// Closes the head div; the next close ends the first col-12 column, so the col-md-8
			// column opens as a sibling inside the same row.
			builder.CloseElement();

			builder.CloseElement();
			builder.AddMarkupContent(38, "\n\t\t\t");

			builder.OpenElement(39, "div");
			builder.AddAttribute(40, "class", "col-12 col-md-8 m-auto");
			builder.AddAttribute(41, ScopeId);

			builder.OpenElement(42, "div");
			builder.AddAttribute(43, "class", "subscribe");
			builder.AddAttribute(44, ScopeId);
			builder.AddMarkupContent(45, "<h4 class=\"text-center\" b-18kyid6i4w>Subscribe <span b-18kyid6i4w>now</span></h4>\n\t\t\t\t\t");
			builder.AddMarkupContent(46, "<p class=\"text-center\" b-18kyid6i4w>Be notified for the global launch of the premier car auction platform Velora Auto, powered by Redline Media</p>\n\t\t\t\t\t");
			builder.OpenComponent<Phoenix.Website.Frontend.Components.Forms.NewsletterForm>(47);
			builder.AddComponentParameter(48, "ClassName", "landing-subscribe");
			builder.AddComponentParameter(49, "FormName", "ComingSoon");
			builder.CloseComponent();
			builder.CloseElement();

			// Closes, in order, the col-md-8 column, the row, the article and the section.
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();

			builder.AddMarkupContent(50, "\n\n");
			// The filter brightness(0%) rule renders the logo fully black.
			builder.AddMarkupContent(51, "<style b-18kyid6i4w>\n\t.head\n\t{\n\t\ttext-align: center;\n\t}\n\n\t.head .logo\n\t{\n\t\tfilter: brightness(0%);\n\t}\n</style>");
		}

		private void RenderHead(RenderTreeBuilder head)
		{
			head.AddMarkupContent(6,
				"<meta property=\"og:title\" content=\"Velora Auto | Coming Soon\" b-18kyid6i4w>\n" +
				"\t<meta property=\"og:description\" content=\"Velora Auto | Coming Soon\" b-18kyid6i4w>\n" +
				"\t<meta name=\"description\" content=\"Velora Auto | Coming Soon\" b-18kyid6i4w>\n" +
				"\t<meta property=\"og:site_name\" content=\"Velora Auto\" b-18kyid6i4w>\n    ");

			head.OpenElement(7, "meta");
			head.AddAttribute(8, "property", "og:url");
			// Uses the current absolute URI, so the og:url tag follows whatever address served the
			// page.
			head.AddAttribute(9, "content", NavManager.Uri);
			head.AddAttribute(10, ScopeId);
			head.CloseElement();

			head.AddMarkupContent(11, "\n    <meta property=\"og:type\" content=\"website\" b-18kyid6i4w>\n    ");

			head.OpenElement(12, "meta");
			head.AddAttribute(13, "property", "og:image");
			head.AddAttribute(14, "content", NavManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");
			head.AddAttribute(15, ScopeId);
			head.CloseElement();

			head.AddMarkupContent(16, "\n\t<link href=\"https://velora-auto.example/\" rel=\"canonical\" b-18kyid6i4w>");
		}
	}
}
