/*
 * Base class for database-driven email queues. Each subclass names a queue type and fills in one
 * message per queued row, while this class reads the queue, throttles, sends and deletes.
 * SendEmails selects every EmailQueue row of the subclass's type and clears per-message state. It
 * then calls Fill, sends through SmtpEmailQueue when Fill set a server, and removes the row. Fill
 * and SendEmail communicate only through the protected properties, so Fill must set Server,
 * FromAddress and ToAddress for a message to go out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using SelvaNix;

using WELTEREN.WPServer.Common;

namespace WELTEREN.WPServer.Standard
{
    internal abstract class EmailQueue
    {
        public ServerLog Log { get; set; }

        /// <summary>
        /// Selects which EmailQueueTypeId rows this queue handles.
        /// </summary>
        protected abstract int QType { get; }

        protected string Server { get; set; }

        protected string ServerUser { get; set; }

        protected string ServerPassword { get; set; }

        protected string Body { get; set; }
      
        protected string Subject { get; set; }

        protected string Attachment{ get; set; }

        protected MailAddress FromAddress { get; set; }

        protected IEnumerable<MailAddress> ToAddress { get; set; }

        protected IEnumerable<MailAddress> CcAddress { get; set; }

        /// <summary>
        /// Subclasses may override these getters to shape content; SendEmail reads through them
        /// rather than through the properties directly.
        /// </summary>
        protected virtual string GetBody()
        {
            return Body;
        }

        protected virtual string GetSubject()
        {
            return Subject;
        }

        protected virtual string GetAttachment()
        {
            return Attachment;
        }

        public bool SendEmails(string sqlConnection, int delaySec, int batchQty)
        {
            int count = 0;
            bool allSent = true;
            StringBuilder sql = new StringBuilder();

            sql.AppendFormat("select Id, EmailQueueId from EmailQueue where EmailQueueTypeId = {0}", QType);

            using (SqlConnection conn = new SqlConnection(sqlConnection))
            {
                conn.Open();

                IEnumerable<IDataRecord> ids =  GlobalFunctions.RetrieveQuery(conn, sql.ToString());

                var queuedRows =
                    from b in ids
                    select new { Id = Convert.ToInt32(b["Id"]), QId = Convert.ToInt32(b["EmailQueueId"]) };

                foreach (var vals in queuedRows)
                {
                    // Throttling example: with batchQty 3 and delaySec 2, rows 1 to 3 go straight
                    // out. The fourth raises count to 4, sleeps two seconds and restarts the count
                    // at 1, so the next pause comes before row 7.
                    if ((++count) > batchQty)
                    {
                        System.Threading.Thread.Sleep(delaySec * 1000);
                        count = 1;
                    }

                    try
                    {
                        // State from the previous row is cleared so that a Fill which finds no
                        // data leaves Server empty instead of resending the last message.
                        this.Server = null;
                        this.ServerUser = null;
                        this.ServerPassword = null;
                        this.Subject = null;
                        this.Body = null;
                        this.FromAddress = null;
                        this.ToAddress = null;

                        this.Fill(sqlConnection, vals.Id, vals.QId);

                        // An empty server means Fill found nothing to send; the row is still
                        // deleted below.
                        if (! string.IsNullOrEmpty(this.Server))
                        {
                            SendEmail(sqlConnection, vals.QId);
                        }

                        // Deletion happens only when Fill and SendEmail did not throw. A failed
                        // row stays in the queue unless the subclass deleted it itself.
                        DeleteEmailQRow(sqlConnection, vals.QId);
                    }
                    catch (Exception e)
                    {
                        // A failing row is logged and skipped so the remaining rows still get
                        // processed, and the method then reports false.
                        Log.WriteLog(e);
                        allSent = false;
                    }
                }
            }

            return allSent;
        }

        protected void AddCc(SmtpEmailQueue email)
        {
            if (CcAddress == null)
                return;

            foreach(MailAddress ma in CcAddress)
            {
                email.AddCC(ma.Address, ma.DisplayName);
            }
        }

        protected void AddRecipients(SmtpEmailQueue email)
        {
            foreach (MailAddress ma in ToAddress)
            {
                email.AddRecipients(ma.Address, ma.DisplayName);
            }
        }

        protected void AddFromAddress(SmtpEmailQueue email)
        {
            email.AddFromAddress(FromAddress.Address, FromAddress.DisplayName);
        }

        protected abstract void Fill(string sqlConnection, int id, int qid);

        protected virtual void SendEmail(string sqlConnection, int qid)
        {
            SmtpEmailQueue email = new SmtpEmailQueue() { Connection = sqlConnection };

            string attachment = GetAttachment();

            if (! string.IsNullOrEmpty(attachment))
            {
                email.AddAttachment(GetAttachment());
            }

            email.AddSubject(GetSubject());
            AddCc(email);
            AddRecipients(email);
            AddFromAddress(email);
            email.AddBody(GetBody());
           
            // A false return from Send becomes an exception naming the first recipient. SendEmails
            // logs it and leaves the queue row in place.
            if (email.Send(Server, ServerUser, ServerPassword, false) == false)
            {
                throw new Exception("Failure sending email:  " + ToAddress.First<MailAddress>());
            }
        }

        protected virtual void DeleteEmailQRow(string sqlConnection, int qId)
        {
            using (SqlConnection conn = new SqlConnection(sqlConnection))
            {
                conn.Open();

                // Uses its own connection, so subclasses can call it from Fill while Fill's
                // connection is still open.
                SqlCommand comm = new SqlCommand(string.Format("delete from EmailQueue where EmailQueueId = {0}", qId), conn);
                comm.ExecuteNonQuery();
            }
        }
    }
}
