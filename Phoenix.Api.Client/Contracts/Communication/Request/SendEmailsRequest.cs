/*
 * Batch email request whose entry list starts empty rather than null.
 */
using Phoenix.Contracts.Communication.Dto;

namespace Phoenix.Contracts.Communication.Request;

public class SendEmailsRequest
{
    public List<SendEmailEntry> Entries { get; set; } = new();
}
