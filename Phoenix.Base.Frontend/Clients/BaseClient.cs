/*
 * Sends HTTP calls to an API under a fixed path prefix. The public Get, Post and Put helpers turn
 * an object into a query string, JSON body or multipart form and hand it to one of two
 * RequestAsync overloads. Those overloads send the request and fold every outcome into a Result:
 * connection errors, 5xx statuses and unreadable bodies become Results carrying exceptions, and
 * any other status, 4xx included, is parsed as a serialized Result. The query and multipart
 * builders share ExtractParametersFromProperties, which reads public instance properties by
 * reflection and skips null values.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components.Forms;
using Phoenix.Common.Results;
using Phoenix.Common.Resolvers;
using Phoenix.Base.Shared.Exceptions;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Base.Frontend.Clients;

public abstract class BaseClient
{
    /// <summary>
    /// Used only when reading responses, and GetJsonContent serializes request bodies with default
    /// options. No naming policy is applied, numbers may arrive as JSON strings, and enums use
    /// camel-case strings with integer values rejected.
    /// </summary>
    private static readonly JsonSerializerOptions _defaultJsonOptions = new()
    {
        PropertyNamingPolicy = null,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        AllowTrailingCommas = true,
        TypeInfoResolver = new CustomJsonTypeInfoResolver(),
        Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, false) }
    };

    private HttpClient _httpClient;
    /// <summary>
    /// Joined in front of every request path inside RequestAsync.
    /// </summary>
    private string _prefix;

    public BaseClient(HttpClient httpClient, string prefix)
    {
        _httpClient = httpClient;
        _prefix = prefix;
    }

    public Task<Result> PostAsync(string path, object? body = null)
    {
        var content = GetJsonContent(body);
        return RequestAsync(HttpMethod.Post, path, content);
    }

    public Task<Result<T>> PostAsync<T>(string path, object? body = null)
    {
        var content = GetJsonContent(body);
        return RequestAsync<T>(HttpMethod.Post, path, content);
    }

    public Task<Result<T>> PutAsync<T>(string path, object? body = null)
    {
        var content = GetJsonContent(body);
        return RequestAsync<T>(HttpMethod.Put, path, content);
    }

    public Task<Result> PostMultipartAsync(string path, object parameters)
    {
        var content = GetMultipartContent(parameters);
        return RequestAsync(HttpMethod.Post, path, content);
    }

    public Task<Result<T>> PostMultipartAsync<T>(string path, object parameters)
    {
        var content = GetMultipartContent(parameters);
        return RequestAsync<T>(HttpMethod.Post, path, content);
    }

    /// <summary>
    /// A null parameters object adds no query string, so the path is sent unchanged.
    /// </summary>
    public Task<Result> GetAsync(string path, object? parameters = null)
    {
        var queryString = GetQueryString(parameters);
        return RequestAsync(HttpMethod.Get, path + queryString, null);
    }

    public Task<Result<T>> GetAsync<T>(string path, object? parameters = null)
    {
        var queryString = GetQueryString(parameters);
        return RequestAsync<T>(HttpMethod.Get, path + queryString, null);
    }

    /// <summary>
    /// Outcome mapping: HttpRequestException becomes NoConnectionException, 502 becomes
    /// InternalApiException, any other status from 500 up becomes InternalServerException, and a
    /// body that fails to parse becomes DeserializationException.
    /// </summary>
    private async Task<Result> RequestAsync(HttpMethod httpMethod, string path, HttpContent? content)
    {
        // The path may already carry its query string here. Example: prefix "api/users" and path
        // "list?id=3" give "api/users/list?id=3". Path.Join adds a separator only when neither
        // side already supplies one.
        path = Path.Join(_prefix, path);

        var request = new HttpRequestMessage(httpMethod, path);
        request.Content = content;
        request.Headers.Add("X-CSRF", "1");

        HttpResponseMessage? response;

        try
        {
            response = await _httpClient.SendAsync(request);
        }
        catch (HttpRequestException e)
        {
            // Only HttpRequestException is turned into a Result here, and other exceptions from
            // SendAsync propagate to the caller.
            return new Result(new NoConnectionException(path, e));
        }

        // Handle internal exceptions of services
        if ((int)response.StatusCode >= 500)
        {
            // Handle internal api exceptions
            if (response.StatusCode == HttpStatusCode.BadGateway)
            {
                return new Result(new InternalApiException());
            }

            // Handle other 500 exceptions
            return new Result(new InternalServerException());
        }

        // Reached for every status below 500, so error responses such as 400 are read as Result
        // JSON as well.
        var content2 = await response.Content.ReadAsStringAsync();

        Result? result;

        try
        {
            result = JsonSerializer.Deserialize<Result>(content2, _defaultJsonOptions);
        }
        catch (Exception e)
        {
            return new Result(new DeserializationException(e));
        }

        // A body of literal JSON null deserializes to null and yields a default Result, while an
        // empty body throws and is caught above.
        return result ?? new Result();
    }

    /// <summary>
    /// Same flow as the non-generic overload, returning Result&lt;T&gt; on every path and also
    /// sending a correlation header.
    /// </summary>
    private async Task<Result<T>> RequestAsync<T>(HttpMethod httpMethod, string path, HttpContent? content)
    {
        path = Path.Join(_prefix, path);

        var request = new HttpRequestMessage(httpMethod, path);
        request.Content = content;
        request.Headers.Add("X-CSRF", "1");
        // A new GUID is generated for each call, so no two requests share an id.
        request.Headers.Add("X-Correlation-Id", $"{Guid.NewGuid()}");

        HttpResponseMessage? response;

        try
        {
            response = await _httpClient.SendAsync(request);
        }
        catch (HttpRequestException e)
        {
            return new Result<T>(new NoConnectionException(path, e));
        }

        // Handle internal exceptions of services
        if ((int)response.StatusCode >= 500)
        {
            // Handle internal api exceptions
            if (response.StatusCode == HttpStatusCode.BadGateway)
            {
                return new Result<T>(new InternalApiException());
            }

            // Handle other 500 exceptions
            return new Result<T>(new InternalServerException());
        }

        var content2 = await response.Content.ReadAsStringAsync();

        Result<T>? result;

        try
        {
            result = JsonSerializer.Deserialize<Result<T>>(content2, _defaultJsonOptions);
        }
        catch (Exception e)
        {
            return new Result<T>(new DeserializationException(e));
        }

        // The cast picks the exception-taking constructor with a null argument, used when the body
        // is JSON null.
        return result ?? new Result<T>((Exception?)null);
    }

    /// <summary>
    /// A null body serializes to the JSON text null, so a JSON body is sent even when there is
    /// nothing to post.
    /// </summary>
    private StringContent GetJsonContent(object? body)
    {
        return new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
    }

    /// <summary>
    /// Each non-null property becomes one form part named after the property.
    /// </summary>
    private MultipartFormDataContent GetMultipartContent(object parameters)
    {
        var multipartContent = new MultipartFormDataContent();
        
        // Create parameters from object properties
        foreach (var (parameterName, value) in ExtractParametersFromProperties(parameters))
        {
            switch (value)
            {
                // Handle files
                case IBrowserFile browserFile:
                {
                    // Reads are capped at 8388608 bytes (8 MiB). OpenReadStream rejects a larger
                    // file with an exception that nothing in this class catches.
                    var content = new StreamContent(browserFile.OpenReadStream(8388608));
                    // The browser's file name is passed as the part's file name.
                    multipartContent.Add(content, parameterName, browserFile.Name);
                    break;
                }
                // Handle parameters
                default:
                {
                    // Non-file values are sent as their ToString text, so dates and decimals
                    // follow the current culture. A ToString returning null drops the field.
                    var stringValue = value?.ToString();
                    
                    if (stringValue is not null)
                    {
                        var content = new StringContent(stringValue);
                        multipartContent.Add(content, parameterName);
                    }

                    break;
                }
            }
        }

        return multipartContent;
    }

    /// <summary>
    /// Example: new { Page = 2, Name = "a b", Tag = "" } gives "?Page=2&amp;Name=a%20b&amp;Tag",
    /// with pairs in reflection order.
    /// </summary>
    private string GetQueryString(object? data)
    {
        var parameters = new List<string>();

        foreach (var parameter in ExtractParametersFromProperties(data))
        {
            var encodedKey = Uri.EscapeDataString(parameter.Name);
            // Values use ToString, and the fallback covers a ToString that returns null.
            var encodedValue = parameter.Value.ToString() ?? "";
            
            // An empty value is emitted as a bare key with no equals sign.
            if (encodedValue == "")
            {
                // Handle empty value parameters
                parameters.Add(encodedKey);
                continue;
            }
            
            parameters.Add(encodedKey + "=" + Uri.EscapeDataString(encodedValue));
        }

        // Returning an empty string leaves the path untouched instead of appending a lone question
        // mark.
        if (parameters.Count == 0)
        {
            return "";
        }
        
        return "?" + String.Join("&", parameters);
    }

    /// <summary>
    /// A lazy iterator: reflection runs only as the caller enumerates, and a null object yields
    /// nothing. Property names are used as-is for query keys and form field names.
    /// </summary>
    private IEnumerable<(string Name, object Value)> ExtractParametersFromProperties(object? data)
    {
        // Exit when no data
        if (data is null)
        {
            yield break;
        }
            
        var type = data.GetType();
        var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            
        foreach (var property in properties)
        {
            var value = property.GetValue(data);

            // Skip empty parameters 
            if (value is null)
            {
                continue;
            }
                
            yield return (property.Name, value);
        }
    }
}
