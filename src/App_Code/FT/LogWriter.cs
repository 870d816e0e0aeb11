using System;
using System.IO;
using System.Web;

namespace FT
{
    public class LogWriter
    {
        /// <summary>
        /// Appends one line with the time, page, method and message to App_Data/Log.txt.
        /// </summary>
        public static void WriteLog(string sPage, string sMethod, string sMessage)
        {
            File.AppendAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data/Log.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + sPage + " | " + sMethod + " | " + sMessage + Environment.NewLine);
        }

        /// <summary>
        /// True when the current session holds a non-empty UserID.
        /// </summary>
        public static bool IsValidUser()
        {
            return Convert.ToString(HttpContext.Current.Session["UserID"]) != "";
        }
    }
}
