/*
 * Exposes a change-password dialog to COM IDispatch clients. Init takes server, DSN, user and
 * message text, Show returns a uint, and CleanUp is a separate member.
 */
using System;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("A01CD469-02E4-426A-A89D-A4ADEC39C614")]
    public interface IChangeUserPassword
    {
        [DispId(1)]
        void Init(string strServerName, string strDSN, string strUser, string strMessage);

        [DispId(2)]
        uint Show();

        [DispId(3)]
        void CleanUp();
    }
}
