// Stand-in backend: the Chat calls a listing's page makes. Messages are kept and their e-mails (to the specialists for an
// inquiry, to the seller for a message) are written to the log instead of being sent.
using Microsoft.AspNetCore.Mvc;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Controllers;

public class ChatController(BackendStore store, ILogger<ChatController> logger) : ApiController(store)
{
    [HttpPost]
    public Result SendInquiry([FromBody] SendInquiryMessageRequest request) => Send(request.ListingId, 0, request.Text);

    [HttpPost]
    public Result SendMessage([FromBody] SendChatMessageRequest request) => Send(request.ListingId, request.ToUserProfileId, request.Text);

    /// <summary>The sell page's inquiry, with the key of the draft it started: kept, and its e-mail to the specialists logged.</summary>
    [HttpPost]
    public Result SubmitInquiry([FromBody] Phoenix.Website.Shared.Dtos.SellYourCar.SubmitInquiryDto dto)
    {
        var inquiry = Store.AddSellInquiry(CurrentUser, dto, DateTime.UtcNow);
        logger.LogInformation("E-mail to the specialists: {GivenNames} {LastName} <{Email}>, phone {Phone}, asks about selling a vehicle (draft {DraftKey})",
            inquiry.GivenNames, inquiry.LastName, inquiry.Email, inquiry.Phone, inquiry.DraftKey);
        return Result.Empty;
    }

    private Result Send(long listingId, long toUserId, string text)
    {
        if (CurrentUser is not { } user)
            return new UserNotSignedInException();
        var message = Store.AddMessage(user, listingId, toUserId, text, DateTime.UtcNow);
        if (message is null)
            return new ListingNotFoundException();
        logger.LogInformation("E-mail to {To}: {From} writes about listing {ListingId}: {Text}",
            Store.FindUser(toUserId)?.User.Email ?? "the specialists", user.User.Username, listingId, text);
        return Result.Empty;
    }
}
