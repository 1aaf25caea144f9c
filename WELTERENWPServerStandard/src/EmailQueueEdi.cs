/*
 * Builds an EDI-type queued email from EmailQueueEdi_vw, keyed by EHID, sending from the store
 * address to the customer. Its delete step also clears the header and body rows linked to the
 * queue entry before removing the entry itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Data;
using System.Data.SqlClient;

using SelvaNix;


namespace WELTEREN.WPServer.Standard
{
    internal class EmailQueueEdi : EmailQueue
    {
        protected override int QType
        {
            get { return (int)UGlobals.WpServerEmailQueueTypes.Edi; }
        }

        protected override void Fill(string connection, int id, int qid)
        {
            using (SqlConnection conn = new SqlConnection(connection))
            {
                conn.Open();

                // There is no top 1 here; FirstOrDefault takes the first returned row.
                string sql = string.Format("select * from EmailQueueEdi_vw where EHID = {0}", id);
                IEnumerable<IDataRecord> dr = GlobalFunctions.RetrieveQuery(conn, sql);

                var res =
                    (from b in dr
                     select new
                     {
                         Body = b["Body"].ToString(),
                         Subject = b["Subject"].ToString(),
                         EmailServer = b["EmailServer"].ToString(),
                         FromAddress = b["FromAddress"].ToString(),
                         FromName = b["FromName"].ToString(),
                         CustName = b["CustName"].ToString(),
                         CustEmail = b["CustEmail"].ToString()
                     }).FirstOrDefault();

                if (res != null)
                {
                    this.Server = res.EmailServer;
                    this.Subject = res.Subject;
                    this.Body = res.Body;

                    // A blank store address throws before any MailAddress is built. The row is not
                    // deleted here, so it stays queued and fails again on each run until the data
                    // changes.
                    if (res.FromAddress.Length == 0)
                    {
                        throw new Exception("Store Information has a blank email address for store:  " + res.FromName);
                    }

                    FromAddress = new MailAddress(res.FromAddress, res.FromName);
                    // If the customer address is invalid, MailAddress throws. SendEmails logs that
                    // exception and leaves the row queued.
                    ToAddress = new List<MailAddress>() { new MailAddress(res.CustEmail, res.CustName) };
                }
            }
        }

        protected override void DeleteEmailQRow(string sqlConnection, int qId)
        {
            using (SqlConnection conn = new SqlConnection(sqlConnection))
            {
                conn.Open();

                // The header and body deletes find their EHID through the EmailQueue row, so they
                // must run before that row is removed. Reversing the order would leave the
                // subqueries matching nothing.
                SqlCommand comm = new SqlCommand(string.Format("delete from XDoc_Email_Header where EHID = (select ID from EmailQueue where EmailQueueId = {0})", qId), conn);
                comm.ExecuteNonQuery();
                comm = new SqlCommand(string.Format("delete from XDoc_Email_Body where EHID = (select ID from EmailQueue where EmailQueueId = {0})", qId), conn);
                comm.ExecuteNonQuery();
                comm = new SqlCommand(string.Format("delete from EmailQueue where EmailQueueId = {0}", qId), conn);
                comm.ExecuteNonQuery();
            }
        }
    }
}
