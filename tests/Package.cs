/*
 * Builds a throwaway install package for the tests and runs command-line tools for them. Make
 * writes a fixed tree of small text files under dir/pkgsrc, packs that tree with tar into a
 * .tar.gz in dir, and writes a HostOS.tar.gz beside it. Its flags drop package.sdf or add a
 * transhipment folder. Tunnel adds a tun device when constructed and removes it on Dispose, and
 * Run is what calls tar and ip throughout.
 */
using System.Diagnostics;
using System.IO;

namespace Toolkit.Tests
{
    /// <summary>A small install package laid out as the wizard expects it, made with tar.</summary>
    static class Package
    {
        public static string Make(string dir, bool withSdf = true, bool transhipment = false)
        {
            // A second Make on the same dir writes over the same pkgsrc tree, but files from an
            // earlier call stay, such as package.sdf or the transhipment folder, because nothing
            // here deletes them.
            string src = Path.Combine(dir, "pkgsrc");
            Directory.CreateDirectory(Path.Combine(src, "os", "boot"));
            Directory.CreateDirectory(Path.Combine(src, "sysconf"));
            File.WriteAllText(Path.Combine(src, "installer.tar.gz"), "installer");
            if (withSdf)
            {
                File.WriteAllText(Path.Combine(src, "package.sdf"), "sdf");
            }
            File.WriteAllText(Path.Combine(src, "fileindex_cfglist.tpl"), "/opt/fs/fileindex_cfg\n");
            File.WriteAllText(Path.Combine(src, "os", "boot", "ipxe.cfg"), "#!ipxe\nset httpPort:int32 80\nkernel vmlinuz install_target=kvm quiet\n");
            File.WriteAllText(Path.Combine(src, "sysconf", "install-data.cfg"),
                "{\"install_type\": \"new\", \"install_info\": {\"os\": [{\"default_os\": \"true\", \"platform\": \"x86_64\"}]}}");
            File.WriteAllText(Path.Combine(src, "sysconf", "sys.ini"),
                "[network]\nreserved_ip_pool = 172.31.4.100-172.31.4.160\nknown_ip_pool = 172.30.0.0-172.30.3.255\n");
            File.WriteAllText(Path.Combine(src, "sysconf", "netpolicy.json"),
                "{\n  \"cps-web\": {\n    \"floatingip\": 300\n  },\n  \"cps-server\": {\n    \"floatingip\": 130\n  }\n}\n");
            File.WriteAllText(Path.Combine(src, "sysconf", "cps-config.ini"), "[cps]\ninstall_target = kvm\n");
            File.WriteAllText(Path.Combine(src, "sysconf", "hostcfg.ini"), "[host]\nname=node1\n");
            if (transhipment)
            {
                Directory.CreateDirectory(Path.Combine(src, "transhipment"));
                File.WriteAllText(Path.Combine(src, "transhipment", "filelist.ini"), "image_base.tar\n");
            }
            string package = Path.Combine(dir, "FusionSphere-OpenStack-test.tar.gz");
            // With -C, tar changes into src before adding ".", so entries are stored as ./os,
            // ./sysconf and so on, relative to the package root rather than under the full path.
            // Run returns tar's output, which is ignored here.
            Run("tar", "-czf " + package + " -C " + src + " .");
            // HostOS.tar.gz sits beside the package, not inside it, and holds plain text rather
            // than gzip data.
            File.WriteAllText(Path.Combine(dir, "HostOS.tar.gz"), "hostos");
            return package;
        }

        /// <summary>A tunnel adapter with no hardware address, up and holding the address given, until disposed.</summary>
        public sealed class Tunnel : System.IDisposable
        {
            private readonly string name;
            private readonly Process holder;

            public Tunnel(string name, string address)
            {
                this.name = name;
                Run("ip", "tuntap add dev " + name + " mode tun");
                holder = Process.Start(new ProcessStartInfo("python3", "-c \"import fcntl, os, struct, time; " +
                    "fcntl.ioctl(os.open('/dev/net/tun', os.O_RDWR), 0x400454ca, struct.pack('16sH', b'" + name + "', 0x1001)); " +
                    "print(flush=True); time.sleep(600)\"") { UseShellExecute = false, RedirectStandardOutput = true });
                // Blocks until the python child prints its empty line, which it does only after
                // the ioctl call has returned, so the device is set up before it is brought up and
                // given the address.
                holder.StandardOutput.ReadLine();
                Run("ip", "link set " + name + " up");
                Run("ip", "addr add " + address + " dev " + name);
            }

            public void Dispose()
            {
                // The holder is killed and waited for before the device is deleted, so no process
                // still has the device open when ip removes it.
                holder.Kill();
                holder.WaitForExit();
                Run("ip", "tuntap del dev " + name + " mode tun");
            }
        }

        public static string Run(string file, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
