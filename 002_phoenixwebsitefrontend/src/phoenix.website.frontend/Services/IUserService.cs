using System.Net.Http;
using System.Net.Http.Json;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Common.Results;
using Microsoft.Extensions.Logging;
using Phoenix.Website.Shared.Types;
using System.Web;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Dtos.User;
using Microsoft.AspNetCore.Components;
using Phoenix.Website.Shared.Dtos.Support;
using static Phoenix.Base.Shared.Data.Constants;
using static Phoenix.Website.Shared.Constants.Constants;
using Microsoft.AspNetCore.Components.Forms;
using Phoenix.Website.Shared.Dtos.Transaction;
using PhoenixShared.Helpers;
using Phoenix.Base.Shared.Dtos.Auditing;
using Phoenix.Base.Shared.Enums;
using Phoenix.Website.Shared.Requests;
using Phoenix.Website.Shared.Dtos.Dealer;
using Phoenix.Website.Shared.Responses;
using Phoenix.Base.Shared.Data;
using Phoenix.Website.Shared.Types.Configurations;

namespace Phoenix.Website.Frontend.Services
{
    public delegate void UserUpdateDelegate();
}
