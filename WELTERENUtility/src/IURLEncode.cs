/*
 * Declares a late-bound COM interface with two string-to-string methods, Encode and Decode, for
 * URL text.
 */
using System;
using System.Web;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("D0563E5B-55EB-4316-A7D4-99963CDB06EF")]
    public interface IURLEncode
    {
        [DispId(1)]
        string Encode(string strText);

        [DispId(2)]
        string Decode(string strText);
    }



}
