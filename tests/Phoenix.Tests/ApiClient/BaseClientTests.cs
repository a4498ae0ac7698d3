/*
 * Tests BaseClient by running it over an HttpClient whose handler is a fake server. Each test
 * builds a Server that records the last request and its body and replies with a canned response.
 * It wraps that in a Probe, which exposes BaseClient's protected GetAsync, PostAsync and
 * MultipartRequest, then asserts on both the request that went out and the ErrorOr result that
 * came back. The cases cover query strings, JSON and multipart bodies, file and empty answers,
 * problem-details errors, 401 and 403, and a host that cannot be reached.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using ErrorOr;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging.Abstractions;
using Phoenix.Api.Client.Clients;
using Phoenix.Common.Types.Abstract;

namespace Phoenix.Tests.ApiClient;

public class BaseClientTests
{
    /// <summary>Answers every call with what the test gives, after noting the request and its body.</summary>
    private sealed class Server(Func<HttpResponseMessage> answer) : HttpMessageHandler
    {
        /// <summary>
        /// Holds only the latest request: each call overwrites it, so a test that makes several
        /// calls must assert after each one.
        /// </summary>
        public HttpRequestMessage Request = null!;
        public string Body = "";

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Request = request;
            // The body is read while the call is handled, so a test can compare the serialized
            // text. A request with no content leaves it empty.
            Body = request.Content is null ? "" : await request.Content.ReadAsStringAsync(cancellationToken);
            // The factory runs on every call, so each call gets its own new HttpResponseMessage
            // and content.
            return answer();
        }
    }

    /// <summary>
    /// The default address is the usual base. The no-connection test passes a loopback address on
    /// port 1 instead.
    /// </summary>
    private sealed class Probe(HttpMessageHandler server, string address = "http://platform/")
        : BaseClient(new HttpClient(server) { BaseAddress = new Uri(address) }, NullLogger.Instance, Correlation)
    {
        // This is static so every Probe shares one provider, and a test can compare the sent
        // header with its Id.
        public static readonly CorrelationIdProvider Correlation = new();
        public Task<ErrorOr<T>> Get<T>(string path, object? query = null) => GetAsync<T>(path, query);
        public Task<ErrorOr<T>> Post<T>(string path, object? body) => PostAsync<T>(path, body);
        // Sends the file under the form field name "files", using PUT rather than POST.
        public Task<ErrorOr<T>> Upload<T>(IFormFile file) => MultipartRequest<T>("files", HttpMethod.Put, file);
    }

    private static HttpResponseMessage Answer(HttpStatusCode status, string body) => new(status) { Content = new StringContent(body, Encoding.UTF8, "application/json") };

    /// <summary>
    /// The length passed is text.Length, which equals the byte count only for ASCII text, as in
    /// every call here. The form field name is always "file".
    /// </summary>
    private static FormFile File(string name, string text) => new(new MemoryStream(Encoding.UTF8.GetBytes(text)), 0, text.Length, "file", name);

    [Fact]
    public async Task A_get_puts_the_set_properties_in_an_escaped_query_string_and_sends_the_correlation_id()
    {
        var server = new Server(() => Answer(HttpStatusCode.OK, """{"count":3}"""));
        // The expected query shows the rules: the null Limit is left out, the empty Flag becomes a
        // bare "Flag", and "a b&c" is escaped to "a%20b%26c".
        var result = await new Probe(server).Get<Dictionary<string, int>>("api/items", new { Offset = 0, Limit = (int?)null, Term = "a b&c", Flag = "" });

        Assert.Equal(3, result.Value["count"]);
        Assert.Equal("/api/items?Offset=0&Term=a%20b%26c&Flag", server.Request.RequestUri!.PathAndQuery);
        Assert.Equal(Probe.Correlation.Id.ToString(), server.Request.Headers.GetValues("X-Correlation-ID").Single());
    }

    [Fact]
    public async Task A_body_goes_as_json_and_a_form_file_as_multipart()
    {
        var server = new Server(() => Answer(HttpStatusCode.OK, "true"));
        var probe = new Probe(server);

        Assert.True((await probe.Post<bool>("api/json", new { Name = "ann", Age = 3 })).Value);
        // The property names are expected as declared, in PascalCase, with no renaming.
        Assert.Equal(("application/json", """{"Name":"ann","Age":3}"""), (server.Request.Content!.Headers.ContentType!.MediaType, server.Body));

        // A FormFile given as the body is expected to go as multipart instead of JSON. This call's
        // result is not checked, only the request.
        await probe.Post<bool>("api/upload", File("a.txt", "hello"));
        Assert.Equal("multipart/form-data", server.Request.Content!.Headers.ContentType!.MediaType);
        Assert.Contains("name=file; filename=a.txt", server.Body);
        Assert.Contains("hello", server.Body);

        Assert.True((await probe.Upload<bool>(File("b.txt", "again"))).Value);
        Assert.Equal((HttpMethod.Put, "multipart/form-data"), (server.Request.Method, server.Request.Content!.Headers.ContentType!.MediaType));
        Assert.Contains("again", server.Body);
    }

    [Fact]
    public async Task A_file_answer_becomes_a_file_response_and_other_answers_are_json_or_empty()
    {
        var file = new ByteArrayContent([1, 2, 3]);
        file.Headers.ContentType = new MediaTypeHeaderValue("application/pdf");
        file.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = "report.pdf" };
        // The content type and the content-disposition file name of the answer are expected to
        // become the FileName and ContentType of the IFileResponse.
        var download = (await new Probe(new Server(() => new HttpResponseMessage(HttpStatusCode.OK) { Content = file })).Get<IFileResponse>("api/file")).Value;
        Assert.Equal([1, 2, 3], download.Content);
        Assert.Equal(("report.pdf", "application/pdf"), (download.FileName, download.ContentType));

        // A 204 with no body counts as success, with a null value.
        var empty = await new Probe(new Server(() => new HttpResponseMessage(HttpStatusCode.NoContent))).Get<object>("api/empty");
        Assert.False(empty.IsError);
        Assert.Null(empty.Value);

        var broken = await new Probe(new Server(() => Answer(HttpStatusCode.OK, "<html>"))).Get<object>("api/broken");
        // A success status whose body is not JSON gives an error with code "0".
        Assert.Equal(("0", "An error occurred while deserializing the response JSON"), (broken.FirstError.Code, broken.FirstError.Description));
    }

    [Fact]
    public async Task Problem_details_become_one_error_per_message_or_one_with_the_title()
    {
        // Each message in the errors map becomes its own error, with the field name as its code
        // and the status from the body.
        var invalid = await new Probe(new Server(() => Answer(HttpStatusCode.BadRequest, """{"status":400,"title":"Invalid","errors":{"Email":["taken","blocked"]}}"""))).Get<object>("api/x");
        Assert.Equal([(400, "Email", "taken"), (400, "Email", "blocked")], invalid.Errors.Select(e => (e.NumericType, e.Code, e.Description)));

        var conflict = await new Probe(new Server(() => Answer(HttpStatusCode.Conflict, """{"status":409,"title":"Already there"}"""))).Post<object>("api/x", null);
        Assert.Equal((409, "409", "Already there"), (conflict.FirstError.NumericType, conflict.FirstError.Code, conflict.FirstError.Description));

        var untitled = await new Probe(new Server(() => Answer(HttpStatusCode.BadGateway, """{"title":"Down"}"""))).Get<object>("api/x"); // no status in the body: the answer's
        Assert.Equal((502, "502", "Down"), (untitled.FirstError.NumericType, untitled.FirstError.Code, untitled.FirstError.Description));

        // An error body that is not JSON still gives an error, described as a failure to read
        // ProblemDetails.
        var crash = await new Probe(new Server(() => Answer(HttpStatusCode.InternalServerError, "Oops"))).Get<object>("api/x");
        Assert.Equal("An error occurred while deserializing the response ProblemDetails", crash.FirstError.Description);
    }

    [Theory]
    [InlineData(HttpStatusCode.Unauthorized)]
    [InlineData(HttpStatusCode.Forbidden)]
    public async Task Unauthorized_and_forbidden_are_access_denied(HttpStatusCode status)
    {
        var probe = new Probe(new Server(() => new HttpResponseMessage(status)));
        // Both the JSON path and the multipart path are checked, so each must map 401 and 403 the
        // same way.
        foreach (var result in new[] { await probe.Get<object>("api/x"), await probe.Upload<object>(File("a.txt", "x")) })
            Assert.Equal(((int)status, "Access Denied"), (result.FirstError.NumericType, result.FirstError.Description));
    }

    [Fact]
    public async Task No_connection_is_service_unavailable()
    {
        // Uses a real handler, not Server, so the connection itself fails. Both paths are expected
        // to report 503.
        var probe = new Probe(new HttpClientHandler(), "http://127.0.0.1:1/");
        foreach (var result in new[] { await probe.Get<object>("api/x"), await probe.Upload<object>(File("a.txt", "x")) })
            Assert.Equal((503, "503"), (result.FirstError.NumericType, result.FirstError.Code));
    }
}
