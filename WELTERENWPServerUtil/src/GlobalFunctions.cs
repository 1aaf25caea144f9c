/*
 * Collects static helpers for the WPServer utility. They build SqlClient connection strings from
 * ODBC DSNs, walk the web_routing_ex table one row at a time, count its rows, turn a stored
 * licence key into a bit set of purchased accounting modules, decode hex byte pairs and run
 * single-value queries. The DSN-based GetConnectionString() is the root the rest depend on:
 * GetDBConnectionCount opens its connection with it, and WriteEventLog.AddEntry, used here for
 * error logging, opens a connection of its own the same way. Most errors are caught and turned
 * into empty, zero or -1 results instead of being thrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using WELTEREN.Utility;
using System.Runtime.InteropServices;
using System.Text;

namespace WELTEREN.WPServerUtil
    {
    public static class GlobalFunctions
        {
        #region Constants
        /// <summary>
        /// Each flag is a distinct power of two, so GetInstalledAcctModules can OR them into one
        /// int. For example, AP and GL together give 2 | 4 = 6, and a caller tests a module with a
        /// bitwise AND.
        /// </summary>
        public const int ACCT_AR_FLAG = 1;
        public const int ACCT_AP_FLAG = 2;
        public const int ACCT_GL_FLAG = 4;
        public const int ACCT_POS_FLAG = 8;
        public const int ACCT_MEMB_FLAG = 16;
        #endregion
        #region Private Methods
        #region SQLGetPrivateProfileString
        [DllImport("odbccp32.dll")]
        private static extern int
          SQLGetPrivateProfileString(string strSection,
                string strEntry, string strDefault,
                string strRetBuffer, int cbRetBuffer,
                string strFilename);
        #endregion SQLGetPrivateProfileString
        #endregion
        #region Public Methods
        #region AssociateWebDatabasesToWPServer by DSN

        /// <summary>
        /// The SqlClient connection string of the WPServer DSN when ODBC.INI has one, else of the
        /// WinPrism DSN (SqlConnection takes no DSN keyword: the DSN's keys make the string).
        /// </summary>
        static public String GetConnectionString()
            {
            String strConnection = SelvaNix.GlobalFunctions.CreateConnectionFromDSN ( "WPServer", "wpserver", "CHANGE_ME" );

            return strConnection.Length > 0 ? strConnection : SelvaNix.GlobalFunctions.CreateConnectionFromDSN ( "WinPrism", "wpserver", "CHANGE_ME" );
            }
        
        //*****************************************************************************
        //Assumes SqlConn alreay open to WPServer Database
        //
        //*****************************************************************************
        static public String GetConnectionString(SqlConnection SqlConn, ref int nPos)
            {
            String strConnectionString= "";
            SqlDataReader SqlRecReader = null;
            try
                {
                StringBuilder strSql = new StringBuilder();

                // Acts as a cursor over web_routing_ex: only the first row with WRXID at or above
                // nPos is read, and nPos is moved to that WRXID. The caller must pass nPos + 1 to
                // advance, because passing the same value returns the same row again. With nPos 0
                // and rows 3 and 7, the first call returns row 3's DSN string and sets nPos to 3.
                strSql.Append("select DSN, WRXID from web_routing_ex where WRXID >= ").Append(nPos).Append(" order by WRXID");
                SqlCommand SqlCmd = new SqlCommand(strSql.ToString(), SqlConn);
                SqlRecReader = SqlCmd.ExecuteReader();
                if (SqlRecReader.Read())
                    {
                    strSql.Length = 0;
                    strSql.Append("DSN=").Append(SqlRecReader.GetString(0)).Append(";UID=wpserver;PWD=CHANGE_ME;Application Name=WPServer Application");
                    strConnectionString = strSql.ToString();
                    nPos = SqlRecReader.GetInt32(1);
                    }
                }
            catch (Exception ex)
                {
                // AddEntry opens its own connection from GetConnectionString() rather than using
                // SqlConn, and it writes to the Windows event log when that connection cannot be
                // opened.
                WriteEventLog cEventLogObj = new WriteEventLog(System.Diagnostics.EventLogEntryType.Error);

                cEventLogObj.AddEntry(ex.ToString(), 779);
                }
            finally
                {
                if (SqlRecReader != null) { SqlRecReader.Close(); }
                }

            // Empty when no row qualifies or the query failed, and nPos then keeps its old value,
            // so an empty result is the signal to stop looping.
            return strConnectionString;
            }

        #endregion AssociateWebDatabasesToWPServer

        #region GetDBConnectionCount
        static public int GetDBConnectionCount(SqlConnection SqlConn)
            {
            // SqlConnection allows ConnectionString to be set only while closed, so pass a new or
            // closed connection. It is left open for the caller to reuse and close. Open sits
            // outside the try, so a connection failure propagates instead of being logged.
            SqlConn.ConnectionString = GetConnectionString();
            SqlConn.Open();

            SqlDataReader SqlRecReader = null;
            int nCount= 0;

            try
                {
                string strSql = "select count(*) from web_routing_ex";
                SqlCommand SqlCmd = new SqlCommand(strSql, SqlConn);
                SqlRecReader = SqlCmd.ExecuteReader();

                if (SqlRecReader.Read())
                    {
                    nCount= SqlRecReader.GetInt32(0);
                    }
                }
            catch (Exception ex)
                {
                WriteEventLog cEventLogObj = new WriteEventLog(System.Diagnostics.EventLogEntryType.Error);

                cEventLogObj.AddEntry(ex.ToString(), 779);
                }
            finally
                {
                if (SqlRecReader != null) { SqlRecReader.Close(); }
                }

            return nCount;
            }
        #endregion GetDBConnectionCount

        #region GetInstalledAcctModules - Determine the installed accounting modules
        static public int GetInstalledAcctModules(SqlConnection SqlConn)
            {
            int nInstalledAccting = 0;

            try
                {
                // ExecuteScalar returns null when the procedure yields no rows, so ToString then
                // throws and the method returns 0.
                SqlCommand cmd = new SqlCommand("SP_GetParamValue", SqlConn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@location_id", SqlDbType.Int);
                cmd.Parameters["@location_id"].Value = 0;
                cmd.Parameters.Add("@param_type", SqlDbType.Int);
                cmd.Parameters["@param_type"].Value = 4222;

                string strKeyParamValue = cmd.ExecuteScalar().ToString();
                COMObjLicenceKey objLicKey = new COMObjLicenceKey(strKeyParamValue);

                // Each purchased product found in the key sets its own flag. The order of these
                // checks does not matter, because each one only ORs a bit in.
                if (objLicKey.IsMaskFlagSet(PurchasedProductsMask.AP_PURCHASED))
                    {
                    nInstalledAccting |= ACCT_AP_FLAG;
                    }

                if (objLicKey.IsMaskFlagSet(PurchasedProductsMask.AR_PURCHASED))
                    {
                    nInstalledAccting |= ACCT_AR_FLAG;
                    }

                if (objLicKey.IsMaskFlagSet(PurchasedProductsMask.WINPOS_PURCHASED))
                    {
                    nInstalledAccting |= ACCT_POS_FLAG;
                    }

                if (objLicKey.IsMaskFlagSet(PurchasedProductsMask.MEMBERSHIP_PURCHASED))
                    {
                    nInstalledAccting |= ACCT_MEMB_FLAG;
                    }

                if (objLicKey.IsMaskFlagSet(PurchasedProductsMask.GL_PURCHASED))
                    {
                    nInstalledAccting |= ACCT_GL_FLAG;
                    }
                }
            catch (Exception ex)
                {
                // Errors go only to the Windows event log, and whatever flags were set before the
                // failure are returned.
                WriteEventLog.Write(ex.Message);
                }
    
            return nInstalledAccting;
            }
        #endregion GetInstalledAcctModules

        #region GetChar - Used for converting ASCII character to NumString value
        /// <summary>
        /// Decodes the two ASCII hex digits at nPosition and nPosition + 1 into one byte, high
        /// nibble first. For example, 'A','F' give 10 and 15, so (10 &lt;&lt; 4) | 15 = 0xAF. Only
        /// '0' to '9' are tested, and any other byte is read as an offset from uppercase 'A'. Buf
        /// must hold at least nPosition + 2 bytes.
        /// </summary>
        static public byte GetChar(byte[] Buf, int nPosition)
            {
            byte cFirstChar = Buf[nPosition];
            int iValue1 = ((cFirstChar >= '0') && (cFirstChar <= '9')) ? cFirstChar - '0' : (cFirstChar - 'A') + 10;

            cFirstChar = Buf[nPosition + 1];
            int iValue2 = ((cFirstChar >= '0') && (cFirstChar <= '9')) ? cFirstChar - '0' : (cFirstChar - 'A') + 10;

            return (byte)((iValue1 << 4 & 0xF0) | (iValue2));
            }
        #endregion GetChar - Used for converting ASCII character to NumString value

        #region StrToByteArray
        static public byte[] StrToByteArray(string str)
            {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

            return encoding.GetBytes(str);

            }
        #endregion StrToByteArray

        #endregion Public Methods
        #region Static Member Methods
        /// <summary>
        /// Runs strSql as a scalar query on an already open SqlConn. On error it shows a modal
        /// MessageBox and returns null, the same value ExecuteScalar gives when there are no rows.
        /// </summary>
        static private object GetDataBaseObject(string strSql, SqlConnection SqlConn)
            {
            object intI;
            try
                {
                SqlCommand SqlCmd = new SqlCommand(strSql, SqlConn);
                intI = SqlCmd.ExecuteScalar();
                return intI;
                }
            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, ex.Source, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            return null;
            }

        static public int GetDataBaseInt(string strSql, SqlConnection SqlConn)
            {
            object objInt = GetDataBaseObject(strSql, SqlConn);
            // -1 stands for both an error and an empty result. The cast needs the scalar to be a
            // boxed int, so any other type, DBNull included, throws InvalidCastException.
            if (objInt == null)
                {
                return -1;
                }

            return (int)objInt;
            }

        static public string GetDataBaseString(string strSql, SqlConnection SqlConn)
            {
            // Returns null on error or when there are no rows. The cast throws when the value is
            // not a string.
            return ((string)GetDataBaseObject(strSql, SqlConn));
            }
        #endregion
        }
    }
