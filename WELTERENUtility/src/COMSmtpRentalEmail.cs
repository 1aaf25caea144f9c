/** 
 * email wrapper for returning rented book
 */
using System;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("62F87592-9B68-440d-A6A0-7002B9168407")]
    [ProgId("WELTEREN.Utility.SMTPRentalEmail")]
    public class COMSmtpRentalEmail : COMSmtpEmail, ISmtpRentalEmail
    {
        #region Private Member Variables
        /// <summary>
        /// user name parameter for connect SqlServer database
        /// </summary>
        private string _user;

        /// <summary>
        /// password parameter for connect SqlServer database
        /// </summary>
        private string _password;

        /// <summary>
        /// ISBN number for rent book
        /// </summary>
        private string _isbn;

        /// <summary>
        /// the customer Id who own this book
        /// </summary>
        private int _nCustomerId;
        #endregion

        #region Methods
        /// <summary>
        /// Must be called before sending, since Log connects with these credentials against the
        /// fixed "Winprism" DSN.
        /// </summary>
        public void AddLogginInfo(string user, string password, string isbn, int nCustomerId)
        {
            _user = user;
            _password = password;
            _isbn = isbn;
            _nCustomerId = nCustomerId;
        }

        /// <summary>
        /// Each entry opens its own connection. Every exception is swallowed, so a logging failure
        /// never reaches the mail code. Only the first To address is recorded.
        /// </summary>
        protected override void Log(string msg, bool bError)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(
                SelvaNix.GlobalFunctions.CreateConnectionFromDSN("Winprism", _user, _password)))
                {
                    conn.Open();
                    string to = "";
                    if (MailMsg.To.Count > 0)
                    {
                        to = MailMsg.To[0].Address;
                    }

                    // build up the logging message
                    string strInfo =
                        "insert into RentalProcessLog (Email, ISBN, CustomerId, Text, Error) " +
                        "values(@email, @isbn, @customerId, @text, @error)";
                    SqlCommand comm = new SqlCommand(strInfo, conn);
                    comm.Parameters.AddWithValue("@email", (object)to ?? "");
                    comm.Parameters.AddWithValue("@isbn", (object)_isbn ?? "");
                    comm.Parameters.AddWithValue("@customerId", _nCustomerId);
                    comm.Parameters.AddWithValue("@text", (object)msg ?? "");
                    // The flag is stored as the text "True" or "False".
                    comm.Parameters.AddWithValue("@error", bError.ToString());
                    comm.ExecuteNonQuery();
                }
            }
            catch
            {
                // if any exception happen here , we ignore it.
            }
        }
        #endregion
    }
}
