/*
 * Sends chat messages and inquiries for a listing through ChatClient, logging any exception and
 * returning the client's Result to the caller. Submitting an inquiry form takes two calls in
 * order: SellYourCarClient first gets or creates a draft key from the contact details, then
 * ChatClient submits the inquiry carrying that key as its device key.
 */
namespace Phoenix.Website.Frontend.Services;

using Clients;
using Phoenix.Common.Results;
using Microsoft.Extensions.Logging;
using Shared.Dtos;
using Shared.Dtos.SellYourCar;

public class ChatService
{
    private readonly ILogger<ChatService> _logger;
    private readonly ChatClient _chatClient;
    private readonly SellYourCarClient _sellYourCarClient;

    public ChatService(ILogger<ChatService> logger, ChatClient chatClient, SellYourCarClient sellYourCarClient)
    {
        _logger = logger;
        _chatClient = chatClient;
        _sellYourCarClient = sellYourCarClient;
    }

    public async Task<Result> SendMessageAsync(long toUserProfileId, string message, long listingId)
    {
        var result = await _chatClient.SendMessageAsync(new SendChatMessageRequest
        {
            ListingId = listingId, ToUserProfileId = toUserProfileId, Text = message
        });

        // The error is logged here but still returned, so callers must inspect the Result
        // themselves.
        if (result.Exception != null)
            _logger.LogError("Could not send message to contact seller {ex}", result.Exception);

        return result;
    }

    public async Task<Result> SendInquiryAsync(string message, long listingId)
    {
        var result = await _chatClient.SendInquiryAsync(new SendInquiryMessageRequest
        {
            ListingId = listingId, Text = message
        });

        if (result.Exception != null)
            _logger.LogError("Could not send inquiry message due to exception: {ex}", result.Exception);
        
        return result;
    }

    /// <summary>
    /// Returns the draft key on success and an empty string if either call fails, so callers test
    /// for empty rather than catching; if the second call fails, the empty string comes back even
    /// though a draft key was obtained.
    /// </summary>
    public async Task<string> SubmitInquiryAsync(SubmissionContactDto contactDto)
    {
        var draftResult = await _sellYourCarClient.GetOrCreateDraftKeyFromInquiryFormAsync(contactDto);
        if (draftResult.Exception != null)
        {
            _logger.LogError("Could not create submission draft due to: {ex}", draftResult.Exception);
            return "";
        }

        var result = await _chatClient.SubmitInquiryAsync(new SubmitInquiryDto
        {
            Phone = contactDto.Phone,
            Email = contactDto.Email,
            GivenNames = contactDto.GivenNames,
            LastName = contactDto.LastName,
            DeviceKey = draftResult.Value ?? ""
        });
        if (result.Exception != null)
        {
            _logger.LogError("Could not submit inquiry due to exception: {ex}", result.Exception);
            return "";
        }

        return draftResult.Value ?? "";
    }
}
