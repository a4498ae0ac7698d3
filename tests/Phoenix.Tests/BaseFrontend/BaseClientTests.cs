/*
 * Tests BaseClient, the frontend HTTP wrapper, by giving it an HttpClient whose handler returns a
 * canned reply and records the request. Parameters must become a query string or a JSON body, and
 * a CSRF header must be added. Server errors, a lost connection and an unreadable body must all
 * land as an exception on the result instead of being thrown.
 */
using System.Net;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Base.Shared.Exceptions;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Tests.BaseFrontend;

public class BaseClientTests
{
    /// <summary>
    /// Answers every request with the reply given (or fails to connect when there is none), keeping the request.
    /// </summary>
    private class ReplyHandler(Func<HttpResponseMessage?> reply) : HttpMessageHandler
    {
        public HttpRequestMessage? Request { get; private set; }

        /// <summary>
        /// The request is kept before replying so tests can inspect its URL, method, headers and
        /// body. A null reply throws HttpRequestException, as a refused connection would.
        /// </summary>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Request = request;
            return Task.FromResult(reply() ?? throw new HttpRequestException("Connection refused"));
        }
    }

    /// <summary>
    /// Paths given to the client are resolved under "api/v1/Listings" on the base address.
    /// </summary>
    private class ListingsClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Listings");

    private static (ListingsClient, ReplyHandler) Client(HttpStatusCode status, string body = "")
    {
        // The lambda builds a new response on every call, so each request gets its own content.
        var handler = new ReplyHandler(() => new HttpResponseMessage(status) { Content = new StringContent(body) });
        return (new ListingsClient(new HttpClient(handler) { BaseAddress = new Uri("http://site/") }), handler);
    }

    [Fact]
    public async Task Get_sends_the_parameters_as_query_and_reads_the_value()
    {
        var (client, handler) = Client(HttpStatusCode.OK, """{"Value":["Alfa Romeo","Aston Martin"]}""");

        // "a m" is escaped to a%20m, the empty Sold becomes a bare key, and the null Page is
        // dropped, leaving Size=2. The reply's Value property is deserialized into the list.
        var result = await client.GetAsync<List<string>>("Makes", new { Search = "a m", Sold = "", Page = (int?)null, Size = 2 });

        Assert.Null(result.Exception);
        Assert.Equal(["Alfa Romeo", "Aston Martin"], result.Value);
        Assert.Equal("/api/v1/Listings/Makes?Search=a%20m&Sold&Size=2", handler.Request!.RequestUri!.PathAndQuery);
        Assert.Equal("1", handler.Request.Headers.GetValues("X-CSRF").Single());
    }

    [Fact]
    public async Task Post_reads_the_exception_the_backend_serialized()
    {
        // The reply carries a "$type" naming an exception type, and the client recreates that
        // exception on the result.
        var (client, handler) = Client(HttpStatusCode.OK,
            """{"Exception":{"$type":"Phoenix.Website.Shared.Exceptions.WrongPasswordException"}}""");

        var result = await client.PostAsync("SignIn", new { Email = "ann@mail.com" });

        Assert.IsType<WrongPasswordException>(result.Exception);
        Assert.Equal(HttpMethod.Post, handler.Request!.Method);
        Assert.Equal("""{"Email":"ann@mail.com"}""", await handler.Request.Content!.ReadAsStringAsync());
    }

    [Fact]
    public async Task Server_errors_a_lost_connection_and_unreadable_replies_become_exceptions()
    {
        // Sends one GET to "Find" with the given status and body and returns whatever exception
        // the result holds.
        async Task<Exception> ExceptionOf(HttpStatusCode status, string body = "") =>
            (await Client(status, body).Item1.GetAsync<string>("Find")).Exception;

        // A 500 becomes InternalServerException, a 502 becomes InternalApiException, and an OK
        // reply that is not JSON becomes DeserializationException.
        Assert.IsType<InternalServerException>(await ExceptionOf(HttpStatusCode.InternalServerError));
        Assert.IsType<InternalApiException>(await ExceptionOf(HttpStatusCode.BadGateway));
        Assert.IsType<DeserializationException>(await ExceptionOf(HttpStatusCode.OK, "<html>"));

        // This handler never replies, so the HttpRequestException surfaces as
        // NoConnectionException.
        var offline = new ListingsClient(new HttpClient(new ReplyHandler(() => null)) { BaseAddress = new Uri("http://site/") });
        Assert.IsType<NoConnectionException>((await offline.PostAsync("Find")).Exception);
    }
}
