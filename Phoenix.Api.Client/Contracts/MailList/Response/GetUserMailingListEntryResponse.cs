/*
 * Mailing-list entry for one email, with its form name and campaign key-value pairs;
 * UnsubscriptionTime is the only time that may be null.
 */
namespace Phoenix.Contracts.MailList.Response;

public class GetUserMailingListEntryResponse
{
    public string Email { get; set; }
    public DateTime SubscriptionTime { get; set; }
    public DateTime? UnsubscriptionTime { get; set; }
    public string FormName { get; set; }
    public Dictionary<string, string> CampaignInfo { get; set; }
};
