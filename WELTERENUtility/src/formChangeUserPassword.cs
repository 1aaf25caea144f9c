/** 
 * form for changing password by the cashier that want to work at POS
 * if the current password was expired 
*/
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using SelvaNix;

namespace WELTEREN.Utility
{
    public partial class formChangeUserPassword : Form
    {
        #region Private Member Variable
        /// <summary>
        /// Caption for the validation and result message boxes in btnSave_Click.
        /// </summary>
        private const string _dlgName = "Password";
        /// <summary>
        /// DSN used after a successful change to reconnect and store the new password's hash and
        /// encrypted form.
        /// </summary>
        private string _DSN = "";
        private string _userName = "";
        /// <summary>
        /// Set from the new-password box on each Save click; UpdateCredentials reads it, so it must
        /// be set before that call.
        /// </summary>
        private string _newPassword = "";
        private string _serverName = "";
        /** Given to user when the new password doesn't meet complexity require */
        private string _complexity = "The password you have entered does not meet the length, complexity, " +
                                      "or history requirements as defined in your group security policy. If " +
                                      "this problem persists, please contact your network administrator for " +
                                      "guidelines on creating your password. " + Environment.NewLine +
                                      Environment.NewLine + "\t\t\tThank you.";

        /** Given to user when a user tries to change the password before the allowed time */
        private string _recent = "The password for the user is too recent to change.";

        /** Given to user when login fail */
        private string _loginFailed = "Login attempt failed. Please try again, or contact your network administrator for assistance.";

        /** Given to user when don't know what is the issue */
        private string _unknown = "An unknown error has occured. If the problem persists please contact support.";

        /** To write change password log into Windows Event Log */
        private WindowsEventLogger _logger = new WindowsEventLogger();
        #endregion

        #region Constructors
        /// <summary>
        /// The server name is used for the password change itself and the DSN for the follow-up
        /// update. The user name box is filled in but disabled, so only the three password boxes
        /// take input.
        /// </summary>
        public formChangeUserPassword(string strServerName, string strDSN, string strUser, string strMessage)
        {
            InitializeComponent();

            _serverName = strServerName;
            _DSN = strDSN;
            SetUserName(strUser);
            SetMessage(strMessage);

            this.Focus();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Validate user input and call change password stored to change password
        /// </summary>
        /// <param name="sender">Form's controller - btnSave</param>
        /// <param name="e">event's arguments</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string strConfirm = txtConfirmPass.Text;
            string strCurrent = txtCurrentPass.Text;
            _newPassword = txtNewPass.Text;

            // Checks run in this order and stop at the first failure: mismatch, then empty fields,
            // then quotes. Two empty new-password boxes pass the mismatch check and are caught by
            // the empty check.
            if (_newPassword != strConfirm)
            {
                MessageBox.Show(this, "New password and confirmation password do not match.", _dlgName);
                return;
            }

            if (String.IsNullOrEmpty(_newPassword) || String.IsNullOrEmpty(strCurrent))
            {
                MessageBox.Show(this, "One or more fields are empty.", _dlgName);
                return;
            }

            // Only the new password is checked for single quotes; the current one may contain
            // them.
            if (_newPassword.Contains("'"))
            {
                MessageBox.Show(this, "Invalid password. Please do not use single quotes (') in your password.", _dlgName);
                return;
            }

            // Double quotes are not accepted in either password.
            if (_newPassword.Contains("\"") || strCurrent.Contains("\""))
            {
                MessageBox.Show(this, "Invalid password. Please do not use double quotes (\") in your password.", _dlgName);
                return;
            }

            // The login and current password go into a connection string, and the server sets the
            // new password for that login. Any error text is kept for the checks below.
            string outputLine = null;
            try
            {
                // SqlConnection.ChangePassword connects with this SQL Server login and current
                // password and sets the new one. It throws with the server's message when the
                // login fails or the policy rejects the password.
                SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
                csb.DataSource = _serverName;
                csb.UserID = _userName;
                csb.Password = strCurrent;
                SqlConnection.ChangePassword(csb.ConnectionString, _newPassword);
            }
            catch (Exception ex)
            {
                outputLine = ex.Message;
            }

            // Success is inferred only from no error text being returned.
            if (String.IsNullOrEmpty(outputLine))
            {
                // UpdateCredentials runs only after the server has accepted the change, because it
                // connects with the new password.
                MessageBox.Show("Your password has been changed.", _dlgName);
                UpdateCredentials();
                // Setting DialogResult to OK lets the caller of ShowDialog tell a completed change
                // from a cancel.
                DialogResult = DialogResult.OK;
                Close();
            }
            else // something wrong with change password sql command
            {
                // Known server messages are matched by substring and replaced with friendlier
                // text; the form stays open so the user can try again.
                if (outputLine.Contains("The password does not meet Windows policy requirements") ||
                    outputLine.Contains("The password cannot be used at this time"))
                {
                    MessageBox.Show(this, _complexity, _dlgName);
                }
                else if (outputLine.Contains("Login failed for user '"))
                {
                    MessageBox.Show(this, _loginFailed, _dlgName);
                }
                else if (outputLine.Contains("The password for the user is too recent to change."))
                {
                    MessageBox.Show(this, _recent, _dlgName);
                }
                else
                {
                    // Only unmatched errors are written to the Windows event log with the raw
                    // message, and the user sees the generic text.
                    _logger.LogEvent("WinPrism/POS", "Password Change Error: " + outputLine);
                    MessageBox.Show(this, _unknown, _dlgName);
                }
            }
        }

        /// <summary>
        /// To encrypt the new password and save it back to DB.
        /// </summary>
        private void UpdateCredentials()
        {
            // Any exception here is logged to the event log rather than shown, and the server-side
            // password change made earlier stays in place.
            try
            {
                // reflect new password in db
                string strConn = GlobalFunctions.CreateConnectionFromDSN(_DSN, _userName, _newPassword);
                string strCryptKey = "";
                using (SqlConnection conn = new SqlConnection(strConn))
                {
                    conn.Open();

                    int nPauseAfter;
                    // If the parameter is not a number, TryParse leaves 0, so only a value of
                    // exactly -1 stops the update here.
                    int.TryParse(GlobalFunctions.GetLockingParam(conn, 0, 83,
                                            12026), out nPauseAfter);
                    if (nPauseAfter == -1)
                    {
                        MessageBox.Show("Error Reading Old Password", "Password Change", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    int nSeed = GlobalFunctions.GetSeedB(conn);
                    if (nSeed == -1)
                    {
                        MessageBox.Show("Error Reading Old Password", "Password Change", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The stored encryption key is itself encrypted. An empty value stops the
                    // update with the same message as the other read failures.
                    strCryptKey = GlobalFunctions.GetLockingParam(conn,0, 2563, 12026);
                    if (String.IsNullOrEmpty(strCryptKey))
                    {
                        MessageBox.Show("Error Reading Old Password", "Password Change", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    AESRijndael aesr = new AESRijndael();
                    Decryptor63Wrapper decryptor = new Decryptor63Wrapper();
                    // Two AES passes run here. First, a key generated from the parsed parameter
                    // and the seed, with the salt from a system parameter, decrypts the stored
                    // key. Then that decrypted key, with the salt cleared, encrypts the new
                    // password. Init is called after each change of passphrase and salt, before
                    // the next Decrypt or Encrypt.
                    string decryptorKey = decryptor.GenerateDecryptor(nPauseAfter, nSeed, 1);
                    string strSalt = GlobalFunctions.GetSystemParameter(conn, 2505, 0);
                    aesr.PassPhrase = decryptorKey;
                    aesr.SaltValue = strSalt;
                    aesr.PCI = true;
                    aesr.Init();
                    strCryptKey = aesr.Decrypt(strCryptKey);
                    aesr.PassPhrase = strCryptKey;
                    aesr.SaltValue = "";
                    aesr.Init();

                    StringHash hash = new StringHash();
                    // Both a hash and a reversible encrypted copy of the new password go to the
                    // stored procedure as parameters, with null values replaced by empty strings.
                    string sha256Salted = hash.ComputeHash(_newPassword);

                    string strCryptPass = aesr.Encrypt(_newPassword);
                    string strSqlInfo = "exec prism.dbo.SP_UpdateInfo @userName, @hash, @cryptPass";
                    using (SqlCommand cmd = new SqlCommand(strSqlInfo, conn))
                    {
                        cmd.Parameters.AddWithValue("@userName", (object)_userName ?? "");
                        cmd.Parameters.AddWithValue("@hash", (object)sha256Salted ?? "");
                        cmd.Parameters.AddWithValue("@cryptPass", (object)strCryptPass ?? "");
                        cmd.ExecuteNonQuery();
                    }

                }
            }
            catch (Exception ex)
            {
                _logger.LogEvent("WinPrism/POS", "Password Change Error-Update: " + ex.Message);
            }
        }

        /// <summary>
        /// Checks whether the confirmation password holds an upper case letter,
        /// a lower case letter and a digit or special character.
        /// </summary>
        /// <returns>1 when all are present, otherwise 0</returns>
        private int CheckComplexity()
        {
            int bUpper = 0;
            int bLower = 0;
            int bSpecial = 0;

            // Scans the confirmation box, not the new-password box. The range '!' to '@' covers
            // digits and ASCII punctuation such as '#' or '?', but not '_' or '~'. For example,
            // "Abc1" sets all three flags and returns 1, while "Abcd" has no digit or symbol and
            // returns 0.
            for (int i = 0; i < txtConfirmPass.Text.Length; i++)
            {
                char ch = txtConfirmPass.Text[i];
                if (ch >= '!' && ch <= '@')
                {
                    bSpecial = 1;
                }
                if (ch >= 'A' && ch <= 'Z')
                {
                    bUpper = 1;
                }
                if (ch >= 'a' && ch <= 'z')
                {
                    bLower = 1;
                }
            }
            if ((bSpecial & bUpper & bLower) == 1)
            {
                return 1;
            }
            return 0;
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes with Cancel so the caller sees that no change was made.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Keeps the login used for both the change and the follow-up update, and shows it in the
        /// disabled box.
        /// </summary>
        public void SetUserName(string strUserName)
        {
            _userName = strUserName;
            this.txtUser.Text = _userName;
        }

        public void SetMessage(string strMessage)
        {
            this.lblMessage.Text = strMessage;
        }


        /// <summary>
        /// Selecting all text on entry lets the user retype a password without clearing it first.
        /// </summary>
        private void txtConfirmPass_Enter(object sender, EventArgs e)
        {
            txtConfirmPass.SelectAll();
        }

        private void txtNewPass_Enter(object sender, EventArgs e)
        {
            txtNewPass.SelectAll();
        }

        private void txtCurrentPass_Enter(object sender, EventArgs e)
        {
            txtCurrentPass.SelectAll();
        }
        #endregion
    }
}
