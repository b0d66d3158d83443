// Stand-in for WMI (System.Management), which Mono leaves unimplemented. It is an assembly of its
// own name, so it never clashes with Mono's copy, and answers the one query Get_MacID makes,
// "Select MacAddress,IPAddress from Win32_NetworkAdapterConfiguration where IPEnabled=TRUE", from
// this machine's real network interfaces.
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        public ManagementObjectSearcher(string queryString)
        {
        }

        /// <summary>
        /// One object for each adapter that is up and has an IP address, with its MacAddress in
        /// WMI's form (02:FC:00:00:00:01), or null when the adapter has none.
        /// </summary>
        public List<ManagementObject> Get()
        {
            List<ManagementObject> arrAdapters = new List<ManagementObject>();
            foreach (NetworkInterface objAdapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                IPInterfaceProperties objProperties = objAdapter.GetIPProperties();
                if (objAdapter.OperationalStatus != OperationalStatus.Up || objProperties.UnicastAddresses.Count == 0)
                {
                    continue;
                }

                byte[] arrMac = objAdapter.GetPhysicalAddress().GetAddressBytes();
                ManagementObject obj = new ManagementObject();
                obj.Properties["MacAddress"] = arrMac.Length == 0 ? null : string.Join(":", arrMac.Select(b => b.ToString("X2")));
                obj.Properties["IPAddress"] = objProperties.UnicastAddresses.Select(a => a.Address.ToString()).ToArray();
                arrAdapters.Add(obj);
            }
            return arrAdapters;
        }
    }

    public class ManagementObject
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get
            {
                object value;
                Properties.TryGetValue(propertyName, out value);
                return value;
            }
        }
    }
}
