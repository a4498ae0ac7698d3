/*
 * Steps of the sign-in dialog flow, grouped as account, payment and identity, and password
 * recovery.
 */
namespace Phoenix.Website.Frontend.Enums;

public enum SignDialogStep
{
    SignIn,
    SignUp,
    VerifyEmail,
    VerifyPhoneNumber,
    Welcome,

    AddCard,
    BillingAddress,
    AddID,

    ForgotPassword,
    ResetPassword,
}
