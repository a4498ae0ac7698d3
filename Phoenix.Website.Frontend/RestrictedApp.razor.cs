/*
 * Builds a complete HTML document by hand, head and body included, and fills its app container
 * with one page chosen from the request path. Four exact paths map to the terms, privacy, demo
 * sell-your-vehicle and cookie pages, and every other path gets a countdown page driven by the
 * LaunchTime parameter. The head carries noindex and nofollow, fixed social-preview tags,
 * stylesheets, web fonts and the analytics tag setup. The body ends with an extra script placed
 * after the app container.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Pages;

namespace Phoenix.Website.Frontend;

public class RestrictedApp : ComponentBase
{
	[Inject]
	protected NavigationManager NavigationManager { get; set; } = null!;
	
	/// <summary>
	/// This value is passed unchanged to CountdownPage, and a caller can override the default
	/// through the component parameter.
	/// </summary>
	[Parameter]
	public DateTime LaunchTime { get; set; } = new(2024, 3, 1, 17, 0, 0, DateTimeKind.Utc);

	protected override void BuildRenderTree(RenderTreeBuilder builder) {
		builder.AddMarkupContent(0, "<!DOCTYPE html>\n");
		builder.OpenElement(1, "html");
		builder.AddAttribute(2, "lang", "en");

		builder.OpenElement(3, "head");
		builder.AddMarkupContent(4,
			"<meta charset=\"utf-8\">\n" +
			"<meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0, maximum-scale=1.0, user-scalable=no\">\n" +
			"<meta name=\"robots\" content=\"noindex, nofollow\">\n");
		builder.AddMarkupContent(5,
			"<title>EVTARO Cars</title>\n" +
			"<meta name=\"description\" content=\"The Global Premium Car Auction Platform\">\n" +
			"<meta property=\"og:title\" content=\"EVTARO Cars\">\n" +
			"<meta property=\"og:description\" content=\"The Global Premium Car Auction Platform\">\n" +
			"<meta property=\"og:image\" content=\"Assets/Favicon/og-image-1200x630.png\">\n" +
			"<meta property=\"og:type\" content=\"website\">\n" +
			"<meta property=\"og:url\" content=\"https://sbxcars.example/\">\n" +
			"<meta property=\"og:site_name\" content=\"EVTARO Cars\">\n" +
			"<base href=\"/\">\n" +
			"<link href=\"css/bootstrap/bootstrap.min.css\" rel=\"stylesheet\">\n" +
			"<link rel=\"icon\" type=\"image/png\" href=\"/Assets/Favicon/favicon-32x32.png\">\n" +
			"<link href=\"/phoenix.website.frontend.styles.css\" rel=\"stylesheet\">\n" +
			"<link rel=\"apple-touch-icon\" sizes=\"152x152\" href=\"Assets/Favicon/apple-touch-icon.png\">\n" +
			"<link rel=\"icon\" type=\"image/png\" sizes=\"32x32\" href=\"Assets/Favicon/favicon-32x32.png\">\n" +
			"<link rel=\"icon\" type=\"image/png\" sizes=\"16x16\" href=\"Assets/Favicon/favicon-16x16.png\">\n" +
			"<link rel=\"manifest\" href=\"Assets/Favicon/site.webmanifest\">\n" +
			"<link rel=\"mask-icon\" href=\"Assets/Favicon/safari-pinned-tab.svg\" color=\"#fff\">\n" +
			"<meta name=\"msapplication-TileColor\" content=\"#1e1e1e\">\n" +
			"<meta name=\"theme-color\" content=\"#fff\">\n");
		builder.OpenElement(6, "link");
		// The query string is part of the URL, so editing it makes browsers treat the stylesheet
		// as a new resource. The script at the end of the body works the same way.
		builder.AddAttribute(7, "href", "/Styles/Application.css?t=2024-09-13 08:14:26");
		builder.AddAttribute(8, "rel", "stylesheet");
		builder.CloseElement();
		builder.AddMarkupContent(9,
			"\n<link rel=\"stylesheet\" href=\"https://use.typekit.net/TYPEKIT_KIT_ID.css\">\n" +
			"<link rel=\"preconnect\" href=\"https://fonts.googleapis.com\">\n" +
			"<link rel=\"preconnect\" href=\"https://fonts.gstatic.com\" crossorigin>\n" +
			"<link href=\"https://fonts.googleapis.com/css2?family=Commissioner:wght@100;200;300;400;500;600;700;800;900&display=swap\" rel=\"stylesheet\">\n" +
			"<script async src=\"https://www.googletagmanager.com/gtag/js?id=GA_MEASUREMENT_ID\"></script>\n");
		builder.AddMarkupContent(10,
			"<script type=\"text/javascript\">\n" +
			"    window.dataLayer = window.dataLayer || [];\n" +
			"    function gtag(){dataLayer.push(arguments);}\n" +
			"    gtag('js', new Date());\n" +
			"    gtag('config', 'GA_MEASUREMENT_ID');\n" +
			"</script>");
		builder.CloseElement();

		builder.AddMarkupContent(11, "\n\n\t");
		builder.OpenElement(12, "body");
		builder.OpenElement(13, "div");
		builder.AddAttribute(14, "id", "app");

		// LocalPath drops the query and fragment, so "/privacy-policy?lang=en" still matches
		// below. The comparisons are exact and case-sensitive, so "/privacy-policy/" or
		// "/Privacy-Policy" falls through to the countdown.
		var path = new Uri(NavigationManager.Uri).LocalPath;
		// Each branch uses its own sequence numbers, 15 to 21, so a change of path makes the diff
		// treat the old and new pages as different frames.
		if (path == "/terms-of-service") {
			builder.OpenComponent<TermsOfServicePage>(15);
			builder.CloseComponent();
		}
		else if (path == "/privacy-policy") {
			builder.OpenComponent<PrivacyPolicyPage>(16);
			builder.CloseComponent();
		}
		else if (path == "/sell-your-vehicle/steps") {
			builder.OpenComponent<SellYourCarStepsPage>(17);
			// IsDemo is passed as true here, while the SellYourCarRoutes wrapper renders the same
			// page without setting it.
			builder.AddComponentParameter(18, "IsDemo", true);
			builder.CloseComponent();
		}
		else if (path == "/cookie-declaration") {
			builder.OpenComponent<CookiePage>(19);
			builder.CloseComponent();
		}
		else {
			builder.OpenComponent<CountdownPage>(20);
			builder.AddComponentParameter(21, "LaunchTime", LaunchTime);
			builder.CloseComponent();
		}

		// This call closes the app div. The two CloseElement calls after the script close body and
		// html, matching the OpenElement calls above.
		builder.CloseElement();
		builder.AddMarkupContent(22, "\n\n\t\t");
		builder.OpenElement(23, "script");
		builder.AddAttribute(24, "src", "scripts/extra.js?t=2024-09-13 08:14:26");
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}
}
