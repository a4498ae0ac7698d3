/*
 * The SmsTypes enum: Undefined is 0, then PhoneValidation 1, Listing 2, Bid 3.
 */
namespace Phoenix.Base.Contracts.Enums;

public enum SmsTypes
{
    Undefined = 0,
    PhoneValidation,

    Listing,
    Bid
}
