/*
 * Exposes URL encoding and decoding to COM callers by passing text straight to
 * HttpUtility.UrlEncode and UrlDecode; for example, a space is encoded as a plus sign.
 */
using System;
using System.Web;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [Guid("8A2F515C-F1CC-4235-BA08-3FAAA3EDBD5C")]
    [ProgId("WELTEREN.Utility.URLEncode")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class COMURLEncode : IURLEncode
    {
        public string Encode(string strText)
        {
            return HttpUtility.UrlEncode(strText);
        }

        public string Decode(string strText)
        {
            return HttpUtility.UrlDecode(strText);
        }
    }
}
