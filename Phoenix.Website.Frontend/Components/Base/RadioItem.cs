/*
 * Renders one radio button wrapped in its label, with an optional icon, a text and an optional
 * sub-text; checked state and change handling belong to the parent through Value and OnChange.
 */
namespace Phoenix.Website.Frontend.Components.Base
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;

    public class RadioItem : ComponentBase
    {
        [Parameter]
        public string? ClassName { get; set; }

        [Parameter]
        public string? Icon { get; set; }
        
        [Parameter]
        public string? Id { get; set; }

        [Parameter]
        public string? Text { get; set; }

        [Parameter]
        public string SubText { get; set; } = "";
        
        [Parameter]
        public string? TestId { get; set; }

        [Parameter]
        public string? Name { get; set; }

        [Parameter]
        public bool Value { get; set; }

        [Parameter]
        public EventCallback<ChangeEventArgs> OnChange { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "radio-item " + this.ClassName);

            // Wrapping the input in the label makes the whole text area select the radio; the for
            // attribute also links it by Id.
            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "for", this.Id);

            builder.OpenElement(4, "input");
            builder.AddAttribute(5, "type", "radio");
            builder.AddAttribute(6, "id", this.Id);
            // The submitted value is the visible Text, so items in one group need distinct texts
            // to tell choices apart.
            builder.AddAttribute(7, "value", this.Text);
            // Radios sharing a Name form one browser group in which only one can be checked.
            builder.AddAttribute(8, "name", this.Name);
            builder.AddAttribute(9, "checked", this.Value);
            // The parent's callback is attached directly, so it receives the raw ChangeEventArgs
            // whose value is this item's Text.
            builder.AddAttribute(10, "onchange", this.OnChange);
            builder.AddAttribute(11, "data-testid", this.TestId);
            builder.CloseElement();

            builder.AddMarkupContent(12, "\n");

            builder.OpenElement(13, "span");
            builder.AddAttribute(14, "class", "text-label");

            // A null Icon renders no image; an empty string still renders one.
            if (this.Icon != null)
            {
                builder.OpenComponent<Image>(15);
                builder.AddComponentParameter(16, "Src", this.Icon);
                builder.AddComponentParameter(17, "Alt", "Radio button icon");
                builder.AddComponentParameter(18, "Width", "30");
                builder.AddComponentParameter(19, "Height", "30");
                builder.CloseComponent();
            }

            builder.OpenElement(20, "span");
            builder.AddAttribute(21, "class", "text-label-content");
            builder.AddContent(22, this.Text);

            // Empty SubText, the default, skips the sub-label span.
            if (this.SubText != "")
            {
                builder.OpenElement(23, "span");
                builder.AddAttribute(24, "class", "sub-text-label");
                builder.AddContent(25, this.SubText);
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
