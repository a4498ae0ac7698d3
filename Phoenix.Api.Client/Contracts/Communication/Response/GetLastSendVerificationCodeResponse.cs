/*
 * Response carrying a nullable timestamp for the last verification-code send.
 */
namespace Phoenix.Contracts.Communication.Response;

public class GetLastSendVerificationCodeResponse
{
    public DateTime? Time { get; set; }
}
