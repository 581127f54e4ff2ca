/*
 * Holds one adapter's name, MAC, WMI configuration object, and IPv4 and IPv6 address lists with
 * mask lists paired by index.
 */
namespace FSNetshAppp {
    internal struct IPInfo {
        public string name;
        public string mac;
        public System.Management.ManagementObject mo;
        public System.Collections.ArrayList ipv4_addrs;
        public System.Collections.ArrayList ipv4_masks;
        public System.Collections.ArrayList ipv6_addrs;
        public System.Collections.ArrayList ipv6_masks;
    }
}
