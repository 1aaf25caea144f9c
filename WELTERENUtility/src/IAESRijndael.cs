/*
 * Declares the late-bound COM contract through which IDispatch clients reach string, byte-array
 * and file encryption and decryption routines. Clients bind members by these DispId numbers and
 * the interface GUID, so neither may change once clients are built against them.
 */
using System;
using System.Runtime.InteropServices;
using WELTEREN.Utility;

namespace WELTEREN.Utility
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("F58E065A-94C8-494b-9E24-B8CB00D04A4B")]
    public interface IAESRijndael
    {
        [DispId(1)]
        string Encrypt(string strKey, string strInitVector, string strPlainText, bool PCI = false);

        /// <summary>
        /// Unlike Encrypt, which returns a string, this decrypt member returns an IntPtr to COM
        /// callers. DecryptWithInitSalt has the same return type.
        /// </summary>
        [DispId(2)]
        IntPtr Decrypt(string strKey, string strInitVector, string strCipherText, bool PCI = false);

        [DispId(3)]
        string HUBEncrypt(string strData, string strPassword);

        [DispId(4)]
        string HUBDecrypt(string strData, string strPassword);

        // Encrypt entire file.
        [DispId(5)]
        bool HUBEncryptFile(string strInFileName, string strOutFileName, string strPassword);

        // Decrypt entire file.
        [DispId(6)]
        bool HUBDecryptFile(string strInFileName, string strOutFileName, string strPassword);

        /// <summary>
        /// Callers that omit the optional arguments get PCI as false and strSalt as an empty
        /// string.
        /// </summary>
        [DispId(7)]
        string EncryptWithInitSalt(string strKey, string strPlainText, int nSalt, bool PCI = false, string strSalt = "");

        [DispId(8)]
        IntPtr DecryptWithInitSalt(string strKey, string strCipherText, int nSalt, bool PCI = false, string strSalt = "");

        [DispId(9)]
        byte[] ICVServerEncrypt(string strKey, string strIV, byte [] strPlainText, bool PCI = false);

        [DispId(10)]
        byte[] ICVServerDecrypt(string strKey, string strIV, byte [] CipherText, bool PCI = false);
    }
}
