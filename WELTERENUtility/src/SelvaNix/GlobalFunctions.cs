using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using WELTEREN.Utility;

namespace SelvaNix
{
    /// <summary>
    /// A collection of utility functions for WELTEREN Higher Ed WebPRISM
    /// </summary>
    public static class GlobalFunctions
    {
        #region Execution Functions

        /// <summary>
        /// Just gets the Scalar value of the given connection and query string and converts it to a nullable int
        /// if you don't check for System.DBNull.Value, then you will get an exception here.
        /// </summary>
        /// <param name="connString">the SqlConnection object</param>
        /// <param name="strSql">the string of sql to execute</param>
        /// <returns>Nullable int</returns>
        public static int? GetSqlQueryInt(string connString, string strSql)
        {
            using (var conn = new SqlConnection(connString))
            {
                conn.Open();
                return GetSqlQueryInt(conn, strSql);
            }
        }

        /// <summary>
        /// Just gets the Scalar value of the given connection and query string and converts it to a nullable int
        /// if you don't check for System.DBNull.Value, then you will get an exception here.
        /// </summary>
        /// <param name="conn">the SqlConnection object</param>
        /// <param name="strSql">the string of sql to execute</param>
        /// <returns>Nullable int</returns>
        public static int? GetSqlQueryInt(SqlConnection conn, string strSql)
        {
            return GetSqlQueryInt(conn, strSql, 0);
        }

        /// <summary>
        /// Just gets the Scalar value of the given connection and query string and converts it to a nullable int
        /// if you don't check for System.DBNull.Value, then you will get an exception here.
        /// </summary>
        /// <param name="connString">the SqlConnection object</param>
        /// <param name="strSql">the string of sql to execute</param>
        /// <param name="nColumn">the column[s] index to look in</param>
        /// <returns>Nullable int</returns>
        public static int? GetSqlQueryInt(string connString, string strSql, int nColumn)
        {
            using (var conn = new SqlConnection(connString))
            {
                conn.Open();
                return GetSqlQueryInt(conn, strSql, nColumn);
            }
        }

        /// <summary>
        /// Just gets the Scalar value of the given connection and query string and converts it to a nullable int
        /// if you don't check for System.DBNull.Value, then you will get an exception here.
        /// </summary>
        /// <param name="conn">the SqlConnection object</param>
        /// <param name="strSql">the string of sql to execute</param>
        /// <param name="nColumn">the column[s] index to look in</param>
        /// <returns>Nullable int</returns>
        public static int? GetSqlQueryInt(SqlConnection conn, string strSql, int nColumn)
        {
            var sqlCmd = new SqlCommand(strSql, conn);
            object result = GetSqlQuery(sqlCmd, nColumn);

            if (result == null)
                return null;

            return Convert.ToInt32(result);
        }

        /// <summary>
        /// Just gets the Scalar value of the given connection and query string and converts it to a nullable int
        /// if you don't check for System.DBNull.Value, then you will get an exception here.
        /// </summary>
        /// <param name="sqlCmd">A pre-initialized sqlCmd. This CMD contains the connection and the sql statement.</param>
        /// <returns>Nullable int</returns>
        public static int GetSqlQueryInt(SqlCommand sqlCmd)
        {
            return Convert.ToInt32(GetSqlQuery(sqlCmd, 0));
        }

        /// <summary>
        /// Just gets the Scalar value of the given connection and query string and converts it to a string
        /// if you don't check for System.DBNull.Value, then you will get an exception here.
        /// </summary>
        /// <param name="connString">the SqlConnection object</param>
        /// <param name="strSql">the string of sql to execute</param>
        /// <returns>Nullable int</returns>
        public static string GetSqlQueryString(string connString, string strSql)
        {
            using (var conn = new SqlConnection(connString))
            {
                conn.Open();
                return GetSqlQueryString(conn, strSql);
            }
        }

        /// <summary>
        /// Just gets the Scalar value of the given connection and query string and converts it to a string
        /// if you don't check for System.DBNull.Value, then you will get an exception here.
        /// </summary>
        /// <param name="conn">the SqlConnection object</param>
        /// <param name="strSql">the string of sql to execute</param>
        /// <returns>Nullable int</returns>
        public static string GetSqlQueryString(SqlConnection conn, string strSql)
        {
            return GetSqlQueryString(conn, strSql, 0);
        }

        /// <summary>
        /// Just gets the Scalar value of the given connection and query string and converts it to a string
        /// if you don't check for System.DBNull.Value, then you will get an exception here.
        /// </summary>
        /// <param name="connString">the SqlConnection object</param>
        /// <param name="strSql">the string of sql to execute</param>
        /// <param name="nColumn">the column[s] index to look in</param>
        /// <returns>Nullable int</returns>
        public static string GetSqlQueryString(string connString, string strSql, int nColumn)
        {
            using (var conn = new SqlConnection(connString))
            {
                conn.Open();
                return GetSqlQueryString(conn, strSql, nColumn);
            }
        }

        /// <summary>
        /// Just gets the Scalar value of the given connection and query string and converts it to a string
        /// if you don't check for System.DBNull.Value, then you will get an exception here.
        /// </summary>
        /// <param name="conn">the SqlConnection object</param>
        /// <param name="strSql">the string of sql to execute</param>
        /// <param name="nColumn">the column[s] index to look in</param>
        /// <returns>Nullable int</returns>
        public static string GetSqlQueryString(SqlConnection conn, string strSql, int nColumn)
        {
            var sqlCmd = new SqlCommand(strSql, conn);

            return Convert.ToString(GetSqlQuery(sqlCmd, nColumn));
        }

        /// <summary>
        /// Performs a SQL query for the SQL Command object and the 1st column value.
        /// </summary>
        /// <param name="sqlCmd">The command object</param>
        /// <returns>Returns a string value if the command is text based.</returns>
        public static string GetSqlQueryString(SqlCommand sqlCmd)
        {
            return Convert.ToString(GetSqlQuery(sqlCmd, 0));
        }

        /// <summary>
        /// Just gets the Scalar value of the given connection and query string.  If you don't convert it yourself, you will get
        /// an ArgumentException.
        /// </summary>
        /// <param name="sqlCmd">A pre-initialized SqlCmd. This contains the Connection and sql statement</param>
        /// <param name="nColumn">The column index to check</param>
        /// <returns>object</returns>
        public static object GetSqlQuery(SqlCommand sqlCmd, int nColumn)
        {
            SqlDataReader rCommand = null;
            try
            {
                rCommand = sqlCmd.ExecuteReader();
                while (rCommand.Read())
                {
                    return rCommand[nColumn];
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw;
            }
            finally
            {
                if (rCommand != null) rCommand.Close();
            }
            return null;
        }
        #endregion

        #region Encryption / Decryption
        /// <summary>
        /// Retrieves the current decryptor by retreiving the stored magic number and applying it to the value
        /// retirved from SeedReadBeta
        /// </summary>
        /// <param name="conn">the SqlConnection object to use</param>
        /// <param name="bHashed">Boolean flag indicating whether or not to return a hashed key</param>
        /// <returns>the decryptor</returns>
        public static string GetDecryptor(SqlConnection conn, bool bHashed)
        {
            int nMagic = 42;
            int nSeedB = 0;
            try
            {

                nMagic = Convert.ToInt32(GetLockingParam(conn, 0, 83, 12026));
                // No Need To Continue If We Didn't Get A Good Magic Number
                if (nMagic == -1)
                    return "";
                nSeedB = GetSeedB(conn);
                // No Need To Continue If We Didn't Get A Good SeedB
                if (nSeedB == -1)
                    return "";
            }
            catch{}

            var objDecrypt = new Decryptor63 { HashDecryptor = bHashed };

            return objDecrypt.GenerateDecryptor(nMagic, nSeedB);
        }

        /// <summary>
        /// This function calls the P_GetLockingParameter stored procedure that returns a string
        /// Sent to: SQL
        /// </summary>
        /// <param name="conn">the connection object to use</param>
        /// <param name="nLocationId">The Location</param>
        /// <param name="nParamType">The Parameter Type</param>
        /// <param name="nGroupingId">The Group ID</param>
        /// <returns>a string containg the result of the operation</returns>
        public static string GetLockingParam(SqlConnection conn, int nLocationId, int nParamType, int nGroupingId)
        {
            var cmdData = new SqlCommand("P_GetLockingParameter", conn) { CommandType = CommandType.StoredProcedure };

            cmdData.Parameters.Add(new SqlParameter("@LocationId", Convert.ToInt32(nLocationId)));
            cmdData.Parameters.Add(new SqlParameter("@ParamType", Convert.ToInt32(nParamType)));
            cmdData.Parameters.Add(new SqlParameter("@GroupingId", Convert.ToInt32(nGroupingId)));
            
            return GetSqlQueryString(cmdData);
        }

        /// <summary>
        /// Gets Seed B from the Seed table
        /// 6/1/09:  Modified to better understand the return codes
        /// </summary>
        /// <param name="conn">the SqlConnection object to use</param>
        /// <returns>retrieved int; -1 error condition len(password) >= 56 condition was not met</returns>
        public static int GetSeedB(SqlConnection conn)
        {
            SqlDataReader rdSeedRdr = null;
            try
            {
                var SeedCmd = new SqlCommand("WP_SeedReadBeta", conn);
                SeedCmd.Parameters.Add(new SqlParameter("@ReturnVal", SqlDbType.Int)).Direction = ParameterDirection.ReturnValue;
                SeedCmd.CommandType = CommandType.StoredProcedure;
                rdSeedRdr = SeedCmd.ExecuteReader();

                if (rdSeedRdr.Read())
                {
                    return (int)rdSeedRdr[0]; // nReturnVal
                }

            }
            finally
            {
                if (rdSeedRdr != null) rdSeedRdr.Close();
            }

            return -1;
        }

        /// <summary>
        /// c# limitation 
        /// </summary>
        /// <returns></returns>
        public static string GetIV()
        {
            return new string(new[]{'<','>','%','^','2','w','X','+','=','{','.','4','&','2','@','a'});
        }

        #endregion

        public static string GetConnectionString(string strServer, string strDatabase, bool bIntegratedSecurity, string strUser, string strPassword)
        {
            var strConnection = new StringBuilder();

            strConnection.AppendFormat("Data Source={0}; Initial Catalog={1};", strServer, strDatabase);

            if (bIntegratedSecurity)
                strConnection.Append("Integrated Security=SSPI;");
            else
                strConnection.AppendFormat("User ID={0}; Password ={1};", strUser, strPassword);

            return strConnection.ToString();
        }

        public static int RunEncryptionStoredProc(SqlConnection conn, string strStoredProc, string strNewKey, string strOldKey, string strMagic)
        {
            var objCommand = new SqlCommand(strStoredProc, conn);

            objCommand.Parameters.Add(new SqlParameter("@NewKey", strNewKey));
            objCommand.Parameters.Add(new SqlParameter("@OldKey", strOldKey));
            objCommand.Parameters.Add(new SqlParameter("@Magic", strMagic));
            objCommand.Parameters.Add(new SqlParameter("@ReturnVal", SqlDbType.Int)).Direction = ParameterDirection.ReturnValue;
            objCommand.CommandType = CommandType.StoredProcedure;
            objCommand.ExecuteNonQuery();

            return (int)objCommand.Parameters["@ReturnVal"].Value;
        }

        public static string CreateConnectionFromDSN(string strDsn, string user, string password)
        {
            var objRegKey = GetRegKeyForDSN(strDsn);

            if (objRegKey == null) return "";

            var bWindowsSecurity = false;

            object objResult = objRegKey.GetValue("Server");
            string strServer = objResult == null ? strDsn : objResult.ToString();

            objResult = objRegKey.GetValue("Trusted_Connection");
            if (objResult != null)
                bWindowsSecurity = (string.Compare(objResult.ToString(), "Yes", true) == 0);

            string strDatabase = "";

            objResult = objRegKey.GetValue("Database");
            if (objResult != null)
                strDatabase = objResult.ToString();

            return GetConnectionString(strServer, strDatabase, bWindowsSecurity, user, password);
        }

        public static RegistryKey GetRegKeyForDSN(string strDsn)
        {
            var objRegKey = Registry.LocalMachine.OpenSubKey(string.Format(@"Software\ODBC\ODBC.INI\{0}", strDsn)) ??
                            Registry.LocalMachine.OpenSubKey(string.Format(@"Software\Wow6432Node\ODBC\ODBC.INI\{0}", strDsn));
            return objRegKey;
        }

        public static string GetSystemParameter(SqlConnection conn, int nParamType, int nLocationId)
        {
            return GetSqlQueryString(conn, "SELECT ParamValue FROM SystemParameters WHERE ParamType = " + nParamType + " AND LocationID = " + nLocationId);
        }

        public static void LogError(SqlConnection connection, int locationId, int transactionId, int applicationId, int moduleId, int reasonCode, int typeCodeId, int appCode, string strAppText, string strOdbcText, int nativeDbCode, string strNativeDbText, int webTransferId, int webTransferDetailId)
        {
            try
            {
                var Cmd = new SqlCommand("SP_SystemLog_Entry_Add", connection) { CommandType = CommandType.StoredProcedure };
                Cmd.Parameters.Add(new SqlParameter("@locationid", locationId));
                Cmd.Parameters.Add(new SqlParameter("@transactionid", transactionId));
                Cmd.Parameters.Add(new SqlParameter("@applicationid", applicationId));
                Cmd.Parameters.Add(new SqlParameter("@moduleid", moduleId));
                Cmd.Parameters.Add(new SqlParameter("@reasoncodeid", reasonCode));
                Cmd.Parameters.Add(new SqlParameter("@typecodeid", typeCodeId));
                Cmd.Parameters.Add(new SqlParameter("@appcode", appCode));
                Cmd.Parameters.Add(new SqlParameter("@apptext", strAppText));
                Cmd.Parameters.Add(new SqlParameter("@odbctext", strOdbcText));
                Cmd.Parameters.Add(new SqlParameter("@nativedbcode", nativeDbCode));
                Cmd.Parameters.Add(new SqlParameter("@nativedbtext", strNativeDbText));

                Cmd.Parameters.Add(new SqlParameter("@webtransferid", webTransferId));
                Cmd.Parameters.Add(new SqlParameter("@webtransferdtlid", webTransferDetailId));
                Cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
            }
        }

        public static string RemoveInvalidFileNameChars(string original)
        {
            var result = original;
            foreach (var ch in Path.GetInvalidFileNameChars())
            {
                result = result.Replace(ch.ToString(), "");
            }
            return result;
        }

        public static string EscapeSql(this string original)
        {
            return original.Replace("'", "''");
        }
        public static IEnumerable<IDataRecord> RetrieveQuery(this SqlConnection conn, string sql)
        {
            using (var cmd = new SqlCommand(sql, conn))
            using (var rdr = cmd.ExecuteReader())
            {
                while (rdr.Read())
                {
                    yield return rdr;
                }
                rdr.Close();
            }
        }
    }
}
