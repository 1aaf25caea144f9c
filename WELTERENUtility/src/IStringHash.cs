/*
 * Declares a late-bound COM contract for string hashing. Hashes go out as strings, and VerifyHash
 * takes plain text with a stored hash string.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;


namespace WELTEREN.Utility
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("DF6519D0-4039-4fe5-ACDE-1ECC3AAE81CB")]
    public interface IStringHash
    {
        [DispId(1)]
        string ComputeHash(string strPlainText);

        [DispId(2)]
        bool VerifyHash(string strPlainText, string strHashValue);

        /// <summary>
        /// SetHashSHA256 and UseStaticSalt return nothing and take no text. They can only change
        /// how later ComputeHash and VerifyHash calls behave, so they are called first.
        /// </summary>
        [DispId(3)]
        void SetHashSHA256();

        [DispId(4)]
        void UseStaticSalt(bool bVal);

        [DispId(5)]
        string HubComputeHashSHA256(string strPlainText);

    }
}
