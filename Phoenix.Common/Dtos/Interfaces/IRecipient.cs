/*
 * Declares a contract for any type that exposes a readable and writable recipient string.
 */
namespace Phoenix.Common.Dtos.Interfaces
{
    public interface IRecipient
    {
        string Recipient { get; set; }
    }
}
