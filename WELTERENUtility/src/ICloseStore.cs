/*
 * COM dispatch contract for closing a store from a DSN, credentials, POS id and POS open-history
 * id, reporting the outcome as a bool.
 */
using System;
using System.Runtime.InteropServices;
using WELTEREN.Utility;

namespace WELTEREN.Utility
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("74A98F75-1FA7-4C7F-BDBB-9D4A652C986C")]
    public interface ICloseStore
    {
        [DispId(1)]
        bool CloseStore(string dsn, string user, string password, int nPosId, int nPosOpenHistId);
    }
}
