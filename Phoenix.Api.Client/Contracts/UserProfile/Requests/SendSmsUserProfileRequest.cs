/*
 * Requests an SMS of a given type, with optional string key/value content that may be null.
 */
using Phoenix.Base.Contracts.Enums;

namespace Phoenix.Contracts.UserProfile.Requests;

public record SendSmsUserProfileRequest(SmsTypes SmsType, Dictionary<string, string>? Content);
