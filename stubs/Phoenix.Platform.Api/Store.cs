// Stand-in for the platform services' databases: every table is kept in memory while the process runs.
using System.Text.RegularExpressions;
using Phoenix.Activity.Api.Contracts.Models;
using Phoenix.Base.Contracts.Enums;
using Phoenix.Base.Contracts.Requests;
using Phoenix.Base.Contracts.Responses;
using Phoenix.Chat.Api.Contracts.Models;
using Phoenix.Common.Mapper;
using Phoenix.Common.Search.Extensions;
using Phoenix.Contracts.Bid.Responses;
using Phoenix.Contracts.BidAction.Responses;
using Phoenix.Contracts.ChatMessageReport.Response;
using Phoenix.Contracts.Comment.Models;
using Phoenix.Contracts.CommentReport.Responses;
using Phoenix.Contracts.Payment.Response;
using Phoenix.Contracts.Payment.Response.PaymentMethod;
using Phoenix.Contracts.View.Models;
using Phoenix.UserProfiles.Api.Contracts.Models;

namespace Phoenix.Platform.Api;

/// <summary>The records of one kind, keyed and ordered by the id the table hands out.</summary>
public class Table<T> : SortedDictionary<long, T>
{
    private long _lastId;

    public T Add(Func<long, T> create)
    {
        var item = create(++_lastId);
        this[_lastId] = item;
        return item;
    }
}

public class Store
{
    public static readonly MixedMapper Mapper = new();

    private long _lastChildId;

    public Table<UserRecord> Users { get; } = new();
    public Table<BlockEntry> BlockEntries { get; } = new();
    public Dictionary<string, long> EmailTokens { get; } = new();
    public Dictionary<string, long> PasswordTokens { get; } = new();
    public Dictionary<string, string> PhoneCodes { get; } = new();
    public List<(long UserProfileId, VerificationCodeType Type, DateTime Time)> SentCodes { get; } = [];
    public Table<Comment> Comments { get; } = new();
    public Table<CommentReportResponse> CommentReports { get; } = new();
    public Table<ChatMessage> ChatMessages { get; } = new();
    public Table<ChatMessageReportResponse> ChatMessageReports { get; } = new();
    public Table<BidActionResponse> BidActions { get; } = new();
    public List<BidResponse> Bids { get; } = [];
    public Table<PaymentResponse> Payments { get; } = new();
    public Table<PaymentMethodResponse> PaymentMethods { get; } = new();
    public Table<StripeWebhookResponse> StripeWebhooks { get; } = new();
    public Table<ActivityEntry> ActivityEntries { get; } = new();
    public Table<Review> Reviews { get; } = new();
    public List<ListingView> Views { get; } = [];

    /// <summary>Ids of the records kept inside another one (comment votes and mentions).</summary>
    public long NewChildId() => ++_lastChildId;

    public long? UserOfToken(Dictionary<string, long> tokens, string token) =>
        tokens.Remove(token ?? "", out var userProfileId) ? userProfileId : null;

    public string NewToken(Dictionary<string, long> tokens, long userProfileId)
    {
        var token = Guid.NewGuid().ToString("N");
        tokens[token] = userProfileId;
        return token;
    }

    /// <summary>A value is allowed unless an enabled block entry for its kind matches it (* stands for any text).</summary>
    public bool IsAllowed(string value, bool isEmail) => !BlockEntries.Values.Any(e =>
        e.IsEnabled && (isEmail ? e.ForEmails : e.ForUsernames) &&
        Regex.IsMatch(value ?? "", "^" + Regex.Escape(e.Pattern).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase));

    public static T Changed<T>(T target, object change)
    {
        Mapper.ApplyChanges(target!, change);
        return target;
    }

    public static IResult NotFound(string what, object id) => Results.Problem(title: $"{what} {id} was not found", statusCode: 404);

    public static IResult Invalid(string field, string message) =>
        Results.ValidationProblem(new Dictionary<string, string[]> { [field] = [message] });

    public static TResponse Page<TResponse, T>(IEnumerable<T> items, int? offset, int? limit) where TResponse : PagedResponse<T>, new()
    {
        var all = items.ToList();
        return new TResponse { Offset = offset ?? 0, TotalCount = all.Count, Items = all.Skip(offset ?? 0).Take(limit ?? 10).ToList() };
    }

    /// <summary>Find: the request's filters and sorting rules, its search phrase in any text field, then its page.</summary>
    public static TResponse Find<TResponse, T>(IEnumerable<T> items, FindRequest request) where TResponse : PagedResponse<T>, new()
    {
        var query = items.AsQueryable().Filter(request.Filters).Sort(request.Sorting);
        if (!string.IsNullOrWhiteSpace(request.SearchPhrase))
        {
            var texts = typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string)).ToList();
            query = query.Where(x => texts.Any(p => ((string?)p.GetValue(x) ?? "").Contains(request.SearchPhrase, StringComparison.OrdinalIgnoreCase)));
        }
        return Page<TResponse, T>(query, request.Offset, request.Limit > 0 ? request.Limit : int.MaxValue);
    }
}
