/*
 * Wraps the site's shared data access on the connection string named "Main" and the message queue
 * used for logout requests. Every query goes through CreateCommand, which builds a new, unopened
 * SqliteConnection per command and binds the trailing name/value pairs as parameters. Execute
 * opens, runs and closes that connection for the UserSession updates and the delete. GetIndexInfo
 * and SetUserInfo instead let SqliteDataAdapter open and close it during Fill. GetIndexInfo logs
 * any failure and returns null; the other methods let exceptions reach the caller.
 */
using System;
using System.Configuration;
using System.Data;
using System.Messaging;
using Mono.Data.Sqlite;

namespace FT.GenericBL
{
    /// <summary>
    /// The site's shared calls on the "Main" database and the order server's queue.
    /// </summary>
    public class CommonMethods
    {
        public static DataSet GetIndexInfo()
        {
            try
            {
                DataSet dsIndexInfo = new DataSet();
                // The table is named "IndexInfo" inside the DataSet, so callers read it as
                // Tables["IndexInfo"].
                new SqliteDataAdapter(CreateCommand("SELECT nToken, nCurrentIndexValue, nOpen, nHigh, nLow, nClose FROM IndexInfo")).Fill(dsIndexInfo, "IndexInfo");
                return dsIndexInfo;
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("CommonMethods", "GetIndexInfo", ex.ToString().Trim());
                // Failure is signalled by null, not by an empty DataSet, so callers must check for
                // it.
                return null;
            }
        }

        public static UserInfo SetUserInfo(string sUserId)
        {
            return SetUserInfo(sUserId, null);
        }

        public static UserInfo SetUserInfo(string sUserId, string sGroupId)
        {
            UserInfo objUserInfo = new UserInfo();
            DataTable dtUser = new DataTable();
            // A null sGroupId is bound as DBNull by CreateCommand, so "@GroupID IS NULL" holds and
            // the group filter drops out. With a group given, only that group's rows match.
            new SqliteDataAdapter(CreateCommand("SELECT * FROM UserInfo WHERE sUserID = @UserID AND (@GroupID IS NULL OR sGroupID = @GroupID)", "@UserID", sUserId, "@GroupID", sGroupId)).Fill(dtUser);
            // With no match the object keeps its empty-string defaults. With several matches, only
            // the first row returned is used.
            if (dtUser.Rows.Count > 0)
            {
                // A NULL column reads as DBNull, whose ToString gives "", so these fields are
                // never null even for rows that set only some columns.
                objUserInfo.WEBADMINConString = dtUser.Rows[0]["WEBADMINConString"].ToString();
                objUserInfo.OCProfileDBConString = dtUser.Rows[0]["OCProfileDBConString"].ToString();
                objUserInfo.OCMsmqpath = dtUser.Rows[0]["OCMsmqpath"].ToString();
                objUserInfo.PGOMIP = dtUser.Rows[0]["PGOMIP"].ToString();
            }
            return objUserInfo;
        }

        /// <summary>
        /// The logout request for the order server.
        /// </summary>
        public static string GetLogoutRequest(string sSessionId)
        {
            // For sSessionId "OC-lo1" this gives "LOGOUT|OC-lo1".
            return "LOGOUT|" + sSessionId;
        }

        public static void WriteInQueue(string sMessage, string sPath)
        {
            using (MessageQueue objQueue = new MessageQueue(sPath))
            {
                objQueue.Send(sMessage);
            }
        }

        /// <summary>
        /// Marks the row rather than removing it: it sets nStatus and the recorded IP on the user's
        /// WEBADMIN rows in that category, leaving other products unchanged.
        /// </summary>
        public static void DeleteSessionWebAdmin(string sUserId, int iStatus, string sCategory, string sIPAddress)
        {
            Execute("UPDATE UserSession SET nStatus = @Status, sIPAddress = @IPAddress WHERE sUserID = @UserID AND sProduct = 'WEBADMIN' AND sCategory = @Category", "@Status", iStatus, "@IPAddress", sIPAddress, "@UserID", sUserId, "@Category", sCategory);
        }

        /// <summary>
        /// Covers the user's IPO rows in every group, since no group is matched.
        /// </summary>
        public static void DeleteSessionIPO(string sUserId, int iStatus)
        {
            Execute("UPDATE UserSession SET nStatus = @Status WHERE sUserID = @UserID AND sProduct = 'IPO'", "@Status", iStatus, "@UserID", sUserId);
        }

        /// <summary>
        /// Only the TRADING rows of the given group change; the same user's rows in other groups
        /// keep their status.
        /// </summary>
        public static void DeleteSession(string sUserId, int iStatus, string sGroupId)
        {
            Execute("UPDATE UserSession SET nStatus = @Status WHERE sUserID = @UserID AND sProduct = 'TRADING' AND sGroupID = @GroupID", "@Status", iStatus, "@UserID", sUserId, "@GroupID", sGroupId);
        }

        public static void DeleteStreamingSession(string sUserId, string sGroupId)
        {
            // Unlike the methods above, this removes the STREAMING rows outright.
            Execute("DELETE FROM UserSession WHERE sUserID = @UserID AND sProduct = 'STREAMING' AND sGroupID = @GroupID", "@UserID", sUserId, "@GroupID", sGroupId);
        }

        private static void Execute(string sSql, params object[] arrParams)
        {
            using (SqliteCommand objCmd = CreateCommand(sSql, arrParams))
            {
                // The open is needed because CreateCommand returns an unopened connection; the
                // close afterwards releases it once the statement has run.
                objCmd.Connection.Open();
                objCmd.ExecuteNonQuery();
                objCmd.Connection.Close();
            }
        }

        /// <summary>
        /// A command on the "Main" database, with its parameters given as name, value pairs.
        /// </summary>
        private static SqliteCommand CreateCommand(string sSql, params object[] arrParams)
        {
            // The "Main" connection string is read on every call, and each command gets its own
            // connection.
            SqliteCommand objCmd = new SqliteCommand(sSql, new SqliteConnection(ConfigurationManager.ConnectionStrings["Main"].ConnectionString));
            // arrParams alternates name and value, so ("@UserID", "lo1", "@GroupID", "G1") adds
            // two parameters. An odd count throws IndexOutOfRangeException at arrParams[i + 1],
            // and a null value is bound as DBNull.
            for (int i = 0; i < arrParams.Length; i += 2)
            {
                objCmd.Parameters.AddWithValue((string)arrParams[i], arrParams[i + 1] ?? DBNull.Value);
            }
            return objCmd;
        }
    }
}
