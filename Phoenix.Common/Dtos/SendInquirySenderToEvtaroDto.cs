/*
 * Holds an inquiry forwarded by email, with a topic, message, header, link text and link. The
 * caller supplies the subject and the campaign query string, which defaults to empty. The base
 * receives an empty full name, and only the link passes through AddUtmToUrl.
 */
using Phoenix.Common.Dtos.Abstract;

namespace Phoenix.Common.Dtos
{
    public class SubmitInquirySenderToEvtaroDto : BaseTemplateModelDto
    {
        public SubmitInquirySenderToEvtaroDto()
        {
        }

        public SubmitInquirySenderToEvtaroDto(string topic, string message, string header, string forwardText, string forward, string subject, string to, string utm = "")
            : base("", to, subject, utm)
        {
            Topic = topic;
            Message = message;
            Header = header;
            ForwardText = forwardText;
            Forward = AddUtmToUrl(forward);
        }

        public string Topic { get; set; }

        public string Message { get; set; }

        public string Header { get; set; }

        public string ForwardText { get; set; }

        public string Forward { get; set; }
    }
}
