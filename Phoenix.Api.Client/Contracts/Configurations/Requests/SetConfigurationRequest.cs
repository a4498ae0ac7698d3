/*
 * Request carrying a configuration serialized as JSON text, empty by default.
 */
namespace Phoenix.Contracts.Configurations.Requests;

public class SetConfigurationRequest
{
    public string ConfigurationAsJson { get; set; } = "";
}
