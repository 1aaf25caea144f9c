/*
 * Declares a late-bound COM contract for building and sending one email. The Add methods return
 * nothing, so they can only accumulate recipients, sender, subject, body, copies, attachments and
 * a receipt address on the implementing object. Send then delivers them.
 */
using System;
using System.Net.Mail;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [ComVisible(true), Guid("B428BCCD-7DF4-4a86-BDEC-96B2F60F31AF"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISmtpEmail
    {
        [DispId(1)]
        void AddRecipients(string strAddress, string strName);

        [DispId(2)]
        void AddFromAddress(string strAddress, string strName);

        [DispId(3)]
        void AddSubject(string strSubject);

        [DispId(4)]
        void AddBody(string strSubject);

        /// <summary>
        /// Server and credentials are supplied at send time rather than stored earlier. The bool
        /// result tells the caller whether sending succeeded, and bShowMsg is passed as a flag.
        /// </summary>
        [DispId(5)]
        bool Send(string strServer, string user, string pass, bool bShowMsg);

        [DispId(6)]
        void AddCC(string strAddress, string strName);

        [DispId(7)]
        void AddAttachment(string strFileName);

        [DispId(8)]
        void RequestReadReceipt(string strAddress);
    }
}
