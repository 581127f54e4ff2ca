// Stand-in for Windows' WMI (System.Management), for Win32_NetworkAdapterConfiguration only:
// Mono's System.Management throws NotImplementedException. It reads this machine's adapters
// through System.Net.NetworkInformation and changes their IPv4 addresses with iproute2 ("ip").
// As in WMI, an adapter with no hardware address (a tunnel) is listed with no MacAddress.
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace System.Management
{
    /// <summary>
    /// This class is empty here and never read, unlike WMI's InvokeMethodOptions, which carries
    /// settings such as a timeout.
    /// </summary>
    public class InvokeMethodOptions
    {
    }

    public class PropertyData
    {
        public string Name { get; internal set; }
        public object Value { get; set; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly List<PropertyData> items = new List<PropertyData>();

        public PropertyData this[string propertyName]
        {
            get
            {
                PropertyData data = items.FirstOrDefault(p => p.Name == propertyName);
                if (data == null)
                {
                    throw new ManagementException("Not found");
                }
                return data;
            }
        }

        internal void Set(string name, object value)
        {
            PropertyData data = items.FirstOrDefault(p => p.Name == name);
            if (data == null)
            {
                items.Add(new PropertyData { Name = name, Value = value });
            }
            else
            {
                data.Value = value;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class ManagementBaseObject
    {
        public PropertyDataCollection Properties { get; } = new PropertyDataCollection();

        public object this[string propertyName]
        {
            get { return Properties[propertyName].Value; }
            set { Properties.Set(propertyName, value); }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        private readonly string adapterName;

        internal ManagementObject(NetworkInterface adapter)
        {
            adapterName = adapter.Name;
            byte[] mac = adapter.GetPhysicalAddress().GetAddressBytes();
            this["MacAddress"] = mac.Length > 0 ? string.Join(":", mac.Select(b => b.ToString("X2"))) : null;
            // Here IPEnabled means the link is up, unlike WMI, where it means TCP/IP is bound and
            // enabled on the adapter.
            this["IPEnabled"] = adapter.OperationalStatus == OperationalStatus.Up;
            List<string> addresses = new List<string>();
            List<string> subnets = new List<string>();
            IEnumerable<UnicastIPAddressInformation> unicast = adapter.GetIPProperties().UnicastAddresses;
            foreach (UnicastIPAddressInformation info in unicast.Where(u => u.Address.AddressFamily == AddressFamily.InterNetwork))
            {
                addresses.Add(info.Address.ToString());
                subnets.Add(info.IPv4Mask.ToString());
            }
            List<string> listedV6 = Listed("inet6");
            foreach (UnicastIPAddressInformation info in unicast.Where(u => u.Address.AddressFamily == AddressFamily.InterNetworkV6))
            {
                IPAddress address = new IPAddress(info.Address.GetAddressBytes());
                addresses.Add(address.ToString());
                subnets.Add(PrefixLength(listedV6, address).ToString());
            }
            this["IPAddress"] = addresses.ToArray();
            this["IPSubnet"] = subnets.ToArray();
        }

        /// <summary>
        /// methodName is ignored, and only IPAddress and SubnetMask come back, unlike WMI, which
        /// returns the in-parameters of the named method.
        /// </summary>
        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            ManagementBaseObject inParams = new ManagementBaseObject();
            inParams["IPAddress"] = null;
            inParams["SubnetMask"] = null;
            return inParams;
        }

        /// <summary>
        /// EnableStatic: the adapter's IPv4 addresses become exactly IPAddress, with SubnetMask at
        /// the same index. ReturnValue 0 when done, 70 for an address that is not IPv4, 66 for a
        /// mask that does not fit, 65 when ip fails.
        /// </summary>
        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            ManagementBaseObject outParams = new ManagementBaseObject();
            // Any methodName runs EnableStatic and options is ignored, unlike WMI, which invokes
            // the method that is named.
            outParams["ReturnValue"] = EnableStatic(ToStrings(inParameters["IPAddress"]), ToStrings(inParameters["SubnetMask"]));
            return outParams;
        }

        private static string[] ToStrings(object value)
        {
            return ((IEnumerable)value ?? new object[0]).Cast<object>().Select(o => (string)o).ToArray();
        }

        private uint EnableStatic(string[] addresses, string[] masks)
        {
            IPAddress parsed;
            List<string> wanted = new List<string>();
            for (int i = 0; i < addresses.Length; i++)
            {
                if (!IPAddress.TryParse(addresses[i], out parsed) || parsed.AddressFamily != AddressFamily.InterNetwork)
                {
                    return 70;
                }
                int prefix = i < masks.Length ? MaskToPrefix(masks[i]) : -1;
                if (prefix < 0)
                {
                    return 66;
                }
                wanted.Add(parsed + "/" + prefix);
            }
            List<string> current = Listed("inet");
            foreach (string address in current.Except(wanted))
            {
                if (RunIp("addr del " + address + " dev " + adapterName) == null)
                {
                    return 65;
                }
            }
            foreach (string address in wanted.Except(current))
            {
                if (RunIp("addr add " + address + " dev " + adapterName) == null)
                {
                    return 65;
                }
            }
            return 0;
        }

        /// <summary>The prefix length of a dotted mask, or -1 when its bits are not contiguous.</summary>
        private static int MaskToPrefix(string mask)
        {
            IPAddress parsed;
            if (mask == null || !IPAddress.TryParse(mask, out parsed) || parsed.AddressFamily != AddressFamily.InterNetwork)
            {
                return -1;
            }
            byte[] bytes = parsed.GetAddressBytes();
            uint bits = (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
            int prefix = 0;
            while (prefix < 32 && (bits & (0x80000000u >> prefix)) != 0)
            {
                prefix++;
            }
            return (prefix == 32 || (bits << prefix) == 0) ? prefix : -1;
        }

        /// <summary>The adapter's addresses of one family ("inet" or "inet6") as ip lists them: address/prefix.</summary>
        private List<string> Listed(string family)
        {
            return (RunIp("-o addr show dev " + adapterName) ?? "").Split('\n')
                .Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(words => words.Length > 3 && words[2] == family).Select(words => words[3]).ToList();
        }

        private static int PrefixLength(List<string> listed, IPAddress address)
        {
            foreach (string entry in listed)
            {
                IPAddress parsed;
                if (IPAddress.TryParse(entry.Split('/')[0], out parsed) && parsed.Equals(address))
                {
                    return int.Parse(entry.Split('/')[1]);
                }
            }
            return 64;
        }

        /// <summary>Runs iproute2; its output, or null when it fails.</summary>
        private static string RunIp(string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo("ip", arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode == 0 ? output : null;
            }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    public class ManagementClass : IDisposable
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> objects = new List<ManagementObject>();
            // Any other class name gives an empty collection here, unlike WMI, which lists the
            // instances of that class.
            if (className == "Win32_NetworkAdapterConfiguration")
            {
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    objects.Add(new ManagementObject(adapter));
                }
            }
            return new ManagementObjectCollection(objects);
        }

        public void Dispose()
        {
        }
    }
}
