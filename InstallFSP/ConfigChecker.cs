/*
 * Checks the sysconf folder under the install path before the install reads it. Four required
 * files must exist. hostname.ini, when present, may hold only host lines of the form
 * name=address[,address], plus blank lines, ';' lines and '[' lines. CheckConfigInFolder appends
 * every missing file name, and at most one bad hostname line number, to the caller's
 * StringBuilder, testing each line with isHostnameLine. It reports success by whether the builder
 * grew.
 */
using System.IO;
using System.Text;

namespace InstallFSP
{
    /// <summary>
    /// Checks the configuration that the rest of the install reads from the package's sysconf.
    /// </summary>
    public class ConfigChecker
    {
        /// <summary>
        /// Missing files are appended in this order, and the tests compare that order exactly.
        /// </summary>
        private static readonly string[] requiredFiles = { "sys.ini", "netpolicy.json", "cps-config.ini", "hostcfg.ini" };

        /// <summary>
        /// Appends each problem to errors: a required file that is missing, and the first line of
        /// hostname.ini that is not "name=address[,address]", blank, ';' or '['. True when none.
        /// </summary>
        public static bool CheckConfigInFolder(StringBuilder errors)
        {
            // Success is judged by growth, so errors may already hold the caller's text: a builder
            // that arrives with 10 characters and leaves with 10 gives true.
            int lengthBefore = errors.Length;
            string sysconfPath = Util.GetInstallPath() + "\\softwares\\sysconf";
            foreach (string fileName in requiredFiles)
            {
                // A missing file adds its bare name as one line, and the loop goes on, so every
                // missing file is listed.
                if (!File.Exists(sysconfPath + "\\" + fileName))
                {
                    errors.AppendLine(fileName);
                }
            }

            string hostnameFile = sysconfPath + "\\hostname.ini";
            // A missing hostname.ini is not an error; only the content of one that exists is
            // checked.
            if (File.Exists(hostnameFile))
            {
                string[] lines = File.ReadAllLines(hostnameFile, Encoding.GetEncoding("gb2312"));
                for (int i = 0; i < lines.Length; i++)
                {
                    string line = lines[i].Trim();
                    // Lines are trimmed first, so indented comments and whitespace-only lines are
                    // skipped as well.
                    if (line == "" || line.StartsWith(";") || line.StartsWith("["))
                    {
                        continue;
                    }
                    if (!isHostnameLine(line))
                    {
                        // The reported number is 1-based: i = 1, the second line, is reported as
                        // 2.
                        errors.AppendLine(GlobalData.GetMessage(4051) + ": " + (i + 1));
                        // The loop stops at the first bad line, so at most one hostname error is
                        // appended however many lines are wrong.
                        break;
                    }
                }
            }
            return errors.Length == lengthBefore;
        }

        private static bool isHostnameLine(string line)
        {
            // Exactly one '=' is allowed: "a=b=c" splits into three parts and a line with no '='
            // into one, and both fail.
            string[] nodes = line.Split('=');
            if (nodes.Length != 2 || nodes[0].Trim() == "")
            {
                return false;
            }
            string[] addresses = nodes[1].Split(',');
            if (addresses.Length > 2)
            {
                return false;
            }
            foreach (string address in addresses)
            {
                System.Net.IPAddress parsed;
                // Either address family passes, and spaces around the comma are tolerated because
                // of the Trim.
                if (!System.Net.IPAddress.TryParse(address.Trim(), out parsed))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
