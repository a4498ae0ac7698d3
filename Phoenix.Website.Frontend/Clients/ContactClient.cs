/*
 * Typed client that passes a ContactDto to BaseClient.PostAsync with the SendContactUsMessage
 * action under the api/v1/Contact base path.
 */
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.ContactUs;


namespace Phoenix.Website.Frontend.Clients;

public class ContactClient : BaseClient
{
  public ContactClient(HttpClient httpClient) : base(httpClient, "api/v1/Contact")
  {
  }
  
   public Task<Result> SendContactUsMessageAsync(ContactDto contactDto) => PostAsync("SendContactUsMessage", contactDto);
}
