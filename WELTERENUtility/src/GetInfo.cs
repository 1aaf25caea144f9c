/*
 * Reports this machine's identity (MAC address, machine name and domain user) to COM callers. On
 * systems that IsRemoteOS treats as remote, it first asks WTSWrappter for client names. A
 * non-empty answer replaces the local result: GetMacAddress returns the literal "Remote Desktop"
 * and GetMachineName returns those names.
 */
using System;
using System.Runtime.InteropServices;
using System.Management;

namespace WELTEREN.Utility
{
    [ComVisible(true), Guid("F0CFE145-DB18-4861-8399-D459372A11D7"), ClassInterface(ClassInterfaceType.None), ProgId("WELTERENUtility.GetInfo")]
    public class GetInfo : IGetInfo
    {
        public string GetMacAddress()
        {
            string MacAddress;

            // Inside a remote session, the text "Remote Desktop" is returned in place of an
            // address.
            if (IsRemoteOS())
            {
                MacAddress = WTSWrappter.GetAllAccountClientNames();
                if (!string.IsNullOrEmpty(MacAddress))
                    return "Remote Desktop";
            }

            // The MAC comes from WMI network adapter configuration instances, taken in enumeration
            // order.
            ManagementClass mmclass = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection Instances = mmclass.GetInstances();
            string strMacAddress = string.Empty;
            // get first adapter MAC address
            foreach (ManagementObject Instance in Instances)
            {
                // The MAC of the first IP-enabled adapter is kept. Every instance visited is
                // disposed before the loop breaks or moves on. If no adapter qualifies, an empty
                // string is returned.
                if (string.IsNullOrEmpty(strMacAddress))
                {
                    if ((bool)Instance["IPEnabled"] == true)
                    {
                        strMacAddress = Instance["MacAddress"].ToString();
                    }
                }
                Instance.Dispose();

                if (!string.IsNullOrEmpty(strMacAddress))
                    break;
            }
            return strMacAddress;
        }

        public string GetMachineName()
        {
            string strMachineName = string.Empty;

            if (IsRemoteOS())
                strMachineName = WTSWrappter.GetAllAccountClientNames();

            if (!string.IsNullOrEmpty(strMachineName))
                return strMachineName;

            return Environment.MachineName;
        }

        public string GetMachineUserName()
        {
            if (!string.IsNullOrEmpty(Environment.UserDomainName))
                return Environment.UserDomainName + @"\" + Environment.UserName;

            return Environment.UserName;
        }

        /// <summary>
        /// Non-NT platforms and NT versions 6.0 and 5.1 count as local; every other NT version
        /// counts as remote.
        /// </summary>
        private bool IsRemoteOS()
        {
            System.OperatingSystem osInfo = System.Environment.OSVersion;

            if (osInfo.Platform != PlatformID.Win32NT)
                return false;

            if (osInfo.Version.Major == 6 && osInfo.Version.Minor == 0)
                return false;

            if (osInfo.Version.Major == 5 && osInfo.Version.Minor == 1)
                return false;

            return true;

        }
    }
}
