/*
 * Carries the single link for the email-verification message, passed through AddUtmToUrl after the
 * base receives the name, address, a fixed subject and a campaign query string.
 */
using Phoenix.Common.Dtos.Abstract;

namespace Phoenix.Common.Dtos
{
    public class VerifyEmailDto : BaseTemplateModelDto
    {
        public VerifyEmailDto()
        {
        }

        public VerifyEmailDto(
            string forward,
            string fullName,
            string to)
            : base(
                fullName,
                to,
                "Email verification",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=verify_email")
        {
            Forward = AddUtmToUrl(forward);
        }

        public string Forward { get; set; }
    }
}
