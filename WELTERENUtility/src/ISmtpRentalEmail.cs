/*
 * Extends the email contract with one extra call that supplies a user, a password, an isbn string
 * and an int customer id.
 */
using System;
using System.Net.Mail;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.Guid("B276D085-0CCA-42cc-B8D0-45B24F89B803"), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISmtpRentalEmail : ISmtpEmail
    {
        /// <summary>
        /// This DispId 1 belongs to this interface, while ISmtpEmail gives its own DispId 1 to
        /// AddRecipients.
        /// </summary>
        [DispId(1)]
        void AddLogginInfo(string user, string password, string isbn, int nCustomerId);

    }
}
