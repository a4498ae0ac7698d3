/*
 * Holds the contact-form confirmation. The message, phone number and subject are copied as given,
 * and the subject is quoted inside the mail subject: a subject of Shipping gives Thank you for
 * contacting us about "Shipping".
 */
using Phoenix.Common.Dtos.Abstract;

namespace Phoenix.Common.Dtos
{
    public class ContactDto : BaseTemplateModelDto
    {
        public ContactDto()
        {
        }

        public ContactDto(
            string message,
            string phoneNumber,
            string subject,
            string fullName,
            string to) : base(fullName, to, $"Thank you for contacting us about \"{subject}\"", "?utm_source=sendgrid&utm_medium=email&utm_campaign=contact")
        {
            Message = message;
            PhoneNumber = phoneNumber;
            Subject = subject;
        }

        public string Message { get; set; }

        public string PhoneNumber { get; set; }

        public string Subject { get; set; }
    }
}
