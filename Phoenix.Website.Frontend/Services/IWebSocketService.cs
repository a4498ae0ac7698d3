using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Website.Frontend.Services
{
}
