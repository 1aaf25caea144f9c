/*
 * Static helpers for SQL Server and connection setup. The scalar-query overloads either take a
 * connection string, opening and disposing their own connection, or take an already open
 * connection. They all funnel into GetSqlQuery, which reads one column of the first row. Further
 * helpers wrap specific stored procedures, build connection strings directly or from an ODBC DSN
 * in the registry, log errors, and clean up file-name and SQL strings.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Collections.Generic;


namespace SelvaNix
{
    public static class GlobalFunctions
    {
        /// <summary>
        /// A null result means the query returned no rows; the connection is disposed when the call
        /// ends.
        /// </summary>
        public static int? GetSqlQueryInt(string connString, string strSql)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                return GetSqlQueryInt(conn, strSql);
            }
        }

        public static int? GetSqlQueryInt(SqlConnection conn, string strSql)
        {
            return GetSqlQueryInt(conn, strSql, 0);
        }

        public static int? GetSqlQueryInt(string connString, string strSql, int nColumn)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                return GetSqlQueryInt(conn, strSql, nColumn);
            }
        }

        public static int? GetSqlQueryInt(SqlConnection conn, string strSql, int nColumn)
        {
            SqlCommand sqlCmd = new SqlCommand(strSql, conn);
            object intObj = GetSqlQuery(sqlCmd, nColumn);  // will raise exceptions of their own
            return intObj == null ? (int?) null : Convert.ToInt32(intObj);
        }

        /// <summary>
        /// No nullable result here: with no rows, GetSqlQuery returns null and
        /// Convert.ToInt32(null) yields 0.
        /// </summary>
        public static int GetSqlQueryInt(SqlCommand sqlCmd)
        {
            return Convert.ToInt32(GetSqlQuery(sqlCmd, 0));
        }

        public static string GetSqlQueryString(string connString, string strSql)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                return GetSqlQueryString(conn, strSql);
            }
        }

        public static string GetSqlQueryString(SqlConnection conn, string strSql)
        {
            return GetSqlQueryString(conn, strSql, 0);
        }

        public static string GetSqlQueryString(string connString, string strSql, int nColumn)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                return GetSqlQueryString(conn, strSql, nColumn);
            }
        }

        /// <summary>
        /// With no rows, Convert.ToString(null) gives an empty string rather than null.
        /// </summary>
        public static string GetSqlQueryString(SqlConnection conn, string strSql, int nColumn)
        {
            SqlCommand sqlCmd = new SqlCommand(strSql, conn);
            return Convert.ToString(GetSqlQuery(sqlCmd, nColumn));
        }

        /// <summary>
        /// Needs at least one row: with none, GetSqlQuery returns null and the ToString call
        /// throws.
        /// </summary>
        public static string GetSqlQueryString(SqlCommand sqlCmd)
        {
            return GetSqlQuery(sqlCmd, 0).ToString();
        }

        /// <summary>
        /// Only the first row is read, and the column is picked by ordinal. The reader is closed in
        /// finally on every path, including the early null return. Errors are traced and rethrown
        /// with their original stack.
        /// </summary>
        public static object GetSqlQuery(SqlCommand sqlCmd, int nColumn)
        {
            SqlDataReader reader = null;
            try
            {
                reader = sqlCmd.ExecuteReader();
                if (!reader.Read())
                    return null;

                return reader[nColumn];
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                throw;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// Calls the stored procedure with three integer parameters and returns the first column of
        /// its first row as text.
        /// </summary>
        public static string GetLockingParam(SqlConnection conn, int nLocationId, int nParamType, int nGroupingId)
        {
            SqlCommand sqlCmd = new SqlCommand("P_GetLockingParameter", conn) { CommandType = CommandType.StoredProcedure };
            sqlCmd.Parameters.Add(new SqlParameter("@LocationId", Convert.ToInt32(nLocationId)));
            sqlCmd.Parameters.Add(new SqlParameter("@ParamType", Convert.ToInt32(nParamType)));
            sqlCmd.Parameters.Add(new SqlParameter("@GroupingId", Convert.ToInt32(nGroupingId)));

            return GetSqlQueryString(sqlCmd);
        }

        /// <summary>
        /// Returns the first column of the first result row cast to int, or -1 when the procedure
        /// returns no rows.
        /// </summary>
        public static int GetSeedB(SqlConnection conn)
        {
            SqlDataReader reader = null;
            try
            {
                SqlCommand sqlCmd = new SqlCommand("WP_SeedReadBeta", conn);
                sqlCmd.Parameters.Add(new SqlParameter("@ReturnVal", SqlDbType.Int)).Direction = ParameterDirection.ReturnValue;
                sqlCmd.CommandType = CommandType.StoredProcedure;
                reader = sqlCmd.ExecuteReader();
                if (reader.Read())
                {
                    return (int)reader[0];
                }
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return -1;
        }

        // returns the initialization vector to use when encrypted
        public static string GetIV()
        {
            char[] chArray = "<IV-PLACEHOLDER>".ToCharArray();
            return new string(chArray);
        }

        /// <summary>
        /// Values are inserted verbatim. For example, "S1", "D1" with integrated security gives
        /// "Data Source=S1; Initial Catalog=D1;Integrated Security=SSPI;", and the user and
        /// password are then ignored.
        /// </summary>
        public static string GetConnectionString(string strServer, string strDatabase, bool bIntegratedSecurity, string strUser, string strPassword)
        {
            StringBuilder connString = new StringBuilder();
            connString.AppendFormat("Data Source={0}; Initial Catalog={1};", strServer, strDatabase);

            if (bIntegratedSecurity)
            {
                connString.Append("Integrated Security=SSPI;");
            }
            else
            {
                connString.AppendFormat("User ID={0}; Password ={1};", strUser, strPassword);
            }

            return connString.ToString();
        }

        // returns -1 if stored proc not found, else returns its return value
        public static int RunEncryptionStoredProc(SqlConnection conn, string strStoredProc, string strNewKey, string strOldKey, string strMagic)
        {
            // The connection must already be open. The result comes from the ReturnValue
            // parameter, which is filled once ExecuteNonQuery completes.
            SqlCommand sqlCmd = new SqlCommand(strStoredProc, conn);
            sqlCmd.Parameters.Add(new SqlParameter("@NewKey", strNewKey));
            sqlCmd.Parameters.Add(new SqlParameter("@OldKey", strOldKey));
            sqlCmd.Parameters.Add(new SqlParameter("@Magic", strMagic));
            sqlCmd.Parameters.Add(new SqlParameter("@ReturnVal", SqlDbType.Int)).Direction = ParameterDirection.ReturnValue;
            sqlCmd.CommandType = CommandType.StoredProcedure;

            sqlCmd.ExecuteNonQuery();   // will raise exceptions

            return (int)sqlCmd.Parameters["@ReturnVal"].Value;
        }

        // build connection string using info from registry
        public static string CreateConnectionFromDSN(string strDsn, string user, string password)
        {
            // Missing registry values fall back: the server defaults to the DSN name itself, and
            // the database to an empty string. Integrated security is on only when
            // Trusted_Connection equals "Yes", ignoring case.
            Microsoft.Win32.RegistryKey HKLM = GetRegKeyForDSN(strDsn);
            if (HKLM == null)
                return "";

            bool bIntegSec = false;
            object objRegData = HKLM.GetValue("Server");
            string strServer = (objRegData == null) ? strDsn : objRegData.ToString();
            objRegData = HKLM.GetValue("Trusted_Connection");
            if (objRegData != null)
                bIntegSec = (String.Compare(objRegData.ToString(), "Yes", true) == 0);

            string strDatabase = "";
            objRegData = HKLM.GetValue("Database");
            if (objRegData != null)
                strDatabase = objRegData.ToString();

            return GetConnectionString(strServer, strDatabase, bIntegSec, user, password);
        }

        // get registry hive under HKEY_Local_Machine for the DSN entry
        public static Microsoft.Win32.RegistryKey GetRegKeyForDSN(string strDsn)
        {
            // The plain ODBC.INI path is tried first; null comes back only when neither path
            // exists.
            Microsoft.Win32.RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                String.Format("Software\\ODBC\\ODBC.INI\\{0}", strDsn));
            if (HKLM == null)   // wow6432node hive isnt found on 32bit oper system
                HKLM = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                    String.Format("Software\\Wow6432Node\\ODBC\\ODBC.INI\\{0}", strDsn));

            return HKLM;
        }

        public static string GetSystemParameter(SqlConnection conn, int nParamType, int nLocationId)
        {
            // The numbers are concatenated into the SQL text. For example, 5 and 2 give "... WHERE
            // ParamType = 5 AND LocationID = 2". An empty string means no matching row.
            return GetSqlQueryString(conn,
                "SELECT ParamValue FROM SystemParameters WHERE ParamType = " + nParamType +
                " AND LocationID = " + nLocationId);
        }

        public static void LogError(
            SqlConnection connection,
            int locationId, int transactionId, int applicationId,
            int moduleId, int reasonCode, int typeCodeId,
            int appCode, string strAppText,
            string strOdbcText,
            int nativeDbCode, string strNativeDbText,
            int webTransferId, int webTransferDetailId)
        {
            // Needs an open connection; any exception is swallowed, so a failed log write never
            // reaches the caller.
            try
            {
                SqlCommand sqlCmd = new SqlCommand("SP_SystemLog_Entry_Add", connection) { CommandType = CommandType.StoredProcedure };
                sqlCmd.Parameters.Add(new SqlParameter("@locationid", locationId));
                sqlCmd.Parameters.Add(new SqlParameter("@transactionid", transactionId));
                sqlCmd.Parameters.Add(new SqlParameter("@applicationid", applicationId));
                sqlCmd.Parameters.Add(new SqlParameter("@moduleid", moduleId));
                sqlCmd.Parameters.Add(new SqlParameter("@reasoncodeid", reasonCode));
                sqlCmd.Parameters.Add(new SqlParameter("@typecodeid", typeCodeId));
                sqlCmd.Parameters.Add(new SqlParameter("@appcode", appCode));
                sqlCmd.Parameters.Add(new SqlParameter("@apptext", strAppText));
                sqlCmd.Parameters.Add(new SqlParameter("@odbctext", strOdbcText));
                sqlCmd.Parameters.Add(new SqlParameter("@nativedbcode", nativeDbCode));
                sqlCmd.Parameters.Add(new SqlParameter("@nativedbtext", strNativeDbText));
                sqlCmd.Parameters.Add(new SqlParameter("@webtransferid", webTransferId));
                sqlCmd.Parameters.Add(new SqlParameter("@webtransferdtlid", webTransferDetailId));
                sqlCmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
            }
        }

        // remove JUST invalid chars (eg, chars that may be in customer name if used in
        // constructing a default export filename)
        public static string RemoveInvalidFileNameChars(string original)
        {
            // Every occurrence of each invalid character is removed rather than replaced, so
            // "A/B:C" becomes "ABC".
            string newStr = original;
            char[] invalidFilenameChars = Path.GetInvalidFileNameChars();
            foreach (char invalidChar in invalidFilenameChars)
                newStr = newStr.Replace(invalidChar.ToString(), "");

            return newStr;
        }

        public static string EscapeSql(this string original)
        {
            // Doubles each single quote so the text can sit inside a quoted SQL literal: "it's"
            // becomes "it''s".
            return original.Replace("'", "''");
        }

        /// <summary>
        /// Runs lazily on enumeration over an already open connection. Every item is the same
        /// reader advanced to the next row, so values must be read before moving on. Stopping early
        /// still disposes the reader and command through the using blocks.
        /// </summary>
        public static IEnumerable<IDataRecord> RetrieveQuery(this SqlConnection conn, string sql)
        {
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                using (var rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                        yield return rdr;

                    rdr.Close();
                }
            }
        }
    }
}
