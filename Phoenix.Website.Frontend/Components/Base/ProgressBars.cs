/*
 * Draws a bar whose width comes straight from the Width string and shows a tooltip with Text and
 * SubText, driven by mouse events on the bar.
 */
namespace Phoenix.Website.Frontend.Components.Base
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;

    public class ProgressBars : ComponentBase
    {
        [Parameter]
        public string Width { get; set; } = null!;

        [Parameter]
        public string Text { get; set; } = "Text";

        [Parameter]
        public string SubText { get; set; } = "Subtext";

        /// <summary>
        /// Flipped by both the mouse-over and mouse-leave handlers rather than set directly; each
        /// event inverts it.
        /// </summary>
        private bool IsTooltip { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "progress-bar-wrapper");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "progress-line");
            // Width is concatenated as is, so it must carry its own unit, e.g. '40%' gives
            // 'width:40%'.
            builder.AddAttribute(4, "style", "width:" + this.Width);
            builder.AddAttribute(5, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, this.ShowTooltip));
            builder.AddAttribute(6, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, this.ShowTooltip));

            if (this.IsTooltip)
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "tooltip-wrapper");
                // The tooltip is rendered inside the bar element and positioned relative to its
                // right edge.
                builder.AddAttribute(9, "style", "right:-27px");
                builder.AddContent(10, this.Text);
                builder.AddMarkupContent(11, "\n");
                builder.OpenElement(12, "span");
                builder.AddContent(13, this.SubText);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        private void ShowTooltip()
        {
            this.IsTooltip = !this.IsTooltip;
        }
    }
}
