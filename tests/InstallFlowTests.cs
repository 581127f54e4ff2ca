/*
 * Drives the wizard form in the test process page by page and checks each step by page title,
 * files under the start path, v0's addresses and config.ini. Smaller tests call single pieces: the
 * package field checks, ConfigChecker, Util.SetIpInfo, Util.Execute, the syslog listener, HostInfo
 * and the result panel. The tests share static state in GlobalData, HostInfo and the install path,
 * so they reset it before use and restore the install path afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FlatCtrl;
using InstallFSP;
using Xunit;

namespace Toolkit.Tests
{
    public class InstallFlowTests
    {
        private static string StartPath
        {
            get { return Util.GetStartPath(); }
        }

        /// <summary>
        /// These fields and the install path are static and persist from test to test in the same
        /// process, so they are cleared before each wizard is opened.
        /// </summary>
        private static void ResetGlobals()
        {
            GlobalData.reservedIpRecommendV4 = "";
            GlobalData.reservedIpEndV4 = "";
            GlobalData.internalbaseNet = "";
            GlobalData.ip_type_from_config = "";
            Util.SetInstallPath("");
        }

        private static Form1 OpenWithPackage(string package)
        {
            ResetGlobals();
            // Deleting softwares makes the wizard extract the package again; Directory.Delete
            // throws when the folder is missing, which is why callers create it first.
            Directory.Delete(Path.Combine(StartPath, "softwares"), true);
            // The config sets a new install, the package with a HostOS.tar.gz beside it, and
            // English; the page checks compare message texts, so the language matters.
            return Ui.OpenWizard("[packages]\ninstall_type=new\nfs_openstack_pkg_path=" + package +
                "\nfs_hostos_pkg_path=" + Path.Combine(Path.GetDirectoryName(package), "HostOS.tar.gz") + "\n[windows]\nlanguage=English\n");
        }

        private static bool OnPage(Form1 form, int displayId)
        {
            // A page is recognised by its title label equalling message displayId in the current
            // language.
            return Ui.Run(() => Ui.Get<Label>(form, "labDisplayInfo").Text) == GlobalData.GetMessage(displayId);
        }

        private static void Next(Form1 form)
        {
            Ui.Post(() => Ui.Get<Button>(form, "btnNext").PerformClick());
        }

        [Fact]
        public void PackageSelectConfigAndInstallEndingAtAConfigCheck()
        {
            string dir = Path.Combine(Path.GetTempPath(), "flow-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Directory.CreateDirectory(Path.Combine(StartPath, "softwares"));
            Package.Run("ip", "addr flush dev v0");
            Form1 form = OpenWithPackage(Package.Make(dir));
            try
            {
                // Page 1: the package is extracted by packageinstall new_install and checked.
                Assert.True(Wait.Until(() => OnPage(form, 1001), 10));
                Next(form);
                // The move to page 2 is awaited for up to 30 seconds rather than checked at once.
                Assert.True(Wait.Until(() => OnPage(form, 2001), 30), "page 2 was not reached");
                Assert.True(File.Exists(Path.Combine(StartPath, "softwares", "package.sdf")));
                Assert.True(File.Exists(Path.Combine(StartPath, "_tmp", "tools", "kvm", "sys.ini")));
                Assert.True(File.Exists(Path.Combine(StartPath, "_tmp", "tools", "kvm", "netpolicy.json")));
                Assert.False(File.Exists(Path.Combine(StartPath, "_tmp", "tools", "kvm", "install-data.cfg")));
                Assert.Equal("x86_64", GlobalData.os_platform);

                // Previous goes back; Next extracts again.
                Ui.Run(() => Ui.Get<Button>(form, "btnPrevious").PerformClick());
                // Unlike Next, going back is checked straight away, without waiting.
                Assert.True(OnPage(form, 1001));
                Next(form);
                Assert.True(Wait.Until(() => OnPage(form, 2001), 30), "page 2 was not reached again");

                // Page 2: the adapters are listed and an address from reserved_ip_pool proposed.
                PackageConfig config = Ui.Get<PackageConfig>(form, "packageConfig1");
                ComboBox adapters = Ui.Get<ComboBox>(config, "cbxLocationIP");
                // The names are sorted so the check does not depend on listing order.
                Assert.Equal(new[] { "v0", "v1" }, Ui.Run(() => adapters.Items.Cast<string>().OrderBy(s => s).ToArray()));
                Ui.Run(() => adapters.SelectedItem = "v0");
                Assert.Equal(GlobalData.GetMessage(2034) + "172.31.4.100", Ui.Run(() => Ui.Get<Label>(config, "labHelp1").Text));

                // An address of the range with another mask asks first; No stays on page 2.
                Package.Run("ip", "addr add 172.31.4.100/24 dev v0");
                Ui.Run(() => { config.reloadIFList(); adapters.SelectedIndex = adapters.Items.Cast<string>().ToList().FindIndex(s => s.StartsWith("v0")); });
                Next(form);
                FlatBox box = Ui.WaitBox(10);
                Assert.NotNull(box);
                Assert.Contains(GlobalData.GetMessage(2049), Ui.BoxText(box));
                // The button labelled with message 5008 is the one FlatBox maps to
                // DialogResult.Cancel.
                Ui.Click(box, GlobalData.GetMessage(5008));
                Assert.True(OnPage(form, 2001));

                // Yes goes on to the install, which ends at the config check: sys.ini is gone.
                File.Delete(Path.Combine(StartPath, "softwares", "sysconf", "sys.ini"));
                // sys.ini, just deleted, is one of ConfigChecker's required files, so this install
                // is expected to fail at the config check and name sys.ini in its log.
                Next(form);
                box = Ui.WaitBox(10);
                Assert.NotNull(box);
                // The button labelled with message 5007 is the one FlatBox maps to
                // DialogResult.OK.
                Ui.Click(box, GlobalData.GetMessage(5007));
                WaitFinish wait = Ui.Get<WaitFinish>(form, "waitFinish1");
                // The install gets up to 60 seconds to finish, and the result panel gets 5 more to
                // become visible.
                Assert.True(Wait.Until(() => wait.IsFinish(), 60), "the install did not end");
                Assert.True(Wait.Until(() => Ui.Run(() => wait.installResult.Visible), 5));
                // The panel's label texts are joined, so the check does not depend on which label
                // holds message 4011, InstallResult's failure headline.
                Assert.Contains(GlobalData.GetMessage(4011), Ui.Run(() => string.Join("\n", wait.installResult.Controls.Cast<Control>().Select(c => c.Text))));
                Assert.Contains("sys.ini", wait.GetCurrentLog());
                Assert.Contains(GlobalData.GetMessage(4005), wait.GetCurrentLog());
                // Even this failed install has put the address on v0 and written dhcpsrv.ini, so
                // both steps come before the config check.
                Assert.Contains("inet 172.31.4.100/20", Package.Run("ip", "-4 addr show dev v0"));
                Assert.Contains("DhcpSrvIp=172.31.4.100", File.ReadAllText(Path.Combine(StartPath, "dhcpsrv.ini")));

                // config.ini holds the choices.
                string configIni = File.ReadAllText(Path.Combine(StartPath, "config.ini"));
                Assert.Contains("dhcp_nic=v0", configIni);
                Assert.Contains("language=English", configIni);
            }
            finally
            {
                Ui.Close(form);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void APackageWithoutItsLayoutStaysOnPage1()
        {
            string dir = Path.Combine(Path.GetTempPath(), "flow-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Directory.CreateDirectory(Path.Combine(StartPath, "softwares"));
            // With withSdf: false the wizard must show message 1020 and stay on page 1.
            Form1 form = OpenWithPackage(Package.Make(dir, withSdf: false));
            try
            {
                Assert.True(Wait.Until(() => OnPage(form, 1001), 10));
                Next(form);
                Label message = Ui.Get<Label>(Ui.Get<PackageSelect>(form, "packageSelect1"), "showMessageLabel");
                Assert.True(Wait.Until(() => Ui.Run(() => message.Text) == GlobalData.GetMessage(1020), 30), "no layout error shown");
                Assert.True(OnPage(form, 1001));
            }
            finally
            {
                Ui.Close(form);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void PackageChecksNameTheFirstFault()
        {
            string dir = Path.Combine(Path.GetTempPath(), "flow-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Each field set below fixes the fault reported before it, and the expected message
            // changes, which pins GetErrorMsg to reporting only its first fault in a fixed order.
            Form1 form = Ui.OpenWizard(null);
            try
            {
                PackageSelect page = Ui.Get<PackageSelect>(form, "packageSelect1");
                Func<string> check = () => Ui.Run(() => page.GetErrorMsg());
                Action<string, string> set = (field, value) => Ui.Run(() => Ui.Get<TextBox>(page, field).Text = value);
                Assert.True(Wait.Until(() => Ui.Run(() => form.Visible), 10));
                Assert.Equal(GlobalData.GetMessage(1002), check());
                set("txtPackage", Path.Combine(dir, "missing.tar.gz"));
                Assert.Equal(GlobalData.GetMessage(1003), check());
                // An existing file named .zip draws a different message than a missing file.
                File.WriteAllText(Path.Combine(dir, "pkg.zip"), "x");
                set("txtPackage", Path.Combine(dir, "pkg.zip"));
                Assert.Equal(GlobalData.GetMessage(1004), check());
                set("txtPackage", Package.Make(dir));
                Assert.Equal(GlobalData.GetMessage(1059), check());
                set("txtHostosPkg", Path.Combine(dir, "HostOS.tar.gz"));
                Assert.Equal("", check());

                // node2 repeats node1's address.
                File.WriteAllText(Path.Combine(dir, "hostname.ini"), "[hosts]\nnode1=1.1.1.1\nnode2=1.1.1.1\n");
                set("txtHostname", Path.Combine(dir, "hostname.ini"));
                Assert.Equal(string.Format(GlobalData.GetMessage(1031), 3), check());
                // With only one host left, this fault clears, so the next message comes from the
                // backup folder field.
                File.WriteAllText(Path.Combine(dir, "hostname.ini"), "node1=1.1.1.1\n");
                set("txtBackupFolder", dir);
                Assert.Equal(GlobalData.GetMessage(1042), check());
            }
            finally
            {
                Ui.Close(form);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ConfigCheckNamesMissingFilesAndBadHostnameLines()
        {
            string dir = Path.Combine(Path.GetTempPath(), "check-" + Guid.NewGuid().ToString("N"));
            string sysconf = Path.Combine(dir, "softwares", "sysconf");
            Directory.CreateDirectory(sysconf);
            Util.SetInstallPath(dir);
            try
            {
                StringBuilder errors = new StringBuilder();
                // With an empty sysconf every required file is missing and there is no
                // hostname.ini, so errors holds exactly the four names, in requiredFiles order.
                Assert.False(ConfigChecker.CheckConfigInFolder(errors));
                Assert.Equal(new[] { "sys.ini", "netpolicy.json", "cps-config.ini", "hostcfg.ini" },
                    errors.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));

                foreach (string name in new[] { "sys.ini", "netpolicy.json", "cps-config.ini", "hostcfg.ini" })
                {
                    File.WriteAllText(Path.Combine(sysconf, name), "");
                }
                // Comment, section and blank lines are skipped, and a host with one IPv4 and one
                // IPv6 address passes.
                File.WriteAllText(Path.Combine(sysconf, "hostname.ini"), "; plan\n[hosts]\n\nnode1=172.28.0.2,fc00::2\n");
                // A fresh builder keeps earlier errors out of the assertion message and out of the
                // later Contains checks.
                Assert.True(ConfigChecker.CheckConfigInFolder(errors = new StringBuilder()), errors.ToString());

                File.WriteAllText(Path.Combine(sysconf, "hostname.ini"), "node1=172.28.0.2\nnode2\n");
                Assert.False(ConfigChecker.CheckConfigInFolder(errors = new StringBuilder()));
                Assert.Contains(GlobalData.GetMessage(4051), errors.ToString());
                Assert.Contains("2", errors.ToString());
            }
            finally
            {
                // The install path is static, so it is restored for the other tests.
                Util.SetInstallPath("");
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TheDhcpAddressGoesOnTheChosenAdapterAlone()
        {
            Package.Run("ip", "addr flush dev v0");
            // A second adapter with its own address is present, so the checks show that SetIpInfo
            // changes v0 alone.
            using (new Package.Tunnel("tn0", "10.9.6.1/24"))
            {
                // If SetIpInfo fails, returnMsg becomes the assertion message.
                Assert.True(Util.SetIpInfo("v0", "172.31.5.100", false), Util.returnMsg);
                Assert.Contains("inet 172.31.5.100/20", Package.Run("ip", "-4 addr show dev v0"));
                Assert.DoesNotContain("172.31.5.100", Package.Run("ip", "-4 addr show dev tn0"));
            }
            // v0 is flushed again so that later tests start from an empty adapter.
            Package.Run("ip", "addr flush dev v0");
        }

        [Fact]
        public void BatchOutputIsReadWhateverTheBatchWritesToStandardError()
        {
            // 200000 bytes on standard error is more than a pipe buffer holds, so unless standard
            // error is drained while the batch runs, the batch blocks and the 60-second wait
            // fails.
            System.Collections.ArrayList commands = new System.Collections.ArrayList
            {
                "python3 -c \"import sys; sys.stderr.write('x' * 200000)\"",
                "echo done"
            };
            // Running on a task lets a hang end in the timeout instead of stalling the whole test
            // run.
            System.Threading.Tasks.Task<string> run = System.Threading.Tasks.Task.Run(() => Util.Execute(commands, "stderrFlood"));
            Assert.True(run.Wait(60000), "the batch did not end");
            Assert.Contains("done", run.Result);
        }

        [Fact]
        public void AFailedInstallStopsTheSyslogListener()
        {
            WaitFinish wait = Ui.Run(() => new WaitFinish());
            // The listener gets its own background thread, so a listener that never stops cannot
            // keep the test process alive.
            System.Threading.Thread listener = new System.Threading.Thread(() => Ui.Call(wait, "createSysLogThread", false)) { IsBackground = true };
            try
            {
                listener.Start();
                // ss lists listening UDP sockets on port 514 without a header, so any output means
                // the port is bound.
                Func<bool> bound = () => Package.Run("ss", "-Hlun sport = :514") != "";
                Assert.True(Wait.Until(bound, 10), "the listener did not bind 514");
                // A plain line followed by [SYS]ERROR imitates a failed install's log; after it
                // the listener thread must end and port 514 must be free.
                Ui.Call(wait, "printlog", "the node did not come up");
                Ui.Call(wait, "printlog", "[SYS]ERROR");
                Assert.True(Wait.Until(() => !listener.IsAlive, 10), "the listener still runs");
                Assert.False(bound());
            }
            finally
            {
                // logsock is closed again here, so a failed run does not leave port 514 bound for
                // later tests.
                MySocket.logsock?.Close();
                Ui.Run(() => wait.Dispose());
            }
        }

        [Fact]
        public void UpdateHostInfoSeesABoardThatIsGone()
        {
            // Two boards, b1 as control and b2 as compute, in a bordered text table with a header
            // row.
            string table = "+------+\n| id | type | roles | status | manageip |\n+------+\n" +
                "| b1 | x86 | control | active | 10.0.0.1 |\n| b2 | x86 | compute | active | 10.0.0.2 |\n+------+\n";
            // currentHost is static, so it is reset to make the first update see both boards as
            // new.
            HostInfo.currentHost = new System.Collections.ArrayList();
            // UpdateHostInfo answers whether the host set changed: true the first time, false for
            // the same table again, and true once b2 is removed.
            Assert.True(HostInfo.UpdateHostInfo(HostInfo.GetHostInfo(table)));
            Assert.False(HostInfo.UpdateHostInfo(HostInfo.GetHostInfo(table)));
            Assert.True(HostInfo.UpdateHostInfo(HostInfo.GetHostInfo(table.Replace("| b2 | x86 | compute | active | 10.0.0.2 |\n", ""))));
            // b2 is dropped from the stored hosts, and with it the only compute host.
            Assert.Null(HostInfo.GetHostByID("b2"));
            Assert.Empty(HostInfo.GetComputeHost());
        }

        [Fact]
        public void ResultPanelShowsTheWebUiAddressInTheLanguageChosen()
        {
            string dir = Path.Combine(Path.GetTempPath(), "result-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "softwares", "sysconf"));
            File.WriteAllText(Path.Combine(dir, "softwares", "sysconf", "sys.ini"), "known_ip_pool = 172.30.0.0-172.30.3.255\n");
            File.WriteAllText(Path.Combine(dir, "softwares", "sysconf", "netpolicy.json"), "\"cps-web\": {\n \"floatingip\": 300\n}\n");
            Util.SetInstallPath(dir);
            GlobalData.useEnglish = true;
            WaitFinish wait = null;
            try
            {
                wait = Ui.Run(() => new WaitFinish());
                Func<string> shown = () => Ui.Run(() => string.Join("\n", wait.installResult.Controls.Cast<Control>().Select(c => c.Text)));
                // [SYS]INSTALL_OK in the log is expected to reach the panel as a success.
                Ui.Call(wait, "printlog", "[SYS]INSTALL_OK");
                Assert.True(Wait.Until(() => shown().Contains(GlobalData.GetMessage(4006)), 5), "no success shown");
                Assert.Contains("Please access https://172.30.1.44:8890/", shown());

                // After the switch, the stored result is drawn again and the address line is
                // checked against message 4007 in the new language.
                GlobalData.useEnglish = false;
                Ui.Run(() => wait.SetLableLanguage(false));
                Assert.Contains(GlobalData.GetMessage(4006), shown());
                Assert.Contains(GlobalData.GetMessage(4007) + "https://172.30.1.44:8890/", shown());

                // With transhipment the same success reads 4045; a failure shows 4011 and the reason.
                wait.GetType().GetField("needTranshipment", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(wait, true);
                // needTranshipment, the non-public field set by reflection just above, now turns
                // the same INSTALL_OK into message 4045.
                Ui.Call(wait, "printlog", "[SYS]INSTALL_OK");
                Assert.True(Wait.Until(() => shown().Contains(GlobalData.GetMessage(4045)), 5), "no transhipment success shown");
                // The line logged before [SYS]ERROR becomes the failure detail, which replaces the
                // web UI address.
                Ui.Call(wait, "printlog", "port 69 is taken");
                Ui.Call(wait, "printlog", "[SYS]ERROR");
                Assert.True(Wait.Until(() => shown().Contains(GlobalData.GetMessage(4011)), 5), "no failure shown");
                Assert.Contains("port 69 is taken", shown());
                Assert.DoesNotContain("8890", shown());
            }
            finally
            {
                Ui.Run(() => wait?.Dispose());
                // The install path is static, so it is cleared for the other tests before the
                // folder is deleted.
                Util.SetInstallPath("");
                Directory.Delete(dir, true);
            }
        }
    }
}
