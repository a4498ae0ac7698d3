/*
 * Renders an icon image as a link that opens Link in a new tab and also invokes the optional
 * OnClick callback.
 */
namespace Phoenix.Website.Frontend.Components.Base
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;

    public class SocialLink : ComponentBase
    {
        [Parameter]
        public string Icon { get; set; } = null!;

        [Parameter]
        public string Link { get; set; } = null!;

        [Parameter]
        public EventCallback OnClick { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "a");
            // The handler only calls OnClick; no default action is prevented, so the browser still
            // follows href.
            builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, this.OnClick));
            builder.AddAttribute(2, "class", "social-link");
            builder.AddAttribute(3, "href", this.Link);
            builder.AddAttribute(4, "target", "_blank");
            // nofollow tells search engines not to follow the link.
            builder.AddAttribute(5, "rel", "nofollow");

            builder.OpenComponent<Image>(6);
            builder.AddComponentParameter(7, "Src", this.Icon);
            builder.AddComponentParameter(8, "Alt", "Social icon");
            builder.AddComponentParameter(9, "Width", "30");
            builder.AddComponentParameter(10, "Height", "30");
            builder.CloseComponent();

            builder.CloseElement();
        }
    }
}
