/*
 * Wraps the payments service's routes for payments, payment methods, holds and the Stripe webhook
 * in typed async calls. Each method builds a relative route under api/payments and hands it, with
 * any query object or request body, to the GET, POST, PATCH or DELETE helper of BaseClient. It
 * returns that helper's ErrorOr result unchanged. The HttpClient, logger and correlation id
 * provider given to the constructor go straight to the base class, which every call then relies
 * on.
 */
using System.Net.Http.Headers;
using System.Text.Json;
using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Contracts.Payment.Request;
using Phoenix.Contracts.Payment.Request.PaymentMethod;
using Phoenix.Contracts.Payment.Response;
using Phoenix.Contracts.Payment.Response.PaymentMethod;

namespace Phoenix.Api.Client.Clients;

public class PaymentsApiClient : BaseClient
{
    public PaymentsApiClient(HttpClient httpClient, ILogger<PaymentsApiClient> logger, ICorrelationIdProvider correlationIdProvider) : base(httpClient, logger, correlationIdProvider)
    {
    }

    public async Task<ErrorOr<PaymentPagedResponse>> GetAllPaymentAsync(int? offset, int? limit)
    {
        var route = $"api/payments";

        // Offset and limit are nullable and reach GetAsync inside one anonymous object, so a
        // caller may leave either unset.
        return await GetAsync<PaymentPagedResponse>(route, new { offset, limit });
    }

    public async Task<ErrorOr<PaymentResponse>> GetPaymentAsync(long id)
    {
        var route = $"api/payments/{id}";

        return await GetAsync<PaymentResponse>(route, null);
    }
    
    public async Task<ErrorOr<PaymentMethodsByUserAndProcessorResponse>> GetAllPaymentMethodsByUserAndProcessorAsync(long userId, int? processor)
    {
        var route = $"api/payments/methods";

        // The route is the same one CreatePaymentMethodAsync posts to; the GET verb, not the path,
        // tells the two apart. Processor is an int here, not the PaymentProcessor enum.
        return await GetAsync<PaymentMethodsByUserAndProcessorResponse>(route, new { userId, processor });
    }

    public async Task<ErrorOr<PaymentMethodResponse>> GetPaymentMethodAsync(long id)
    {
        var route = $"api/payments/methods/{id}";

        return await GetAsync<PaymentMethodResponse>(route, null);
    }

    public async Task<ErrorOr<HoldResponse>> HoldPaymentAsync(HoldPaymentRequest requestDto)
    {
        var route = $"api/payments/hold";
        
        // The hold request is sent as the POST body and the reply is read as a HoldResponse.
        return await PostAsync<HoldResponse>(route, requestDto);
    }
    
    public async Task<ErrorOr<StripeWebhookResponse>> StripeWebHookAsync(StripeWebhookRequest requestDto)
    {
        var route = $"api/payments/stripe-webhook";
        
        return await PostAsync<StripeWebhookResponse>(route, requestDto);
    }

    public async Task<ErrorOr<object>> UpdatePaymentStatusAsync(UpdatePaymentStatusRequest requestDto)
    {
        var route = $"api/payments/status";

        // Returns ErrorOr<object>, so a caller can only learn whether the status update succeeded
        // or which error came back.
        return await PostAsync<object>(route, requestDto);
    }

    public async Task<ErrorOr<bool>> CheckIfThereIsMainPaymentMethodAsync(long userProfileId)
    {
        var route = $"api/payments/methods/there-is-prmary/{userProfileId}";

        // POST with a null body: the profile id travels only in the path, and the reply is read as
        // a bool.
        return await PostAsync<bool>(route, null);
    }
    
    public async Task<ErrorOr<PaymentMethodResponse>> CreatePaymentMethodAsync(CreatePaymentMethodRequest requestDto)
    {
        var route = $"api/payments/methods";

        return await PostAsync<PaymentMethodResponse>(route, requestDto);
    }

    public async Task<ErrorOr<object>> DeletePaymentMethodAsync(long id)
    {
        var route = $"api/payments/methods/{id}";

        return await DeleteAsync<object>(route);
    }

    public async Task<ErrorOr<object>> SetDefaultPaymentMethodAsync(long id)
    {
        // Shares this route with GetPaymentMethodAsync and DeletePaymentMethodAsync; only the
        // PATCH verb with no body sets this call apart from them.
        var route = $"api/payments/methods/{id}";

        return await PatchAsync<object>(route, null);
    }
}
