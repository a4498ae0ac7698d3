using Melnoro.Base.Contracts.Responses;
using Melnoro.UserProfiles.Api.Contracts.Models;

namespace Melnoro.UserProfiles.Api.Contracts.Responses;

public class FindBlockEntriesResponse : PagedResponse<BlockEntry>
{

}
