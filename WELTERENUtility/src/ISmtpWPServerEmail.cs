/*
 * Extends the email contract with one extra call that supplies a user, a password, a message
 * prefix and an int module id.
 */
using System;
using System.Net.Mail;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.Guid("CBB9FF49-412B-D5F7-67AC-96AD3140F315"), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISmtpWPServerEmail : ISmtpEmail
    {
        /// <summary>
        /// This DispId 1 belongs to this interface, while ISmtpEmail gives its own DispId 1 to
        /// AddRecipients.
        /// </summary>
        [DispId(1)]
        void AddLogginInfo(string user, string password, string msgPrefix, int moduleID);

    }
}
