/*
 * Renders a div holding a form and places the caller's child content inside that form.
 */
namespace Phoenix.Website.Frontend.Components.Base
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;

    public class RadioGroup : ComponentBase
    {
        [Parameter]
        public string? ClassName { get; set; }

        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // A null ClassName concatenates as empty, leaving "radio-container " with a trailing
            // space; "wide" gives "radio-container wide".
            builder.AddAttribute(1, "class", "radio-container " + this.ClassName);

            builder.OpenElement(2, "form");
            builder.AddAttribute(3, "class", "radio-group");
            builder.AddAttribute(4, "action");
            builder.AddContent(5, this.ChildContent);
            // Closes the form before the outer div, since closes must mirror the order of the
            // opens.
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
