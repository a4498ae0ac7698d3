/*
 * Holds the reply to a contact sender. The topic and message are copied, forward gains campaign
 * parameters, and the caller supplies the subject. It shares the contact_seller campaign with the
 * sending-side model.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class ContactSenderToEvtaroReceivingDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public ContactSenderToEvtaroReceivingDto()
        {
        }

        /// <summary>
        /// Here to comes before fullName, the reverse of the order in the base call and in most
        /// models in this folder. Both are strings, so mixing them up compiles silently.
        /// </summary>
        public ContactSenderToEvtaroReceivingDto(
            string recipient,
            string imageUrl,
            string topic,
            string message,
            string forward,
            string to,
            string fullName,
            string subject) : base(fullName, to, subject, $"?utm_source=sendgrid&utm_medium=email&utm_campaign=contact_seller")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Topic = topic;
            Message = message;
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Topic { get; set; }

        public string Message { get; set; }

        public string Forward { get; set; }
    }
}
