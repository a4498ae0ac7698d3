/*
 * Query naming a user profile and a verification-code type, used to look up the last sent code.
 */
using Phoenix.Base.Contracts.Enums;

namespace Phoenix.Contracts.Communication.Request;

public class GetLastSendVerificationCodeRequest
{
    public long UserProfileId { get; set; }
    public VerificationCodeType Type { get; set; }
}
