/*
 * COM-visible record holding a user name, a password, an error flag and a token.
 */
using System;
using System.Runtime.InteropServices;

namespace WELTEREN.WPServer.Standard.TelrolixRental
{
    [ProgId("WELTEREN.Wpserver.AuthenticationData")]
    [Guid("91D5F477-7C79-4A0B-8BF5-F88A6802F33D"), ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class AuthenticationData : IAuthenticationData
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool HasError { get; set; }
        public string Token { get; set; }
    }
}
