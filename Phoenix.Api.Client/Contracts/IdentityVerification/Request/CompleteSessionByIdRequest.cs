/*
 * Mutable request holding one numeric Id, which is zero when left unset.
 */
namespace Phoenix.Contracts.IdentityVerification.Request;

public class CompleteSessionByIdRequest
{
    public long Id { get; set; }
}
