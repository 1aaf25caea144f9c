/*
 * Builds connection strings for two servers, POS and Main, and two databases, and keeps one open
 * connection per server. The configured string supplies the POS data source, the credentials and
 * integrated security, and the Database value picks the catalog. For Main, the data source is
 * replaced by that of the linked server entry 'wpics' in master.sys.servers, read over a POS Prism
 * connection. A cached connection is reused while the same database is requested. Failures are
 * logged and reported as an empty string, null or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using WELTEREN.WPServer.Common;

namespace WELTEREN.WPServer.Standard
{
    public class ThunderConnection : IDisposable
    {
        /// <summary>
        /// Picks where the data source comes from: the configured string (Pos) or the 'wpics'
        /// linked server (Main).
        /// </summary>
        public enum Server
        {
            Main, Pos
        }

        /// <summary>
        /// Prism maps to catalog "Prism" and PrismSecurity to "Prism_Security".
        /// </summary>
        public enum Database
        {
            Prism, PrismSecurity
        }

        private readonly string _sqlConnectionString;
        private SqlConnection _sqlConnectionPos;
        private SqlConnection _sqlConnectionMain;
        /// <summary>
        /// Database of the cached POS connection; a different request replaces that connection.
        /// </summary>
        private Database _databasePos;
        private Database _databaseMain;
        private readonly ThunderLog _log;

        public ThunderConnection(string sqlConnectionString, ThunderLog log)
        {
            _sqlConnectionString = sqlConnectionString;
            _log = log;
        }

        public ThunderConnection(string sqlConnectionString, ServerLog log)
        {
            _sqlConnectionString = sqlConnectionString;
            _log = new ThunderLog(log);
        }

        public string GetConnectionStringPOS(Database dataBase)
        {
            return GetConnectionString(Server.Pos, dataBase);
        }

        public string GetConnectionStringMain(Database dataBase)
        {
            return GetConnectionString(Server.Main, dataBase);
        }

        public string GetConnectionString(Server server, Database dataBase)
        {
            SqlConnection sqlConnection = null;
            try
            {
                // SqlClient's builder first writes the configured string with its own key names
                // ("Data Source", "User ID", "Password", "Integrated Security"), whatever case or
                // synonym the input used. The split on ';' that follows does not unquote, so a
                // password that contains ';' is still cut at that character.
                var elements = new SqlConnectionStringBuilder(_sqlConnectionString).ConnectionString.Split(';');

                // A key missing from the configured string leaves these empty or false.
                string dataSource = "";
                string initialCatalog = "";
                string userId = "";
                string password = "";
                bool integratedSecurity = false;

                foreach (var element in elements)
                {
                    // The match is case-sensitive on the builder's key names. The value is
                    // everything after the first '=', e.g. "Data Source=srv1" gives "srv1".
                    if (element.Trim().StartsWith("Data Source"))
                    {
                        dataSource = element.Substring(element.IndexOf('=') + 1, element.Length - element.IndexOf('=') - 1);
                    }
                    // Set on every pass, whatever the element; the result depends only on
                    // dataBase.
                    initialCatalog = dataBase == Database.Prism ? "Prism" : "Prism_Security";
                    if (element.Trim().StartsWith("Integrated Security"))
                    {
                        // The builder writes "SSPI", "true" and "yes" alike as "True".
                        integratedSecurity = element.Substring(element.IndexOf('=') + 1, element.Length - element.IndexOf('=') - 1) == "True";
                    }
                    if (element.Trim().StartsWith("User ID"))
                    {
                        userId = element.Substring(element.IndexOf('=') + 1, element.Length - element.IndexOf('=') - 1);
                    }
                    if (element.Trim().StartsWith("Password"))
                    {
                        password = element.Substring(element.IndexOf('=') + 1, element.Length - element.IndexOf('=') - 1);
                    }
                }

                // Only the data source changes for Main; the user, password and integrated
                // security still come from the configured string.
                if (server == Server.Main)
                {
                    var getMainDataSourceQuery =
                    string.Format("select data_source from [master].[sys].[servers] where name = 'wpics'");

                    // If this returns null, ExecuteReader throws, and the catch returns "".
                    // Closing this connection afterwards only sets it to Closed;
                    // GetSqlConnectionPOS reopens it on its next call.
                    sqlConnection = GetSqlConnectionPOS(Database.Prism);
                    var getMainDataSourceCmd = new SqlCommand(getMainDataSourceQuery, sqlConnection)
                    {
                        CommandType = CommandType.Text
                    };

                    var r = getMainDataSourceCmd.ExecuteReader(CommandBehavior.SingleRow);
                    // With no 'wpics' row, the configured data source is kept.
                    if (r.HasRows)
                    {
                        r.Read();
                        if (r[0] != null)
                        {
                            dataSource = r[0].ToString();
                        }

                        r.Close();
                    }
                    // Empties the pool for this connection string before closing.
                    SqlConnection.ClearPool(sqlConnection);
                    sqlConnection.Close();

                }

                // Built from only the collected values, so other options in the configured string
                // are dropped. MultipleActiveResultSets lets several readers stay open on one
                // connection.
                var builder = new SqlConnectionStringBuilder();
                builder.DataSource = dataSource;
                builder.InitialCatalog = initialCatalog;
                builder.UserID = userId;
                builder.Password = password;
                builder.IntegratedSecurity = integratedSecurity;
                builder.MultipleActiveResultSets = true;
                builder.ApplicationName = "WPServer Application";
                // An open gives up after SqlClient's usual 15 seconds instead of waiting with no
                // limit.
                builder.ConnectTimeout = 15;
                return builder.ToString();

            }
            catch (Exception e)
            {
                _log.LogError(e);
                // On failure an empty string is returned. A SqlConnection made from it, as
                // GetSqlConnectionPOS and GetSqlConnectionMain do, cannot open; they then drop it,
                // so the next call builds the string anew.
                return "";
            }
            finally
            {
                // Runs on success too; a second Close on a closed connection is allowed.
                if (sqlConnection != null)
                {
                    sqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// Returns the cached POS connection open, or logs the error and returns null.
        /// </summary>
        public SqlConnection GetSqlConnectionPOS(Database dataBase)
        {
            try
            {
                // The connection is cached for its database; a call for the other database makes
                // a new one.
                if (_sqlConnectionPos == null || _databasePos != dataBase)
                {
                    _sqlConnectionPos = new SqlConnection(GetConnectionStringPOS(dataBase));
                    _databasePos = dataBase;
                }

                // Only a Closed connection is reopened; one in any other state is returned as is.
                if (_sqlConnectionPos.State == ConnectionState.Closed)
                {
                    _sqlConnectionPos.Open();
                }

                return _sqlConnectionPos;
            }
            catch (Exception e)
            {
                _log.LogError(e);
                // The cached connection is dropped, so the next call builds the string and the
                // connection anew.
                _sqlConnectionPos = null;
                return null;
            }
        }

        /// <summary>
        /// Same pattern as GetSqlConnectionPOS, for the Main server's connection.
        /// </summary>
        public SqlConnection GetSqlConnectionMain(Database dataBase)
        {
            try
            {
                if (_sqlConnectionMain == null || _databaseMain != dataBase)
                {
                    _sqlConnectionMain = new SqlConnection(GetConnectionStringMain(dataBase));
                    _databaseMain = dataBase;
                }

                if (_sqlConnectionMain.State == ConnectionState.Closed)
                {
                    _sqlConnectionMain.Open();
                }

                return _sqlConnectionMain;
            }
            catch (Exception e)
            {
                _log.LogError(e);
                _sqlConnectionMain = null;
                return null;
            }
        }

        /// <summary>
        /// Runs the stored procedure over the POS Prism connection and treats a scalar of 1 as
        /// true. Any error gives false. The connection is closed afterwards but stays cached, so
        /// the next GetSqlConnectionPOS call reopens it.
        /// </summary>
        public bool IsDistributedDb()
        {
            SqlConnection sqlConnection = null;
            try
            {
                sqlConnection = GetSqlConnectionPOS(Database.Prism);
                var cmd = new SqlCommand("P_IsDistributedDB", sqlConnection) { CommandType = CommandType.StoredProcedure };
                return Convert.ToInt32(cmd.ExecuteScalar().ToString()) == 1;
            }
            catch (Exception e)
            {
                _log.LogError(e);
                return false;
            }
            finally
            {
                if (sqlConnection != null)
                {
                    sqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// Closes both connections and clears the references, so any later Get call builds new
        /// ones.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_sqlConnectionPos != null)
                {
                    if (_sqlConnectionPos.State == ConnectionState.Open)
                    {
                        _sqlConnectionPos.Close();
                    }
                }

                _sqlConnectionPos = null;

                if (_sqlConnectionMain != null)
                {
                    if (_sqlConnectionMain.State == ConnectionState.Open)
                    {
                        _sqlConnectionMain.Close();
                    }
                }

                _sqlConnectionMain = null;

            }
            catch (Exception e)
            {
                _log.LogError(e);
            }
        }
    }
}
