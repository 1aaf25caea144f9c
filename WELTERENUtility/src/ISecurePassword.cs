/*
 * Declares a late-bound COM contract for a key-changing dialog. Init receives the database
 * connection details and options once, and the later calls take no connection arguments. Init must
 * therefore run before Show, GetNewKey, GetOldKey or Save can work on that data.
 */
using System;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("B4C35F15-E80E-4221-ACB7-67E0F49BAC93")]
    public interface ISecurePassword
    {
        [DispId(1)]
        void Init(string strServer, string strDatabase, bool bIntegratedSecurity, string strUser, string strPassword, int nSysParamId, bool bSaveDataOnOk);

        [DispId(2)]
        void SystemKeyDlg(bool bVal);

        /// <summary>
        /// Show returns a uint result code rather than a bool.
        /// </summary>
        [DispId(3)]
        uint Show();

        [DispId(4)]
        string GetNewKey();

        [DispId(5)]
        string GetOldKey();

        [DispId(6)]
        bool Save();

        [DispId(7)]
        void CleanUp();
    }
}
