// A backend caller of Phoenix.Api.Client: it builds each client on an HttpClient pointed at the platform API
// (the stand-in at http://127.0.0.1:5090/ unless an address is given), calls the client's jobs and prints what comes back.
// It also shows Phoenix.Common's MixedMapper and one e-mail template model, which no other part calls.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Activity.Api.Contracts.Models.Change;
using Phoenix.Activity.Api.Contracts.Requests;
using Phoenix.Api.Client.Clients;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Base.Contracts.Enums;
using Phoenix.Base.Contracts.Models;
using Phoenix.Base.Contracts.Models.Change;
using Phoenix.Chat.Api.Contracts.Models.Change;
using Phoenix.Chat.Api.Contracts.Requests;
using Phoenix.Common.Dtos;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Enums;
using Phoenix.Common.Mapper;
using Phoenix.Common.Search.Extensions;
using Phoenix.Common.Types;
using Phoenix.Contracts.Bid.Requests;
using Phoenix.Contracts.BidAction.Models;
using Phoenix.Contracts.BidAction.Requests;
using Phoenix.Contracts.Carfax.Request;
using Phoenix.Contracts.ChatMessageReport.Request;
using Phoenix.Contracts.Comment.Request;
using Phoenix.Contracts.CommentMention.Request;
using Phoenix.Contracts.CommentReport.Request;
using Phoenix.Contracts.CommentVote.Request;
using Phoenix.Contracts.Communication.Dto;
using Phoenix.Contracts.Communication.Request;
using Phoenix.Contracts.Payment.Request;
using Phoenix.Contracts.Payment.Request.PaymentMethod;
using Phoenix.Contracts.PhoneVerification.Requests;
using Phoenix.Contracts.Review.Request;
using Phoenix.Contracts.UserProfile.Requests;
using Phoenix.Contracts.UserProfile.Responses;
using Phoenix.Contracts.View.Enums;
using Phoenix.Contracts.View.Models;
using Phoenix.Contracts.View.Request;
using Phoenix.UserProfiles.Api.Contracts.Deprecated.Requests;
using Phoenix.UserProfiles.Api.Contracts.Models.Change;
using Phoenix.UserProfiles.Api.Contracts.Request;

// The first command-line argument, when given, becomes the base address; every client below is
// built on this one HttpClient, so all of them send to that address.
var http = new HttpClient { BaseAddress = new Uri(args.FirstOrDefault() ?? "http://127.0.0.1:5090/") };
// With Critical as minimum level, only critical log entries from the clients reach the console, so
// the output is essentially the lines Call prints; the using disposes the factory when the run
// ends.
using var logs = LoggerFactory.Create(b => b.AddSimpleConsole(o => o.SingleLine = true).SetMinimumLevel(LogLevel.Critical));
// One provider instance is handed to every client, so all of them read the same correlation id.
var correlation = new CorrelationIdProvider();
// Options for printing results: null properties are left out, characters such as '+', '&' and
// non-ASCII letters stay unescaped, and enums are written by name instead of number.
var json = new JsonSerializerOptions { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, Converters = { new JsonStringEnumConverter() } };

// Awaits a client call and prints one line: the label left-aligned in 34 columns, then either
// ERROR with each error as "NumericType Code: Description" joined by "; ", or the value as JSON.
// Text over 180 characters is cut, so a 250-character body prints its first 180 characters plus
// "...". On error it returns default (null for reference types) instead of throwing, so the run
// goes on, but a later line that reads a member of that result, such as block.Item.Id, then throws
// a NullReferenceException.
async Task<T> Call<T>(string call, Task<ErrorOr<T>> task)
{
    var result = await task;
    var text = result.IsError
        ? "ERROR " + string.Join("; ", result.Errors.Select(e => $"{e.NumericType} {e.Code}: {e.Description}"))
        : JsonSerializer.Serialize(result.Value, json);
    Console.WriteLine($"  {call,-34} {(text.Length > 180 ? text[..180] + "..." : text)}");
    return result.IsError ? default! : result.Value;
}
// Builds an Equal filter on a property path with the value formatted as text, so Is("ForEmails",
// true) gives Value "True" and an id gives its decimal digits.
static Filter Is(string property, object value) => new() { PropertyPath = property, Operation = FilterOperation.Equal, Value = $"{value}" };

Console.WriteLine("Block entries and user profiles");
var blocks = new BlockEntriesApiClient(http, logs.CreateLogger<BlockEntriesApiClient>(), correlation);
// The created entry's id feeds the next call; its pattern matches the domain of the e-mail checked
// by IsEmailAllowed below and of the third registration.
var block = await Call("CreateBlockEntry", blocks.CreateBlockEntryAsync(new() { Item = new BlockEntryChange { Pattern = "*@spam.example", ForEmails = true, IsEnabled = true } }));
await Call("GetBlockEntry", blocks.GetBlockEntryAsync(block.Item.Id));
await Call("FindBlockEntries", blocks.FindBlockEntriesAsync(new() { Filters = [Is("ForEmails", true)] }));
await Call("IsEmailAllowed(joe@spam.example)", blocks.IsEmailAllowedAsync("joe@spam.example"));
await Call("IsUsernameAllowed(ann)", blocks.IsUsernameAllowedAsync("ann"));
var users = new UserProfilesApiClient(http, logs.CreateLogger<UserProfilesApiClient>(), correlation);
// This phone number is reused by the first registration, the verification code request and the SMS
// below.
var phone = new PhoneNumber(CountryCode.GBR) { Prefix = "+44", Number = "7700900123" };
// The printout after ApplyChanges reads the profile's Address.Line1 and CityName.
var address = new Address("", "York", CountryCode.GBR, "1 Mill Lane", "", "YO1 7HH", "", "");
// ann and bo are kept because their Id and Email feed most later calls; if a registration fails,
// Call returns null and the first member read on that variable throws.
var ann = await Call("RegisterUserProfile(ann)", users.RegisterUserProfileAsync(new("ann", "s3cret!", "Ann", "", "Archer", "ann@example.com", phone, "", address, true)));
var bo = await Call("RegisterUserProfile(bo)", users.RegisterUserProfileAsync(new("bo", "s3cret!", "Bo", "", "Baker", "bo@example.com", new(), "", new(), false)));
// The result is not kept: the label expects a refusal because the e-mail matches the block entry
// created above, and any error line only prints.
await Call("RegisterUserProfile(joe, blocked)", users.RegisterUserProfileAsync(new("joe", "x", "Joe", "", "Doe", "joe@spam.example", new(), "", new(), false)));
await Call("PatchUserProfile", users.PatchUserProfileAsync(ann.Id, new() { Bio = "Collector of roadsters" }));
await Call("UpdateIdentityVerification", users.UpdateIdentityVerificationAsync(ann.Id, new() { IDVApprovalStatus = IdentityApprovalStatus.Submitted }));
// Only .Item is kept, as annProfile, the object the mapper section maps and changes.
var annProfile = (await Call("GetUserProfile", users.GetUserProfileAsync(ann.Id))).Item;
await Call("GetAllUserProfiles", users.GetAllUserProfilesAsync(0, 10));
await Call("FindUserProfiles", users.FindUserProfilesAsync(new() { SearchPhrase = "roadster" }));
await Call("GetAllUserMentionSuggestions(b)", users.GetAllUserMentionSuggestionsAsync("b", 5));
// The collection expression sends both ids in one request.
await Call("GetBasicUserProfiles", users.GetBasicUserProfilesAsync(new([ann.Id, bo.Id])));
await Call("SendEmailVerification", users.SendEmailVerificationAsync(new() { URL = "http://127.0.0.1:5080/email-verification?token=", UserProfileId = ann.Id }));
// The labels mark a wrong token here and in ResetPassword below; their results are only printed,
// so an error response leaves the run going.
await Call("VerifyEmail(wrong token)", users.VerifyEmailAsync("wrong-token"));
await Call("ForgotPassword", users.ForgotPasswordAsync(new() { URL = "http://127.0.0.1:5080/?reset-password-token=", Email = ann.Email }));
await Call("ResetPassword(wrong token)", users.ResetPasswordAsync(new("127.0.0.1", DateTime.UtcNow, "wrong-token", "n3w!")));
await Call("ValidateReCaptcha", users.ValidateReCaptchaAsync(new("token-from-the-browser")));
await Call("GetUserStatistics", users.GetUserStatisticsAsync());
var verification = new PhoneVerificationApiClient(http, logs.CreateLogger<PhoneVerificationApiClient>(), correlation);
await Call("GetPhoneVerificationCode", verification.GetPhoneVerificationCodeAsync(new(phone)));
// Checks with ann's e-mail and the code "000000"; the result is only printed.
await Call("VerifyPhoneNumber(wrong code)", verification.VerifyPhoneNumberAsync(new(ann.Email, "000000")));
var communications = new CommunicationsApiClient(http, logs.CreateLogger<CommunicationsApiClient>(), correlation);
await Call("GetLastSendVerificationCode(SMS)", communications.GetLastSendVerificationCodeAsync(new() { UserProfileId = ann.Id, Type = VerificationCodeType.SMS }));
// The SMS goes to the same phone, with one string entry under the key "listing".
await Call("SendSms", communications.SendSmsAsync(new(SmsTypes.Bid, phone, new() { ["listing"] = "1001" })));

Console.WriteLine("Phoenix.Common: MixedMapper and an e-mail template model");
var mapper = new MixedMapper();
// Maps the full profile fetched above onto BasicUserProfile and prints it with the same JSON
// options Call uses.
Console.WriteLine($"  Map<BasicUserProfile>               {JsonSerializer.Serialize(mapper.Map<BasicUserProfile>(annProfile), json)}");
// The request sets only GivenName and Address.CityName; the next line reads the same annProfile
// object, so it shows whatever ApplyChanges wrote into it.
mapper.ApplyChanges(annProfile, new PatchUserProfileRequest { GivenName = "Annie", Address = new AddressChange { CityName = "Leeds" } });
Console.WriteLine($"  ApplyChanges                        {annProfile.GivenName} {annProfile.LastName}, {annProfile.Address.Line1}, {annProfile.Address.CityName}");
// Its TemplateName, EmailSubject, Amount, AuctionEndTime and Forward are printed on the next line,
// and its ImageUrl feeds GetScaledImage.
var email = new BidConfirmDto(ann.Email, "/listings/1001/front.jpg", "1967 Jaguar E-Type", 6250, CurrencyCode.USD,
    new DateTime(2026, 12, 24, 18, 0, 0), "http://127.0.0.1:5080/listing/1001/jaguar-e-type", "Ann Archer", ann.Email);
Console.WriteLine($"  BidConfirmDto                       {email.TemplateName} | {email.EmailSubject} | {email.Amount} | {email.AuctionEndTime} | {email.Forward}");
// Scales the model's image path against the given origin with 200 and 100 as the size arguments.
Console.WriteLine($"  GetScaledImage                      {BaseTemplateModelDto.GetScaledImage("https://static.example.com", email.ImageUrl, 200, 100)}");
// Serialized with JsonSerializer's default options, not json, so enums go out as numbers and nulls
// are kept; TypeName is the string "BidConfirmDto" taken from nameof.
await Call("SendEmails(BidConfirmDto)", communications.SendEmailsAsync(new() { Entries = [new() { TypeName = nameof(BidConfirmDto), DataAsJSON = JsonSerializer.Serialize(email) }] }));

Console.WriteLine("Payments and bids on listing 1001");
var payments = new PaymentsApiClient(http, logs.CreateLogger<PaymentsApiClient>(), correlation);
// Two payment methods for ann; their ids drive the calls below, which make the second the default
// before deleting the first.
var visa = await Call("CreatePaymentMethod(visa)", payments.CreatePaymentMethodAsync(new(ann.Id, PaymentProcessor.Stripe, "tok_visa_4242")));
var master = await Call("CreatePaymentMethod(mastercard)", payments.CreatePaymentMethodAsync(new(ann.Id, PaymentProcessor.Stripe, "tok_mastercard_4444")));
await Call("SetDefaultPaymentMethod(mastercard)", payments.SetDefaultPaymentMethodAsync(master.Id));
await Call("DeletePaymentMethod(visa)", payments.DeletePaymentMethodAsync(visa.Id));
// The processor is passed as its int value because this method takes an int.
await Call("GetAllPaymentMethodsByUserAndProcessor", payments.GetAllPaymentMethodsByUserAndProcessorAsync(ann.Id, (int)PaymentProcessor.Stripe));
await Call("GetPaymentMethod", payments.GetPaymentMethodAsync(master.Id));
// Asks for bo, who was given no payment method in this run.
await Call("CheckIfThereIsMainPaymentMethod(bo)", payments.CheckIfThereIsMainPaymentMethodAsync(bo.Id));
// A 5000 USD hold on listing 1001 with DateTime.UtcNow plus two days; its TransactionId links the
// webhook, the status update and ann's bid.
var hold = await Call("HoldPayment", payments.HoldPaymentAsync(new(ann.Id, 1001, 5000, CurrencyCode.USD, DateTime.UtcNow.AddDays(2))));
// Raw string literal whose TRANSACTION placeholder is replaced by the hold's TransactionId, so the
// event names that transaction; a null TransactionId removes the placeholder, and a null hold
// throws here.
var stripeEvent = """{"id":"evt_1","type":"payment_intent.amount_capturable_updated","data":{"object":{"id":"TRANSACTION"}}}""".Replace("TRANSACTION", hold.TransactionId);
var webhook = await Call("StripeWebHook", payments.StripeWebHookAsync(new() { Body = stripeEvent }));
// When the webhook result has no PaymentId, id 0 is asked for.
await Call("GetPayment", payments.GetPaymentAsync(webhook.PaymentId ?? 0));
// The ! only silences the nullable warning; a null TransactionId would still be sent as null.
await Call("UpdatePaymentStatus(Cancelled)", payments.UpdatePaymentStatusAsync(new() { TransactionId = hold.TransactionId!, Status = PaymentStatus.Cancelled }));
await Call("GetAllPayment", payments.GetAllPaymentAsync(0, 10));
var bids = new BidActionsApiClient(http, logs.CreateLogger<BidActionsApiClient>(), correlation);
// ann bids 5000 with a maximum of 8000 and increment 250, tied to the hold's transaction; bo's bid
// below carries no TransactionId.
var annBid = await Call("CreateBidAction(ann 5000, max 8000)", bids.CreateBidActionAsync(new()
    { TransactionId = hold.TransactionId, BidAction = new CreateBidAction { ListingId = 1001, UserProfileId = ann.Id, CachedUserProfileName = "ann", Amount = 5000, MaxAmount = 8000, Increment = 250 } }));
var boBid = await Call("CreateBidAction(bo 6000)", bids.CreateBidActionAsync(new()
    { BidAction = new CreateBidAction { ListingId = 1001, UserProfileId = bo.Id, CachedUserProfileName = "bo", Amount = 6000, MaxAmount = 6000, Increment = 250 } }));
// 5500 is below bo's 6000 and leaves out MaxAmount, Increment and the cached name; the label
// expects a refusal and the result is discarded.
await Call("CreateBidAction(bo 5500, too low)", bids.CreateBidActionAsync(new() { BidAction = new CreateBidAction { ListingId = 1001, UserProfileId = bo.Id, Amount = 5500 } }));
await Call("GetAllBids", bids.GetAllBidsAsync(new() { ListingId = 1001 }));
// The ! reads BidAction as non-null; if it is null this line throws.
await Call("GetBidAction", bids.GetBidActionAsync(annBid.BidAction!.Id));
await Call("FindBidActions(bo)", bids.FindBidActionsAsync(new() { Filters = [Is("UserProfileId", bo.Id)] }));
await Call("GetListingIds(ann)", bids.GetListingIdsAsync(ann.Id));
// Deleting bo's bid before the listing queries lets the plain and IgnoreQueryFilters results be
// printed side by side.
await Call("DeleteBidAction(bo)", bids.DeleteBidActionAsync(boBid.BidAction!.Id));
await Call("GetAllBidActions", bids.GetAllBidActionsAsync(1001));
await Call("GetAllBidActionsIgnoreQueryFilters", bids.GetAllBidActionsIgnoreQueryFiltersAsync(1001));
await Call("GetAllBidsIgnoreQueryFilters", bids.GetAllBidsIgnoreQueryFiltersAsync(new() { ListingId = 1001 }));

Console.WriteLine("Comments, votes, reports and chat");
var comments = new CommentsApiClient(http, logs.CreateLogger<CommentsApiClient>(), correlation);
// bo asks a top-level question (null reply target) mentioning ann; its Id becomes the reply
// target, vote target, filter value and report target below.
var question = await Call("CreateComment", comments.CreateCommentAsync(new(1001, bo.Id, null, "Bo Baker", "bo", null, false,
    [new CreateCommentMentionRequest(ann.Id, "ann")], RichText.FromPlainText("@ann is the hood original?"))));
// ann's reply points at question.Id.
var answer = await Call("CreateComment(reply)", comments.CreateCommentAsync(new(1001, ann.Id, question.Id, "Ann Archer", "ann", null, true, [], RichText.FromPlainText("Yes"))));
var vote = await Call("CreateCommentVote(up)", comments.CreateCommentVoteAsync(new(ann.Id, question.Id, Thumb.Up)));
// The vote is changed through its own id, then deleted further down.
await Call("UpdateCommentVote(down)", comments.UpdateCommentVoteAsync(vote.Id, new(Thumb.Down)));
// Every argument but the eighth, the new rich text, is null.
await Call("PatchComment", comments.PatchCommentAsync(answer.Id, new(null, null, null, null, null, null, null, RichText.FromPlainText("Yes, matching numbers"), null)));
await Call("GetComment", comments.GetCommentAsync(answer.Id));
await Call("FindComment(replies)", comments.FindCommentAsync(new() { Filters = [Is("ReplyToCommentId", question.Id)] }));
await Call("DeleteCommentVote", comments.DeleteCommentVoteAsync(vote.Id));
await Call("DeleteComment(reply)", comments.DeleteCommentAsync(answer.Id));
await Call("GetAllComments", comments.GetAllCommentsAsync(0, 10));
var commentReports = new CommentReportsApiClient(http, logs.CreateLogger<CommentReportsApiClient>(), correlation);
// ann reports the question; the report is then patched, read, listed and deleted by its id.
var commentReport = await Call("CreateCommentReport", commentReports.CreateCommentReportAsync(new(question.Id, ann.Id, ReportReason.Spam, "Advert")));
await Call("PatchCommentReport", commentReports.PatchCommentReportAsync(commentReport.Id, new(null, null, ReportReason.Other, "Off topic")));
await Call("GetCommentReport", commentReports.GetCommentReportAsync(commentReport.Id));
await Call("GetAllCommentReports", commentReports.GetAllCommentReportsAsync(0, 10));
await Call("DeleteCommentReport", commentReports.DeleteCommentReportAsync(commentReport.Id));
var chat = new ChatApiClient(http, logs.CreateLogger<ChatApiClient>(), correlation);
var message = await Call("CreateChatMessage", chat.CreateChatMessageAsync(new()
    { ChatMessage = new ChatMessageChange { FromUserProfileId = bo.Id, ToUserProfileId = ann.Id, ListingId = 1001, Text = "Can I see it on Saturday?" } }));
await Call("FindChatMessages(to ann)", chat.FindChatMessagesAsync(new() { Filters = [Is("ToUserProfileId", ann.Id)] }));
var chatReports = new ChatMessageReportsApiClient(http, logs.CreateLogger<ChatMessageReportsApiClient>(), correlation);
// The request takes int ids here, hence the casts.
var chatReport = await Call("CreateChatMessageReport", chatReports.CreateChatMessageReportAsync(new((int)message.Item.Id, (int)ann.Id, ReportReason.Fraud, "Asks for a deposit")));
await Call("PatchChatMessageReport", chatReports.PatchChatMessageReportAsync(chatReport.Id, new(null, null, null, "Asks for a wire deposit")));
await Call("GetChatMessageReport", chatReports.GetChatMessageReportAsync(chatReport.Id));
await Call("GetAllChatMessageReports", chatReports.GetAllChatMessageReportsAsync(0, 10));
await Call("DeleteChatMessageReport", chatReports.DeleteChatMessageReportAsync(chatReport.Id));
// The message is deleted only after its report has been.
await Call("DeleteChatMessage", chat.DeleteChatMessageAsync(message.Item.Id));

Console.WriteLine("Activity, reviews, views and Carfax");
var activity = new ActivityApiClient(http, logs.CreateLogger<ActivityApiClient>(), correlation);
// Arguments is filled by a collection initializer on the dictionary the change object already
// holds, adding "amount" with "6250".
await Call("CreateActivityEntry", activity.CreateActivityEntryAsync(new()
    { ActivityEntry = new ActivityEntryChange { UserProfileId = ann.Id, TargetEntityId = 1001, TargetEntityTypeName = "Listing", TypeName = "Bid", Arguments = { ["amount"] = "6250" } } }));
await Call("FindActivityEntries(Bid)", activity.FindActivityEntriesAsync(new() { Filters = [Is("TypeName", "Bid")] }));
var reviews = new ReviewsApiClient(http, logs.CreateLogger<ReviewsApiClient>(), correlation);
await Call("CreateReview", reviews.CreateReviewAsync(new(bo.Id, ann.Id, 5, "Honest seller", "Bo Baker", "bo", "", "York", false)));
// These calls use the fixed id 1, not the created review's id, whose result is discarded;
// GetReview(1) is asked once more after the delete.
await Call("UpdateReview(1)", reviews.UpdateReviewAsync(1, new(null, null, null, null, null, null, null, null, true)));
await Call("GetReview(1)", reviews.GetReviewAsync(1));
await Call("GetAllReviews", reviews.GetAllReviewsAsync(0, 10));
await Call("DeleteReview(1)", reviews.DeleteReviewAsync(1));
await Call("GetReview(1) after delete", reviews.GetReviewAsync(1));
var views = new ViewApiClient(http, logs.CreateLogger<ViewApiClient>(), correlation);
// Two views of listing 1001: one with bo's id from the listing page, one from Carfax without a
// user.
await Call("CreateListingViews(2)", views.CreateListingViewsAsync(new() { Views =
    [new ListingView { ListingId = 1001, UserProfileId = bo.Id, Origin = ViewOrigin.ListingPage, Time = DateTime.UtcNow }, new ListingView { ListingId = 1001, Origin = ViewOrigin.Carfax, Time = DateTime.UtcNow }] }));
await Call("GetCountByListingId", views.GetCountByListingIdAsync(1001));
var carfax = new CarfaxApiClient(http, logs.CreateLogger<CarfaxApiClient>(), correlation);
// Each Carfax call names listing 1001; the report calls pass it both as an argument and in the
// request body.
await Call("PreCheckRisk", carfax.PreCheckRiskAsync(1001));
await Call("GenerateEuReport", carfax.GenerateEuReportAsync(1001, new GenerateReportRequest { ListingId = 1001 }));
await Call("GenerateUsReport", carfax.GenerateUsReportAsync(1001, new GenerateReportRequest { ListingId = 1001 }));

/// <summary>The caller's correlation id: one for all the calls of this run.</summary>
class CorrelationIdProvider : ICorrelationIdProvider
{
    /// <summary>
    /// Set once at construction; since one instance is shared, every client reads this same Guid.
    /// </summary>
    private readonly Guid _id = Guid.NewGuid();
    public string HeaderName => "X-Correlation-ID";
    public Guid GetCorrelationId() => _id;
}
