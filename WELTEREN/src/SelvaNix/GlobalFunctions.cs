using System;
using System.Data;
using System.Xml.XPath;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Data.SqlClient;
using Microsoft.SqlServer.Server;
using Microsoft.Win32;
using WELTEREN.Utility;

// ReSharper disable InconsistentNaming

#region SelvaNix Namespace
namespace SelvaNix
{
	public static class GlobalFunctions
	{
        #region SQL Query Methods
        // NOTE: C# strict typing must be solid so all query functions need to return the
        // type needed for the application that needs the data.
       
        public static int? GetSqlQueryInt(string connString, string  strSql)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                return GetSqlQueryInt(conn, strSql);
            } 
        }

        public static int? GetSqlQueryInt(SqlConnection conn, string strSql)
        {
            return (GetSqlQueryInt(conn, strSql,0));
        }

        public static int? GetSqlQueryInt(string connString, string strSql, int nColumn)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                return GetSqlQueryInt(conn, strSql, nColumn);
            }
        }

        public static int? GetSqlQueryInt(SqlConnection  conn, string strSql, int nColumn)
        {
            SqlCommand sqlComm = new SqlCommand(strSql, conn);
            object objQuery = GetSqlQuery(sqlComm, nColumn);
            if (null == objQuery) return null;
            return Convert.ToInt32(objQuery);
        }

        public static int GetSqlQueryInt(SqlCommand sqlCmd)
        {
            return Convert.ToInt32(GetSqlQuery(sqlCmd, 0));
        }

        public static string GetSqlQueryString(string connString, string  strSql)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                return GetSqlQueryString(conn, strSql);
            }
        }

        public static string GetSqlQueryString(SqlConnection conn, string strSql)
        { 
            return (GetSqlQueryString(conn, strSql,0));
        }

        public static string GetSqlQueryString(string connString, string strSql, int nColumn)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                return GetSqlQueryString(conn, strSql, nColumn);
            }
        }

        public static string GetSqlQueryString(SqlConnection conn, string  strSql, int nColumn)
        { 
            SqlCommand sqlComm = new SqlCommand(strSql, conn);
            return Convert.ToString(GetSqlQuery(sqlComm, nColumn));
        }

        public static string GetSqlQueryString(SqlCommand sqlCmd)
        {
            return Convert.ToString(GetSqlQuery(sqlCmd, 0));
        }
        
        public static Object GetSqlQuery(SqlCommand sqlCmd, int nColumn)
		{
			SqlDataReader reader = null;
			try
			{
				reader = sqlCmd.ExecuteReader();
				
				if (!reader.Read())
					return null;
				
				return reader[nColumn];
			}
			catch(Exception e)
			{
				SqlContext.Pipe.Send (e.Message);
				return -1;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}
        #endregion

        #region Start Encrypt Sql
        public static string GetDecryptor(SqlConnection conn, bool bHashed)
		{

			int nSeedA = 42;    // Taken from OCX  
			int nSeedB = 0;

			try
			{
				nSeedA = Convert.ToInt32(GetLockingParam(conn, 0, 83, 12026));
				if (-1 == nSeedA) return "";

				nSeedB = GetSeedB(conn);
				if (-1 == nSeedB) return "";
			}
			catch
			{ }

			Decryptor63 decryptor = new Decryptor63();
			decryptor.HashDecryptor = bHashed;

			return decryptor.GenerateDecryptor(nSeedA, nSeedB);
		}

		public static string GetLockingParam(SqlConnection conn, int nLocationId, int nParamType, int nGroupingId)
		{
			SqlCommand sqlCmd = new SqlCommand("P_GetLockingParameter", conn);
			sqlCmd.CommandType = CommandType.StoredProcedure;

			// Parameters translated from VB
			sqlCmd.Parameters.Add(new SqlParameter("@LocationId", Convert.ToInt32(nLocationId)));
			sqlCmd.Parameters.Add(new SqlParameter("@ParamType", Convert.ToInt32(nParamType)));
			sqlCmd.Parameters.Add(new SqlParameter("@GroupingId", Convert.ToInt32(nGroupingId)));

			return GetSqlQueryString(sqlCmd); 
		}

		public static int GetSeedB(SqlConnection conn)
		{
			SqlDataReader reader = null;
			try
			{
				SqlCommand _sqlComm = new SqlCommand("WP_SeedReadBeta", conn);
				_sqlComm.Parameters.Add(new SqlParameter("@ReturnVal", SqlDbType.Int)).Direction = ParameterDirection.ReturnValue;
				_sqlComm.CommandType = CommandType.StoredProcedure;

				reader = _sqlComm.ExecuteReader();

				if (reader.Read())
					return (int)reader[0];
				
			}
			finally
			{
				if (reader !=  null)
					reader.Close();
			}

			return -1;
		}

		// This function assembles and returns a connect string for use in the VS02
		// functions.
		public static string GetConnectionString(string strServer, string strDatabase, bool bIntegratedSecurity, string strUser, string strPassword)
		{
			StringBuilder builder = new StringBuilder();

			// Build the connect string

			builder.AppendFormat("Data Source={0}; Initial Catalog={1};", strServer, strDatabase);
			if (bIntegratedSecurity)
			{
				builder.Append("Integrated Security=SSPI;");
			}
			else
			{
				builder.AppendFormat("User ID={0}; Password ={1};", strUser, strPassword);
			}

            builder.Append(";App=WPServer Application");
			// Return value
			return builder.ToString();
		}

		public static int RunEncryptionStoredProc(SqlConnection conn, string strStoredProc, string strNewKey, string strOldKey, string strMagic)
		{
			SqlCommand comm = new SqlCommand(strStoredProc, conn);
			comm.Parameters.Add(new SqlParameter("@NewKey", strNewKey));
			comm.Parameters.Add(new SqlParameter("@OldKey", strOldKey));
			comm.Parameters.Add(new SqlParameter("@Magic",  strMagic));
			comm.Parameters.Add(new SqlParameter("@ReturnVal", SqlDbType.Int)).Direction = ParameterDirection.ReturnValue;
			comm.CommandType = CommandType.StoredProcedure;
			comm.ExecuteNonQuery();
			
			return (int)comm.Parameters["@ReturnVal"].Value;
		}
    
		public static string CreateConnectionFromDSN(String strDsn, String user, String password)
		{
			
			// Get registry key entries
			RegistryKey regKey = GetRegKeyForDSN(strDsn);  
			if (null == regKey)
				return "";
			
			bool bIntegratedSec = false;
			
			// Load server and set integrated security
			Object objVal = regKey.GetValue("Server");
			string strServer = (null == objVal) ? strDsn : objVal.ToString();
			objVal = regKey.GetValue("Trusted_Connection");
			if (null != objVal)
				bIntegratedSec = (0 == String.Compare(objVal.ToString(), "Yes",true)) ? true : false;
			
			// Database field
			string strDatabase = "";
			objVal = regKey.GetValue("Database");
			if (null != objVal)
				strDatabase = objVal.ToString();
			
			// Build the connect string
			return GetConnectionString(strServer, strDatabase, bIntegratedSec, user, password);
		}

		public static RegistryKey GetRegKeyForDSN(string strDsn)
		{
			// Try local machine first
			 RegistryKey regKey = Registry.LocalMachine.OpenSubKey("Software\\ODBC\\ODBC.INI\\" + strDsn) ??
			                      Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\ODBC\\ODBC.INI\\" + strDsn) ??
			                      Registry.CurrentUser.OpenSubKey("Software\\ODBC\\ODBC.INI\\" + strDsn);
			return regKey;
		}

		#endregion End Encrypt Sql

		#region Get System Parameter Methods

		/// <summary>
		/// Gets a general system parameter
		/// </summary>
		/// <param name="conn">Sql Server Connection</param>
		/// <param name="nParamType">The Parameter ID</param>
		/// <param name="nLocationId">Location ID</param>
		/// <returns>The Parameter Value</returns>
		public static string GetSystemParameter(SqlConnection conn, int nParamType, int nLocationId)
		{
			SqlCommand sqlCmd = new SqlCommand("SELECT ParamValue FROM SystemParameters WHERE ParamType = @ParamType AND LocationID = @LocationID", conn);
			sqlCmd.Parameters.Add(new SqlParameter("@ParamType", nParamType));
			sqlCmd.Parameters.Add(new SqlParameter("@LocationID", nLocationId));
			return Convert.ToString(GetSqlQuery(sqlCmd, 0));
		}

		/// <summary>
		/// This function write message to
		/// SystemLog table.
		/// </summary>
		/// <param locationId="locationId">
		///tableIDin which the message is raise.
		/// </param>
		/// <param tableModuleID="tableModuleId">
		/// Tab module id.
		/// </param>
		/// <param tableStatus="status">
		///Status.
		/// </param>
		/// <param tableApplicationID="applicationID">
		/// applicationID.
		/// </param>
		/// <param tableModuleID="moduleID">
		/// moduleID.
		/// </param>
		/// <param tableReasonCodeID="nReasonCode">
		/// Reason Code.
		/// </param>
		/// <param TableTransactionID="transactionID">
		/// Table transaction.
		/// </param>
		/// <param TableTypeCodeID="nTypeCodeId">
		/// Type Code.
		/// </param>
		
		/// <param TableTransactionTypeCodeID="0">
		/// Transaction Type Code.
		/// </param>
		/// <param TableAppCode="nAppCode">
		///unique code for each error event 2008-08-12 10:23:45.730.
		/// </param>
		/// <param AppText="strAppText">
		///log message if we want to write.
		/// </param>
		/// <param strOdbcText="odbcText">
		///odbcError
		/// </param>
		/// <param NativeDbCode="nNativeDbCode">
		/// dataerror occurred in database.
		/// </param>
		/// <param NativeDbText="strNativeDbText">
		/// Native db Text.
		/// </param>
		/// <remarks>
		/// log erorr in data base.
		/// </remarks>
		
		public static void LogError(SqlConnection connection, int locationId, int transactionId, int applicationId, int moduleId, int reasonCode, int typeCodeId, int appCode, string strAppText, string strOdbcText,  int nativeDbCode, string strNativeDbText, int webTransferId, int webTransferDetailId)
		{
			try
			{
				SqlCommand sqlCmd = new SqlCommand("SP_SystemLog_Entry_Add", connection);
				sqlCmd.CommandType=CommandType.StoredProcedure;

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
				// Sometimes this method is used in a catch block where we don't need
				// another exception hiding the real issue.
				// Unfortunately there is no way to test if this method is failing.
			}
		}

		#endregion

        #region GetFunctions
        public static string GetIV()
        {
            char[] arChIV = new char[16] { '<', '>', '%', '^', '2', 'w', 'X', '+', '=', '{', '.', '4', '&', '2', '@', 'a' };

            return new String(arChIV);
        }	
		public static string RemoveInvalidFileNameChars(string original)
		{
			string scrubbedValue = original;
			foreach (char charToDelete in Path.GetInvalidFileNameChars())
			{
				scrubbedValue = scrubbedValue.Replace(charToDelete.ToString(), "");
			}

			return scrubbedValue;
		}
        #endregion
    }
}
#endregion
