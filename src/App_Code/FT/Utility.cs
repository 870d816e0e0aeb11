using System;

namespace FT
{
    public class Utility
    {
        /// <summary>
        /// Turns an amount in paise, as text, into rupees with two decimals: "10550" gives "105.50".
        /// </summary>
        public static string ConvertToRe(string sPaise)
        {
            return (Convert.ToDecimal(sPaise) / 100).ToString("#0.00");
        }
    }
}
