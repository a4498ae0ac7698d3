// Stand-in backend: the contact form's call. The message is kept and its e-mail to the support team is written to the log
// instead of being sent.
using Microsoft.AspNetCore.Mvc;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Dtos.ContactUs;

namespace Phoenix.Website.Backend.Controllers;

public class ContactController(BackendStore store, ILogger<ContactController> logger) : ApiController(store)
{
    [HttpPost]
    public Result SendContactUsMessage([FromBody] ContactDto dto)
    {
        var message = Store.AddContactMessage(CurrentUser, dto, DateTime.UtcNow);
        logger.LogInformation("E-mail to support: {FullName} <{Email}>, phone {Prefix} {Number}, subject {Subject}: {Message}",
            message.FullName, message.Email, message.Phone.Prefix, message.Phone.Number, message.Subject, message.Message);
        return Result.Empty;
    }
}
