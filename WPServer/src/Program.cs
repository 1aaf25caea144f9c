using System;
using System.Threading;

namespace WELTEREN.WPServer
{
    /// <summary>
    /// Runs the WPServer service in the foreground until the process is stopped (Ctrl+C).
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            var host = new Host();
            if (!host.Start(Host.Port))
                return 1;
            Thread.Sleep(Timeout.Infinite);
            GC.KeepAlive(host);
            return 0;
        }
    }
}
