/*
 * Renders the team page by writing the component's render tree by hand: a page title, head
 * metadata, a fixed heading, then one card per entry in the injected application state's team
 * member list. BuildRenderTree nests the head metadata by passing BuildHeadContent as the
 * HeadContent child fragment. Every OpenElement or OpenComponent must be matched by a Close call
 * in the same order, or the tree is malformed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common;
using Phoenix.Website.Shared;

namespace Phoenix.Website.Frontend.Pages;

[Route("/team")]
public class TeamPage : ComponentBase
{
    private const string SiteName = "Northwind Motors";

    private const string Description =
        "Meet the team at Northwind Motors. Our enthusiastic team of industry professionals is always ready to assist you, whether you need guidance on the auction process or require assistance with any aspect of your account.";

    /// <summary>
    /// Supplies the team member list the page iterates. The default! initialiser only satisfies
    /// nullability, since injection sets the property before rendering.
    /// </summary>
    [Inject] private ApplicationState ApplicationState { get; set; } = default!;
    [Inject] private NavigationManager NavManager { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        // The title fragment runs inside PageTitle with its own builder, so its sequence number 2
        // does not collide with the outer sequence numbers.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, $"{SiteName} | Team")));
        builder.CloseComponent();

        builder.OpenComponent<HeadContent>(3);
        // The method group becomes the HeadContent child fragment, so BuildHeadContent runs only
        // when HeadContent renders.
        builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildHeadContent);
        builder.CloseComponent();

        builder.OpenElement(10, "section");
        builder.AddAttribute(11, "class", "page-container p-0");
        builder.OpenElement(12, "article");
        builder.AddAttribute(13, "class", "team");
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "container");

        builder.AddMarkupContent(16,
            "<div class=\"row justify-content-around align-items-center\">" +
            "<div class=\"col-12 col-xl-8\">" +
            "<div class=\"head text-center\">" +
            "<h2>The <span>team</span></h2>\n" +
            "<p>\n" +
            "Our enthusiastic team of industry professionals is always ready to assist you, whether you need\n" +
            "guidance on the auction process or require assistance with any aspect of your account.\n" +
            "</p>" +
            "</div></div></div>\n\n");

        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "row members");

        // Each iteration reuses the same sequence numbers 19 to 43 and sets no key, so the diff
        // matches cards to members by position in the list. An empty list leaves the "row members"
        // div empty.
        foreach (var member in ApplicationState.TeamMembers)
        {
            // The name is given names, one space, then family name, for example "Given Family". It
            // is used both as the image alt text and as the visible name.
            var fullName = member.GivenNames + " " + member.FamilyName;

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "col-sm-6 col-md-4");
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "member");

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "face");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "top");
            builder.OpenElement(27, "a");
            builder.AddAttribute(28, "href", member.ExternalLink);
            builder.AddAttribute(29, "target", "_blank");
            builder.OpenComponent<Phoenix.Website.Frontend.Components.Base.Image>(30);
            builder.AddComponentParameter(31, "Src", ImageUtility.GetStaticImage(member.Photo.Path));
            builder.AddComponentParameter(32, "Alt", fullName);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "bottom");
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "name");
            builder.AddContent(37, fullName);
            builder.CloseElement();
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "position");
            // Positions are joined with a bare comma and no space, so ["Sales", "Support"] shows
            // as "Sales,Support".
            builder.AddContent(40, string.Join(',', member.Positions));
            builder.CloseElement();
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "region");
            builder.AddContent(43, member.City + ", " + CountryUtility.GetCountryName(member.CountryCode));
            builder.CloseElement();
            builder.CloseElement();

            // Closes the "member" div and then the column div opened for this card.
            builder.CloseElement();
            builder.CloseElement();
        }

        // Closes, in order, the "row members" div, the container div, the article and the section.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    private void BuildHeadContent(RenderTreeBuilder head)
    {
        // The constants are spliced into attribute values as raw markup without encoding, so they
        // must not contain a double quote.
        head.AddMarkupContent(5,
            $"<meta property=\"og:title\" content=\"{SiteName} | Team\">\n" +
            $"<meta property=\"og:description\" content=\"{Description}\">\n" +
            $"<meta name=\"description\" content=\"{Description}\">\n" +
            $"<meta property=\"og:site_name\" content=\"{SiteName}\">\n");

        head.OpenElement(6, "meta");
        head.AddAttribute(7, "property", "og:url");
        // AddAttribute lets the renderer encode the current absolute URI.
        head.AddAttribute(8, "content", NavManager.Uri);
        head.CloseElement();

        head.AddMarkupContent(50, "\n<meta property=\"og:type\" content=\"website\">\n");

        head.OpenElement(51, "meta");
        head.AddAttribute(52, "property", "og:image");
        head.AddAttribute(53, "content", NavManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");
        head.CloseElement();

        head.AddMarkupContent(54, "\n<link href=\"https://northwind-motors.example/team\" rel=\"canonical\">");
    }
}
