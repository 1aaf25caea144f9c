/*
 * COM-visible record pairing an XRef with its return count.
 */
using System.Runtime.InteropServices;

namespace WELTEREN.WPServer.Standard.TelrolixRental
{
    [ProgId("WELTEREN.Wpserver.CentralReturnItem")]
    [Guid("6EC4B54A-600F-4464-8FA5-38148C166829"), ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class CentralReturnItem : ICentralReturnItem
    {
        public string XRef { get; set; }
        public int ReturnCount {get; set;}
    }
}
