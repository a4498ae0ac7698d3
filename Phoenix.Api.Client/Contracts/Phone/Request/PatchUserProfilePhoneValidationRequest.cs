/*
 * Request body pairing an email with a code; both default to empty.
 */
namespace Phoenix.Contracts.Phone.Request;

public class PatchUserProfilePhoneValidationRequest
{
    public string Email { get; set; } = "";
    public string Code { get; set; } = "";
}
