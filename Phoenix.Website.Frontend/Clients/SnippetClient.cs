/*
 * Posts a passkey and a browser-selected file as a multipart request to the Execute action of
 * api/v1/Snippet.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Forms;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;

namespace Phoenix.Website.Frontend.Clients;

public class SnippetClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Snippet")
{
    public Task<Result> ExecuteAsync(string passkey, IBrowserFile formFile) => PostMultipartAsync("Execute", new { passkey, formFile });
}
