using System;
using Mono.Data.Sqlite;

namespace GenericDBManipulation
{
    public class DataFetcher
    {
        private SqliteConnection objConnection;

        public DataFetcher(string sConString)
        {
            objConnection = new SqliteConnection(sConString);
        }

        /// <summary>
        /// Runs the SQL as given and returns its first value, with iReturn 0. On an error iReturn is
        /// -1, sErrMsg holds the message and the result is null.
        /// </summary>
        public object ExecuteScalar(string sSql, ref int iReturn, ref string sErrMsg)
        {
            try
            {
                if (objConnection.State != System.Data.ConnectionState.Open)
                    objConnection.Open();
                iReturn = 0;
                return new SqliteCommand(sSql, objConnection).ExecuteScalar();
            }
            catch (Exception ex)
            {
                iReturn = -1;
                sErrMsg = ex.Message;
                return null;
            }
        }

        public void CloseConnection()
        {
            objConnection.Close();
        }
    }
}
