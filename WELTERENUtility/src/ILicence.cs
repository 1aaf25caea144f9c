/*
 * Declares the late-bound COM contract for licence keys. ReadInKey stores nothing visible and
 * returns void, while GetDateCreated, GetIsKeyDateValid, GetNumberOfUsersAllowed and
 * GetProductsAsInt take no key. Those getters can therefore only report on a key the implementing
 * object already holds.
 */
using System;
using System.Runtime.InteropServices;
using System.Management;

namespace WELTEREN.Utility
{
    #region ILicence Interface
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("6AC338F6-6D10-4F26-9AF5-E49AAEE1C600")]
    public interface ILicence
    {
        [DispId(1)]
        string GetDateCreated();

        [DispId(2)]
        bool GetIsKeyDateValid();

        [DispId(3)]
        int GetNumberOfUsersAllowed();

        [DispId(4)]
        void ReadInKey(string inKey);

        /// <summary>
        /// IsMaskFlagSet takes the mask as a plain int, so callers can pass any combined bit value.
        /// </summary>
        [DispId(5)]
        bool IsMaskFlagSet(int mask);

        [DispId(6)]
        bool ValidateKey(string inKey);

        [DispId(7)]
        string ConvertMakeCnfToKey(string MakeCnfStr);

        [DispId(8)]
        int GetProductsAsInt();

    }
    #endregion
}
