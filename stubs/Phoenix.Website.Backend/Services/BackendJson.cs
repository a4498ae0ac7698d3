// Stand-in backend: the JSON form the site's BaseClient reads (property names as declared, enums as camelCase names,
// exceptions with their type, so that the client can check which error it got).
using System.Text.Json;
using System.Text.Json.Serialization;
using Phoenix.Common.Resolvers;

namespace Phoenix.Website.Backend;

public static class BackendJson
{
    public static readonly JsonSerializerOptions Options = Apply(new JsonSerializerOptions());

    public static JsonSerializerOptions Apply(JsonSerializerOptions options)
    {
        options.PropertyNamingPolicy = null;
        options.PropertyNameCaseInsensitive = true;
        options.NumberHandling = JsonNumberHandling.AllowReadingFromString;
        options.TypeInfoResolver = new CustomJsonTypeInfoResolver();
        options.Converters.Add(new JsonStringEnumConverter(JsonNamingPolicy.CamelCase));
        return options;
    }
}
