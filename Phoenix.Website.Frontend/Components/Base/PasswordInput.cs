/*
 * Renders a password field inside a wrapper with an optional top label, a floating placeholder
 * label, an error message and an eye icon. Value lives in a backing field: typing stores it
 * through HandleInputAsync and reports it to the parent through OnChange, and Enter reports it
 * through OnPressedEnter. The eye icon flips IsPasswordVisible, which only chooses the icon image,
 * and hands the input element captured during rendering to a JavaScript call. FormState and Icon
 * only feed CSS classes.
 */
namespace Phoenix.Website.Frontend.Components.Base
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.JSInterop;
    using Phoenix.Website.Frontend.Enums;

    public class PasswordInput : ComponentBase
    {
        /// <summary>
        /// Filled by the element reference capture while the input renders, so it only holds an
        /// element after the first render; the visibility toggle passes it to JS interop.
        /// </summary>
        private ElementReference passwordInput;

        private string _value = "";

        [Parameter]
        public string Label { get; set; } = null!;

        [Parameter]
        public string Icon { get; set; } = "";

        [Parameter]
        public string? Id { get; set; }

        [Parameter]
        public string Placeholder { get; set; } = "";

        [Parameter]
        public string? TestId { get; set; }

        [Parameter]
        public string ClassName { get; set; } = null!;

        [Parameter]
        public string Type { get; set; } = null!;

        [Parameter]
        public string? ErrorText { get; set; }

        [Parameter]
        public string Value
        {
            get => this._value;
            set
            {
                // Skipping equal values avoids an extra re-render when the parent passes back the
                // same text that HandleInputAsync just stored.
                if (this._value == value)
                {
                    return;
                }

                this._value = value;
                this.StateHasChanged();
            }
        }

        [Parameter]
        public EventCallback<string> OnChange { get; set; }

        [Parameter]
        public EventCallback<string> OnPressedEnter { get; set; }

        [Parameter]
        public FormState FormState { get; set; }

        [Inject]
        private IJSRuntime JSRuntime { get; set; } = null!;

        private bool IsPasswordVisible { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Maps the form state to a class on the input container, e.g. FormState.Error gives
            // 'failed'; any other state adds no class.
            string stateClass = this.FormState switch
            {
                FormState.Success => "successful",
                FormState.Error => "failed",
                FormState.Verified => "verified",
                _ => "",
            };

            string iconClass = this.Icon != "" ? "with-icon" : "";

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "input-wrapper " + this.ClassName);
            builder.AddAttribute(2, "data-testid", this.TestId);

            // The top label is only emitted when an Id exists, since its for attribute needs one;
            // Label is ignored otherwise.
            if (this.Id != null)
            {
                builder.OpenElement(3, "label");
                builder.AddAttribute(4, "for", this.Id);
                builder.AddContent(5, this.Label);
                builder.CloseElement();
            }

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "input-content " + stateClass);

            builder.OpenElement(8, "input");
            // The type written into the render tree is always 'password'; showing the text is left
            // to the JavaScript call in TogglePasswordVisibilityAsync.
            builder.AddAttribute(9, "type", "password");
            // 'valid' is added only when both a placeholder and a value exist, e.g. Placeholder
            // 'Password' with Value 'abc'.
            builder.AddAttribute(10, "class", "form-control " + (this.Placeholder != "" && this.Value != "" ? "valid" : "") + " " + iconClass);
            builder.AddAttribute(11, "placeholder", this.Placeholder);
            builder.AddAttribute(12, "id", this.Id);
            builder.AddAttribute(13, "value", this.Value);
            builder.AddAttribute(14, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, this.HandleInputAsync));
            builder.AddAttribute(15, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, this.HandleKeyDown));
            builder.AddElementReferenceCapture(16, reference => this.passwordInput = reference);
            builder.CloseElement();

            // The floating label stays in the markup whenever a placeholder is set and only gets
            // 'hidden' while the value is empty.
            if (this.Placeholder != "")
            {
                builder.OpenElement(17, "label");
                builder.AddAttribute(18, "class", "label-placeholder " + (this.Value != "" ? "" : "hidden") + " " + iconClass);
                builder.AddAttribute(19, "for", this.Id);
                builder.AddContent(20, this.Placeholder);
                builder.CloseElement();
            }

            if (this.ErrorText != null)
            {
                builder.OpenElement(21, "span");
                builder.AddContent(22, this.ErrorText);
                builder.CloseElement();
            }

            string eyeIcon = this.IsPasswordVisible ? "/Assets/Icons/eye-open.svg" : "/Assets/Icons/eye-off.svg";

            builder.OpenComponent<Image>(23);
            builder.AddComponentParameter(24, "ClassName", "show-password-icon");
            builder.AddComponentParameter(25, "Src", eyeIcon);
            builder.AddComponentParameter(26, "Alt", "Show password");
            builder.AddComponentParameter(27, "Width", "30");
            builder.AddComponentParameter(28, "Height", "30");
            builder.AddComponentParameter(29, "OnClick", EventCallback.Factory.Create(this, this.TogglePasswordVisibilityAsync));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Stores the typed text first, so the setter's change check and re-render run before the
        /// parent's OnChange sees the same value.
        /// </summary>
        private async Task HandleInputAsync(ChangeEventArgs e)
        {
            this.Value = e.Value!.ToString()!;
            await this.OnChange.InvokeAsync(this.Value);
        }

        /// <summary>
        /// Flips the flag that picks the open or closed eye icon, calls
        /// Interop.TogglePasswordVisibility with the captured input, then re-renders so the icon
        /// matches.
        /// </summary>
        private async Task TogglePasswordVisibilityAsync()
        {
            this.IsPasswordVisible = !this.IsPasswordVisible;
            await this.JSRuntime.InvokeVoidAsync("Interop.TogglePasswordVisibility", this.passwordInput);
            this.StateHasChanged();
        }

        /// <summary>
        /// Blank or whitespace-only values never fire OnPressedEnter, so Enter in an empty field
        /// does nothing; other keys are ignored.
        /// </summary>
        private async Task HandleKeyDown(KeyboardEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.Value))
            {
                return;
            }

            if (e.Key == "Enter")
            {
                await this.OnPressedEnter.InvokeAsync(this.Value);
            }
        }
    }
}
