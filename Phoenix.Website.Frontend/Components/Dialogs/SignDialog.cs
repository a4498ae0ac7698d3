/*
 * Runs a multi-step sign-in and sign-up wizard inside one dialog, showing one step component at a
 * time according to CurrentStep. Each step's callbacks either jump straight to a named step or
 * call GoToNextStep, which walks the active flow and stops at the first step that IsStepComplete
 * reports as unfinished for the current user. The active flow is RequiredSteps, or the fixed
 * signUpFlow once a new account has been created; isSignUpFlow selects between them and also
 * decides whether later steps may be skipped. When no unfinished step remains, the dialog hides
 * itself.
 */
using System.Diagnostics;
using Phoenix.Base.Frontend.Components;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Base.Shared.Utility;
using Phoenix.Website.Frontend.Components.Dialogs.SignSteps;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Settings;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Components.Dialogs;

public class SignDialog : Dialog
{
    /// <summary>
    /// Ordered steps walked after a sign-in or when the dialog opens; position in this array sets
    /// the order in which unfinished steps are offered.
    /// </summary>
    [Parameter] public SignDialogStep[] RequiredSteps { get; set; } = Array.Empty<SignDialogStep>();
    [Parameter] public bool CanSkip { get; set; } = true;

    /// <summary>
    /// First step shown on each Show; if it is already complete for the current user, the dialog
    /// moves on at once.
    /// </summary>
    [Parameter] public SignDialogStep InitialStep { get; set; }

    [Inject] protected UserService UserService { get; set; } = null!;
    [Inject] protected CardService CardService { get; set; } = null!;

    [Inject] protected SharedSettings SharedSettings { get; set; } = null!;

    
    /// <summary>
    /// Selects the step component in the body and also the dialog size and CSS class, so changing
    /// it needs a re-render to take effect.
    /// </summary>
    SignDialogStep CurrentStep { get; set; }

    /// <summary>
    /// Flow used only after a successful sign-up, replacing RequiredSteps until the next Show or
    /// sign-in.
    /// </summary>
    private readonly SignDialogStep[] signUpFlow =
    {
        SignDialogStep.Welcome,
        SignDialogStep.AddCard
    };

    /// <summary>
    /// Reset by Show and by sign-in, set by sign-up; besides choosing the flow it is passed as
    /// CanSkip to the email, card and billing steps, so those steps are skippable only right after
    /// sign-up.
    /// </summary>
    private bool isSignUpFlow;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Frame parameters are recomputed from CurrentStep on every render, so size and class
        // follow the step.
        builder.OpenComponent<DialogFrame>(0);
        builder.AddComponentParameter(1, "For", this);
        builder.AddComponentParameter(2, "Size", GetDialogSize());
        builder.AddComponentParameter(3, "ClassName", GetClassName());
        builder.AddComponentParameter(4, "TestId", "sign-dialog");
        builder.AddAttribute(5, "Body", (RenderFragment)(body =>
        {
            // Steps with no case here, such as VerifyPhoneNumber or AddID, render an empty body
            // inside the frame.
            switch (CurrentStep)
            {
                case SignDialogStep.SignIn:
                    body.OpenComponent<SignInStep>(6);
                    body.AddComponentParameter(7, "OnSignedIn", EventCallback.Factory.Create(this, HandleSignedIn));
                    body.AddComponentParameter(8, "OnSocialAuthClicked", EventCallback.Factory.Create(this, HandleSocialAuthClicked));
                    body.AddComponentParameter(9, "OnSignUpClicked", EventCallback.Factory.Create(this, HandleSignUpClicked));
                    body.AddComponentParameter(10, "OnForgotPasswordClicked", EventCallback.Factory.Create(this, HandleForgotPasswordClicked));
                    body.CloseComponent();
                    break;
                case SignDialogStep.SignUp:
                    body.OpenComponent<SignUpStep>(11);
                    body.AddComponentParameter(12, "OnSignedUp", EventCallback.Factory.Create<SignUpDto>(this, HandleSignedUp));
                    body.AddComponentParameter(13, "OnSocialAuthClicked", EventCallback.Factory.Create(this, HandleSocialAuthClicked));
                    body.AddComponentParameter(14, "OnSignInClicked", EventCallback.Factory.Create(this, HandleSignInClicked));
                    body.CloseComponent();
                    break;
                case SignDialogStep.VerifyEmail:
                    body.OpenComponent<SignUpVerifyEmailStep>(15);
                    body.AddComponentParameter(16, "CanSkip", isSignUpFlow);
                    body.AddComponentParameter(17, "OnVerified", EventCallback.Factory.Create(this, HandleEmailVerified));
                    body.AddComponentParameter(18, "OnSkipClicked", EventCallback.Factory.Create(this, HandleSkipClicked));
                    body.CloseComponent();
                    break;
                case SignDialogStep.Welcome:
                    body.OpenComponent<WelcomeStep>(19);
                    // Proceeding from the welcome screen advances within the active flow, which
                    // after sign-up is AddCard unless the card step is already complete.
                    body.AddComponentParameter(20, "OnProcessClicked", EventCallback.Factory.Create(this, GoToNextStep));
                    body.AddComponentParameter(21, "CloseWelcomeDialog", EventCallback.Factory.Create(this, CloseWelcomeDialog));
                    body.CloseComponent();
                    break;
                case SignDialogStep.AddCard:
                    body.OpenComponent<AddCardStep>(22);
                    body.AddComponentParameter(23, "CanSkip", isSignUpFlow);
                    body.AddComponentParameter(24, "OnSkipClicked", EventCallback.Factory.Create(this, HandleSkipClicked));
                    body.AddComponentParameter(25, "OnAdded", EventCallback.Factory.Create(this, HandleAdded));
                    body.AddComponentParameter(26, "TestId", "sign-add-card-step");
                    body.AddComponentParameter(27, "HideStripeElements", SharedSettings.Screenshot.HideStripeElements);
                    body.CloseComponent();
                    break;
                case SignDialogStep.BillingAddress:
                    body.OpenComponent<BillingDialogStep>(28);
                    body.AddComponentParameter(29, "CanSkip", isSignUpFlow);
                    body.AddComponentParameter(30, "OnSkipClicked", EventCallback.Factory.Create(this, HandleSkipClicked));
                    body.AddComponentParameter(31, "OnSaved", EventCallback.Factory.Create(this, GoToNextStep));
                    body.AddComponentParameter(32, "TestId", "billing-dialog-step");
                    body.CloseComponent();
                    break;
                case SignDialogStep.ForgotPassword:
                    body.OpenComponent<ForgotPasswordStep>(33);
                    body.AddComponentParameter(34, "OnSignInClicked", EventCallback.Factory.Create(this, HandleSignInClicked));
                    body.CloseComponent();
                    break;
                case SignDialogStep.ResetPassword:
                    body.OpenComponent<ResetPasswordStep>(35);
                    body.AddComponentParameter(36, "OnPasswordReset", EventCallback.Factory.Create(this, HandlePasswordReset));
                    body.CloseComponent();
                    break;
            }
        }));
        builder.CloseComponent();
    }

    protected override void Show()
    {
        // The flag is reset before the first step is chosen so a previous sign-up does not make
        // RequiredSteps be replaced on reopening.
        base.Show();
        isSignUpFlow = false;
        CurrentStep = InitialStep;
        // An already satisfied initial step, e.g. SignIn for a signed-in user, is never shown;
        // GoToNextStep searches onward or hides the dialog.
        if (IsStepComplete(CurrentStep))
        {
            GoToNextStep();
        }
    }

    private void GoToNextStep()
    {
        var nextStep = GetNextStep();
        // No unfinished step left in the flow means the wizard is done, so the dialog closes.
        if (nextStep == null)
        {
            IsVisible = false;
            StateHasChanged();
        }
        else
        {
            // Unwraps the nullable; null was handled above, so the throw marks a branch that
            // cannot run.
            if (nextStep is not { } step)
                throw new UnreachableException();
            GoToStep(step);
        }
    }

    private SignDialogStep[] GetFlow() => isSignUpFlow ? signUpFlow : RequiredSteps;

    private SignDialogStep? GetNextStep()
    {
        var flow = GetFlow();
        // IndexOf gives -1 when CurrentStep is not in the flow (e.g. SignUp), so Skip(0) scans the
        // whole flow from its start.
        var index = Array.IndexOf(flow, CurrentStep);
        // Steps are lifted to nullable so FirstOrDefault yields null when every remaining step is
        // complete. Example: flow [SignIn, VerifyEmail, AddCard], current SignIn, email verified,
        // no card: index 0, skip 1, VerifyEmail is complete, AddCard is returned. Steps before the
        // current one are not rechecked.
        var nextStep = flow.Select(s => new SignDialogStep?(s)).Skip(index + 1).FirstOrDefault(s => !IsStepComplete(s));
        return nextStep;
    }


    private bool IsStepComplete(SignDialogStep? step)
    {
        switch (step)
        {
            case SignDialogStep.SignIn:
                return UserService.User != null;
            case SignDialogStep.VerifyEmail:
                return UserService.User?.IsEmailAddressVerified ?? false;
            case SignDialogStep.AddCard:
                // With no signed-in user the card step is never complete; VIP users pass
                // regardless of card, others need a valid card or HoldOptional.
                if (UserService.User is null)
                    return false;
                if (UserService.User.IsVIP)
                    return true;
                return UserService.User.HasValidCard || UserService.User.HoldOptional;
            case SignDialogStep.VerifyPhoneNumber:
                // A missing phone becomes an empty string before validation.
                return ValidationUtility.IsPhoneNumberValid(UserService.User?.Phone?.ToString() ?? "");
            case SignDialogStep.BillingAddress:
                // Needs a signed-in user plus either a valid address or HoldOptional.
                return UserService.User is not null && (UserService.IsUserAddressValid() || UserService.User.HoldOptional);
            // SignUp, Welcome, ForgotPassword, ResetPassword and any other step never count as
            // complete, so the walk always stops on them.
            default:
                return false;
        }
    }

    private void GoToStep(SignDialogStep step)
    {
        // Sets the step directly without any completeness check, unlike GoToNextStep.
        CurrentStep = step;
        StateHasChanged();
    }

    private void HandleSignInClicked()
    {
        GoToStep(SignDialogStep.SignIn);
    }

    private void HandleSignUpClicked()
    {
        GoToStep(SignDialogStep.SignUp);
    }

    private void HandleSocialAuthClicked()
    {
    }

    private void HandleForgotPasswordClicked()
    {
        GoToStep(SignDialogStep.ForgotPassword);
    }

    private void HandleSignedIn()
    {
        isSignUpFlow = false;
        GoToNextStep();
    }

    private void HandleSignedUp()
    {
        // Switching to the sign-up flow before advancing makes GetNextStep search signUpFlow;
        // SignUp is not in it, so the search starts at Welcome.
        isSignUpFlow = true;
        GoToNextStep();
    }

    private void HandlePasswordReset()
    {
        // A password reset ends the dialog rather than continuing any flow.
        IsVisible = false;
    }

    private void HandleAdded()
    {
        GoToNextStep();
    }

    private void HandleEmailVerified()
    {
        GoToNextStep();
    }

    private void HandlePhoneVerified()
    {
        GoToNextStep();
    }

    private void HandleIDSuccess()
    {
        GoToNextStep();
    }

    private void HandleIDError()
    {
        GoToNextStep();
    }

    private void HandleSkipClicked()
    {
        // Skipping only moves forward; later steps already complete are still passed over by
        // GetNextStep.
        GoToNextStep();
    }

    /// <summary>
    /// AddCard gets Normal, SignUp and AddID get Large, and every other step, BillingAddress
    /// included, gets Small.
    /// </summary>
    DialogSize GetDialogSize() => CurrentStep switch
    {
        SignDialogStep.SignUp => DialogSize.Large,
        SignDialogStep.AddID => DialogSize.Large,
        SignDialogStep.AddCard => DialogSize.Normal,
        SignDialogStep.BillingAddress => DialogSize.Small,
        _ => DialogSize.Small,
    };

    /// <summary>
    /// Only AddID drops the frame padding; other steps get no extra class.
    /// </summary>
    private string GetClassName() => CurrentStep switch
    {
        SignDialogStep.AddID => "no-padding",
        _ => "",
    };

    private void CloseWelcomeDialog()
    {
        IsVisible = false;
    }
}
