/*
 * Exposes to COM IDispatch clients a call that links media to a catalog entry, identified by
 * catalog, product family and item ids. Connection details are given through a separate member.
 */
using System;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("18EF8A1E-CF6A-4d9f-9037-9AC10F1E6FEC")]
    public interface ICatalogMediaLinker
    {
        [DispId(1)]
        void LinkMedia(int nCatalogId, int nCatalogProductFamilyId, int nCatalogItemId);

        [DispId(2)]
        void SetConnection(string strDsn, string user, string password);
    }
}
