/*
 * Manages stored payment cards through api/v1/Cards. A token DTO is posted to add a card, and a
 * whole PaymentCardDto is posted to remove a card or make it the default. The card list comes back
 * from a parameterless GET.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Dtos;
using Phoenix.Website.Frontend.Dtos;

namespace Phoenix.Website.Frontend.Clients;

public class CardsClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Cards")
{
    public Task<Result> AddCardAsync(StripeTokenDto dto) => PostAsync("AddCard", dto);
    
    public Task<Result> RemoveCardAsync(PaymentCardDto paymentCardDto) => PostAsync("RemoveCard", paymentCardDto);
    
    public Task<Result> ChangeDefaultCardAsync(PaymentCardDto paymentCardDto) => PostAsync("ChangeDefaultCard", paymentCardDto);
    
    public Task<Result<List<PaymentCardDto>>> GetCardsAsync() => GetAsync<List<PaymentCardDto>>("GetCards");
}
