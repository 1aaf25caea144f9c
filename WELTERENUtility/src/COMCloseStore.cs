/*
 * Gives COM callers a way to close a store: each CloseStore call builds a new PosCloseStore and
 * passes the DSN, credentials and both ids straight to its Close method, returning that result
 * unchanged.
 */
using System;
using SelvaNix;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.Utility.CloseStore")]
    [ComVisible(true)]
    [Guid("61F1297F-D595-43A7-9B4B-68FC839CEDD6")]
    public class COMCloseStore : ICloseStore
    {
        public bool CloseStore(string dsn, string user, string password, int nPosId, int nPosOpenHistId)
        {
            PosCloseStore pc = new PosCloseStore();
            return pc.Close(dsn, user, password, nPosId, nPosOpenHistId);
        }
    }
}
