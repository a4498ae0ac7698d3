/*
 * Renders the sign-in form and runs it from private state. The two inputs report each change
 * through callbacks, and blur validation sets the email field's visual state. The Sign In button
 * or the Enter key submits: the two validity flags are checked, UserService.SignInAsync is called,
 * the exception type in the response is mapped to an alert, and OnSignedIn is raised only when no
 * exception came back. After the first render the email field is focused through JS interop, using
 * the component reference captured while rendering.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Exceptions;
namespace Phoenix.Website.Frontend.Components.Dialogs.SignSteps;

public class SignInStep : ComponentBase
{
    [Inject] protected UserService UserService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }

    /// <summary>
    /// Set by the reference capture on the email Input while rendering, so it is null until the
    /// first render finishes and is read only from OnAfterRenderAsync.
    /// </summary>
    private Input emailField;

    private string Email { get; set; }
    private string Password { get; set; }
    private string AlertMessage { get; set; } = "";
    private AlertType AlertType { get; set; }
    /// <summary>
    /// Set only by HandleEmailBlur, so typing alone never changes it and it keeps its value from
    /// the last blur.
    /// </summary>
    private bool IsEmailValid { get; set; }
    /// <summary>
    /// Recomputed on every password change: any non-empty string counts as valid, with no further
    /// rule.
    /// </summary>
    private bool IsPasswordValid { get; set; }
    /// <summary>
    /// True only while SignInAsync is awaited. It feeds the Sign In button, blocks Enter-key
    /// submission and stops blur from setting the Error state.
    /// </summary>
    private bool IsBusy { get; set; }
    private FormState EmailFieldState { get; set; }

    [Parameter] public EventCallback OnSocialAuthClicked { get; set; }
    [Parameter] public EventCallback OnSignedIn { get; set; }
    [Parameter] public EventCallback OnSignUpClicked { get; set; }
    [Parameter] public EventCallback OnForgotPasswordClicked { get; set; }

    /// <summary>
    /// Each Add or Open call carries a fixed sequence number that Blazor's diffing uses to match
    /// output between renders, so each call site keeps its own constant number.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h2 b-iotaevcr3x>Sign in</h2>\n");
        builder.AddMarkupContent(1, "<p b-iotaevcr3x>Please sign in to your account to follow auctions, bid or sell</p>\n\n");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "sign-in-container");
        builder.AddAttribute(4, "b-iotaevcr3x");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "sign-in-form");
        builder.AddAttribute(7, "b-iotaevcr3x");

        builder.OpenElement(8, "form");
        // The key handler sits on the form, so pressing Enter in either input reaches
        // HandleKeyDown.
        builder.AddAttribute(9, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
        builder.AddAttribute(10, "b-iotaevcr3x");

        // email
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "mb-4");
        builder.AddAttribute(13, "b-iotaevcr3x");
        builder.OpenComponent<Input>(14);
        builder.AddComponentParameter(15, "Id", "emailField");
        builder.AddComponentParameter(16, "TestId", "email-input");
        builder.AddComponentParameter(17, "Type", "email");
        builder.AddComponentParameter(18, "Placeholder", "Email");
        builder.AddComponentParameter(19, "OnBlur", EventCallback.Factory.Create(this, HandleEmailBlur));
        // A change only stores the value and resets the field to Normal; validation waits for the
        // blur callback.
        builder.AddComponentParameter(20, "OnChange", EventCallback.Factory.Create<string>(this, HandleEmailInput));
        builder.AddComponentParameter(21, "FormState", EmailFieldState);
        // The error text follows the field state, so it appears only after a blur has set Error.
        builder.AddComponentParameter(22, "ErrorText", EmailFieldState == FormState.Error ? "Not a valid e-mail." : "");
        builder.AddComponentReferenceCapture(23, component => emailField = (Input)component);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(24, "\n\t\t\t");

        // password
        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "mb-4 position-relative");
        builder.AddAttribute(27, "b-iotaevcr3x");
        builder.OpenComponent<PasswordInput>(28);
        builder.AddComponentParameter(29, "TestId", "password-input");
        builder.AddComponentParameter(30, "ClassName", "forgot-password-input");
        builder.AddComponentParameter(31, "Type", "password");
        builder.AddComponentParameter(32, "Placeholder", "Password");
        builder.AddComponentParameter(33, "OnChange", EventCallback.Factory.Create<string>(this, HandlePasswordInput));
        builder.CloseComponent();
        builder.AddMarkupContent(34, "\n\t\t\t\t");
        builder.OpenComponent<Button>(35);
        builder.AddComponentParameter(36, "TestId", "forgot-password-button");
        builder.AddComponentParameter(37, "ClassName", "forgot-password");
        // Forgot? and Sign up forward straight to the parent's callbacks and do no work in this
        // step.
        builder.AddComponentParameter(38, "OnClick", EventCallback.Factory.Create(this, OnForgotPasswordClicked));
        builder.AddComponentParameter(39, "Text", "Forgot?");
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(40, "\n\t\t\t");

        // footer
        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "footer-container");
        builder.AddAttribute(43, "b-iotaevcr3x");
        builder.OpenComponent<Button>(44);
        builder.AddComponentParameter(45, "TestId", "sign-in-button");
        builder.AddComponentParameter(46, "ClassName", "dark");
        builder.AddComponentParameter(47, "Type", "button");
        builder.AddComponentParameter(48, "Text", "Sign In");
        builder.AddComponentParameter(49, "OnClick", EventCallback.Factory.Create(this, HandleSignInAsync));
        builder.AddComponentParameter(50, "IsBusy", IsBusy);
        builder.CloseComponent();
        builder.AddMarkupContent(51, "\n\t\t\t\t");
        builder.OpenElement(52, "div");
        builder.AddAttribute(53, "class", "sign-wrapper");
        builder.AddAttribute(54, "b-iotaevcr3x");
        builder.AddMarkupContent(55, "<div class=\"mobile-hidden\" b-iotaevcr3x>Don't have an account?</div>\n\t\t\t\t\t");
        builder.OpenComponent<Button>(56);
        builder.AddComponentParameter(57, "TestId", "sign-up-button");
        builder.AddComponentParameter(58, "Type", "button");
        builder.AddComponentParameter(59, "ClassName", "text");
        builder.AddComponentParameter(60, "Text", "Sign up");
        builder.AddComponentParameter(61, "OnClick", EventCallback.Factory.Create(this, OnSignUpClicked));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(62, "\n\n");

        builder.OpenComponent<AlertBar>(63);
        builder.AddComponentParameter(64, "ClassName", "modal-alert mt-4");
        builder.AddComponentParameter(65, "Type", AlertType);
        builder.AddComponentParameter(66, "Message", AlertMessage);
        // The alert's close button clears the message through HideAlert.
        builder.AddComponentParameter(67, "OnXClicked", EventCallback.Factory.Create(this, HideAlert));
        builder.CloseComponent();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // focus the email field.
        if (firstRender)
        {
            await JsRuntime.InvokeVoidAsync("Interop.MultipleInput.Focus", emailField.Id);
        }
    }

    private void HandleEmailInput(string value)
    {
        Email = value;
        // Clears any Error or Success state from an earlier blur, while IsEmailValid keeps its
        // last value until the next blur.
        EmailFieldState = FormState.Normal;
    }

    private void HandleEmailBlur()
    {
        // Reset first, so any early return leaves the email marked invalid.
        IsEmailValid = false;

        if (string.IsNullOrEmpty(Email))
        {
            // An empty field is not shown as an error; it returns to Normal with IsEmailValid
            // still false.
            EmailFieldState = FormState.Normal;
            return;
        }

        // Error is assumed first and replaced below if the address passes. During a sign-in an
        // invalid address keeps its current state instead.
        if (!string.IsNullOrEmpty(Email) && !IsBusy)
        {
            EmailFieldState = FormState.Error;
        }

        // Example: "abc" ends at Error with IsEmailValid false; an address that ValidationUtility
        // accepts moves from Error to Success with IsEmailValid true.
        if (ValidationUtility.IsEmailValid(Email))
        {
            EmailFieldState = FormState.Success;
            IsEmailValid = true;
        }
    }

    private void HandlePasswordInput(string value)
    {
        Password = value;
        // Example: "" gives false and " " gives true, since only null or empty is rejected.
        IsPasswordValid = !string.IsNullOrEmpty(Password);
    }

    private async Task HandleSignInAsync()
    {
        // Relies on the flags set by the handlers instead of checking Email and Password again
        // here.
        if (!IsEmailValid || !IsPasswordValid)
        {
            ShowAlert(AlertType.Error, "Please enter valid credentials.");
            return;
        }

        var signInDto = new SignInDto
        {
            Email = Email,
            Password = Password
        };

        IsBusy = true;
        var response = await UserService.SignInAsync(signInDto);

        // Cleared and rerendered before the response is inspected, so the button leaves its busy
        // state for every returned response.
        IsBusy = false;
        StateHasChanged();

        // An unknown email and a wrong password show the same text, so the alert does not tell the
        // two cases apart.
        if (response.Exception is EmailNotFoundException)
        {
            ShowAlert(AlertType.Error, "Oops! The email or password is incorrect. Please try again.");
            return;
        }

        if (response.Exception is WrongEmailOrPasswordException)
        {
            ShowAlert(AlertType.Error, "Oops! The email or password is incorrect. Please try again.");
            return;
        }

        // Any other exception type gets the generic support message; only a null Exception counts
        // as success.
        if (response.Exception != null)
        {
            ShowAlert(AlertType.Error, "Oops! Unexpected error signing in. Please contact support.");
            return;
        }

        // The DTO, including the password, is handed to the parent.
        await OnSignedIn.InvokeAsync(signInDto);
    }

    private async Task HandleKeyDown(KeyboardEventArgs args)
    {
        // Other keys are ignored, and Enter is ignored while a request runs, so one key press
        // cannot start a second sign-in.
        if (args.Key == "Enter" && !IsBusy)
        {
            await HandleSignInAsync();
        }
    }

    private void ShowAlert(AlertType type, string message)
    {
        AlertType = type;
        AlertMessage = message;
        // Forces a rerender so the alert bar receives the new type and message as parameters.
        StateHasChanged();
    }

    private void HideAlert()
    {
        // Clears only the message; AlertType keeps its last value until the next ShowAlert.
        AlertMessage = "";
        StateHasChanged();
    }
}
