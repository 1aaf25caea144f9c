/*
 * Builds an order-tracking email by calling three stored procedures keyed by the transaction id.
 * One returns the names, addresses and server, one the subject, and one the body. All three share
 * a command and a connection. Any failure while reading deletes the queue row before throwing, so
 * the entry is not retried.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using SelvaNix;


namespace WELTEREN.WPServer.Standard
{
    internal class EmailQueueTrackingNumber : EmailQueue
    {
        private int _sku { get; set; }

        protected override int QType
        {
            get { return (int)UGlobals.WpServerEmailQueueTypes.TrackingNumber; }
        }

        protected override void Fill(string connection, int id, int qid)
        {
            using (SqlConnection conn = new SqlConnection(connection))
            {
                conn.Open();

                // One command is reused for all three procedures; only CommandText changes between
                // calls.
                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;
                comm.CommandType = CommandType.StoredProcedure;

                SqlDataReader dr;
                string CustName = "";
                string CustAddress = "";
                string FromAddress = "";
                string FromName = "";
                try
                {
                    comm.CommandText = "dbo.CreateTrackingEmailToFromAddress";
                    {
                        // The parameter is added only on the first use and its value reassigned
                        // each time, so it is never added twice when CommandText changes.
                        if (comm.Parameters.Count == 0) comm.Parameters.Add("@TransactionID", SqlDbType.Int);
                        comm.Parameters["@TransactionID"].Value = id;
                    }
                    dr = comm.ExecuteReader();
                    // Only the first row is read. If none comes back, GetString throws, and the
                    // catch below deletes the queue row. Columns 0 to 4 are customer name,
                    // customer address, server, store address and store name.
                    dr.Read();
                    CustName = dr.GetString(0);
                    CustAddress = dr.GetString(1);
                    this.Server = dr.GetString(2);
                    FromAddress = dr.GetString(3);
                    FromName = dr.GetString(4); 

                    // Each reader is closed before the next ExecuteReader, because the shared
                    // connection holds one open reader at a time.
                    dr.Close();

                    comm.CommandText = "dbo.CreateTrackingEmailSubject";
                    {
                        if (comm.Parameters.Count == 0) comm.Parameters.Add("@TransactionID", SqlDbType.Int);
                        comm.Parameters["@TransactionID"].Value = id;
                    }
                    dr = comm.ExecuteReader();
                    dr.Read();
                    this.Subject = dr.GetString(0);
                    dr.Close();


                    comm.CommandText = "dbo.CreateTrackingEmailMessage";
                    {
                        if (comm.Parameters.Count == 0) comm.Parameters.Add("@TransactionID", SqlDbType.Int);
                        comm.Parameters["@TransactionID"].Value = id;
                    }
                    dr = comm.ExecuteReader();
                    this.Body = "";
                    // The body is column 0 concatenated across all rows; for example, rows "Hello
                    // " and "Order 7" give "Hello Order 7".
                    while(dr.Read())
                    {
                         this.Body += dr.GetString(0);
                    }
                    dr.Close();

                }
                catch (Exception e)
                {
                    DeleteEmailQRow(connection, qid);
                    throw new Exception("Error Extracting Data to build Tracking email for store : " + FromName + ", Customer: " + CustName + ", Error: " + e.Message);
                }
                
                 
                // Addresses are built only when both customer name and address came back
                // non-empty; otherwise they keep the null set in SendEmails.
                if(CustName != "" && CustAddress != "")
                {
                    try
                    {
                        this.FromAddress = new MailAddress(FromAddress, FromName);
                        this.ToAddress = new List<MailAddress>() { new MailAddress(CustAddress, CustName) };
                    }
                    catch (Exception e)
                    {
                        // An address that MailAddress rejects also deletes the queue row before
                        // the rethrow.
                        DeleteEmailQRow(connection, qid);
                        throw new Exception("Error creating Order Tracking email for store : " + this.FromAddress + ", Customer: " + this.ToAddress + ", Error: " + e.Message);
                    }
                }
            }
        }

    }
}
