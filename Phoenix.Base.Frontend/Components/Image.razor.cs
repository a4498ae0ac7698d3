using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Base.Frontend.Components
{
    /// <summary>
    /// Clickable wrapper div; the inner img exists only when Src has non-whitespace text, otherwise
    /// the wrapper renders empty.
    /// </summary>
    public class Image : ComponentBase
    {
        /// <summary>
        /// Value used for tests
        /// </summary>
        [Parameter]
        public string? TestId { get; set; }

        /// <summary>
        /// Event that fires when the image is clicked
        /// </summary>
        [Parameter]
        public EventCallback OnClick { get; set; }

        /// <summary>
        /// The source of the image corresponding to the fallback.
        /// </summary>
        [Parameter]
        public string? Src { get; set; }

        /// <summary>
        /// The text when the image cannot be rendered.
        /// </summary>
        [Parameter]
        public string? Alt { get; set; }

        /// <summary>
        /// The width of the image
        /// </summary>
        [Parameter]
        public string? Width { get; set; }
        /// <summary>
        /// The height of the image
        /// </summary>
        [Parameter]
        public string? Height { get; set; }

        /// <summary>
        /// Class name to apply css specific to this instance 
        /// </summary>
        [Parameter]
        public string? ClassName { get; set; }

        /// <summary>
        /// Sets the display to none respectively whether the div is rendered or not
        /// </summary>
        [Parameter]
        public bool Hidden { get; set; } = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "image-wrapper " + ClassName);
            builder.AddAttribute(2, "data-testid", TestId);
            // Present only when Hidden is true, so the wrapper is kept in the tree but not
            // displayed.
            builder.AddAttribute(3, "hidden", Hidden);
            // The handler sits on the wrapper, so clicks also fire when no img is rendered.
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
            builder.AddAttribute(5, "b-jc90xny3lk");

            if (!string.IsNullOrWhiteSpace(Src))
            {
                builder.OpenElement(6, "img");
                builder.AddAttribute(7, "src", Src);
                builder.AddAttribute(8, "alt", Alt);
                // A null Width or Height omits the attribute; values are passed on as given
                // strings.
                builder.AddAttribute(9, "width", Width);
                builder.AddAttribute(10, "height", Height);
                // Repeated on the img so selectors matching it reach the inner element too.
                builder.AddAttribute(11, "b-jc90xny3lk");
                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}
