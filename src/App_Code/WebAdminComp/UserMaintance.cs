/*
 * Reads per-user product permissions from the ProductsAllowed table of a database whose connection
 * string the caller supplies at construction. GetProductsAllowed binds user and group as
 * parameters and lets the data adapter open and close the connection during Fill. The result is an
 * empty table with no rows when nothing matches.
 */
using System.Data;
using Mono.Data.Sqlite;

namespace WebAdminComp
{
    public class UserMaintance
    {
        private string sConnectionString;

        public UserMaintance(string sConString)
        {
            sConnectionString = sConString;
        }

        /// <summary>
        /// The products that the user of that group may use, from table ProductsAllowed.
        /// </summary>
        public DataTable GetProductsAllowed(string sUserId, string sGroupId)
        {
            DataTable dtProducts = new DataTable();
            using (SqliteDataAdapter daProducts = new SqliteDataAdapter("SELECT * FROM ProductsAllowed WHERE sUserID = @UserID AND sGroupID = @GroupID", sConnectionString))
            {
                daProducts.SelectCommand.Parameters.AddWithValue("@UserID", sUserId);
                daProducts.SelectCommand.Parameters.AddWithValue("@GroupID", sGroupId);
                daProducts.Fill(dtProducts);
            }
            return dtProducts;
        }
    }
}
