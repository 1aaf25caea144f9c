/*
 * Adds database logging to COMSmtpEmail by overriding Log, which writes each message as a row
 * keyed by the first recipient address on the caller-set Connection. SmtpEmailQueue records every
 * message in EmailQueueLog. SmtpRentalEmailQueue records only errors in RentalProcessLog, together
 * with the ISBN and customer id set on it. Both skip logging when Connection is empty, and both
 * swallow any database exception so that it does not leave Log.
 */
using System.Data.SqlClient;
using WELTEREN.Utility;

namespace WELTEREN.WPServer.Standard
{
    internal class SmtpEmailQueue : COMSmtpEmail
    {
        public string Connection { get; set; }

        protected override void Log(string msg, bool bError)
        {
            // A null or empty Connection turns logging off, and no connection is attempted.
            if (string.IsNullOrEmpty(Connection))
                return;

            try
            {
                using (SqlConnection conn = new SqlConnection(Connection))
                {
                    conn.Open();

                    // With no recipients, the Email column receives an empty string.
                    string to = "";
                    if (MailMsg.To.Count > 0)
                        to = MailMsg.To[0].Address;
                    // The address and message pass through EscapeSql before being quoted into the
                    // text. The bool is formatted as True or False.
                    string sql = string.Format("insert into EmailQueueLog (Email, Text, IsError) values('{0}', '{1}', '{2}')", SelvaNix.GlobalFunctions.EscapeSql(to),
                        SelvaNix.GlobalFunctions.EscapeSql(msg), bError);
                    SqlCommand cmd = new SqlCommand(sql, conn);
                    cmd.ExecuteNonQuery();
                }
            }
            catch {}
        }
    }

    internal class SmtpRentalEmailQueue : SmtpEmailQueue
    {
        public string _isbn { get; set; }
        public int _nCustomerId { get; set; }

        protected override void Log(string msg, bool bError)
        {
            // Non-error messages return here before any connection is opened.
            if (string.IsNullOrEmpty(Connection) || bError == false)
                return;

            try
            {
                using (SqlConnection conn = new SqlConnection(Connection))
                {
                    conn.Open();

                    string to = "";
                    if (MailMsg.To.Count > 0)
                        to = MailMsg.To[0].Address;
                    // The numbers are formatted straight into the text. For example, customer 42
                    // with an error gives values(@Email, @ISBN, 42, @Text, 1, 1).
                    string sql = string.Format("insert into RentalProcessLog (Email, ISBN, CustomerId, Text, Error, RentalProcessTypeID) values(@Email, @ISBN, {0}, @Text, {1}, {2})",
                        _nCustomerId, bError == true ? 1 : 0, 1);
                    SqlCommand cmd = new SqlCommand(sql, conn);
                    // Nulls become empty strings, because a parameter whose value is null is not
                    // sent and the insert would then fail.
                    cmd.Parameters.AddWithValue("@Email", (object)to ?? "");
                    cmd.Parameters.AddWithValue("@ISBN", (object)_isbn ?? "");
                    cmd.Parameters.AddWithValue("@Text", (object)msg ?? "");
                    cmd.ExecuteNonQuery();
                }
            }
            catch { }
        }
    }
}
