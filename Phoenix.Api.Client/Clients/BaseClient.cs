/*
 * Wraps an HttpClient so derived API clients can make GET, POST, PUT, PATCH, DELETE and multipart
 * calls and get ErrorOr results back instead of exceptions. The verb helpers build a query string
 * or request content, then hand off to RequestAsync. RequestAsync adds a correlation-id header,
 * sends the request, and turns the response into a value, a file response, or a list of Error
 * entries read from ProblemDetails. MultipartRequest buffers an uploaded file and applies a
 * shorter form of the same response mapping. The static _options is used only to read responses.
 */
namespace Phoenix.Api.Client.Clients;

using ErrorOr;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Common.Types;
using Phoenix.Common.Types.Abstract;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

public abstract class BaseClient
{
    protected readonly HttpClient _httpClient;
    protected readonly ILogger _logger;
    private readonly ICorrelationIdProvider _correlationIdProvider;

    /// <summary>
    /// Every instance shares these options. Names match without regard to case, numbers may arrive
    /// as strings ("42" reads into an int), and enums use camelCase strings, with integer values
    /// also accepted.
    /// </summary>
    protected static readonly JsonSerializerOptions _options = new()
    {
        PropertyNamingPolicy = null,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        AllowTrailingCommas = true,
        PropertyNameCaseInsensitive = true,
        Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, true) }
    };

    protected BaseClient(HttpClient httpClient, ILogger logger, ICorrelationIdProvider correlationIdProvider)
    {
        _httpClient = httpClient;
        _logger = logger;
        _correlationIdProvider = correlationIdProvider;
    }

    /// <summary>
    /// Appends a query string built from the non-null public properties of parameters; with no
    /// parameters the path is sent as it is.
    /// </summary>
    protected async Task<ErrorOr<T>> GetAsync<T>(string path, object? parameters = null)
    {
        var queryParams = string.Empty;
        if (parameters is not null)
        {
            queryParams = GetQueryString(parameters);
        }

        return await RequestAsync<T>(HttpMethod.Get, path + queryParams, null);
    }

    /// <summary>
    /// An IFormFile body is sent as multipart form data; any other body, including null, is sent as
    /// JSON.
    /// </summary>
    protected async Task<ErrorOr<T>> PostAsync<T>(string path, object? body = null)
    {
        if (body is IFormFile file)
        {
            var content = GetFormDataContent(file);
            return await RequestAsync<T>(HttpMethod.Post, path, content);
        }

        var jsonContent = GetJsonContent(body);
        return await RequestAsync<T>(HttpMethod.Post, path, jsonContent);
    }

    protected async Task<ErrorOr<T>> PutAsync<T>(string path, object? body = null)
    {
        var jsonContent = GetJsonContent(body);
        return await RequestAsync<T>(HttpMethod.Put, path, jsonContent);
    }

    protected async Task<ErrorOr<T>> PatchAsync<T>(string path, object? body = null)
    {
        var jsonContent = GetJsonContent(body);
        return await RequestAsync<T>(HttpMethod.Patch, path, jsonContent);
    }

    protected async Task<ErrorOr<T>> DeleteAsync<T>(string path)
    {
        return await RequestAsync<T>(HttpMethod.Delete, path, null);
    }

    /// <summary>
    /// The content passed in is disposed in the finally block once sending completes or fails, so
    /// callers must not reuse it.
    /// </summary>
    protected async Task<ErrorOr<T>> RequestAsync<T>(HttpMethod httpMethod, string path, HttpContent? content)
    {
        var request = new HttpRequestMessage(httpMethod, path);
        if (content is not null)
        {
            request.Content = content;
        }
        // Each request carries the provider's correlation id under the provider's header name.
        request.Headers.Add(_correlationIdProvider.HeaderName, $"{_correlationIdProvider.GetCorrelationId()}");

        var errorList = new List<Error>();

        HttpResponseMessage responseMessage;
        try
        {
            responseMessage = await _httpClient.SendAsync(request);
        }
        catch (HttpRequestException exception)
        {
            // A transport failure with no response becomes one error whose type and code are 503,
            // carrying the exception message; other exceptions, such as cancellations, reach the
            // caller.
            errorList.Add(Error.Custom(503, "503", exception.Message));
            return ErrorOr<T>.From(errorList);
        }
        finally
        {
            content?.Dispose();
        }

        // Matches on the simple type name, so only a T named exactly IFileResponse takes the
        // binary path.
        var typeIsFile = typeof(T).Name == nameof(IFileResponse);

        var body = "";
        // The text body is read before the status check so both the success and error branches can
        // use it; file responses skip this so the bytes can still be read below.
        if (!typeIsFile)
        {
            body = await responseMessage.Content.ReadAsStringAsync();
        }

        if (responseMessage.IsSuccessStatusCode)
        {
            try
            {
                if (typeIsFile)
                {
                    // The file name comes from Content-Disposition and the media type from
                    // Content-Type; either may be null.
                    var filename = responseMessage.Content.Headers?.ContentDisposition?.FileName;
                    var contentType = responseMessage.Content.Headers?.ContentType?.MediaType;
                    IFileResponse data = new FileResponse(await responseMessage.Content.ReadAsByteArrayAsync(), filename, contentType);
                    return ErrorOrFactory.From((T)data);
                }

                // An empty or whitespace success body returns the default ErrorOr<T> without
                // deserializing, as happens when an endpoint sends no content.
                if (string.IsNullOrWhiteSpace(body))
                {
                    return default;
                }

                return JsonSerializer.Deserialize<T>(body, _options)!;
            }
            catch (JsonException exception)
            {
                // A success body that does not fit T becomes one error whose type and code are 0,
                // and the exception is logged.
                errorList.Add(Error.Custom(0, "0", "An error occurred while deserializing the response JSON"));
                _logger.LogError(exception, "An error occurred: {ErrorMessage}", exception.Message);
                return errorList;
            }
        }

        // 401 and 403 are reported as "Access Denied", with the status as type and code. Any
        // ProblemDetails in the body is ignored.
        if (responseMessage.StatusCode == HttpStatusCode.Unauthorized || responseMessage.StatusCode == HttpStatusCode.Forbidden)
        {
            int statusCode = (int)responseMessage.StatusCode;
            errorList.Add(Error.Custom(statusCode, statusCode.ToString(), "Access Denied"));
            return ErrorOr<T>.From(errorList);
        }

        try
        {
            // An empty or non-JSON error body throws JsonException and lands in the catch below. A
            // null result or a missing Status falls back to the HTTP status code.
            var problemDetails = JsonSerializer.Deserialize<ProblemDetails>(body, _options);
            var status = problemDetails?.Status ?? (int)responseMessage.StatusCode;
            // Each message in Errors becomes its own Error, keyed by field. For example, 400 with
            // {"Email":["Required","Invalid"]} gives two errors, both of type 400 and code
            // "Email".
            if (problemDetails?.Errors is not null && problemDetails.Errors.Count > 0)
            {
                foreach (var (key, values) in problemDetails.Errors)
                {
                    foreach (var value in values)
                    {
                        errorList.Add(Error.Custom(status, key, value));
                    }
                }
            }
            else
            {
                // With no field errors, one error carries the status as code and Title as
                // description; 404 with title "Not found" gives code "404".
                errorList.Add(Error.Custom(status, status.ToString(), problemDetails?.Title));
            }

            _logger.LogError("API call {Method} {Path} failed with:\n{Error}", httpMethod.ToString(), path, errorList.Select(e => e.Code + " => " + e.Description));

        }
        catch (JsonException exception)
        {
            errorList.Add(Error.Custom(0, "0", "An error occurred while deserializing the response ProblemDetails"));
            _logger.LogError(exception, "An error occurred: {ErrorMessage}", exception.Message);
        }

        if (errorList.Count == 0)
        {
            _logger.LogInformation("API call {Method} {Path} succeeded.", httpMethod.ToString(), path);
        }

        return ErrorOr<T>.From(errorList);
    }

    /// <summary>
    /// Keys and values are escaped: new { ListingId = 5, Name = "a b" } gives
    /// "?ListingId=5&amp;Name=a%20b". An object with no non-null properties gives an empty string.
    /// </summary>
    protected string GetQueryString(object data)
    {
        var queryParts = new List<string>();

        var dataAsParamsList = ExtractParametersFromProperties(data);

        foreach (var (paramKey, paramValue) in dataAsParamsList)
        {
            var keyEscaped = Uri.EscapeDataString(paramKey);
            var valueEscaped = Uri.EscapeDataString($"{paramValue}");

            // A value whose string form is empty is written as the bare key, so Flag = "" gives
            // "?Flag".
            if (valueEscaped == string.Empty)
            {
                queryParts.Add($"{keyEscaped}");
            }
            else
            {
                queryParts.Add($"{keyEscaped}={valueEscaped}");
            }
        }

        return queryParts.Count > 0 ? $"?{string.Join("&", queryParts)}" : string.Empty;
    }

    /// <summary>
    /// Uses System.Text.Json defaults, not _options, so null properties are written and enums go
    /// out as numbers. A null body becomes the JSON literal null.
    /// </summary>
    private StringContent GetJsonContent(object? body)
    {
        return new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
    }

    /// <summary>
    /// Yields a (name, value) pair for each public instance property, in the order reflection
    /// returns them. Properties whose value is null are skipped, and a null object yields nothing.
    /// </summary>
    private IEnumerable<(string, object)> ExtractParametersFromProperties(object data)
    {
        if (data is null)
        {
            yield break;
        }

        var dataType = data.GetType();
        var properties = dataType.GetProperties(BindingFlags.Instance | BindingFlags.Public);

        foreach (var property in properties)
        {
            var value = property.GetValue(data);
            if (value is not null)
            {
                yield return (property.Name, value);
            }
        }
    }

    /// <summary>
    /// Wraps the upload's read stream as a single form part named "file", using the upload's file
    /// name.
    /// </summary>
    private MultipartFormDataContent GetFormDataContent(IFormFile file)
    {
        var streamContent = new StreamContent(file.OpenReadStream());
        return new MultipartFormDataContent
        {
            { streamContent, "file", file.FileName }
        };
    }

    /// <summary>
    /// Sends without the correlation header that RequestAsync adds. Error bodies map only Status
    /// and Title, not the Errors dictionary.
    /// </summary>
    protected async Task<ErrorOr<T>> MultipartRequest<T>(string url, HttpMethod method, IFormFile file)
    {
        using var ms = new MemoryStream();
        await file.CopyToAsync(ms);
        // CopyToAsync leaves the position at the end, so without this rewind StreamContent would
        // send an empty part.
        ms.Seek(0, SeekOrigin.Begin);

        using var content = new MultipartFormDataContent
        {
            { new StreamContent(ms), "file", file.FileName }
        };

        using var request = new HttpRequestMessage(method, url);

        request.Content = content;

        var errorList = new List<Error>();

        HttpResponseMessage responseMessage;
        try
        {
            responseMessage = await _httpClient.SendAsync(request);
        }
        catch (HttpRequestException exception)
        {
            errorList.Add(Error.Custom(503, "503", exception.Message));
            return ErrorOr<T>.From(errorList);
        }

        var body = await responseMessage.Content.ReadAsStringAsync();

        if (responseMessage.IsSuccessStatusCode)
        {
            try
            {
                // There is no empty-body or file branch here, so an empty success body throws
                // JsonException and becomes the type-0 error.
                return JsonSerializer.Deserialize<T>(body, _options)!;
            }
            catch (JsonException exception)
            {
                errorList.Add(Error.Custom(0, "0", "An error occurred while deserializing the response JSON"));
                _logger.LogError(exception, "An error occurred: {ErrorMessage}", exception.Message);
                return errorList;
            }
        }

        if (responseMessage.StatusCode == HttpStatusCode.Unauthorized || responseMessage.StatusCode == HttpStatusCode.Forbidden)
        {
            var statusCode = (int)responseMessage.StatusCode;
            errorList.Add(Error.Custom(statusCode, statusCode.ToString(), "Access Denied"));
            return ErrorOr<T>.From(errorList);
        }

        try
        {
            var problemDetails = JsonSerializer.Deserialize<ProblemDetails>(body, _options);
            var status = problemDetails?.Status ?? (int)responseMessage.StatusCode;
            errorList.Add(Error.Custom(status, status.ToString(), problemDetails?.Title));
        }
        catch (JsonException exception)
        {
            errorList.Add(Error.Custom(0, "0", "An error occurred while deserializing the response ProblemDetails"));
            _logger.LogError(exception, "An error occurred: {ErrorMessage}", exception.Message);
        }

        return ErrorOr<T>.From(errorList);
    }
}
