/*
 * Pulls the text after a "Reason":" marker up to the next quote and makes it readable by
 * lowercasing it, capitalizing the first letter and turning underscores into spaces, so ABC_DEF
 * becomes Abc def.
 */
namespace Phoenix.Website.Frontend.Utility;

public static class IDVUtility
{

        public static string GetReason(string idvData)
        {
            // Any exception, such as an empty reason value or no closing quote, yields an empty
            // string, as does input without Reason.
            try
            {
                if (idvData.Contains("Reason"))
                {
                    var startTag = "\"Reason\":\"";
                    var startOfReason = idvData.IndexOf(startTag, StringComparison.Ordinal) + startTag.Length;
                    var endOfReason = idvData.IndexOf('"', startOfReason);

                    if (idvData.Length > 0)
                    {
                        var reasonString = idvData[startOfReason..endOfReason].ToLower();
                        reasonString = char.ToUpper(reasonString[0]) + reasonString[1..];
                        reasonString = reasonString.Replace('_', ' ');
                        return reasonString;
                    }
                    
                    return idvData.Substring(startOfReason, endOfReason - startOfReason);
                }
            }
            catch (Exception)
            {
                return "";
            }

            return "";
        }
}
