/*
 * Positional record holding one PhoneNumber; records compare by value, not by reference.
 */
using Phoenix.Common.Types;

namespace Phoenix.Contracts.PhoneVerification.Requests;

public record SendVerificationCodeRequest(PhoneNumber Phone);
