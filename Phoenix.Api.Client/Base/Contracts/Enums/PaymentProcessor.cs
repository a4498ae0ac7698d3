/*
 * Payment processor kinds, where 0 is Undefined and is the default; Stripe is 1.
 */
namespace Phoenix.Base.Contracts.Enums;

public enum PaymentProcessor
{
    Undefined = 0,
    Stripe = 1
}
