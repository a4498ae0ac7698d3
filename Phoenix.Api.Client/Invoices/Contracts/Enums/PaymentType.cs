/*
 * Invoice payment kinds, Unspecified 0 through Stripe 3, with Unspecified as the default.
 */
namespace Phoenix.Invoices.Contracts.Enums;

public enum PaymentType
{
    Unspecified,
    Cash,
    Bank,
    Stripe
}
