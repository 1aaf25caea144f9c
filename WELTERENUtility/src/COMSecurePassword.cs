/*
 * Wraps formSecurePassword for COM callers. Init opens a SQL connection from the given server,
 * database and credentials and creates the form over it, so it must come before the other methods.
 * Show, GetNewKey, GetOldKey and Save return 0, an empty string or false when Init has not run,
 * while SystemKeyDlg throws. CleanUp disposes the form and closes the connection.
 */
using System;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using SelvaNix;

namespace WELTEREN.Utility
{
    [ProgId("WELTEREN.Utility.SecurePassword")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("2E68DF4A-0AE0-4fa5-AEAB-E809CEB99C31")]
    public class COMSecurePassword : ISecurePassword
    {
        private formSecurePassword _formSecPassword;
        private SqlConnection _sqlConn;

        public void Init(string strServer, string strDatabase, 
                         bool bIntegratedSecurity, string strUser, string strPassword, 
                         int nSysParamId, bool bSaveDataOnOk)
        {
            _sqlConn = new SqlConnection();
            _sqlConn.ConnectionString = GlobalFunctions.GetConnectionString(strServer, strDatabase,
                                                     bIntegratedSecurity, strUser, strPassword);
            _sqlConn.Open();

            _formSecPassword = new formSecurePassword(_sqlConn, nSysParamId);
            _formSecPassword.SaveDataOnOk = bSaveDataOnOk;
        }

        public void SystemKeyDlg(bool bVal)
        {
            if (_formSecPassword == null)
            {
                throw new Exception("Init has not been called.");
            }
            _formSecPassword.SystemKey = bVal;
        }

        /// <summary>
        /// Maps the dialog outcome to a number: 0 when Init has not run, 1 when the dialog ends
        /// with OK, and 2 for any other result such as Cancel.
        /// </summary>
        public uint Show()
        {
            if (_formSecPassword == null)
            {
                return 0u;
            }
            if (_formSecPassword.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return 1u;
            }
            else
                return 2u;
        }

        public string GetNewKey()
        {
            if (_formSecPassword == null)
                return "";

            return _formSecPassword.NewKey;
        }

        public string GetOldKey()
        {
            if (_formSecPassword == null)
                return "";

            return _formSecPassword.OldKey;
        }

        public bool Save()
        {
            if (_formSecPassword == null)
                return false;

            return true;
        }

        /// <summary>
        /// Init must have been called first, because the form is disposed without a null check; the
        /// connection is closed only if it exists.
        /// </summary>
        public void CleanUp()
        {
            _formSecPassword.Dispose();
            if (_sqlConn != null)
                _sqlConn.Close();
        }
    }
}
