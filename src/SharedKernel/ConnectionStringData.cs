using System.Configuration;

namespace SharedKernel
{
    /// <summary>
    /// The database logon of the reports, read from the appSettings of the host
    /// </summary>
    public static class ConnectionStringData
    {
        /// <summary>
        /// Gets the report database user, the same on every server.
        /// </summary>
        public static string UserID
        {
            get
            {
                return ConfigurationManager.AppSettings["ReportUserID"];
            }
        }

        /// <summary>
        /// Gets the report user's password on the server, from the key ReportPassword.serverName
        /// </summary>
        public static string GetPassword(string serverName)
        {
            return ConfigurationManager.AppSettings["ReportPassword." + serverName];
        }
    }
}
