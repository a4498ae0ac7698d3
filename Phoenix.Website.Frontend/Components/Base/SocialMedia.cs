/*
 * Renders a fixed row of five SocialLink icons, for YouTube, TikTok, Instagram, X and LinkedIn,
 * each pointing at an external profile page; it takes no parameters.
 */
namespace Phoenix.Website.Frontend.Components.Base
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;

    public class SocialMedia : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "social-media-container");

            // No OnClick is passed, so each link only navigates; the icon path and link are the
            // only parameters set.
            builder.OpenComponent<SocialLink>(2);
            builder.AddComponentParameter(3, "Icon", "/Assets/Icons/Social/youtube.svg");
            builder.AddComponentParameter(4, "Link", "https://www.youtube.com/@exampleshowroom");
            builder.CloseComponent();
            // The newline markup between links puts whitespace between the anchors, as line breaks
            // in written markup would.
            builder.AddMarkupContent(5, "\n");

            builder.OpenComponent<SocialLink>(6);
            builder.AddComponentParameter(7, "Icon", "/Assets/Icons/Social/tiktok.svg");
            builder.AddComponentParameter(8, "Link", "https://www.tiktok.com/@exampleshowroom");
            builder.CloseComponent();
            builder.AddMarkupContent(9, "\n");

            builder.OpenComponent<SocialLink>(10);
            builder.AddComponentParameter(11, "Icon", "/Assets/Icons/Social/instagram.svg");
            builder.AddComponentParameter(12, "Link", "https://www.instagram.com/exampleshowroom/");
            builder.CloseComponent();
            builder.AddMarkupContent(13, "\n");

            // Sequence numbers keep counting across all five links so each frame has a unique,
            // fixed number for diffing.
            builder.OpenComponent<SocialLink>(14);
            builder.AddComponentParameter(15, "Icon", "/Assets/Icons/Social/twitter-x.svg");
            builder.AddComponentParameter(16, "Link", "https://twitter.com/exampleshowroom");
            builder.CloseComponent();
            builder.AddMarkupContent(17, "\n");

            builder.OpenComponent<SocialLink>(18);
            builder.AddComponentParameter(19, "Icon", "/Assets/Icons/Social/linkedin.svg");
            builder.AddComponentParameter(20, "Link", "https://www.linkedin.com/company/example-showroom/");
            builder.CloseComponent();

            builder.CloseElement();
        }
    }
}
