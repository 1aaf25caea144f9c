using SelvaNix;

namespace WELTEREN.WPServer.Common
{
    /// <summary>
    /// The WPServer database: the SqlClient connection string built from the WPServer ODBC DSN.
    /// </summary>
    public class ServerDatabase
    {
        /// <summary>
        /// The DSN and the login that the service uses (the same as WPServerUtil's).
        /// </summary>
        public const string Dsn = "WPServer";
        private const string User = "wpserver";
        private const string Password = "CHANGE_ME";

        public string Connection { get; private set; }

        /// <summary>
        /// Reads Server, Database and Trusted_Connection of the DSN; empty when the DSN is missing.
        /// </summary>
        public string CreateConnectionString()
        {
            Connection = GlobalFunctions.CreateConnectionFromDSN(Dsn, User, Password);
            return Connection;
        }
    }
}
