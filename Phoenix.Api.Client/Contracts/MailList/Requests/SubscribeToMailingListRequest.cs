/*
 * Request pairing an email with the form name used for subscribing.
 */
namespace Phoenix.Contracts.MailList.Requests;

public record SubscribeToMailingListRequest(string Email, string FormName);
