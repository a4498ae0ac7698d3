/*
 * Fixed ordered steps for the register-bidder flow: verify email, add card, billing address.
 */
namespace Phoenix.Website.Frontend.Utility;

using Enums;

public static class RegisterBidderFlowUtility
{
    public static readonly SignDialogStep[] RequiredSteps = new[]
    {
        SignDialogStep.VerifyEmail,
        SignDialogStep.AddCard,
        SignDialogStep.BillingAddress
    };
}
