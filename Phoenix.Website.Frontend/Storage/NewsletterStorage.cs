/*
 * Stores a newsletter-subscribed flag and a list of timestamps, starting empty.
 */
namespace Phoenix.Website.Frontend.Storage
{
  public class NewsletterStorage
  {
    public bool HasSubscribed { get; set; }
    public List<DateTime> ShownTimes { get; set; } = new();
  }
}
