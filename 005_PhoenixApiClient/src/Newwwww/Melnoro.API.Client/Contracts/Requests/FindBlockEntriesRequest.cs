using Melnoro.Base.Contracts.Requests;

namespace Melnoro.UserProfiles.Api.Contracts.Request;

public class FindBlockEntriesRequest : FindRequest
{

}
