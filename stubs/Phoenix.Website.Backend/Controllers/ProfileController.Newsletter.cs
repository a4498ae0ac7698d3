// Stand-in backend: the Profile calls of the newsletter forms and pop-up. Subscriptions (each address once) and pop-up
// reports are kept; the welcome e-mail is written to the log instead of being sent.
using Microsoft.AspNetCore.Mvc;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Frontend.Dtos;

namespace Phoenix.Website.Backend.Controllers;

public partial class ProfileController(BackendStore store) : ApiController(store)
{
    [HttpPost]
    public Result NewsletterSubscribe([FromBody] SubscribeNewsletterDto dto, [FromServices] ILogger<ProfileController> logger)
    {
        var email = dto.Email?.Trim() ?? "";
        var result = Store.SubscribeToNewsletter(email, dto.FormName ?? "", DateTime.UtcNow);
        if (result.Exception is not null)
            return result;
        logger.LogInformation("E-mail to {Email}: welcome to the newsletter (subscribed from the {FormName} form)", email, dto.FormName);
        return Result.Empty;
    }

    [HttpGet]
    public Result NewsletterPopUpActivityReport(bool value)
    {
        Store.AddNewsletterPopUpReport(CurrentUser?.User.Id, value, DateTime.UtcNow);
        return Result.Empty;
    }
}
