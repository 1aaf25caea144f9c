/*
 * Exposes the password change dialog to COM callers, who call Init to build the form from server,
 * data source, user and message, then Show to run it modally, then CleanUp to dispose it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WELTEREN.Utility
{
	/// <summary>
	/// Summary description for COMChangeUserPassword.
	/// </summary>
	[ClassInterface( ClassInterfaceType.None)]
    [ProgId("WELTEREN.Utility.ChangeUserPassword")]
    [Guid("AFEACE99-C51D-4F0D-9713-2C8120943268")]
	[ComVisible(true) ]
	public class COMChangeUserPassword : IChangeUserPassword
	{
        /// <summary>
        /// Null until Init runs, and both Show and CleanUp work on it.
        /// </summary>
        private formChangeUserPassword _formChangePwd;

        /// <summary>
        /// Initializes a new instance of the <see cref="COMChangeUserPassword"/> class.
        /// </summary>
		public COMChangeUserPassword()
		{
		}

        #region IChangeUserPassword Interface Implementation

        /// <summary>
        /// Initializes the specified server name.
        /// </summary>
        /// <param name="strServerName">Name of the server.</param>
        /// <param name="strDSN">The DSN.</param>
        /// <param name="strUser">The string user.</param>
        /// <param name="strMessage">The message.</param>
        public void Init(string strServerName, string strDSN, string strUser, string strMessage)
        {
            _formChangePwd = new formChangeUserPassword(strServerName, strDSN, strUser, strMessage);
        }

        /// <summary>
        /// Method to show the Change Password form.
        /// </summary>
        /// <returns></returns>
        public uint Show()
        {
            // Returns 0 when Init was never called, 1 when the dialog closes with OK, and 2 for
            // any other result such as Cancel.
            if (_formChangePwd == null)
                return 0;

            if (_formChangePwd.ShowDialog() == DialogResult.OK)
                return 1;
            else 
                return 2;
        }

        public void CleanUp()
        {
          _formChangePwd.Dispose();
        }

        #endregion
    }
}
