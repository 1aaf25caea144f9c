/*
 * Declares a late-bound COM interface of three parameterless methods, each returning a string
 * about the local machine or its current user.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Management;

namespace WELTEREN.Utility
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("AEC24992-DB96-4bd7-A419-B2B10236C707")]
    public interface IGetInfo
    {
        [DispId(1)]
        string GetMacAddress();

        [DispId(2)]
        string GetMachineName();


        [DispId(3)]
        string GetMachineUserName();
    }
}
