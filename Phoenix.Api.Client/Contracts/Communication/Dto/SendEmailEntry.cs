/*
 * Email entry pairing a type name with its data serialized as JSON.
 */
namespace Phoenix.Contracts.Communication.Dto;

public class SendEmailEntry
{
    public string TypeName { get; set; } = "";
    public string DataAsJSON { get; set; } = "";
}
