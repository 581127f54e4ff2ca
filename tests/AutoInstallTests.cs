/*
 * Runs the built wizard end to end in auto-install mode as a separate mono process, alongside a
 * board program found on PATH. It then checks what the run left behind: the wizard's log, the
 * address on adapter v0, dhcpsrv.ini, ipxe.cfg and config.ini. A temporary folder holds the copied
 * wizard and the package. The finally block stops the port-80 listener, kills whichever process
 * still runs and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using InstallFSP;
using Xunit;

namespace Toolkit.Tests
{
    public class AutoInstallTests
    {
        private static string OnPath(string name)
        {
            // PATH is split on ':', the Unix separator, and the first directory holding the name
            // wins; First throws when none does, which fails the test.
            return Environment.GetEnvironmentVariable("PATH").Split(':').Select(d => Path.Combine(d, name)).First(File.Exists);
        }

        /// <summary>
        /// The wizard as its users start it, from its own folder, with auto_install in config.ini:
        /// it extracts the package, configures v0, installs with stubs/board as the first node,
        /// waits for the transhipment and exits by itself (about ten minutes: its waits are fixed).
        /// </summary>
        [Fact]
        public void AutoInstallRunsThroughTheFirstNodeAndExits()
        {
            string dir = Path.Combine(Path.GetTempPath(), "auto-" + Guid.NewGuid().ToString("N"));
            string tool = Path.Combine(dir, "tool");
            Directory.CreateDirectory(tool);
            // The wizard is run from its own folder, so the executable, its .ini files and the
            // System.* assemblies beside the tests are copied into it.
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory).Where(f => f.EndsWith("InstallFSP.exe") || f.EndsWith(".ini") || Path.GetFileName(f).StartsWith("System.")))
            {
                File.Copy(file, Path.Combine(tool, Path.GetFileName(file)));
            }
            string package = Package.Make(dir, transhipment: true);
            // This config.ini is what the wizard reads at start: a new install, the two package
            // paths, v0 as DHCP adapter, auto_install and English.
            File.WriteAllText(Path.Combine(tool, "config.ini"), "[packages]\ninstall_type=new\nfs_openstack_pkg_path=" + package +
                "\nfs_hostos_pkg_path=" + Path.Combine(dir, "HostOS.tar.gz") +
                "\n[config]\ndhcp_nic=v0\n[windows]\nauto_install=true\nlanguage=English\nwait_second=2\n");
            Package.Run("ip", "addr flush dev v0");
            // Port 80 stays taken for the whole run, and the run is then expected to write 8001
            // for it in dhcpsrv.ini and ipxe.cfg, as asserted below.
            TcpListener busy = new TcpListener(IPAddress.Any, 80);
            busy.Start();
            Process board = Process.Start(new ProcessStartInfo(OnPath("board"), tool + " --transhipment") { UseShellExecute = false });
            Process wizard = Process.Start(new ProcessStartInfo("mono", "InstallFSP.exe") { WorkingDirectory = tool, UseShellExecute = false });
            try
            {
                // Twenty minutes leaves room for the run's fixed waits; a wizard that does not
                // exit fails here before any log check.
                Assert.True(wizard.WaitForExit(20 * 60 * 1000), "the wizard did not exit by itself");
                Assert.True(board.WaitForExit(10000), "the board was not served");
                string log = File.ReadAllText(Path.Combine(tool, "InstallFSP.log"));
                // The log is in English because config.ini asks for it, so the expected message
                // texts are fetched in English to match.
                GlobalData.useEnglish = true;
                Assert.Contains("INSTALL FINISH", log);
                Assert.Contains(GlobalData.GetMessage(4017) + "172.31.4.101.", log);
                Assert.Contains("Transferring image_compute.tar", log);
                Assert.Contains(GlobalData.GetMessage(4007) + " https://172.30.1.44:8890/ " + GlobalData.GetMessage(4046), log);
                Assert.Contains("AUTO CLOSE", log);

                Assert.Contains("inet 172.31.4.100/20", Package.Run("ip", "-4 addr show dev v0"));
                string dhcpsrv = File.ReadAllText(Path.Combine(tool, "dhcpsrv.ini"));
                Assert.Contains("DhcpSrvIp=172.31.4.100", dhcpsrv);
                Assert.Contains("IPPOOL_1=172.31.4.101", dhcpsrv);
                Assert.Contains("PORT_80=8001", dhcpsrv);
                Assert.Contains("set httpPort:int32 8001", File.ReadAllText(Path.Combine(tool, "softwares", "os", "boot", "ipxe.cfg")));
                string config = File.ReadAllText(Path.Combine(tool, "config.ini"));
                // config.ini is read back after the run to show that the package path and adapter
                // were kept and ip_type=ipv4 was recorded.
                Assert.Contains("fs_openstack_pkg_path=" + package, config);
                Assert.Contains("dhcp_nic=v0", config);
                Assert.Contains("ip_type=ipv4", config);
            }
            finally
            {
                busy.Stop();
                foreach (Process process in new[] { wizard, board }.Where(p => !p.HasExited))
                {
                    process.Kill();
                }
                Directory.Delete(dir, true);
            }
        }
    }
}
