/*
 * Request carrying only the email whose mailing-list entry is looked up.
 */
namespace Phoenix.Contracts.MailList.Requests;

public record GetUserMailingListEntryRequest(string Email);
