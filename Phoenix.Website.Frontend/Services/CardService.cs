/*
 * Wraps CardsClient so that each successful card operation raises OnCardsChanged for listeners. On
 * failure a method returns the client's exception as its Result without raising the event;
 * otherwise it returns the client's result unchanged.
 */
namespace Phoenix.Website.Frontend.Services;

using Clients;
using Phoenix.Common.Results;
using Dtos;
using Website.Backend.Dtos;

public class CardService
{
    private readonly CardsClient _cardsClient;

    public CardService(CardsClient cardsClient)
    {
        _cardsClient = cardsClient;
    }

    public event Action? OnCardsChanged;

    public async Task<Result> AddCardAsync(StripeTokenDto dto)
    {
        var t = await _cardsClient.AddCardAsync(dto);
        if (t.Exception != null)
        {
            return t.Exception;
        }
        
        OnCardsChanged?.Invoke();
        return t;
    }

    public async Task<Result<List<PaymentCardDto>>> GetCardsAsync()
    {
        var r = await _cardsClient.GetCardsAsync();
        if (r.Exception != null)
        {
            return r.Exception;
        }

        // Raised after a successful fetch too, not only after changes to the cards.
        OnCardsChanged?.Invoke();
        return r;
    }

    public async Task<Result> RemoveCardAsync(PaymentCardDto paymentCardDto)
    {
        var r = await _cardsClient.RemoveCardAsync(paymentCardDto);
        if (r.Exception != null)
        {
            return r.Exception;
        }

        OnCardsChanged?.Invoke();
        return r;
    }

    public async Task<Result> ChangeDefaultCardAsync(PaymentCardDto paymentCardDto)
    {
        var r = await _cardsClient.ChangeDefaultCardAsync(paymentCardDto);
        if (r.Exception != null)
        {
            return r.Exception;
        }

        OnCardsChanged?.Invoke();
        return r;
    }
}
