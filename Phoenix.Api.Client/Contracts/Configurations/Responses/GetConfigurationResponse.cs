/*
 * Response returning a configuration as JSON text together with its type name.
 */
namespace Phoenix.Contracts.Configurations.Responses;

public class GetConfigurationResponse
{
    public string TypeName { get; set; } = "";
    public string ConfigurationAsJson { get; set; } = "";
}
