/*
 * Builds rental-return emails to customers. Fill first loads the outgoing server's user name and
 * password from SystemParameters for the rental's location. It then reads the message text and
 * addresses from EmailQueueRental_vw. The customer id and ISBN found there are kept in fields and
 * passed both to SmtpRentalEmailQueue when sending and to RentalProcessLog when an error is
 * recorded. Unlike the base queue, the failure paths here delete the queue row before throwing, so
 * a bad rental email is not retried.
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
    internal class EmailQueueRental : EmailQueue
    {
        protected override int QType
        {
            get { return (int)UGlobals.WpServerEmailQueueTypes.Rental; }
        }

        /// <summary>
        /// Carried from Fill to SendEmail and LogError; the base class does not clear these between
        /// rows.
        /// </summary>
        private string _isbn { get; set; }

        private int _nCustomerId { get; set; }

        protected override void Fill(string connection, int id, int qid)
        {
            // first get user name and password for outgoing email server from system Params
            using (SqlConnection conn = new SqlConnection(connection))
            {
                conn.Open();
                // The location comes from the Rental_History row with this RentalHId, and only
                // parameter types 727 and 728 are read.
                string sqlParams = string.Format(@"select ParamType,ParamValue from SystemParameters where ParamType in (727,728) and LocationID = (select LocationID from Rental_History where RentalHId = {0})", id);
                SqlCommand dbCommand = new SqlCommand(sqlParams, conn);
                SqlDataReader dr;

                try
                {
                    dr = dbCommand.ExecuteReader();
                    while (dr.Read())
                    {
                        // Type 727 is the user name. Because the query admits only 727 and 728,
                        // every other row is 728, the password. If neither exists, both stay null
                        // from the reset in SendEmails.
                        if (dr[0].ToString() == "727")
                            this.ServerUser = dr[1].ToString();
                        else
                            this.ServerPassword = dr[1].ToString();
                    }
                    dr.Close();
       
                }
                catch (Exception e)
                {
                    // A failure here is logged to RentalProcessLog, the queue row is deleted, and
                    // a new exception is thrown for SendEmails to log.
                    LogError(connection, "Error: " + e.Message + " occurred while extracting user name and password from System Parameterrs ");
                    DeleteEmailQRow(connection, qid);
                    throw new Exception("Error: " + e.Message + " occurred extracting user name and password from System Parameterrs ");
                }


                string sql = string.Format("select top 1 * from EmailQueueRental_vw where RentalHId = {0}", id);
                IEnumerable<IDataRecord> dr2 = GlobalFunctions.RetrieveQuery(conn, sql);

                var rentalAcct =
                    (from b in dr2
                     select new
                     {
                         // Both addresses are trimmed, so an address made only of spaces counts as
                         // blank in the length checks below.
                         Body = b["Body"].ToString(), 
                         Subject = b["Subject"].ToString(),
                         CustEmail = b["CustEmail"].ToString().Trim(), 
                         CustName = b["CustName"].ToString(),
                         CustAccountNumber = b["AccountNumber"].ToString(),
                         EmailServer = b["EmailServer"].ToString(),
                         FromAddress = b["FromAddress"].ToString().Trim(),
                         FromName = b["FromName"].ToString(),
                         CustomerId = b["CustomerId"],
                         ISBN = b["ISBN"].ToString()
                     })
                     .FirstOrDefault();

                if (rentalAcct != null)
                {
                    this.Server = rentalAcct.EmailServer;
                    this.Subject = rentalAcct.Subject;
                    this.Body = rentalAcct.Body;
                    // The cast unboxes CustomerId, so the column must hold an int. This line sits
                    // outside the try below.
                    _nCustomerId = (int)rentalAcct.CustomerId;
                    _isbn = rentalAcct.ISBN;
                    try
                    {
                        // Checks run in order: store address present, customer address present,
                        // then customer address containing '@'. A throw from MailAddress is
                        // handled by the same catch.
                        if (rentalAcct.FromAddress.Length == 0)
                        {
                            throw new Exception("Store Information has a blank email address for store:  " + rentalAcct.FromName);
                        }

                        this.FromAddress = new MailAddress(rentalAcct.FromAddress, rentalAcct.FromName);


                        if (rentalAcct.CustEmail.Length == 0)
                        {
                            throw new Exception("Rental return has a blank email address for customer account:  " + rentalAcct.CustAccountNumber + ", Name: " + rentalAcct.CustName);
                        }

                        if (rentalAcct.CustEmail.IndexOf('@') == -1)
                        {
                            throw new Exception("Rental return has a badly formatted email address for customer account:  " + rentalAcct.CustAccountNumber + ", Name: " + rentalAcct.CustName);
                        }

                        this.ToAddress = new List<MailAddress>() { new MailAddress(rentalAcct.CustEmail, rentalAcct.CustName) };
                    }
                    catch (Exception e)
                    {
                        // Every address failure is recorded with the account number and name, the
                        // queue row is removed, and a new exception is raised for SendEmails to
                        // log.
                        LogError(connection, "Error creating email address for account: " + rentalAcct.CustAccountNumber + ", Name: " + rentalAcct.CustName + ", Error: " + e.Message);
                        DeleteEmailQRow(connection, qid);
                        throw new Exception("Error creating email address for account: " + rentalAcct.CustAccountNumber + ", Name: " + rentalAcct.CustName + ", Error: " + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the base SendEmail but uses SmtpRentalEmailQueue and hands it the ISBN and
        /// customer id captured by Fill.
        /// </summary>
        protected override void SendEmail(string sqlConnection, int qid)
        {
            SmtpRentalEmailQueue email = new SmtpRentalEmailQueue() { Connection = sqlConnection };

            string attachment = GetAttachment();

            if (!string.IsNullOrEmpty(attachment))
            {
                email.AddAttachment(GetAttachment());
            }

            email.AddSubject(GetSubject());
            AddCc(email);
            AddRecipients(email);
            AddFromAddress(email);
            email.AddBody(GetBody());
            email._isbn = _isbn;
            email._nCustomerId = _nCustomerId;

            if (email.Send(this.Server, this.ServerUser, this.ServerPassword, false) == false)
            {
                // Unlike the base class, a failed send deletes the queue row before throwing, so
                // it is not retried.
                DeleteEmailQRow(sqlConnection, qid);
                throw new Exception("Failure sending email:  " + ToAddress.First<MailAddress>());
            }
        }
        /// <summary>
        /// Writes an error entry to RentalProcessLog using the current row's customer id and ISBN.
        /// The ISBN and text go in as parameters, Email is stored as '0', and Error and
        /// RentalProcessTypeID are stored as 1.
        /// </summary>
        protected void LogError(string Connection, string ErrorMsg)
        {
            using (SqlConnection conn = new SqlConnection(Connection))
            {
                conn.Open();

                if (string.IsNullOrEmpty(Connection)) return;

                // Any insert failure is swallowed, so logging never replaces the exception the
                // caller is about to throw.
                try
                {
                    string sql = string.Format(@"insert into RentalProcessLog (Email, ISBN, CustomerId, Text, Error, RentalProcessTypeID) values('{0}', @Isbn, {1}, @Text, {2}, {3})", 0, _nCustomerId, 1, 1);
                    SqlCommand comm = new SqlCommand(sql, conn);
                    comm.Parameters.AddWithValue("@Isbn", _isbn ?? "");
                    comm.Parameters.AddWithValue("@Text", ErrorMsg ?? "");
                    comm.ExecuteNonQuery();
                }
                catch{}
            }
        }
    }
}
