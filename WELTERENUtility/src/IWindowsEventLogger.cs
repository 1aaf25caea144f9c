/*
 * Declares a late-bound COM interface whose one method writes a message under a given event source
 * name.
 */
using System;

using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [ComVisible(true), Guid("BEA0A860-F6AB-4350-BFFA-62C2012C65CC"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWindowsEventLogger
    {
        [DispId(1)]
        void LogEvent(string source, string message);
    }
}
