using System.Runtime.InteropServices;

namespace WELTEREN.WPServer.Common
{
    /// <summary>
    /// What the WPServer host calls on a routing's server object, created by its ProgId: first
    /// Initialize with the routing id and the SqlClient connection string of the routing's
    /// database ("" or null: the WPServer DSN), then Activate (DISPID 2, no arguments) each time
    /// the routing is due. One object serves one routing.
    /// </summary>
    [ComVisible(true)]
    [Guid("073955BF-A4E0-4A3B-88F5-9777E98B448C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IServicePeriodic
    {
        [DispId(1)]
        void Initialize(int nRoutingId, string connection);

        [DispId(2)]
        void Activate();
    }
}
