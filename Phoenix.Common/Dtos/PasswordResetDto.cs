/*
 * Holds the password-reset message. The recipient is copied and the forward link is passed through
 * AddUtmToUrl under the account campaign, which this model shares with the password-changed model.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class PasswordResetDto : BaseTemplateModelDto, IRecipient
    {
        public PasswordResetDto()
        {
        }

        public PasswordResetDto(
            string recipient,
            string forward,
            string fullName,
            string to) : base(fullName, to, "Reset password", "?utm_source=sendgrid&utm_medium=email&utm_campaign=account")
        {
            Recipient = recipient;
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string Forward { get; set; }
    }
}
