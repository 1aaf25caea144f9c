/*
 * COM-visible result record holding a token, an error flag and the titles as a byte array.
 */
using System;
using System.Runtime.InteropServices;

namespace WELTEREN.WPServer.Standard.TelrolixRental
{
    [ProgId("WELTEREN.Wpserver.AllTitleData")]
    [Guid("BDAB4698-FDE7-4DC7-A728-622BD3DADC54"), ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class AllTitleData : IAllTitleData
    {
        public string Token { get; set; }

        public bool HasError { get; set; }

        public byte[] TitlesStream { get; set; }
    }
}
