/*
 * SMS request giving the SMS type, the target phone number and content as string key-value pairs.
 */
using Phoenix.Base.Contracts.Enums;
using Phoenix.Common.Types;

namespace Phoenix.Contracts.Communication.Request;

public record SendSmsRequest(SmsTypes SmsType, PhoneNumber PhoneNumber, Dictionary<string, string> Content);
