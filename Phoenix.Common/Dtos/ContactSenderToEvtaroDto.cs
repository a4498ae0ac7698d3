/*
 * Holds a contact message from a sender. The topic, message, email and username are copied as
 * given, and the subject comes from the caller rather than being built from a title. There is no
 * full-name parameter, and no forward link is taken.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class ContactSenderToEvtaroDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public ContactSenderToEvtaroDto()
        {       
        }

        /// <summary>
        /// The last two arguments are to and then subject, both strings, so reversing them compiles
        /// and swaps the address and the subject.
        /// </summary>
        public ContactSenderToEvtaroDto(
            string recipient,
            string imageUrl,
            string topic,
            string message,
            string email,
            string username,
            string to,
            string subject) : base("", to, subject, $"?utm_source=sendgrid&utm_medium=email&utm_campaign=contact_seller")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Topic = topic;
            Message = message;
            Email = email;
            Username = username;
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Topic { get; set; }

        public string Message { get; set; }

        public string Email { get; set; }

        public string Username { get; set; }
    }
}
