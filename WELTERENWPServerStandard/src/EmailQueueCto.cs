/*
 * Builds a CTO-type queued email from the first matching row of EmailQueueCtoGmSkuRequest_vw,
 * keyed by the queue row's Id. The view supplies the server, subject, body and addresses. When no
 * row matches, Server stays null, and the base class deletes the queue row without sending.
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
    internal class EmailQueueCto : EmailQueue
    {
        private int _sku { get; set; }

        protected override int QType
        {
            get { return (int)UGlobals.WpServerEmailQueueTypes.Cto; }
        }

        protected override void Fill(string connection, int id, int qid)
        {
            using (SqlConnection conn = new SqlConnection(connection))
            {
                conn.Open();
                // The queue Id is matched against CSRID, and top 1 keeps a single row even if
                // several match.
                string sql = string.Format("select top 1 * from EmailQueueCtoGmSkuRequest_vw where CSRID = {0}", id);
                IEnumerable<IDataRecord> dr = GlobalFunctions.RetrieveQuery(conn, sql);

                var gm =
                    (from b in dr
                     select new { Body = b["Body"].ToString(),
                                  Subject = b["Subject"].ToString(),
                                  EmailServer = b["EmailServer"].ToString(),
                                  FromAddress = b["FromAddress"].ToString(),
                                  FromName = b["FromName"].ToString(),
                                  SKU = b["SKU"],
                                  ToAddress = b["ToAddress"].ToString()})
                    .FirstOrDefault();

                if (gm != null)
                {
                    this.Server = gm.EmailServer;
                    this.Subject = gm.Subject;
                    this.Body = gm.Body;

                    try
                    {
                        this.FromAddress = new MailAddress(gm.FromAddress, gm.FromName);
                        // The recipient address also serves as its own display name.
                        this.ToAddress = new List<MailAddress>() { new MailAddress(gm.ToAddress, gm.ToAddress) };
                    }
                    catch (Exception e)
                    {
                        // If MailAddress rejects an address, the queue row is deleted before the
                        // new exception is thrown, so the entry is not retried on the next run.
                        // The message includes the store name and the SKU value.
                        DeleteEmailQRow(connection, qid);
                        throw new Exception("Error creating GM Sku Request email for store : " + gm.FromName + ", Name: " + gm.SKU + ", Error: " + e.Message);
                    }
                }
            }
        }
    }
}
