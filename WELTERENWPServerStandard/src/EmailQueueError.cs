/*
 * Builds an error-report email addressed to the routing administrator from EmailQueueError_vw. It
 * then stamps last_reported_error on the related Web_Routing row with the current time. Validation
 * failures throw without deleting the queue row, so such entries stay queued for later runs.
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
    internal class EmailQueueError : EmailQueue
    {
        protected override int QType
        {
            get { return (int)UGlobals.WpServerEmailQueueTypes.Error; }
        }

        protected override void Fill(string connection, int id, int qid)
        {
            using (SqlConnection conn = new SqlConnection(connection))
            {
                conn.Open();

                // The queue Id serves both as ErrorId here and as WebAlertEmailRoutingId in the
                // update below.
                string sql = string.Format("select top 1 * from EmailQueueError_vw where ErrorId = {0}", id);
                IEnumerable<IDataRecord> dr = GlobalFunctions.RetrieveQuery(conn, sql);

                var errs =
                    (from b in dr
                     select new
                     {
                         Body = b["Body"].ToString(),
                         Subject = b["Subject"].ToString(),
                         AdminEmail = b["AdminEmail"].ToString(),
                         AdminName = b["AdminName"].ToString(),
                         EmailServer = b["EmailServer"].ToString(),
                         FromAddress = b["FromAddress"].ToString(),
                         FromName = b["FromName"].ToString()
                     })
                     .FirstOrDefault();

                if (errs != null)
                {
                    this.Server = errs.EmailServer;
                    this.Subject = errs.Subject;
                    this.Body = errs.Body;

                    // Checks run in order: store address present, administrator address present,
                    // then administrator address containing '@'. The first failure throws and
                    // skips the timestamp update below.
                    if (errs.FromAddress.Length == 0)
                    {
                        throw new Exception("Store Information has a blank email address for store:  " + errs.FromName);
                    }

                    this.FromAddress = new MailAddress(errs.FromAddress, errs.FromName);

                    if (errs.AdminEmail.Length == 0)
                    {
                        throw new Exception("Error reporting contact administrator has a blank email address:  " + errs.AdminName);
                    }

                    if (errs.AdminEmail.IndexOf('@') == -1)
                    {
                        throw new Exception("Error reporting contact administrator has a badly formatted email address:  " + errs.AdminName);
                    }

                    // An address that contains '@' can still be rejected by MailAddress, which
                    // throws here with the same effect.
                    this.ToAddress = new List<MailAddress>() { new MailAddress(errs.AdminEmail, errs.AdminName) };
                }

                // The update runs whether or not the view returned a row, so last_reported_error
                // is refreshed even when nothing is sent. It reuses Fill's connection, which is
                // still open.
                string sqlString = string.Format("update wr set wr.last_reported_error = getdate() from Web_Routing wr  inner join WebAlertEmailRouting waer on waer.WebRoutingID = wr.routing_id  where WebAlertEmailRoutingId = {0}", id);

                SqlCommand delPost = new SqlCommand(sqlString, conn);
                delPost.ExecuteNonQuery();
            }
        }
    }
}
