/*
 * Extends the SMTP email class so its log messages go to the server database through
 * GlobalFunctions.LogError instead of being dropped. AddLogginInfo stores the login, message
 * prefix and module ID, and every later Log call uses whatever it last stored.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using SelvaNix;

namespace WELTEREN.Utility
{
    /// <summary>
    /// Class COMSmtpWPServerEmail
    /// </summary>
    [Guid("81917449-6E64-412D-B5EE-11651BFBCAFA")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("WELTEREN.Utility.SMTPWPServerEmail")]
    public class COMSmtpWPServerEmail : COMSmtpEmail, ISmtpWPServerEmail
    {
        private string _user;
        private string _password;
        private string _msgPrefix;
        private int _moduleID;

        /// <summary>
        /// Adds the logginInfo for workplaceX server
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <param name="msgPrefix">The MSG prefix.</param>
        /// <param name="moduleID">The module ID.</param>
        public void AddLogginInfo(string user, string password, string msgPrefix, int moduleID)
        {
            this._user = user;
            this._password = password;
            this._msgPrefix = msgPrefix;
            this._moduleID = moduleID;
        }

        #region Override Base Implementation
        /// <summary>
        /// Logs the message to the server database.
        /// </summary>
        /// <param name="msg">The message.</param>
        /// <param name="bError">if set to <c>true</c> the message is an error.</param>
        protected override void Log(string msg, bool bError)
        {
            // Any logging failure is swallowed, so it never changes the outcome of Send or
            // AddRecipients.
            try
            {
                // Opens a fresh connection for each message with the stored credentials; the using
                // block closes it.
                using (var conn = new SqlConnection(GlobalFunctions.CreateConnectionFromDSN("WPServer", this._user, this._password)))
                {
                    conn.Open();

                    // Passes 0 as the mask for errors and 2 otherwise.
                    int mask = bError ? 0 : 2;

                    // A non-empty prefix is prepended as "prefix: message".
                    if (!string.IsNullOrEmpty(_msgPrefix)) { msg = _msgPrefix + ": " + msg; }
                    GlobalFunctions.LogError(conn, 0, 0, 0, _moduleID, mask, 0, 0, msg, "", 0, "", 0, 0);
                }
            }
            catch (Exception) 
            {
            }
        }
        #endregion
    }
}
