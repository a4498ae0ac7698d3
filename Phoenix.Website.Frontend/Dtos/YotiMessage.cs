/*
 * Holds an event type and an event code as strings that default to empty.
 */
namespace Phoenix.Website.Frontend.Dtos;

public class YotiMessage
{
  public string eventType { get; set; } = "";
  public string eventCode { get; set; } = "";
}
