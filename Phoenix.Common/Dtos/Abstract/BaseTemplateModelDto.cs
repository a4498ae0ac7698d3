/*
 * Model classes for notification emails derive from this base. A derived constructor passes the
 * recipient's name, address, subject and a UTM query string here, then uses the protected helpers
 * to turn links, prices and times into display strings. The template name comes from the runtime
 * type name and is cached on first read. A reflection lookup maps each derived type's simple name
 * to its type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos.Abstract
{
    public abstract class BaseTemplateModelDto
    {
        /// <summary>
        /// Month name, two-digit day, year and 12-hour time with an AM/PM designator; the month and
        /// designator text follow the current culture.
        /// </summary>
        protected const string _dateFormat = "MMMM dd, yyyy, h:mm tt";

        private string _templateName;

        protected BaseTemplateModelDto()
        {
        }

        protected BaseTemplateModelDto(string fullName, string to, string emailSubject, string utm = "")
        {
            FullName = fullName;
            To = to;
            EmailSubject = emailSubject;
            Utm = utm;
        }

        public string TemplateName => ReturnTemplateName();
        public string Host { get; set; }
        public string SellYourCar { get; set; }
        public string ViewAllListings { get; set; }
        public string Utm { get; set; }

        public string FullName { get; set; }
        public string To { get; set; }
        public string EmailSubject { get; set; }

        public static string GetScaledImage(string @static, string imagePath, int width = 400, int height = 400)
        {
            if (string.IsNullOrWhiteSpace(imagePath))
            {
                return "";
            }

            if (imagePath.StartsWith("http:") || imagePath.StartsWith("https:"))
            {
                if (!imagePath.StartsWith(@static))
                {
                    return imagePath;
                }
            }

            if (!imagePath.StartsWith(@static))
            {
                imagePath = @static + imagePath;
            }

            // Only AbsolutePath is kept, so any query string on the image URL is dropped. A path
            // that is still relative after prefixing makes the Uri constructor throw.
            var uri = new Uri(imagePath);
            return $"{uri.Scheme}://{uri.Host}/cdn-cgi/image/width={width},height={height},quality=80{uri.AbsolutePath}";
        }

        public static Dictionary<string, Type> GetEmailObjTypes()
        {
            var type = typeof(BaseTemplateModelDto);

            // Abstract subclasses are included too; ToDictionary throws if two derived types share
            // a simple name across namespaces.
            return type.Assembly.GetTypes()
                .Where(x => type.IsAssignableFrom(x) && x != type)
                .ToDictionary(x => x.Name, x => x);
        }

        /// <summary>
        /// Returns the link untouched when either Utm or the link is blank. Otherwise a trailing
        /// slash is removed and the query is appended: "/auction/5/" becomes
        /// "/auction/5?utm_source=...", while "/auction?id=5" becomes
        /// "/auction?id=5&amp;utm_source=..." with the leading '?' swapped for '&amp;'. The link
        /// must be absolute, or new Uri throws.
        /// </summary>
        protected string AddUtmToUrl(string url)
        {
            if (string.IsNullOrWhiteSpace(Utm) || string.IsNullOrWhiteSpace(url))
            {
                return url;
            }

            url = url.TrimEnd('/');

            var uri = new Uri(url);

            if (!string.IsNullOrWhiteSpace(uri.Query))
            {
                return url + "&" + Utm.TrimStart('?');
            }

            return url + Utm;
        }

        protected string ConvertTimeToString(DateTime date)
        {
            // The suffix is appended as text only; the value is formatted as given, not converted
            // to another time zone.
            return $"{date.ToString(_dateFormat)} GMT";
        }

        protected string ConvertPriceToString(decimal amount, CurrencyCode currency)
        {
            // N0 rounds to a whole number with culture grouping, e.g. 12345.6 gives "12,346" in a
            // culture that groups with commas; the enum member name follows in upper case.
            return string.Format("{0:N0} {1}", amount, currency.ToString().ToUpper());
        }

        protected string ConvertReservePriceToString(decimal reservePrice, CurrencyCode currency)
        {
            // Zero or negative means no reserve is set and is shown as the word "Unset" instead of
            // an amount.
            if (reservePrice <= 0)
            {
                return "Unset";
            }

            return string.Format("{0:N0} {1}", reservePrice, currency.ToString().ToUpper());
        }

        private string ReturnTemplateName()
        {
            if (!string.IsNullOrWhiteSpace(_templateName))
            {
                return _templateName;
            }

            var type = GetType().Name;
            // "WatcherAuctionReserveMetDto" cuts at the last "Dto" and gives
            // "WatcherAuctionReserveMet". A name without "Dto" gives index -1, and the fallback
            // then drops only the final character.
            var indexOf = type.LastIndexOf("Dto", StringComparison.Ordinal);
            if (indexOf <= 0)
            {
                indexOf = type.Length - 1;
            }

            _templateName = type.Substring(0, indexOf);

            return _templateName;
        }
    }
}
