/*
 * Declares UserUpdateDelegate, a void delegate with no parameters, so subscribers receive only a
 * signal with no details passed to them.
 */
using System.Net.Http;
using System.Net.Http.Json;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Common.Results;
using Microsoft.Extensions.Logging;
using Phoenix.Website.Shared.Types;
using System.Web;
using Phoenix.Website.Shared.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Phoenix.Website.Frontend.Services
{
    public delegate void UserUpdateDelegate();
}
