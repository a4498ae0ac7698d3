/*
 * Gathers the links for the welcome email sent after sign-up. The base gets the full name,
 * address, a fixed subject and a campaign query string. Each of the four incoming links is then
 * passed through AddUtmToUrl in turn, so none of them is stored raw.
 */
using Phoenix.Common.Dtos.Abstract;

namespace Phoenix.Common.Dtos
{
    public class SignUpDto : BaseTemplateModelDto
    {
        public SignUpDto()
        {
        }

        public SignUpDto(
            string forward,
            string forwardToSellYourCar,
            string forwardToBid,
            string forwardToFAQ,
            string fullName,
            string to)
            : base(
                fullName,
                to,
                "Welcome to EVTARO Cars",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=welcome")
        {
            Forward = AddUtmToUrl(forward);
            ForwardToSellYourCar = AddUtmToUrl(forwardToSellYourCar);
            ForwardToBid = AddUtmToUrl(forwardToBid);
            ForwardToFAQ = AddUtmToUrl(forwardToFAQ);
        }

        public string Forward { get; set; }
        public string ForwardToSellYourCar { get; set; }
        public string ForwardToBid { get; set; }
        public string ForwardToFAQ { get; set; }
    }
}
