// Stand-in backend: the Cards calls of the profile page and the add-card step: the signed-in person's payment cards.
using Microsoft.AspNetCore.Mvc;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Dtos;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Controllers;

public class CardsController(BackendStore store) : ApiController(store)
{
    [HttpGet]
    public Result<List<PaymentCardDto>> GetCards() =>
        CurrentUser is { } user ? Store.CardsOf(user.User.Id) : new UserNotSignedInException();

    [HttpPost]
    public Result AddCard([FromBody] StripeTokenDto dto) =>
        CurrentUser is { } user ? Store.AddCard(user, dto.Token ?? "") : new UserNotSignedInException();

    [HttpPost]
    public Result RemoveCard([FromBody] PaymentCardDto dto) =>
        CurrentUser is { } user ? Store.RemoveCard(user, dto.Id) : new UserNotSignedInException();

    [HttpPost]
    public Result ChangeDefaultCard([FromBody] PaymentCardDto dto) =>
        CurrentUser is { } user ? Store.MakeCardDefault(user, dto.Id) : new UserNotSignedInException();
}
