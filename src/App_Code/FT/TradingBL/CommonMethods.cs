/*
 * Returns the client address that the request reports for the given page.
 */
using System.Web.UI;

namespace FT.TradingBL
{
    public class CommonMethods
    {
        public static string GetClientIpAddress(Page objPage)
        {
            return objPage.Request.UserHostAddress;
        }
    }
}
