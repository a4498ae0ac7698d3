/*
 * Request carrying only the email to take off the mailing list.
 */
namespace Phoenix.Contracts.MailList.Requests;

public record UnsubscribeFromMailingListRequest(string Email);
