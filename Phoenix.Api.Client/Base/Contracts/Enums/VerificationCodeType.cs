/*
 * Two verification channels with implicit values: Email is 0 and the default, SMS is 1.
 */
namespace Phoenix.Base.Contracts.Enums;

public enum VerificationCodeType
{
    Email,
    SMS
}
