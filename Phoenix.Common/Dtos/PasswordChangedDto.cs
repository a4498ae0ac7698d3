/*
 * Holds the password-changed notice. The IP address is copied, and the time is formatted directly
 * with the inherited _dateFormat string rather than through a helper, so changing that format
 * string changes this text too.
 */
using System;
using Phoenix.Common.Dtos.Abstract;

namespace Phoenix.Common.Dtos
{
    public class PasswordChangedDto : BaseTemplateModelDto
    {
        public PasswordChangedDto()
        {
        }

        public PasswordChangedDto(
            string ipAddress,
            DateTime time,
            string fullName,
            string to) : base(fullName, to, "Password changed", "?utm_source=sendgrid&utm_medium=email&utm_campaign=account")
        {
            IpAddress = ipAddress;
            Time = time.ToString(_dateFormat);
        }

        public string IpAddress { get; set; }

        public string Time { get; set; }
    }
}
