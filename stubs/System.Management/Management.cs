// Stand-in for System.Management (WMI), a Windows service that Mono's System.Management does not implement.
// Only the members that 004's GetInfo.GetMacAddress calls are present, and only the one class it asks for,
// Win32_NetworkAdapterConfiguration: one instance a network interface of this machine but the loopback
// (System.Net.NetworkInformation), with IPEnabled (the interface has an IPv4 address) and MACAddress (WMI's
// form, 00:1A:2B:3C:4D:5E; null when it has none). Property names ignore case, as WMI's do.
// 004 references this assembly in place of the framework's; it lies next to WELTERENUtility.dll.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace System.Management
{
    public class ManagementClass
    {
        readonly string _path;

        public ManagementClass(string path)
        {
            _path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            if (!string.Equals(_path, "Win32_NetworkAdapterConfiguration", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only Win32_NetworkAdapterConfiguration is answered here, not " + _path);

            var instances = new List<ManagementObject>();
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;
                byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
                var instance = new ManagementObject();
                instance.Properties["IPEnabled"] = nic.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
                instance.Properties["MACAddress"] = mac.Length == 0 ? null : BitConverter.ToString(mac).Replace('-', ':');
                instances.Add(instance);
            }
            return new ManagementObjectCollection(instances);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        readonly List<ManagementObject> _instances;

        internal ManagementObjectCollection(List<ManagementObject> instances)
        {
            _instances = instances;
        }

        public IEnumerator GetEnumerator()
        {
            return _instances.GetEnumerator();
        }
    }

    public class ManagementObject : IDisposable
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            get { return Properties[propertyName]; }
        }

        public void Dispose()
        {
        }
    }
}
