// Stand-in backend: the payment cards each person keeps with the payment service (Stripe, behind the platform). A card comes
// from a card token of the Stripe.js stand-in, whose id tells the tokenized card: tok_<brand>_<last4>_<MM>_<YYYY>. A person's
// first card is the default one (a bid's hold is taken on it); a person with a card has a valid card.
using System.Text.RegularExpressions;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Dtos;
using Phoenix.Base.Shared.Exceptions;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    public List<CardRecord> Cards { get; } = new();

    public List<PaymentCardDto> CardsOf(long userId)
    {
        lock (Sync)
            return Cards.Where(c => c.UserId == userId).Select(c => c.Card).ToList();
    }

    public Result AddCard(UserRecord user, string token)
    {
        var card = Regex.Match(token, "^tok_([a-z]+)_([0-9]{4})_([0-9]{2})_([0-9]{4})$");
        if (!card.Success)
            return new StripeException("Your card could not be added: the card token is not valid.");
        lock (Sync)
        {
            Cards.Add(new CardRecord
            {
                UserId = user.User.Id,
                Card = new PaymentCardDto
                {
                    Id = NextId(), Brand = card.Groups[1].Value, LastFourDigits = card.Groups[2].Value,
                    ExpirationMonth = card.Groups[3].Value, ExpirationYear = int.Parse(card.Groups[4].Value),
                    IsDefault = !Cards.Any(c => c.UserId == user.User.Id),
                },
            });
            user.User.HasValidCard = true;
        }
        return Result.Empty;
    }

    /// <summary>Removes one of the person's cards; when it was the default one, their earliest other card becomes the default.</summary>
    public Result RemoveCard(UserRecord user, long cardId)
    {
        lock (Sync)
        {
            var record = Cards.FirstOrDefault(c => c.UserId == user.User.Id && c.Card.Id == cardId);
            if (record is null)
                return new EntityNotFoundException();
            Cards.Remove(record);
            var left = Cards.Where(c => c.UserId == user.User.Id).ToList();
            if (record.Card.IsDefault && left.Count > 0)
                left[0].Card.IsDefault = true;
            user.User.HasValidCard = left.Count > 0;
        }
        return Result.Empty;
    }

    public Result MakeCardDefault(UserRecord user, long cardId)
    {
        lock (Sync)
        {
            var cards = Cards.Where(c => c.UserId == user.User.Id).ToList();
            if (cards.All(c => c.Card.Id != cardId))
                return new EntityNotFoundException();
            foreach (var record in cards)
                record.Card.IsDefault = record.Card.Id == cardId;
        }
        return Result.Empty;
    }
}

/// <summary>A payment card and the person it belongs to.</summary>
public class CardRecord
{
    public long UserId { get; set; }
    public PaymentCardDto Card { get; set; } = new();
}
