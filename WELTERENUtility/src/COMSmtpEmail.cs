/*
 * Assembles one email for COM callers: the Add methods and RequestReadReceipt fill a single
 * MailMessage held for the object's lifetime, and Send delivers it through a new SmtpClient. Send
 * reports success or failure as a bool instead of throwing, and reports through the virtual Log
 * and LogSentEmail hooks. It frees attachments only after a successful send. Recipients, CC,
 * subject and body stay on the message afterwards, so a second Send goes to the same recipients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Text;

namespace WELTEREN.Utility
{
    /// <summary>
    /// Summary description for COMSmtpEmail.
    /// </summary>
    /// <history>
    /// created - May 2012
    /// 
    /// </history>
    [ProgId("WELTEREN.Utility.SMTPEmail")]
    [Guid("702834E2-E7E3-4ee6-A6D9-E9ED9393CFA5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class COMSmtpEmail : ISmtpEmail
    {
        #region vars

        /// <summary>
        /// The _MSG
        /// </summary>
        private readonly MailMessage _msg = new MailMessage();

        /// <summary>
        /// Gets the mail MSG.
        /// </summary>
        /// <value>
        /// The mail MSG.
        /// </value>
        protected MailMessage MailMsg { get { return _msg; } }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="COMSmtpEmail"/> class.
        /// </summary>
        public COMSmtpEmail()
        {
        }

        #region ISmtpEmail Interface Implementation

        /// <summary>
        /// Adds the recipients.
        /// </summary>
        /// <param name="strAddress">The string address.</param>
        /// <param name="strName">Name of the string.</param>
        public void AddRecipients(string strAddress, string strName)
        {
            try
            {
                // A malformed address is logged and skipped instead of thrown; a blank name adds
                // the bare address.
                if (string.IsNullOrEmpty(strName)) { _msg.To.Add(strAddress); } else { _msg.To.Add(new MailAddress(strAddress, strName)); }
            }
            catch (Exception ex)
            {
                this.Log(string.Format(ex.Message + " ''{0}''", strAddress), true);
            }
        }

        /// <summary>
        /// Adds from address.
        /// </summary>
        /// <param name="strAddress">The string address.</param>
        /// <param name="strName">Name of the string.</param>
        public void AddFromAddress(string strAddress, string strName)
        {
            // Each call replaces the sender; unlike AddRecipients, an invalid address throws to
            // the caller.
            if (string.IsNullOrEmpty(strName)) { _msg.From = new MailAddress(strAddress); } else { _msg.From = new MailAddress(strAddress, strName); }
        }

        /// <summary>
        /// Adds the subject.
        /// </summary>
        /// <param name="strSubject">The string subject.</param>
        public void AddSubject(string strSubject)
        {
            _msg.Subject = strSubject;
        }

        /// <summary>
        /// Adds the body.
        /// </summary>
        /// <param name="strBody">The string body.</param>
        public void AddBody(string strBody)
        {
            _msg.Body = strBody;
        }

        /// <summary>
        /// Adds the cc.
        /// </summary>
        /// <param name="strAddress">The string address.</param>
        /// <param name="strName">Name of the string.</param>
        public void AddCC(string strAddress, string strName)
        {
            // Unlike AddRecipients, errors here are not caught and reach the caller.
            if (string.IsNullOrEmpty(strName)) { _msg.CC.Add(strAddress); } else { _msg.CC.Add(new MailAddress(strAddress, strName)); }
        }

        /// <summary>
        /// Adds the attachment.
        /// </summary>
        /// <param name="strFileName">Name of the string file.</param>
        public void AddAttachment(string strFileName)
        {
            // Blank names are ignored; an added attachment stays on the message until a successful
            // Send disposes and clears it.
            if (string.IsNullOrEmpty(strFileName)) { return; }

            var attachment = new Attachment(strFileName);
            _msg.Attachments.Add(attachment);

        }

        /// <summary>
        /// request read receipt.
        /// </summary>
        /// <param name="strAddress">The string address.</param>
        public void RequestReadReceipt(string strAddress)
        {
            // An empty address removes the read-receipt header and a non-empty one adds it.
            if (string.IsNullOrEmpty(strAddress)) { _msg.Headers.Remove("Disposition-Notification-To"); } else { _msg.Headers.Add("Disposition-Notification-To", strAddress); }
        }

        /// <summary>
        /// sends the email....
        /// </summary>
        /// <param name="strServer">The string server.</param>
        /// <param name="user">The user.</param>
        /// <param name="pass">The pass.</param>
        /// <param name="bShowMsg">if set to <c>true</c> [b show MSG].</param>
        /// <returns></returns>
        public bool Send(string strServer, string user, string pass, bool bShowMsg)
        {
            try
            {
                // A server written as host:port overrides the default port 25, so "host:587"
                // connects to host on 587; a non-numeric port throws into the catch and Send
                // returns false.
                int port = 25, pos = strServer.IndexOf(":");
                if (pos != -1)
                {
                    port = System.Convert.ToInt32(strServer.Substring(pos + 1));
                    strServer = strServer.Substring(0, pos);
                }

                // create new smtp client that can handle that and do it!
                SmtpClient smtpClient = new SmtpClient(strServer, port);

                // Credentials are set only when both user and password are non-empty.
                if (!String.IsNullOrEmpty(user) && !String.IsNullOrEmpty(pass))
                    smtpClient.Credentials = new NetworkCredential(user, pass);

                smtpClient.Send(_msg);

                // Runs only after a successful send; on failure the attachments remain, so a retry
                // resends them.
                foreach (var attachement in _msg.Attachments)
                {
                    attachement.Dispose();
                }
                _msg.Attachments.Clear();

            }
            catch (Exception ex)
            {
                // The error dialog is optional, but the Log hook always receives the message.
                if (bShowMsg)
                    System.Windows.Forms.MessageBox.Show(ex.Message, ex.Source, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                this.Log(ex.Message, true);
                return false;
            }

            // Reached only when the try block completed, so only successful sends are logged as
            // sent.
            this.LogSentEmail();

            return true;
        }

        /// <summary>
        /// Logs the specified error.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <param name="bError">if set to <c>true</c> [b error].</param>
        protected virtual void Log(string error, bool bError)
        {
        }

        /// <summary>
        /// Logs the sent email.
        /// </summary>
        protected virtual void LogSentEmail()
        {
            // Builds the log text from the To addresses only, joined with no separator.
            StringBuilder strto = new StringBuilder();
            foreach (var item in this.MailMsg.To) { strto.Append(item.Address); }
            this.Log(string.Format("Email sent to {0}", strto), false);
        }

        #endregion
    }
}
