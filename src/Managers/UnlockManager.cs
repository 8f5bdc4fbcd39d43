/*
 * Clears every row of the TB_LOCKS table in the database reached through the given connection
 * string. It picks the ADO.NET provider from a short provider name. The outcome goes both to the
 * out message and to the workspace log, and only a completed delete returns true.
 */
using System;
using System.Data;
using System.Data.Common;

namespace GitElteraLibrary.Managers
{
    public class UnlockManager
    {
        public static bool UnlockDatabase(string workspaceFolder, string providerName, string subscription, string dbdata, out string message)
        {
            // The subscription is used only in messages, but both it and the connection string
            // must be non-empty. This check runs before the provider check.
            if (string.IsNullOrEmpty(subscription) || string.IsNullOrEmpty(dbdata))
            {
                message = "No subscription provided";
                LogManager.LogMessage(message, workspaceFolder, LogMessageType.Error);
                return false;
            }

            if (string.IsNullOrEmpty(providerName))
            {
                message = "Unknown provider";
                LogManager.LogMessage(message, workspaceFolder, LogMessageType.Error);
                return false;
            }

            // An unrecognised name maps to an empty string. GetFactory then throws inside the try,
            // so the error path below reports it.
            string provider = GetProviderFromName(providerName);

            try
            {
                // The provider invariant name must be registered with DbProviderFactories for
                // GetFactory to succeed.
                using (DbConnection conn = DbProviderFactories.GetFactory(provider).CreateConnection())
                {
                    conn.ConnectionString = dbdata;
                    conn.Open();

                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "DELETE FROM TB_LOCKS";
                        cmd.CommandType = CommandType.Text;

                        // ExecuteNonQuery returns how many lock rows were deleted, and that count
                        // goes into the message.
                        int result = cmd.ExecuteNonQuery();
                        message = string.Format("Deleted {0} records from {1}", result, subscription);
                        LogManager.LogMessage(message, workspaceFolder, LogMessageType.None);
                    }

                    conn.Close();
                    return true;
                }
            }
            catch (Exception ex)
            {
                // The logged connection string is cut just before a case-sensitive "User I". For
                // example, "Server=x;User ID=u;Password=p" logs as "Server=x...". If the text is
                // missing or at position 0, only "..." is logged.
                int userPos = dbdata.IndexOf("User I");
                var connectionToErrorLog = userPos > 0 ? dbdata.Substring(0, userPos - 1) + "..." : "...";

                message = "Error deleting locks on subscription  " + subscription + " on " + connectionToErrorLog + " : " + ex.Message;
                LogManager.LogMessage(message, workspaceFolder, LogMessageType.Error);
                return false;
            }
        }

        /// <summary>
        /// Matches names exactly and case-sensitively.
        /// </summary>
        private static string GetProviderFromName(string providerName)
        {
            if (providerName == "SQLServer")
                return "System.Data.SqlClient";

            if (providerName == "Postgres")
                return "Npgsql";

            return "";
        }
    }
}
