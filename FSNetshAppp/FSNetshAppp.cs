/*
 * Manages the IP addresses of network adapters from the command line, with Main picking show,
 * calculate, add or del from the first argument. The show, add and del commands read adapters
 * through GetALLIPInfo, which joins WMI Win32_NetworkAdapterConfiguration entries to up Ethernet
 * interfaces by MAC to learn their names. add and del look up one adapter by name and use
 * GetSpeficIPIndex to find the address in its IPv4 or IPv6 list. They then change that same list
 * in place and write the whole list back through the WMI EnableStatic method. Results are printed
 * to the console as JSON-like lines, and debugMode gates extra tracing.
 */
namespace FSNetshAppp {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Management;
    using System.Net;
    using System.Net.NetworkInformation;

    internal static class FSNetshAppp {
        /// <summary>
        /// Gates showLog output and the traced dumps in GetSpeficIPIndex and GetSpeficIPInfo; while
        /// it is false, none of them print.
        /// </summary>
        private static bool debugMode = false;

        [STAThread]
        private static void Main(string[] args) {
            // Any exception from a command, such as a parse failure or a WMI error, ends here with
            // its message and stack trace printed.
            try {
                // No arguments means show every adapter; an unknown first word does nothing.
                if (args.Length >= 1) {
                    if (args[0] == "show") {
                        show(args);
                    } else if (args[0] == "calculate") {
                        calculate(args);
                    } else if (args[0] == "add") {
                        add(args);
                    } else if (args[0] == "del") {
                        del(args);
                    }
                } else {
                    show(args);
                }
            } catch (Exception exp) {
                Console.WriteLine("exp.Message: {0}\n{1}", exp.Message, exp.StackTrace);
            }
        }

        public static int add(string[] args) {
            int result = -1;
            if (args.Length != 4) {
                Console.WriteLine("adding failed, args error: {0}.", string.Join(" ", args));
                result = -1;
                return result;
            }
            string adapterName = args[1];
            string ip = args[2];
            string mask = args[3];
            ArrayList allIPInfo = GetALLIPInfo();
            IPInfo ipInfo = GetSpeficIPInfo(allIPInfo, adapterName);
            // GetSpeficIPInfo returns a default IPInfo with a null name when nothing matches, so a
            // name mismatch means the adapter was not found.
            if (ipInfo.name != adapterName) {
                Console.WriteLine("adding failed, {2} not found: {0}/{1}.", ip, mask, adapterName);
                result = -1;
            } else {
                ArrayList ipsList = new ArrayList();
                ArrayList masksList = new ArrayList();
                // The ref lists come back as the adapter's own IPv4 or IPv6 list, chosen by the
                // form of ip, so the Add calls below extend that family's list in place.
                int index = GetSpeficIPIndex(ipInfo, ip, mask, ref ipsList, ref masksList);
                if (index < 0) {
                    ipsList.Add(ip);
                    masksList.Add(mask);
                    // EnableStatic sets the adapter's addresses to the arrays given, so the full
                    // list plus the new pair is sent, not the new pair alone.
                    ManagementBaseObject inParams = ipInfo.mo.GetMethodParameters("EnableStatic");
                    inParams["IPAddress"] = ipsList.ToArray();
                    inParams["SubnetMask"] = masksList.ToArray();
                    ManagementBaseObject outParams = ipInfo.mo.InvokeMethod("EnableStatic", inParams, null);
                    // The WMI ReturnValue is a boxed uint, so it is unboxed as uint before the
                    // cast to int; unboxing it straight to int would throw.
                    result = (int)(uint)outParams.Properties["ReturnValue"].Value;
                    if (result == 0) {
                        Console.WriteLine("adding sucess: {0}/{1}.", ip, mask);
                    } else {
                        Console.WriteLine("adding failed, code {2}: {0}/{1}.", ip, mask, result);
                        foreach (PropertyData property in outParams.Properties) {
                            Console.WriteLine("mo result: {0} {1}", property.Name, property.Value);
                        }
                    }
                } else {
                    Console.WriteLine("adding sucess: {0}/{1} already exists.", ip, mask);
                    result = 0;
                }
            }
            return result;
        }

        public static int del(string[] args) {
            int result = -1;
            if (args.Length != 4) {
                Console.WriteLine("deleting failed, args error: {0}.", string.Join(" ", args));
                result = -1;
                return result;
            }
            string adapterName = args[1];
            string ip = args[2];
            string mask = args[3];
            ArrayList allIPInfo = GetALLIPInfo();
            IPInfo ipInfo = GetSpeficIPInfo(allIPInfo, adapterName);
            if (ipInfo.name != adapterName) {
                Console.WriteLine("deleting failed, {2} not found: {0}/{1}.", ip, mask, adapterName);
                result = -1;
            } else {
                ArrayList ipsList = new ArrayList();
                ArrayList masksList = new ArrayList();
                int index = GetSpeficIPIndex(ipInfo, ip, mask, ref ipsList, ref masksList);
                // A match needs both the address and its mask, so the same address with a
                // different mask is reported as absent and left in place.
                if (index >= 0) {
                    // Removing at the same index from both lists keeps each remaining address
                    // paired with its mask.
                    ipsList.RemoveAt(index);
                    masksList.RemoveAt(index);
                    ManagementBaseObject inParams = ipInfo.mo.GetMethodParameters("EnableStatic");
                    inParams["IPAddress"] = ipsList.ToArray();
                    inParams["SubnetMask"] = masksList.ToArray();
                    ManagementBaseObject outParams = ipInfo.mo.InvokeMethod("EnableStatic", inParams, null);
                    result = (int)(uint)outParams.Properties["ReturnValue"].Value;
                    if (result == 0) {
                        Console.WriteLine("deleting sucess: {0}/{1}.", ip, mask);
                    } else {
                        Console.WriteLine("deleting failed, code {2}: {0}/{1}.", ip, mask, result);
                        foreach (PropertyData property in outParams.Properties) {
                            Console.WriteLine("mo result: {0} {1}", property.Name, property.Value);
                        }
                    }
                } else {
                    Console.WriteLine("deleting sucess: {0}/{1} already not exists.", ip, mask);
                    result = 0;
                }
            }
            return result;
        }

        public static void calculate(string[] args) {
            if (args.Length != 3) {
                Console.WriteLine("calculating failed, args error: {0}.", string.Join(" ", args));
                return;
            }
            // The network is the address AND the mask; an IPv6 mask is a prefix length, as the
            // tool lists IPv6 masks.
            byte[] network = IPAddress.Parse(args[1]).GetAddressBytes();
            byte[] mask = new byte[network.Length];
            if (isIpv4(args[1])) {
                mask = IPAddress.Parse(args[2]).GetAddressBytes();
            } else {
                int prefix = int.Parse(args[2]);
                for (int i = 0; i < mask.Length; i++) {
                    // Each byte gets the number of prefix bits left for it, clamped to 0..8, and
                    // 0xFF00 shifted right by that count leaves that many high ones in the low
                    // byte. So prefix 20 gives FF, FF, F0 (0xFF00>>4 is 0x0FF0), and then zeros.
                    mask[i] = (byte)(0xFF00 >> Math.Min(8, Math.Max(0, prefix - i * 8)));
                }
            }
            for (int i = 0; i < network.Length; i++) {
                // The byte-wise AND clears the host bits; mask must be at least as long as
                // network, which holds when the mask is in the address's family.
                network[i] &= mask[i];
            }
            Console.WriteLine("{{\"ip\": \"{0}\", \"mask\": \"{1}\", \"network\": \"{2}\"}}", args[1], args[2], new IPAddress(network));
        }

        /// <summary>
        /// Prints a JSON array of all adapters, or only the one named by the optional second
        /// argument; a name that matches nothing yields an empty array.
        /// </summary>
        public static void show(string[] args) {
            string filter = "";
            if (args.Length == 2) {
                filter = args[1];
            }
            ArrayList allIPInfo = GetALLIPInfo();
            bool first = true;
            Console.WriteLine("[");
            foreach (IPInfo ipInfo in allIPInfo) {
                if (filter == "" || filter == ipInfo.name) {
                    // Each object after the first is preceded by a comma and the first by a space,
                    // so the items line up under the bracket.
                    if (!first) {
                        Console.Write(",");
                    } else {
                        Console.Write(" ");
                    }
                    first = false;
                    showIPInfo(ipInfo, "");
                }
            }
            Console.WriteLine("]");
        }

        /// <summary>
        /// Maps each up Ethernet interface's MAC, in the PhysicalAddress.ToString() form of hex
        /// digits with no separators, to its interface name; other types and down interfaces are
        /// left out.
        /// </summary>
        private static Dictionary<string, string> GetMacAdapterMap() {
            Dictionary<string, string> map = new Dictionary<string, string>();
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in interfaces) {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet && adapter.OperationalStatus == OperationalStatus.Up) {
                    string name = adapter.Name;
                    if (adapter.GetPhysicalAddress().ToString() != "") {
                        // Dictionary.Add throws on a repeated key, so two such interfaces sharing
                        // a MAC end the command through Main's catch.
                        map.Add(adapter.GetPhysicalAddress().ToString(), name);
                    }
                }
            }
            return map;
        }

        /// <summary>
        /// IPAddress.TryParse also accepts short IPv4 forms like 10.1, so exactly four
        /// dot-separated parts are required as well. A string that parses but lacks four parts,
        /// such as a plain IPv6 address, counts as not IPv4.
        /// </summary>
        public static bool isIpv4(string ipStr) {
            IPAddress address;
            if (IPAddress.TryParse(ipStr, out address)) {
                if (ipStr.Split('.').Length == 4) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds one IPInfo per IP-enabled WMI configuration whose MAC is in GetMacAdapterMap, so
        /// adapters that are down or not Ethernet are absent from every command.
        /// </summary>
        public static ArrayList GetALLIPInfo() {
            ArrayList allIPInfo = new ArrayList();
            ManagementClass adapterConfig = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection instances = adapterConfig.GetInstances();
            Dictionary<string, string> macAdapterMap = GetMacAdapterMap();
            foreach (ManagementObject mo in instances) {
                IPInfo ipInfo = default(IPInfo);
                ipInfo.ipv4_addrs = new ArrayList();
                ipInfo.ipv4_masks = new ArrayList();
                ipInfo.ipv6_addrs = new ArrayList();
                ipInfo.ipv6_masks = new ArrayList();
                string mac = (string)mo["MacAddress"];
                string[] addresses = (string[])mo["IPAddress"];
                string[] subnets = (string[])mo["IPSubnet"];
                bool ipEnabled = (bool)mo["IPEnabled"];
                // An entry with no MacAddress names no adapter here and is skipped.
                if (ipEnabled && mac != null) {
                    // WMI writes the MAC with colons, e.g. 00:1A:2B:3C:4D:5E, while the map keys
                    // have none, so the colons are dropped before the lookup.
                    string macKey = mac.Replace(":", "");
                    if (macAdapterMap.ContainsKey(macKey)) {
                        ipInfo.name = macAdapterMap[macKey];
                        ipInfo.mac = mac;
                        ipInfo.mo = mo;
                        int index = 0;
                        // IPAddress and IPSubnet are parallel arrays, so the shared index pairs
                        // each address with its subnet as it is sorted into the IPv4 or IPv6
                        // lists, keeping each family's two lists the same length.
                        foreach (string address in addresses) {
                            if (isIpv4(address)) {
                                ipInfo.ipv4_addrs.Add(address);
                                ipInfo.ipv4_masks.Add(subnets[index]);
                            } else {
                                ipInfo.ipv6_addrs.Add(address);
                                ipInfo.ipv6_masks.Add(subnets[index]);
                            }
                            index++;
                        }
                        allIPInfo.Add(ipInfo);
                    }
                }
            }
            return allIPInfo;
        }

        /// <summary>
        /// Returns the position of ip in its family's list when the mask there equals mask as a
        /// string, else -1. ipsList and masksList are set to that family's lists themselves, not
        /// copies, so callers' changes also alter ipInfo.
        /// </summary>
        public static int GetSpeficIPIndex(IPInfo ipInfo, string ip, string mask, ref ArrayList ipsList, ref ArrayList masksList) {
            if (debugMode) {
                showIPInfo(ipInfo, "GetSpeficIPIndex");
            }
            ArrayList addrs, masks;
            if (isIpv4(ip)) {
                addrs = ipInfo.ipv4_addrs;
                masks = ipInfo.ipv4_masks;
            } else {
                addrs = ipInfo.ipv6_addrs;
                masks = ipInfo.ipv6_masks;
            }
            ipsList = addrs;
            masksList = masks;
            // IndexOf finds only the first equal string, so a repeat of the address later in the
            // list is never checked against mask.
            int found = addrs.IndexOf(ip);
            int index;
            if (found >= 0 && (string)masks[found] == mask) {
                index = found;
            } else {
                index = -1;
            }
            showLog("GetSpeficIPIndex: " + index);
            return index;
        }

        /// <summary>
        /// Scans the whole list and keeps the last adapter with that name; with no match the result
        /// is default(IPInfo), whose fields are all null.
        /// </summary>
        public static IPInfo GetSpeficIPInfo(ArrayList allIPInfo, string adapterName) {
            IPInfo result = default(IPInfo);
            foreach (IPInfo ipInfo in allIPInfo) {
                if (ipInfo.name == adapterName) {
                    result = ipInfo;
                }
            }
            if (debugMode) {
                showIPInfo(result, "GetSpeficIPInfo");
            }
            return result;
        }

        public static void showIPInfo(IPInfo ipInfo, string title = "") {
            if (debugMode && title != "") {
                Console.Write(string.Format("{0}: ", title));
            }
            Console.Write("{");
            Console.Write("\"adapter_name\": \"{0}\", ", ipInfo.name);
            Console.Write("\"mac\": \"{0}\", ", ipInfo.mac);
            ArrayList ipv4s = new ArrayList();
            ArrayList ipv6s = new ArrayList();
            int index = 0;
            foreach (string address in ipInfo.ipv4_addrs) {
                ipv4s.Add(string.Format("{0}/{1}", address, ipInfo.ipv4_masks[index]));
                index++;
            }
            index = 0;
            foreach (string address in ipInfo.ipv6_addrs) {
                ipv6s.Add(string.Format("{0}/{1}", address, ipInfo.ipv6_masks[index]));
                index++;
            }
            string[] ipv4Array = (string[])ipv4s.ToArray(typeof(string));
            string[] ipv6Array = (string[])ipv6s.ToArray(typeof(string));
            Console.Write("\"ipv4s\": \"{0}\", ", string.Join(",", ipv4Array));
            Console.Write("\"ipv6s\": \"{0}\"", string.Join(",", ipv6Array));
            Console.WriteLine("}");
        }

        /// <summary>
        /// Prints only in debug mode, so normal output stays limited to the command results.
        /// </summary>
        public static void showLog(string log) {
            if (debugMode) {
                Console.WriteLine(log);
            }
        }
    }
}
