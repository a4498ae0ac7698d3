// Stand-in backend: what the contact form and the newsletter forms send: contact messages, newsletter subscriptions and
// the reports of the newsletter pop-up being shown and closed, kept in memory.
using Phoenix.Common.Results;
using Phoenix.Common.Types;
using Phoenix.Website.Shared.Dtos.ContactUs;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    public List<ContactMessage> ContactMessages { get; } = new();
    public List<NewsletterSubscription> NewsletterSubscriptions { get; } = new();
    public List<NewsletterPopUpReport> NewsletterPopUpReports { get; } = new();

    public ContactMessage AddContactMessage(UserRecord? sender, ContactDto dto, DateTime now)
    {
        lock (Sync)
        {
            var message = new ContactMessage(NextId(), sender?.User.Id, dto.FullName, dto.Email, dto.Phone, dto.Subject, dto.Message, now);
            ContactMessages.Add(message);
            return message;
        }
    }

    /// <summary>Subscribes an e-mail address to the newsletter; the person with that address is marked as subscribed.</summary>
    public Result SubscribeToNewsletter(string email, string formName, DateTime now)
    {
        lock (Sync)
        {
            if (NewsletterSubscriptions.Any(s => string.Equals(s.Email, email, StringComparison.OrdinalIgnoreCase)))
                return new EmailSubscribedException();
            NewsletterSubscriptions.Add(new NewsletterSubscription(email, formName, now));
            if (FindUser(email) is { } user && string.Equals(user.User.Email, email, StringComparison.OrdinalIgnoreCase))
                user.User.IsSubscribedToNewsletter = true;
            return Result.Empty;
        }
    }

    public void AddNewsletterPopUpReport(long? userId, bool isVisible, DateTime now)
    {
        lock (Sync)
            NewsletterPopUpReports.Add(new NewsletterPopUpReport(userId, isVisible, now));
    }
}

public record ContactMessage(long Id, long? UserId, string FullName, string Email, PhoneNumber Phone, string Subject, string Message, DateTime CreatedAt);

public record NewsletterSubscription(string Email, string FormName, DateTime CreatedAt);

/// <summary>The newsletter pop-up was shown (IsVisible) or closed.</summary>
public record NewsletterPopUpReport(long? UserId, bool IsVisible, DateTime CreatedAt);
