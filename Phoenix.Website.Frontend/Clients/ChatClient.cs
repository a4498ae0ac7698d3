/*
 * Posts chat traffic to api/v1/Chat. Inquiry messages, ordinary chat messages and submitted
 * inquiry forms each go as their own request object to a separate action, and only a plain Result
 * comes back.
 */
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Website.Frontend.Clients;

public class ChatClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Chat")
{
    public Task<Result> SendInquiryAsync(SendInquiryMessageRequest request) => PostAsync("SendInquiry", request);
    
    public Task<Result> SendMessageAsync(SendChatMessageRequest request) => PostAsync("SendMessage", request);

    public Task<Result> SubmitInquiryAsync(SubmitInquiryDto inquiryDto) => PostAsync("SubmitInquiry", inquiryDto);
}
