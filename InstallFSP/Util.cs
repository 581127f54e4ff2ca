/*
 * Static helpers for an installer: a log file beside the executable, address arithmetic inside a
 * reserved range, adapter address queries and changes, command lists run as temporary batch files,
 * and configuration file rewrites. The range helpers start from defaults set by their caller,
 * which getReservedIpData overwrites with values cached in GlobalData or else with the JSON answer
 * of an external command, which it then caches. Paths under the install directory need
 * SetInstallPath to have been called first. The file rewriters stream into a ".tmp" file, usually
 * keep a ".bak" of the original and copy the temp file back. Shared static state is returnMsg,
 * NETMASK and installPath.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Management;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Net.NetworkInformation;

namespace InstallFSP
{
    /// <summary>
    /// Summary description for Util.
    /// </summary>
    public class Util
    {
        /// <summary>
        /// Kills a process by image name after a delay, on a thread of its own, so the caller does
        /// not wait. A new Thread is a foreground thread by default, so it keeps the process alive
        /// until the delay and the kill have run.
        /// </summary>
        private class KillTaskClass
        {
            /// <summary>
            /// Delay in seconds before the kill; doTask multiplies it by 1000, so 5 becomes a 5000
            /// ms sleep.
            /// </summary>
            private int second = 0;

            /// <summary>
            /// 需要Kill的进程名称
            /// </summary>
            private string taskName = "";

            /// <summary>
            /// 异步并延时杀进程
            /// </summary>
            /// <param name="second"></param>
            /// <param name="taskName"></param>
            public KillTaskClass(string taskName, int second)
            {
                // Both fields are stored before the thread starts, because doTask reads them on
                // the new thread.
                this.second = second;
                this.taskName = taskName;
                // An empty name starts no thread at all, so the object then does nothing.
                if (taskName != "")
                {
                    Thread t = new Thread(doTask);
                    t.Start();
                }
            }

            /// <summary>
            /// 执行杀进程
            /// </summary>
            private void doTask()
            {
                // Blocks only the worker thread; e.g. second = 3 sleeps 3000 ms before taskkill
                // runs.
                System.Threading.Thread.Sleep(second * 1000);
                if (taskName != "")
                {
                    KillTask(taskName);
                }
            }

            /// <summary>
            /// 杀进程
            /// </summary>
            /// <param name="executeFileName"></param>
            public static void KillTask(string executeFileName)
            {
                //taskkill.exe /f /im executeFileName
                try
                {
                    // taskkill with "/f /im name" forcibly ends every process with that image
                    // name, not just one. WaitForExit waits for taskkill itself, so the kill has
                    // been attempted when this returns. A failure to start it is only written to
                    // the console and never reaches the caller.
                    Process process = new Process();
                    process.StartInfo.FileName = "taskkill.exe";
                    // The name is appended without quotes, so it must be a single token, such as
                    // an exe name without spaces.
                    process.StartInfo.Arguments = "/f /im " + executeFileName;
                    process.StartInfo.UseShellExecute = true;
                    process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    process.Start();
                    process.WaitForExit();
                    process.Close();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        //定义类：install-data.cfg文件内字段
        private class InstallDataCfg
        {
            /// <summary>
            /// Property names match the install-data.cfg JSON keys, which JavaScriptSerializer maps
            /// onto them by name. getOSPlatform reads only install_info.os.
            /// </summary>
            public string install_type { get; set; }
            public string solution_scenes { get; set; }
            public InstallInfoObject install_info { get; set; }
        }

        //定义install-data.cfg文件内install_info属性类
        private class InstallInfoObject
        {
            /// <summary>
            /// Each entry of the os list is a flat string map. getOSPlatform expects "default_os"
            /// and "platform" keys in it.
            /// </summary>
            public List<Dictionary<string, string>> os { get; set; }
        }

        //样式类
        public class StyleButton : System.Windows.Forms.Button
        {
            /// <summary>
            /// Runs on every change of Enabled. The style becomes flat, and the background switches
            /// between a lighter colour when disabled and a darker one when enabled, with white
            /// text in both cases. A button whose Enabled never changes keeps its designer colours,
            /// because nothing else here sets them.
            /// </summary>
            protected override void OnEnabledChanged(EventArgs e)
            {
                // The base call comes first so that EnabledChanged handlers still fire.
                base.OnEnabledChanged(e);
                this.FlatStyle = FlatStyle.Flat;
                if (!this.Enabled)
                {
                    this.BackColor = Color.FromArgb(117, 161, 196);
                    this.ForeColor = Color.FromArgb(255, 255, 255);
                }
                else
                {
                    this.BackColor = Color.FromArgb(42, 96, 142);
                    this.ForeColor = Color.FromArgb(255, 255, 255);
                }
            }
        }

        /// <summary>
        /// Cleared at the start of each five-argument SetIpInfo call. It is filled only when
        /// EnableStatic fails, listing the addresses and masks that were sent and the return code.
        /// </summary>
        public static string returnMsg = "";

        /// <summary>
        /// Mask given to a replaced or added IPv4 address in SetIpInfo, and the value
        /// isCorrectWebMask compares an adapter address's mask against.
        /// </summary>
        public static string NETMASK = "255.255.240.0";

        //重置日志
        public static void ResetLog()
        {
            // The previous log is copied to InstallFSP.log.bak, overwriting any older backup, and
            // then deleted.
            String filePath = GetStartPath() + "\\InstallFSP.log";
            if (File.Exists(filePath))
            {
                try
                {
                    // A failed backup is ignored so the reset still goes ahead.
                    File.Copy(filePath, filePath + ".bak", true);
                }
                catch (Exception ex)
                {
                }

                // This is outside the try, so a delete failure, such as the file being open
                // elsewhere, propagates to the caller.
                File.Delete(filePath);
            }
        }

        //记录日志
        public static void WriteLog(string msg)
        {
            try
            {
                // The file is opened in append mode and closed again for every message, so each
                // call pays for one open. Any error is swallowed, so logging never throws into its
                // callers.
                String filePath = GetStartPath() + "\\InstallFSP.log";
                StreamWriter log = new StreamWriter(filePath, true,
                Encoding.GetEncoding("gb2312"));
                log.WriteLine(msg);
                log.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Wraps an error message into lines of 35 characters and logs it before and after. Each
        /// break position is counted in the original text plus the characters already inserted,
        /// which add_len tracks.
        /// </summary>
        public static string transformMessage(string error_msg)
        {
            int max_len = 35;
            int add_len = 0;
            Util.WriteLog("check subpod.json fail, error_msg before:" + error_msg);
            // The bound is checked again against the growing string. For an 80-character ASCII
            // word: i=1 inserts at 35 ("-\r\n", add_len 3, length 83). i=2 inserts at 70+3=73
            // (add_len 6, length 86). i=3 tests 105+6=111, which is not below 86, so it stops with
            // breaks after original characters 35 and 70.
            for (int i = 1; (i * max_len + add_len) < error_msg.Length; i++)
            {
                // c is the last character kept on the current line and c1 the first character of
                // the next line.
                char c = error_msg[i * max_len + add_len - 1];
                char c1 = error_msg[i * max_len + add_len];
                // A hyphen is added only when the break falls between two non-whitespace ASCII
                // characters, that is inside a Latin word. Next to a space or a non-ASCII
                // character, such as a CJK glyph, a plain line break is used.
                if (!Char.IsWhiteSpace(c) && !Char.IsWhiteSpace(c1) && c < 128 && c1 < 128)
                {
                    error_msg = error_msg.Insert(i * max_len + add_len, "-\r\n");
                    // add_len grows by the inserted length, 3 for "-\r\n" and 2 for "\r\n", so
                    // later positions still land on multiples of 35 in the original text.
                    add_len = add_len + 3;
                }
                else
                {
                    error_msg = error_msg.Insert(i * max_len + add_len, "\r\n");
                    add_len = add_len + 2;
                }
            }
            Util.WriteLog("check subpod.json fail, error_msg after:" + error_msg);
            return error_msg;
        }

        /// <summary>
        /// 检查端口是否可用
        /// </summary>
        /// <param name="address"></param>
        /// <param name="portNum"></param>
        /// <returns></returns>
        public static bool IsPortFree(IPAddress address, int portNum)
        {
            try
            {
                // Reports whether a TCP listener can bind address:port right now, by starting and
                // stopping one. The answer can change as soon as the method returns.
                Util.WriteLog("Check port is free, IP:" + address.ToString() + " Port:" + portNum.ToString());
                TcpListener tl = new TcpListener(address, portNum);
                tl.Start();
                tl.Stop();
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, typically a socket error because the port is in use or the
                // address is not local, counts as not free.
                Util.WriteLog("Port is not free," + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 检查端口是否可用
        /// </summary>
        /// <param name="address"></param>
        /// <param name="portNum"></param>
        /// <returns></returns>
        public static bool IsUdpPortFree(int portNum)
        {
            try
            {
                // The same bind test for UDP on the given port. Failures of any kind mean not free
                // and are not logged.
                UdpClient uc = new UdpClient(portNum);
                uc.Close();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }

        }

        //显示网卡为：网卡名
        public static string GetIFAdapterName(string ifdata)
        {
            int pos = ifdata.LastIndexOf("(");
            if (pos == -1)
            {
                return ifdata;
            }
            else
            {
                return ifdata.Substring(0, pos);
            }
        }

        /// <summary>
        /// Fills ipPart with the leading parts of the reserved range and sets startIpNum and
        /// endIpNum to the last parts of its first and end addresses. Values that are not found
        /// keep what the caller set, which is why every caller passes defaults in.
        /// </summary>
        private static void getReservedIpData(string[] ipPart, ref string startIpNum, ref string endIpNum, bool isIpv6)
        {
            // IPv4 parts are split on "." and IPv6 parts on ":", and the cached pair for the
            // matching IP version is read from GlobalData.
            char split_flag = '.';
            string reservedIpRecommend = GlobalData.reservedIpRecommendV4;
            string reservedIpEnd = GlobalData.reservedIpEndV4;
            if (isIpv6)
            {
                split_flag = ':';
                reservedIpRecommend = GlobalData.reservedIpRecommendV6;
                reservedIpEnd = GlobalData.reservedIpEndV6;
            }
            // When both cached values are present, no command runs. So once the external query has
            // succeeded, later calls for that IP version skip it.
            if ((reservedIpRecommend != "") && (reservedIpEnd != ""))
            {
                string[] ipSplit = reservedIpRecommend.Split(new char[] { split_flag });
                int iplen = ipSplit.Length;
                for (int i = 0; i < iplen - 1; i++)
                {
                    ipPart[i] = ipSplit[i];
                }
                startIpNum = ipSplit[iplen - 1];
                // Only the last part of the end address is kept. Its leading parts are not
                // compared with those of the recommended address.
                endIpNum = reservedIpEnd.Substring(reservedIpEnd.LastIndexOf(split_flag) + 1);
            }
            else
            { 
                // The batch switches to the drive of the start path and changes into it, since cd
                // alone does not change the drive in cmd. It then runs the query with the
                // configured IP type as its argument.
                string getipv4_cmd = "packageinstall get_internalbase " + GlobalData.ip_type_from_config;
                ArrayList cmdList = new ArrayList();
                cmdList.Add("");
                cmdList.Add(GetDrive(Util.GetStartPath()));
                cmdList.Add("cd \"" + Util.GetStartPath() + "\"");
                cmdList.Add("");
                cmdList.Add(getipv4_cmd);
                cmdList.Add("");
                Util.WriteLog("start get_internalbase.");
                // Execute writes and runs these lines as get_internalbase.cmd in the temp folder
                // and returns all of standard output.
                string contents = Util.Execute(cmdList, "get_internalbase", true, null);
                // Outer line breaks are trimmed, CRLF becomes LF and only the last line is kept,
                // so anything printed before the answer, such as echoed batch lines, is ignored.
                string[] arrayContents = contents.Trim(new char[] { '\n' }).Trim(new char[] { '\r' }).Replace("\r\n", "\n").Split(new char[] { '\n' });
                string getInternalBaseResult = arrayContents[arrayContents.Length-1].Trim();
                Util.WriteLog("get and update internalbase result content=" + getInternalBaseResult);
                //获取文件内容，如果内容包含{}则认为内容正确，使用JSON串
                if (getInternalBaseResult.Contains("{") && getInternalBaseResult.Contains("}"))
                {
                    try
                    {
                        // If any of the four keys read below is missing, a KeyNotFoundException is
                        // thrown. The catch turns it into a log entry and leaves the outputs at
                        // their defaults.
                        Dictionary<string, string> json = new JavaScriptSerializer().Deserialize<Dictionary<string, string>>(getInternalBaseResult);
                        string reservedipVal = json["reserved_ip_start"];
                        string reservedipEndVal = json["reserved_ip_end"];
                        // The leading parts come from reserved_ip_start, while startIpNum comes
                        // from recommend_dhcp_server_ip. Callers therefore combine the prefix of
                        // the reserved start with the last part of the recommended server address.
                        string[] ipSplit = reservedipVal.Split(new char[] { split_flag });
                        string recommend_dhcp_server_ip = json["recommend_dhcp_server_ip"];
                        string reserved_ip_end = json["reserved_ip_end"];
                        if (isIpv6)
                        {
                            // Caching here means later calls for this version take the first
                            // branch and no longer run the command.
                            GlobalData.reservedIpRecommendV6 = recommend_dhcp_server_ip;
                            GlobalData.reservedIpEndV6 = reserved_ip_end;
                        }
                        else
                        {
                            GlobalData.reservedIpRecommendV4 = recommend_dhcp_server_ip;
                            GlobalData.reservedIpEndV4 = reserved_ip_end;
                        }
                        startIpNum = recommend_dhcp_server_ip.Substring(recommend_dhcp_server_ip.LastIndexOf(split_flag) + 1);
                        endIpNum = reserved_ip_end.Substring(reserved_ip_end.LastIndexOf(split_flag) + 1);
                        int iplen = ipSplit.Length;
                        for (int i = 0; i < iplen - 1; i++)
                        {
                            ipPart[i] = ipSplit[i];
                        }
                    }
                    catch (Exception ex)
                    {
                        transformMessage(ex.Message);
                        // Failures are only logged, and the caller's defaults stay in place.
                        Util.WriteLog("getReservedIpData unknown_error: " + ex.Message);
                    }
                }
            }
            
        }

        /// <summary>
        /// 从dhcp.ini文件获取当前的提供服务的起始结束IP, 还有本机ip的前面部分
        /// </summary>
        /// <returns></returns>
        ///
        public static string GetReservedIpMask(bool isIpv6)
        {
            // Defaults used when getReservedIpData finds nothing: the IPv4 prefix parts 172, 28,
            // 15 and the IPv6 parts fc00, ac1c. The eight slots can hold up to eight leading
            // parts.
            string[] ipv4 = new string[] { "172", "28", "15", "", "", "", "", "" };
            string[] ipv6 = new string[] { "fc00", "ac1c", "", "", "", "", "", "" };
            string[] ipPart = ipv4;
            string startIpNum = "0";
            string endIpNum = "0";
            string split = ".";
            if (isIpv6)
            {
                ipPart = ipv6;
                startIpNum = "f00";
                endIpNum = "fff";
                split = ":";
            }
            getReservedIpData(ipPart, ref startIpNum, ref endIpNum, isIpv6);

            int iplen = ipPart.Length;
            string reservedIpMask = "";
            int ipLoop = 0;
            // A part gets a separator only when the next slot is non-empty, so the result has no
            // trailing separator. With the defaults, "172" and "28" each get a ".", the loop stops
            // at the empty slot after "15", and the check below appends "15", giving "172.28.15".
            // The IPv6 defaults give "fc00:ac1c".
            for (; ipLoop < iplen - 1; ipLoop++)
            {
                if (ipPart[ipLoop + 1] == "")
                {
                    break;
                }
                reservedIpMask = reservedIpMask + ipPart[ipLoop] + split;
            }
            // True whenever an empty slot ended the loop; it adds the last non-empty part without
            // a separator.
            if (ipLoop < iplen - 1)
            {
                reservedIpMask += ipPart[ipLoop];
            }
            return reservedIpMask;
        }

        /// <summary>
        /// 从dhcp.ini文件获取当前的提供服务的起始结束IP, 还有本机ip的前面部分
        /// </summary>
        /// <returns></returns>
        public static string GetCorrectIP(bool isIpv6)
        {
            string[] ipv4 = new string[] { "172", "28", "15", "", "", "", "", "" };
            string[] ipv6 = new string[] { "fc00", "ac1c", "", "", "", "", "", "" };
            string[] ipPart = ipv4;
            string startIpNum = "0";
            string endIpNum = "0";
            int convert_num_flag = 10;
            string split_flag = ".";
            if (isIpv6)
            {
                ipPart = ipv6;
                startIpNum = "f00";
                endIpNum = "fff";
                convert_num_flag = 16;
                split_flag = ":";
            }
            getReservedIpData(ipPart, ref startIpNum, ref endIpNum, isIpv6);

            int iplen = ipPart.Length;
            string reservedIpMask = "";
            // Unlike in GetReservedIpMask, every joined part keeps a trailing separator, so the
            // last part can be appended directly: "172.28.15." + "20".
            for (int i = 0; i < iplen; i++)
            {
                if (ipPart[i] == "")
                {
                    break;
                }
                reservedIpMask = reservedIpMask + ipPart[i] + split_flag;
            }
            // endIpNum is parsed in base 10 or 16, and a non-numeric value throws a
            // FormatException to the caller. Subtracting one turns the exclusive end used by
            // isCorrectWebIP into the last usable address.
            int endIpNumInt = Convert.ToInt32(endIpNum, convert_num_flag) - 1;
            string endIp = "";
            if (isIpv6)
            {
                // IPv6 prefixes stop at the empty slot left by "::", so a second ":" restores it:
                // "fc00:ac1c:" becomes "fc00:ac1c::".
                reservedIpMask = reservedIpMask + split_flag;
                // "{0:X}" writes upper-case hex. With start "f00" and end "fff" the range reads
                // "fc00:ac1c::f00-fc00:ac1c::FFE", and the start keeps the case it came in with.
                endIp = string.Format("{0:X}", endIpNumInt);
            }
            else
            {
                endIp = endIp + endIpNumInt;
            }
            string startIp = reservedIpMask + startIpNum;
            endIp = reservedIpMask + endIp;
            return startIp + "-" + endIp;

        }

        /// <summary>
        /// 根据选中的网卡，获取该网卡指定IP版本的IP
        /// </summary>
        /// <param name="ifdata"></param>
        /// <returns></returns>
        public static string GetDhcpFromIF(string ifdata, bool isIpv6)
        {
            Util.WriteLog("GetDhcpFromIF ifdata: " + ifdata);
            int pos = ifdata.LastIndexOf("(");
            int end;
            string ipdata;
            if (pos != -1)
            {
                // An entry with a "(" but no later ")" gives end = -1, and Substring then throws
                // ArgumentOutOfRangeException.
                end = ifdata.IndexOf(")", pos);
                ipdata = ifdata.Substring(pos + 1, end - (pos + 1));
                string[] ips = ipdata.Split(new char[] { ',' });
                foreach (string str in ips)
                {
                    if (isCorrectWebIP(str, isIpv6))
                    {
                        Util.WriteLog("GetDhcpFromIF ipaddr: " + str);
                        return str;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// 根据选中的网卡，获取该网卡指定IP版本的IP，且该IP地址在本机不存在的IP
        /// </summary>
        /// <param name="ifdata"></param>
        /// <returns></returns>
        public static string GetDhclientFromIF(string ifdata, bool isIpv6)
        {
            // Picks an address near the adapter's in-range one that no local interface already
            // uses. It steps the last part forward, starting from the adapter's address, or from
            // GetNewIP's pick when the adapter has none, until the candidate is absent from
            // GetLocalIP.
            char split_flag = '.';
            int convert_num_flag = 10;
            string num_flag = "d";
            if (isIpv6)
            {
                split_flag = ':';
                convert_num_flag = 16;
                num_flag = "x";
            }
            // The local list is read only once, so addresses added elsewhere while the loop runs
            // are not seen.
            ArrayList ipArr = Util.GetLocalIP(isIpv6);
            //从网卡信息里面带的 DHCP IP
            String dhcpip = GetDhcpFromIF(ifdata, isIpv6);
            //如果网卡信息中不带DHCP信息，从可用的IP中获取
            if (dhcpip == "")
            {
                // When both lookups fail, dhcpip stays "", the split yields one empty part, and
                // the conversion below throws a FormatException.
                dhcpip = GetNewIP(isIpv6);
            }
            string[] ipParts = dhcpip.Split(new char[] { split_flag });
            int len = ipParts.Length;
            // The last part is parsed as decimal or hex, matching how it is written back.
            int lastPart = Convert.ToInt32(ipParts[len - 1], convert_num_flag);
            string newip;
            int retryNum = 0;
            do
            {
                newip = "";
                if (isIpv6)
                {
                    // For IPv6 the counter runs f00..fff and wraps from fff back to f01.
                    if (lastPart >= Convert.ToInt32("fff", 16))
                    {
                        lastPart = Convert.ToInt32("f01", 16);
                    }
                    else
                    {
                        lastPart++;
                    }
                }
                else
                {
                    // IPv4 cycles through 1..254: 253 becomes 254 and 254 becomes 1, so 0 and 255
                    // are never produced.
                    if (lastPart > 253)
                    {
                        lastPart = 1;
                    }
                    else
                    {
                        lastPart++;
                    }
                }

                //修改dhcpip
                for (int j = 0; j < len - 1; j++)
                {
                    newip += ipParts[j] + split_flag;
                }
                // "d" writes decimal and "x" lower-case hex, matching the lower-case text of local
                // IPv6 addresses so that Contains can find them.
                newip += lastPart.ToString(num_flag);
                retryNum++;
                // The 254th candidate is never checked. At most 253 candidates are tried before ""
                // signals that no free address was found.
                if (retryNum > 253)
                {
                    return "";
                }
            }
            while (ipArr.Contains(newip));
            return newip;
        }

        /// <summary>
        /// 计算缺省供IS安装的仿真网地址
        /// </summary>
        /// <param name="osversion"></param>
        /// <param name="comversion"></param>
        /// <returns></returns>
        public static string GetNewIP(bool isIpv6)
        {
            ArrayList ipArr = Util.GetLocalIP(isIpv6);
            bool issame = false;
            string startIp = "127", endIp = "255";
            string[] ipv4 = new string[] { "172", "28", "15", "", "", "", "", "" };
            string[] ipv6 = new string[] { "fc00", "ac1c", "", "", "", "", "", "" };
            string[] ipPart = ipv4;
            string num_flag = "d";
            int convert_num_flag = 10;
            string split_flag = ".";
            if (isIpv6)
            {
                startIp = "f00";
                endIp = "fff";
                ipPart = ipv6;
                num_flag = "x";
                convert_num_flag = 16;
                split_flag = ":";
            }
            getReservedIpData(ipPart, ref startIp, ref endIp, isIpv6);

            int iplen = ipPart.Length;
            string ip = "";
            string newip = "";
            for (int i = 0; i < iplen; i++)
            {
                if (ipPart[i] == "")
                {
                    break;
                }
                ip = ip + ipPart[i] + split_flag;
            }
            // Ending an IPv6 prefix at its empty slot drops the "::", so an extra ":" is added to
            // form "fc00:ac1c::".
            if (isIpv6)
            {
                ip = ip + split_flag;
            }
            Util.WriteLog("GetNewIP " + ip + "startIp: " + startIp + "endIp: " + endIp);

            while (true)
            {
                issame = false;
                // The candidate uses the current startIp. startIp is then advanced at once and
                // written back in decimal or lower-case hex.
                newip = ip + startIp;
                startIp = (Convert.ToInt32(startIp, convert_num_flag) + 1).ToString(num_flag);
                foreach (string tmp in ipArr)
                {
                    // Exact string comparison against the IPAddress.ToString text of local
                    // addresses.
                    if (tmp == newip)
                    {
                        issame = true;
                        break;
                    }
                }
                if (issame == false)
                {
                    Util.WriteLog("GetNewIP the ip is " + newip);
                    return newip;
                }

                // issame is always true at this point, so the loop ends once the advanced start
                // reaches the end. With an end of 250, 249 is the last candidate tried.
                if (!(issame && (Convert.ToInt32(startIp, convert_num_flag) < Convert.ToInt32(endIp, convert_num_flag))))
                {
                    break;
                }
            }
            Util.WriteLog("GetNewIP failed ,return null string");
            return "";
        }

        /// <summary>
        /// 判断ip是否在当前缺省范围内
        /// </summary>
        /// <param name="adapter_name"></param>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static bool isCorrectWebIP(string ip, bool isIpv6)
        {
            Util.WriteLog("GetCorrectIP ip: " + ip + " isIpv6=" + isIpv6);
            string startIp = "127", endIp = "255";
            string[] ipv4 = new string[] { "172", "28", "15", "", "", "", "", "" };
            string[] ipv6 = new string[] { "fc00", "ac1c", "", "", "", "", "", "" };
            string[] ipPart = ipv4;
            char split_flag = '.';
            int convert_num_flag = 10;
            if (isIpv6)
            {
                startIp = "f00";
                endIp = "fff";
                ipPart = ipv6;
                split_flag = ':';
                convert_num_flag = 16;
            }
            // Splitting "fc00:ac1c::f10" on ":" gives fc00, ac1c, "", f10. The empty part matches
            // the empty slot that ends the IPv6 prefix, so compressed addresses compare part by
            // part.
            string[] ipSplit = ip.Split(new char[] { split_flag });
            getReservedIpData(ipPart, ref startIp, ref endIp, isIpv6);

            int ipSplitlen = ipSplit.Length;
            int iplen = ipPart.Length;
            // An address with more than nine parts, the eight prefix slots plus a last part, is
            // rejected at once.
            if (ipSplitlen > (iplen + 1))
            {
                Util.WriteLog("currentip has " + ipSplitlen + "parts, reservedIp has " + (iplen + 1) + "parts");
                return false;
            }
            int i;
            for (i = 0; i < ipSplitlen - 1; i++)
            {
                if (ipSplit[i] != ipPart[i])
                {
                    Util.WriteLog("currentip "+i+"part:" + ipSplit[i] + ", reservedIp:" + ipPart[i]);
                    return false;
                }
            }

            // The prefix slots past the compared parts must all be empty, so an address shorter
            // than the prefix fails. "172.28.30" compares 172 and 28, then finds "15" still unused
            // and returns false.
            for (; i < iplen; i++)
            {
                if (ipPart[i] != "")
                {
                    return false;
                }
            }
            // Both bounds are parsed in the same base as the address part. The end is exclusive,
            // which matches the minus one in GetCorrectIP.
            int lastIpPart = Convert.ToInt32(ipSplit[ipSplitlen - 1], convert_num_flag);
            if (lastIpPart >= Convert.ToInt32(startIp, convert_num_flag) &&
                         lastIpPart < Convert.ToInt32(endIp, convert_num_flag))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断apply_maask是否和当前的一致
        /// </summary>
        /// <param name="adapter_name"></param>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static bool isCorrectWebMask(string ifAdapter, string ip)
        {
            // Only an address found on the named adapter with a different IPv4 mask gives false;
            // an address that is not on the adapter counts as correct. The mask text is compared
            // with NETMASK as IPAddress.ToString writes it.
            UnicastIPAddressInformation ipAdressInfo = findIpInAdapter(ifAdapter, ip);
            if ((null != ipAdressInfo) && (ipAdressInfo.IPv4Mask.ToString() != NETMASK))
            {
                return false;
            }
            return true;
        }

        //判断是否是ipv4地址
        public static bool isIpv4(string ipStr)
        {
            // IPAddress.TryParse also accepts short forms such as "10.1" or "64", as well as IPv6
            // text. Requiring exactly four dot-separated parts keeps only full dotted IPv4.
            // SetIpInfo relies on this to drop IPv6 addresses and prefix lengths from the WMI
            // arrays.
            IPAddress ipAddress;
            if (IPAddress.TryParse(ipStr, out ipAddress))
            {
                if (ipStr.Split(new char[] { '.' }).Length == 4)
                    return true;
            }
            return false;
        }

        //判断ip地址是否属于指定网卡
        public static bool IsIpInAdapter(string adapterName, string newIpAddr)
        {
            // True when findIpInAdapter finds the exact address text on the adapter.
            UnicastIPAddressInformation ipAdressInfo = findIpInAdapter(adapterName, newIpAddr);
            if (null != ipAdressInfo)
            {
                return true;
            }
            return false;
        }

        //遍历检查IP地址是否属于指定网卡
        private static UnicastIPAddressInformation findIpInAdapter(string adapterName, string newIpAddr)
        {
            // The adapter name must match NetworkInterface.Name exactly, and the address must
            // match its IPAddress.ToString text exactly. The first match is returned, or null when
            // there is none.
            NetworkInterface[] allAdapter = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in allAdapter)
            {
                if (adapter.Name != adapterName)
                    continue;
                IPInterfaceProperties adapterProperties = adapter.GetIPProperties();
                foreach (UnicastIPAddressInformation ipAdressInfo in adapterProperties.UnicastAddresses)
                {
                    string currentIp = ipAdressInfo.Address.ToString();
                    if (currentIp == newIpAddr)
                    {
                        return ipAdressInfo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取网卡和ewMAC的映射map
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetAdapterMacMap()
        {
            // Keys are the names of Ethernet adapters that are up and have a non-empty MAC. Values
            // are PhysicalAddress.ToString text, upper-case hex with no separators, which
            // SetIpInfo compares with the WMI MAC after removing its colons. Dictionary.Add throws
            // if two such adapters share a name.
            Dictionary<string, string> adapter_macmap = new Dictionary<string, string>();
            NetworkInterface[] interfaceEntries;
            interfaceEntries = NetworkInterface.GetAllNetworkInterfaces();
            int nInterfaceNum = interfaceEntries.Length;
            for (int i = 0; i < nInterfaceNum; i++)
            {
                NetworkInterface InterfaceInfo = interfaceEntries[i];
                if ((InterfaceInfo.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                    && (InterfaceInfo.OperationalStatus == OperationalStatus.Up))
                {
                    string adaptername = InterfaceInfo.Name;
                    if (InterfaceInfo.GetPhysicalAddress().ToString() != "")
                    {
                        adapter_macmap.Add(adaptername, InterfaceInfo.GetPhysicalAddress().ToString());
                    }
                }
            }
            return adapter_macmap;
        }

        /// <summary>
        /// 设定IP信息
        /// </summary>
        /// <param name="ifAdapter"></param>
        /// <param name="ipOld"></param>
        /// <param name="ipNew"></param>
        /// <returns></returns>
        public static bool SetIpInfo(string adapter, string ipNew, bool isIpv6)
        {
            // IPv6 goes through netsh. IPv4 passes an empty old address, which makes the
            // five-argument overload append ipNew with NETMASK to the adapter's existing
            // addresses.
            if (isIpv6)
            {
                return SetIpv6Info(adapter, ipNew);
            }
            return SetIpInfo(adapter, "", ipNew, NETMASK, "");
        }

        /// <summary>
        /// 设定IP信息
        /// </summary>
        /// <param name="ifAdapter"></param>
        /// <param name="ipOld"></param>
        /// <param name="ipNew"></param>
        /// <returns></returns>
        public static bool SetIpInfo(string adapter, string ipOld, string ipNew, string subnetMaskDefault, string gatewayDefault)
        {
            // Rewrites one adapter's IPv4 address list through WMI EnableStatic. It finds each
            // IP-enabled WMI configuration whose MAC matches the adapter, rebuilds the full
            // address and mask lists with ipOld replaced or ipNew appended, and sends them back.
            // EnableStatic takes the complete list, so the existing addresses are sent again.
            // returnMsg is cleared first.
            returnMsg = "";
            ManagementBaseObject inPar = null;
            ManagementBaseObject outPar = null;
            // 配置IP地址和子网掩码的方法
            using(ManagementClass oMClass = new ManagementClass("Win32_NetworkAdapterConfiguration"))
            {
                //获取所有网卡的设置信息集合
                ManagementObjectCollection oMObjectCollection = oMClass.GetInstances();
                // The adapter name is turned into a MAC, and the WMI entries are matched on that
                // MAC.
                Dictionary<string, string> adapter_macmap = Util.GetAdapterMacMap();

                //遍历所有网卡
                if(adapter_macmap.ContainsKey(adapter))
                {
                    //获取当前网卡的MAC
                    string macaddr = adapter_macmap[adapter];
                    // Every IP-enabled entry with a matching MAC is updated in turn, and the first
                    // failure returns at once.
                    foreach (ManagementObject oMObject in oMObjectCollection)
                    {
                        if ((bool)oMObject["IPEnabled"])
                        {
                            string adapterMacaddr = (string)oMObject["MacAddress"];
                            // A WMI entry with no MacAddress is another adapter, so it is skipped.
                            if ((null == adapterMacaddr) || (adapterMacaddr.Replace(":", "") != macaddr))
                            {
                                continue;
                            }

                            // These arrays mix IPv4 and IPv6 entries, and the IPv6 masks are
                            // prefix lengths, hence the isIpv4 filter on both.
                            string[] ips = (string[])oMObject["IPAddress"];
                            string[] netmasks = (string[])oMObject["IPSubnet"];
                            ArrayList ipModify = new ArrayList();
                            ArrayList netmastsModify = new ArrayList();
                            ArrayList gatewaysModify = new ArrayList();

                            // i counts IPv4 entries starting from 1. j remembers the position of
                            // ipOld, or stays 0 when it is absent, so that the mask at the same
                            // IPv4 position can be swapped below.
                            int i = 0, j = 0;
                            if (null != ips)
                            {
                                i = 0;
                                foreach (string ip in ips)
                                {
                                    if (isIpv4(ip))
                                    {
                                        i++;
                                        if (ip == ipOld)
                                        {
                                            ipModify.Add(ipNew);
                                            j = i;
                                        }
                                        else
                                        {
                                            ipModify.Add(ip);
                                        }
                                    }

                                }
                            }

                            if (null != netmasks)
                            {
                                i = 0;
                                foreach (string netmask in netmasks)
                                {
                                    //If per adapter have more than one mask, should be assign the correct one for each address.
                                    if (isIpv4(netmask))
                                    {
                                        i++;
                                        if (i == j)
                                        {
                                            netmastsModify.Add(NETMASK);
                                        }
                                        else
                                        {
                                            netmastsModify.Add(netmask);
                                        }
                                    }
                                }
                            }
                            // An empty ipOld never matches, because "" fails isIpv4. So j stays 0,
                            // no mask is swapped, and ipNew is appended. With an empty
                            // subnetMaskDefault no mask is appended, and the two arrays then
                            // differ in length.
                            if (ipOld == "")
                            {
                                ipModify.Add(ipNew);
                                if (subnetMaskDefault != "")
                                {
                                    netmastsModify.Add(subnetMaskDefault);
                                }
                            }
                            inPar = oMObject.GetMethodParameters("EnableStatic");
                            // 设置IP地址和子网掩码
                            inPar["IPAddress"] = ipModify.ToArray();
                            inPar["SubnetMask"] = netmastsModify.ToArray();
                            outPar = oMObject.InvokeMethod("EnableStatic", inPar, null);
                            // Any non-zero ReturnValue counts as failure here. returnMsg then gets
                            // each address and mask, each followed by " | ", and finally the
                            // return code.
                            if ((uint)(outPar.Properties["ReturnValue"].Value) != 0)
                            {
                                returnMsg += " ips to update:";
                                foreach (string ipsTmp in ipModify)
                                {
                                    returnMsg += ipsTmp;
                                    returnMsg += " | ";
                                }
                                returnMsg += " subnetmask to update:";
                                foreach (string netmaskmp in netmastsModify)
                                {
                                    returnMsg += netmaskmp;
                                    returnMsg += " | ";
                                }
                                returnMsg += " Set ip return:" + (uint)outPar.Properties["ReturnValue"].Value;
                                return false;
                            }
                        }
                    }
                    // Also reached when no IP-enabled entry matched the MAC, in which case nothing
                    // was changed.
                    return true;
                }
                else
                {
                    // An adapter that is not in the map gives false without touching WMI. This
                    // covers a down adapter, a non-Ethernet one, one without a MAC, or an unknown
                    // name.
                    return false;
                }
            }
            
        }

        /// <summary>
        /// 设定当前主机ipv6地址
        /// </summary>
        /// <param name="adapter">网卡名称</param>
        /// <param name="ipNew">新IP</param>
        /// <returns></returns>
        public static bool SetIpv6Info(string adapter, string ipNew)
        {
            // Rejects a null adapter name, a name containing a double quote, percent sign, CR or
            // LF, and text that does not parse as an IP address. The name goes inside quotes in a
            // batch line, where a quote or line break would end it early and cmd expands percent
            // signs.
            IPAddress parsedIp;
            if (adapter == null || adapter.IndexOfAny(new char[] { '"', '%', '\r', '\n' }) != -1 || !IPAddress.TryParse(ipNew, out parsedIp))
            {
                Util.WriteLog("SetIpv6Info invalid adapter name or ip address.");
                return false;
            }
            ArrayList cmdList = new ArrayList();
            cmdList.Add("");
            // The batch runs netsh from the install directory, changing the drive first because cd
            // alone does not change it.
            cmdList.Add(GetDrive(Util.GetInstallPath()));
            cmdList.Add("cd \"" + Util.GetInstallPath() + "\"");
            cmdList.Add("netsh interface ipv6 add address \"" + adapter + "\" " + ipNew);
            // The netsh output is only logged; success is judged by the check that follows.
            string contents = Util.Execute(cmdList, "addIpv6Address", true, null);
            Util.WriteLog("execute SetIpv6Info content: "+ contents);
            // Success means some adapter entry contains both the name and ipNew as substrings.
            // ipNew must therefore be in the lower-case compressed form IPAddress.ToString
            // produces, and a name that is a prefix of another adapter's name can match that other
            // adapter.
            ArrayList ipArr = GetIFAdapterInfo(true);
            bool contain = false;
            foreach (string ifdata in ipArr)
            {
                if ((ifdata.IndexOf(adapter) != -1) && (ifdata.IndexOf(ipNew) != -1))
                {
                    contain = true;
                    break;
                }
            }
            return contain;
        }

        /// <summary>
        /// 获取当前主机可用网卡
        /// </summary>
        /// <param name="isIpv6">是否需要ip版本6</param>
        /// <returns>sp（分隔符）形式获取当前可用的网卡信息</returns>
        public static ArrayList GetIFAdapterInfo(bool isIpv6)
        {
            // Builds one entry per Ethernet adapter that is up, either "Name" or "Name(ip1,ip2)"
            // listing its addresses of the requested family. GetIFAdapterName and GetDhcpFromIF
            // parse this format back.
            ArrayList retSt = new ArrayList();
            NetworkInterface[] allAdapter = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in allAdapter)
            {
                IPInterfaceProperties adapterProperties = adapter.GetIPProperties();
                string ipinfo = "";
                // Addresses are gathered for every adapter, but only Ethernet adapters that are up
                // are added below.
                foreach (UnicastIPAddressInformation ipAdressInfo in adapterProperties.UnicastAddresses)
                {
                    string currentIp = ipAdressInfo.Address.ToString();
                    if (IPAddress.Parse(currentIp) == null) continue;
                    AddressFamily addrType;
                    if (isIpv6)
                    {
                        addrType = AddressFamily.InterNetworkV6;
                    }
                    else
                    {
                        addrType = AddressFamily.InterNetwork;
                    }
                    // Only addresses of the requested family are joined, separated by commas, in
                    // the order the system reports them.
                    if (ipAdressInfo.Address.AddressFamily == addrType)
                    {
                        if (ipinfo == "")
                        {
                            ipinfo = currentIp;
                        }
                        else
                        {
                            ipinfo = ipinfo + "," + currentIp;
                        }
                    }
                }
                if ((adapter.OperationalStatus == OperationalStatus.Up) &&
                    (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet))
                {
                    if (ipinfo == "")
                    {
                        retSt.Add(adapter.Name);
                    }
                    else
                    {
                        retSt.Add(adapter.Name + "(" + ipinfo + ")");
                    }
                }
            }
            return retSt;
        }

        /// <summary>
        /// 获取本机可用IP
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetLocalIP(bool isIpv6)
        {
            // Collects every unicast address of the requested family on all adapters, including
            // down, loopback and non-Ethernet ones, as IPAddress.ToString text. GetNewIP and
            // GetDhclientFromIF use this list to avoid addresses that are already taken.
            AddressFamily addrType = AddressFamily.InterNetwork;
            if (isIpv6)
            {
                addrType = AddressFamily.InterNetworkV6;
            }
            ArrayList ipAddrList = new ArrayList();
            NetworkInterface[] allAdapter = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in allAdapter)
            {
                IPInterfaceProperties adapterProperties = adapter.GetIPProperties();

                foreach (UnicastIPAddressInformation ipAdressInfo in adapterProperties.UnicastAddresses)
                {
                    string currentIp = ipAdressInfo.Address.ToString();
                    IPAddress thisIp = IPAddress.Parse(currentIp);
                    if (thisIp.AddressFamily == addrType)
                    {
                        ipAddrList.Add(currentIp);
                    }
                }
            }
            return ipAddrList;
        }

        /// <summary>
        /// 获取探测到的 GPLDK 部署文件包的最大文件长度，该值供安装程序查找版本底层信息使用
        /// </summary>
        /// <returns></returns>
        public static int GetVersionExtractLength()
        {
            //缺省值
            int deploy_pkg_len = 0;

            // Reads max_fsp_path.cfg beside the executable. Every line that IsNum accepts
            // overwrites the value, so the last numeric line wins, and 18 is then added. Lines
            // "abc" and "120" give 138, and a missing file gives 18.
            string filePath = GetStartPath() + "\\max_fsp_path.cfg";
            FileInfo fi = new FileInfo(filePath);
            if (fi.Exists)
            {
                // The reader is outside any try, so an I/O error while reading reaches the caller.
                StreamReader sr = new StreamReader(filePath,
                Encoding.GetEncoding("gb2312"));
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (Util.IsNum(line))
                    {
                        try
                        {
                            deploy_pkg_len = Convert.ToInt32(line);
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
                sr.Close();
            }
            deploy_pkg_len = deploy_pkg_len + 18;
            return deploy_pkg_len;
        }

        /// <summary>
        /// 判断某字段是否在配置文件中存在
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public static bool SectionExists(Hashtable config_data, string section)
        {
            // Membership test on a section table; a null table counts as missing.
            if ((config_data != null) && config_data.ContainsKey(section))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取对应value值
        /// </summary>
        /// <param name="dataList"></param>
        /// <param name="key"></param>
        /// <param name="default_value"></param>
        /// <returns></returns>
        public static String GetValue(ArrayList dataList, string key, String default_value = "")
        {
            // Sections hold string[2] pairs of key and value. A null list, null key or empty list
            // returns "" rather than default_value, which is used only when a non-empty list lacks
            // the key. The first matching pair wins, and its value is trimmed.
            if ((dataList == null) || (key == null) || (dataList.Count == 0))
            {
                return "";
            }

            for (int i = 0; i < dataList.Count; i++)
            {
                string[] keyvalue = (string[])dataList[i];
                if (keyvalue[0] == key)
                {
                    return keyvalue[1].Trim();
                }
            }
            return default_value;
        }

        /// <summary>
        /// Inserts or updates one key in a section of GlobalData.sysConfigData, storing a null
        /// value as "".
        /// </summary>
        public static void SetSysConfigData(string section, String key, String value)
        {
            if (value == null)
            {
                value = "";
            }
            // A missing section is created holding just this pair.
            if (!SectionExists(GlobalData.sysConfigData, section))
            {
                GlobalData.sysConfigData.Add(section, new ArrayList());
                ArrayList sysCfgData = (ArrayList)GlobalData.sysConfigData[section];
                sysCfgData.Add(new string[] { key, value });
                return;
            }
            ArrayList dataList = (ArrayList)GlobalData.sysConfigData[section];
            for (int i = 0; i < dataList.Count; i++)
            {
                string[] keyvalue = (string[])dataList[i];
                if (keyvalue[0] == key)
                {
                    // An existing key gets a new pair array in its slot, so its position in the
                    // list is kept.
                    dataList[i] = new string[] { key, value };
                    return;
                }
            }
            // New keys go to the end of the section.
            dataList.Add(new string[] { key, value });
        }


        //检查sys.cfg中的安装模式为静默安装模式或标准模式
        //是静默安装返回true，非静默安装返回false
        public static bool isForceSkip()
        {
            // Silent mode means the "auto_install" key of the "windows" section reads "true",
            // ignoring case and surrounding spaces, so " TRUE " is accepted. A missing section
            // gives a null list, GetValue returns "" and the answer is false; any exception also
            // gives false.
            try
            {
                ArrayList SystemArrayList = (ArrayList)GlobalData.sysConfigData["windows"];
                String force_skip = Util.GetValue(SystemArrayList, "auto_install", "");
                if (force_skip.ToLower().Trim() == "true")
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// True when the "packages" section has a non-blank fs_openstack_patch_pkg_path. Missing
        /// data or any exception gives false.
        /// </summary>
        public static bool isFspPatchSelect()
        {
            try
            {
                ArrayList SystemArrayList = (ArrayList)GlobalData.sysConfigData["packages"];
                String fspPatchFilePath = Util.GetValue(SystemArrayList, "fs_openstack_patch_pkg_path", "");
                if(fspPatchFilePath.ToLower().Trim() == "")
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 判断是否是数字字符串(不带小数位)
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool IsNum(object input)
        {
            // Accepts anything whose ToString is a whole number from 0 to int.MaxValue.
            // Convert.ToInt32 tolerates surrounding spaces and a "+" sign, so " +5 " passes, while
            // "-3", "12.5" and the overflowing "99999999999" return false.
            if (input == null)
            {
                return false;
            }
            String str = input.ToString();
            if (str.Trim() == "")
            {
                return false;
            }
            try
            {
                int reslut = Convert.ToInt32(str);
                if (0 > reslut)
                {
                    return false;
                }
                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 检查能否ping通特定IP
        /// </summary>
        /// <param name="serverip"></param>
        /// <returns></returns>
        public static bool CheckServer(String serverip)
        {
            // Sends one echo with ping.exe and reports success when an output line contains
            // "TTL=", which only reply lines carry. An unreachable reply or a failure to start
            // ping gives false. Reading stops at the first matching line.
            bool ret = false;
            try
            {
                Process pingProcess = new Process();
                pingProcess.StartInfo.FileName = "ping.exe";
                // The address is appended without quotes before "-n 1", so it must be a single
                // token.
                pingProcess.StartInfo.Arguments = serverip + " -n 1";
                pingProcess.StartInfo.UseShellExecute = false;
                pingProcess.StartInfo.RedirectStandardInput = true;
                pingProcess.StartInfo.RedirectStandardOutput = true;
                pingProcess.StartInfo.RedirectStandardError = true;
                pingProcess.StartInfo.CreateNoWindow = true;
                pingProcess.Start();
                StreamReader streamIn = pingProcess.StandardOutput;
                string text;
                while ((text = streamIn.ReadLine()) != null)
                {
                    if (text.IndexOf("TTL=") != -1)
                    {
                        ret = true;
                        break;
                    }
                }
                pingProcess.Close();
            }
            catch (Exception ex)
            {
            }
            return ret;

        }

        /// <summary>
        /// 获取当前应用所在的目录
        /// </summary>
        /// <returns></returns>
        public static String GetStartPath()
        {
            // Directory of the executable. The log, max_fsp_path.cfg, the temp batch files and the
            // get_internalbase call all work from here, independent of SetInstallPath.
            return Application.StartupPath;
        }

        /// <summary>
        /// Empty until SetInstallPath is called. Methods that build paths from it produce paths
        /// starting with a backslash if they are called before then.
        /// </summary>
        private static String installPath = "";

        public static String GetInstallPath()
        {
            return installPath;
        }

        public static void SetInstallPath(string path)
        {
            installPath = path;
        }

        /// <summary>
        /// Drive of the executable's directory, such as "C:".
        /// </summary>
        public static String GetDrive()
        {
            return GetDrive(Application.StartupPath);
        }

        /// <summary>
        /// 获取盘符
        /// </summary>
        /// <returns></returns>
        public static String GetDrive(string path)
        {
            // Returns everything up to and including the first colon, so "D:\tools\app" gives
            // "D:". A path without a colon gives "", because IndexOf returns -1. The batches run
            // this drive letter as a command so that the following cd takes effect.
            int pos = path.IndexOf(":");
            return path.Substring(0, pos + 1);
        }

        /// <summary>
        /// Reads a quoted string value by default.
        /// </summary>
        public static string GetParameter(string input, string itemKey)
        {
            return GetParameter(input, itemKey, true);
        }

        /// <summary>
        /// Pulls one field out of JSON text by plain string search rather than parsing: it finds
        /// "key" with its quotes, then the colon after it. With stringData the value is the next
        /// quoted text. Otherwise it runs up to whichever of "," or "}" comes first and is trimmed.
        /// For {"port": 8080, "name": "abc"}, port with stringData false gives "8080", and name
        /// gives "abc".
        /// </summary>
        public static string GetParameter(string input, string itemKey, bool stringData)
        {
            // Matching the key with its quotes keeps "ip" from matching inside "dhcp_ip". The
            // first occurrence anywhere wins, nested objects included, and a key that is not found
            // gives "".
            int pos = input.IndexOf("\"" + itemKey + "\"");
            if (pos != -1)
            {
                pos = input.IndexOf(":", pos);
                if (pos != -1)
                {
                    if (stringData)
                    {
                        // String mode takes the next quote after the colon, wherever it is. On a
                        // key with an unquoted value it therefore returns the next quoted token:
                        // port with stringData true in the example above gives "name".
                        pos = input.IndexOf("\"", pos);
                        if (pos != -1)
                        {
                            int end = input.IndexOf("\"", pos + 1);
                            if (end != -1)
                            {
                                return input.Substring(pos + 1, end - (pos + 1)).Trim();
                            }
                        }
                    }
                    else
                    {
                        int pos1 = input.IndexOf(",", pos + 1);
                        int pos2 = input.IndexOf("}", pos + 1);
                        int end = 0;
                        // With neither delimiter after the colon, end stays -1 and Substring
                        // throws.
                        if (pos1 == -1)
                        {
                            end = pos2;
                        }
                        else if (pos2 == -1)
                        {
                            end = pos1;
                        }
                        else if (pos1 < pos2)
                        {
                            end = pos1;
                        }
                        else
                        {
                            end = pos2;
                        }
                        return input.Substring(pos + 1, end - (pos + 1)).Trim();
                    }

                }
            }

            return "";
        }

        //个性化升级字符串
        public static string UpdateParameter(string input, string itemKey, string itemValue)
        {
            // Replaces the quoted value of the first "key" with itemValue and rewrites the
            // separator as "key":"value" without spaces, keeping the text from the old closing
            // quote on. {"name" : "abc", "x":1} with name and xyz becomes {"name":"xyz", "x":1}.
            // itemValue is inserted without escaping. A key without a quoted value throws, with
            // the key and input in the message.
            int pos = input.IndexOf("\"" + itemKey + "\"");
            if (pos != -1)
            {
                int top = pos;
                pos = input.IndexOf(":", pos);
                if (pos != -1)
                {
                    pos = input.IndexOf("\"", pos);
                    if (pos != -1)
                    {
                        int end = input.IndexOf("\"", pos + 1);
                        if (end != -1)
                        {
                            return input.Substring(0, top) + "\"" + itemKey + "\":\"" + itemValue + input.Substring(end, input.Length - end);
                        }
                    }
                }
            }

            throw new Exception("[" + itemKey + "] is not in \n " + input);
        }


        /// <summary>
        /// 命令输出回调
        /// </summary>
        /// <param name="message"></param>
        public delegate void OutputMessageFunc(string message);

        /// <summary>
        /// 获取指定服务的浮动ip
        /// </summary>
        /// <returns></returns>
        ///

        private static string getFloatingIP(string keyword)
        {
            // Scans netpolicy.json line by line rather than parsing it. Once a line contains
            // keyword, the first line from there on that contains "floatingip", that same line
            // included, gives the value. Returns "" when no such line follows; a missing file
            // throws.
            String base_path = GetInstallPath();
            string conPath = null;
            string lineIps;
            string floatIp = "";
            bool keywordSeen = false;
            conPath = base_path + "\\softwares\\sysconf\\netpolicy.json";
            StreamReader file = new StreamReader(conPath, Encoding.GetEncoding("gb2312"));
            while ((lineIps = file.ReadLine()) != null)
            {
                if (lineIps.IndexOf(keyword) != -1)
                {
                    keywordSeen = true;
                }
                if (keywordSeen)
                {
                    if (lineIps.IndexOf("floatingip") != -1)
                    {
                        // All non-digits are stripped, so "floatingip": "42", yields "42".
                        // getIPByFloatingIP treats this number as an offset, and a dotted address
                        // here would collapse into one long string of digits.
                        floatIp = Regex.Replace(lineIps, @"\D+", "");
                        keywordSeen = false;
                        break;
                    }
                }
            }
            file.Close();
            return floatIp;
        }

        private static String GetWebUiFloatIP()
        {
            return getFloatingIP("cps-web");
        }

        /// <summary>
        /// 获取cps-server的浮动ip
        /// </summary>
        /// <returns></returns>
        private static String GetCpsFloatIP()
        {
            return getFloatingIP("cps-server");
        }

        public static string GetIPPool(string ipKeyWord, bool isIpv6)
        {
            String base_path = GetInstallPath();
            string conPath = null, linetxt;
            string reservedIpMask = "";
            conPath = base_path + "\\softwares\\sysconf\\sys.ini";
            StreamReader file = new StreamReader(conPath, Encoding.GetEncoding("gb2312"));
            while ((linetxt = file.ReadLine()) != null)
            {
                if ((linetxt.IndexOf(ipKeyWord) != -1) && (linetxt.IndexOf("=") != -1))
                {
                    reservedIpMask = linetxt.Substring(linetxt.IndexOf("=") + 1).Replace(" ", "");
                    break;
                }
            }
            file.Close();
            return reservedIpMask;
        }

        private static string getIPByFloatingIP(string floatingIp, string defaultIp, bool isIpv6)
        {
            // Adds the floating offset to the first address of known_ip_pool. defaultIp is
            // returned when the offset or the pool is missing, when the pool has no "-", or when
            // its start splits into fewer than four parts.
            string ip = defaultIp;
            string knownIpPool = GetIPPool("known_ip_pool", isIpv6);
            WriteLog("known_ip_pool is " + knownIpPool + ",floatingIp is " + floatingIp);
            char split_flag = '.';
            if (isIpv6) {
                split_flag = ':';
            }
            if (floatingIp != "" && knownIpPool != "" && knownIpPool.IndexOf("-") != -1)
            {
                string startIp = knownIpPool.Substring(0, knownIpPool.IndexOf("-"));
                string[] ipParts = startIp.Split(new char[] { split_flag });
                int ipPartsLen = ipParts.Length;
                if (ipPartsLen >= 4)
                {
                    ip = "";
                    string nextToLastPart = ipParts[ipPartsLen - 2];
                    string lastPart = ipParts[ipPartsLen - 1];
                    if (isIpv6)
                    {
                        // For IPv6 the decimal offset is added to the hex last part. A start of
                        // "fc00:ac1c::800" (parts fc00, ac1c, "", 800) with offset 42 gives 0x82a
                        // and "fc00:ac1c::82a". Nothing is carried into the previous part.
                        int sum = Convert.ToInt32(ipParts[ipPartsLen - 1], 16) + Convert.ToInt32(floatingIp);
                        lastPart = sum.ToString("x");
                    }
                    else
                    {
                        int nextToLast = Convert.ToInt32(ipParts[ipPartsLen - 2]) +
                                  (Convert.ToInt32(ipParts[ipPartsLen - 1]) + Convert.ToInt32(floatingIp)) / 256;
                        nextToLastPart = nextToLast.ToString();
                        int last = (Convert.ToInt32(ipParts[ipPartsLen - 1]) + Convert.ToInt32(floatingIp)) % 256;
                        lastPart = last.ToString();
                    }

                    // All but the last two parts are copied, then the two computed parts are
                    // appended.
                    for (int i = 0; i < ipPartsLen - 2; i++)
                    {
                        ip = ip + ipParts[i] + split_flag;
                    }
                    ip = ip + nextToLastPart + split_flag + lastPart;
                }
            }
            return ip;
        }


        /// <summary>
        /// 获取WebUI安装地址
        /// </summary>
        /// <returns></returns>
        public static String GetWebUiUrl(bool isIpv6)
        {
            // IPv6 literals are put in square brackets so that the port separator stays
            // unambiguous in the URL.
            String ip = GetWebUiIP(isIpv6);
            if (isIpv6)
            {
                ip = "[" + ip + "]";
            }
            return "https://" + ip + ":8890/";
        }

        public static string GetWebUiIP(bool isIpv6)
        {
            // Fallback addresses, used when no floating offset or pool is available.
            string defalutIp = "172.28.9.42";
            if (isIpv6)
            {
                defalutIp = "fc00:ac1c::92a";
            }
            return getIPByFloatingIP(GetWebUiFloatIP(), defalutIp, isIpv6);
        }


        //获取CPS地址
        public static String GetCpsUrl(bool isIpv6)
        {
            // Fallback addresses for this URL. They are resolved as in GetWebUiIP, and the IPv6
            // form is bracketed before the port.
            string defalutIp = "172.28.8.130";
            if (isIpv6)
            {
                defalutIp = "fc00:ac1c::882";
            }
            string ip = getIPByFloatingIP(GetCpsFloatIP(), defalutIp, isIpv6);
            if (isIpv6)
            {
                ip = "[" + ip + "]";
            }
            return "https://" + ip + ":8000/cps/v1/hosts";
        }

        /// <summary>
        /// 执行dos命令
        /// </summary>
        /// <param name="commandList"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static String Execute(ArrayList commandList, String fileName)
        {
            // These overloads pass empty wait strings and no callback down to the six-argument
            // version.
            return Execute(commandList, fileName, false, null);
        }

        public static String Execute(ArrayList commandList, String fileName, bool autosend)
        {
            return Execute(commandList, fileName, autosend, null);
        }

        public static String Execute(ArrayList commandList, String fileName, bool autosend, OutputMessageFunc messageFunc)
        {
            return Execute(commandList, fileName, "", "", autosend, messageFunc);
        }

        public static String Execute(ArrayList commandList, String fileName, string waitMark, string waitSend, bool autosend, OutputMessageFunc messageFunc)
        {
            StringBuilder strBuilder = new StringBuilder();
            // Names without ".bat" or ".cmd" get ".cmd" appended, so cmd runs the file as a batch.
            // The file lives in the temp folder under the start path and is overwritten by each
            // call with the same name, so concurrent calls sharing a name can overwrite each
            // other's batch.
            if (!fileName.EndsWith(".bat") && !fileName.EndsWith(".cmd"))
            {
                fileName = fileName + ".cmd";
            }
            String tempPath = GetStartPath() + "\\\\_tmp\\\\temp";
            String filePath = tempPath + "\\" + fileName;
            DirectoryInfo dirInfo = new DirectoryInfo(tempPath);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }
            try
            {
                // A write failure is only passed to messageFunc, and execution is still attempted
                // with whatever file exists.
                StreamWriter swriter = new StreamWriter(filePath, false,
                Encoding.GetEncoding("gb2312"));
                swriter.WriteLine("");
                foreach (string cmd in commandList)
                {
                    swriter.WriteLine(cmd);
                }
                swriter.Close();
            }
            catch (Exception ex)
            {
                if (messageFunc != null)
                    messageFunc(ex.Message);
            }
            try
            {
                Process process = new Process();
                //设定程序名
                process.StartInfo.WorkingDirectory = tempPath;
                process.StartInfo.FileName = "cmd.exe";
                // The batch path is quoted so that a start path containing spaces still reaches
                // cmd as one argument.
                process.StartInfo.Arguments = "/c \"" + filePath + "\"";
                //关闭Shell的使用
                process.StartInfo.UseShellExecute = false; ;
                //重定向标准输入
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                //设置不显示示图形界面窗口         
                process.StartInfo.CreateNoWindow = true;

                process.Start();
                // Standard error is drained in the background and dropped, so a batch that
                // writes a lot to it cannot fill the pipe and block.
                process.BeginErrorReadLine();
                //截获输出流
                StreamReader streamIn = process.StandardOutput;
                string text;
                // Standard output is read to its end, so this call blocks until the batch
                // finishes.
                while ((text = streamIn.ReadLine()) != null)
                {
                    if (messageFunc != null)
                        messageFunc(text);
                    // Each line is forwarded to the callback as it arrives and collected with
                    // "\r\n". The return value is the whole standard output, or the part read
                    // before an exception.
                    strBuilder.Append(text + "\r\n");
                }
                streamIn.Close();
                process.Close();
            }
            catch (Exception ex)
            {
                if (messageFunc != null)
                    messageFunc(ex.Message);
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// 执行dos命令
        /// </summary>
        /// <param name="commandList"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static String ExecuteNoOutput(ArrayList commandList, String fileName, string waitMark, string waitSend, bool autosend, OutputMessageFunc messageFunc)
        {
            // Writes and starts the batch like Execute but neither reads its output nor waits.
            // Close releases the handle while the batch keeps running, and the return value is
            // always "".
            StringBuilder strBuilder = new StringBuilder();
            if (!fileName.EndsWith(".bat") && !fileName.EndsWith(".cmd"))
            {
                fileName = fileName + ".cmd";
            }
            String tempPath = GetStartPath() + "\\\\_tmp\\\\temp";
            String filePath = tempPath + "\\" + fileName;
            DirectoryInfo dirInfo = new DirectoryInfo(tempPath);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }
            try
            {
                StreamWriter swriter = new StreamWriter(filePath, false,
                Encoding.GetEncoding("gb2312"));
                swriter.WriteLine("");
                foreach (string cmd in commandList)
                {
                    swriter.WriteLine(cmd);
                }
                swriter.Close();
            }
            catch (Exception ex)
            {
                if (messageFunc != null)
                    messageFunc(ex.Message);
            }
            try
            {
                Process process = new Process();
                //设定程序名
                process.StartInfo.WorkingDirectory = tempPath;
                process.StartInfo.FileName = "cmd.exe";
                process.StartInfo.Arguments = "/c \"" + filePath + "\"";
                //关闭Shell的使用
                process.StartInfo.UseShellExecute = false; ;
                //重定向标准输入
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = false;
                process.StartInfo.RedirectStandardError = true;
                //设置不显示示图形界面窗口         
                process.StartInfo.CreateNoWindow = true;

                process.Start();

                process.Close();
            }
            catch (Exception ex)
            {
                if (messageFunc != null)
                    messageFunc(ex.Message);
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// 杀进程
        /// </summary>
        /// <param name="executeFileName"></param>
        public static void KillTask(string executeFileName)
        {
            // Runs taskkill synchronously through KillTaskClass.KillTask.
            KillTaskClass.KillTask(executeFileName);
        }

        /// <summary>
        /// 异步并延时杀进程
        /// </summary>
        /// <param name="executeFileName"></param>
        /// <param name="second"></param>
        public static void KillTaskAfter(string executeFileName, int second)
        {
            // Returns at once. The object is not kept, and its thread performs the kill after the
            // delay; an empty name does nothing.
            new KillTaskClass(executeFileName, second);
        }

        /// <summary>
        /// 修改dhcpip服务
        /// </summary>
        /// <param name="selectip"></param>
        /// <param name="clientip"></param>
        /// <param name="isIpv6"></param>
        public static void ChangeDhcpIP(string selectip, String clientip, bool isIpv6)
        {
            // Rewrites dhcpsrv.ini, or dhcpsrvv6.ini for IPv6, in the install directory through a
            // ".tmp" copy, then keeps the original as ".bak" and copies the temp file over it.
            // Keys are found as substrings anywhere in a line, and the whole line is replaced.
            String base_path = GetInstallPath();

            string conPath = base_path + "\\dhcpsrv.ini";
            string tmpConPath = base_path + "\\dhcpsrv.ini.tmp";
            if (isIpv6)
            {
                conPath = base_path + "\\dhcpsrvv6.ini";
                tmpConPath = base_path + "\\dhcpsrvv6.ini.tmp";
            }
            StreamReader file = new StreamReader(conPath, Encoding.GetEncoding("gb2312"));
            StreamWriter tmpfile = new StreamWriter(tmpConPath, false, Encoding.GetEncoding("gb2312"));
            string linetxt;
            while ((linetxt = file.ReadLine()) != null)
            {
                // IPv4 only: BaseDir is set to the install path.
                if (!isIpv6 && linetxt.IndexOf("BaseDir=") != -1)
                {
                    tmpfile.WriteLine("BaseDir=" + base_path);
                    continue;
                }
                // Both versions set the server address here.
                if (linetxt.IndexOf("DhcpSrvIp=") != -1)
                {
                    tmpfile.WriteLine("DhcpSrvIp=" + selectip);
                    continue;
                }
                else if (!isIpv6 && linetxt.IndexOf("IPPOOL_1=") != -1)
                {
                    // The IPv4 pool line gets the clientip text as given.
                    tmpfile.WriteLine("IPPOOL_1=" + clientip);
                    continue;
                }
                else if (isIpv6 && linetxt.IndexOf("DhcpOfferBegin=") != -1)
                {
                    tmpfile.WriteLine("DhcpOfferBegin=" + clientip);
                    continue;
                }
                else if (isIpv6 && linetxt.IndexOf("DhcpOfferEnd=") != -1)
                {
                    // The offer end keeps every part of clientip except the last and uses "fff" in
                    // its place, so "fc00:ac1c::f01" gives "fc00:ac1c::fff".
                    string[] ipParts = clientip.Split(new char[] { ':' });
                    string endip = "";
                    int ipPartslen = ipParts.Length;
                    for (int i = 0; i < ipPartslen - 1; i++)
                    {
                        endip = endip + ipParts[i] + ':';
                    }
                    endip = endip + "fff";
                    tmpfile.WriteLine("DhcpOfferEnd=" + endip);
                    continue;
                }
                else if (linetxt.StartsWith("[") && (linetxt.IndexOf("-") != -1))
                {
                    // A line starting with "[" that contains more than three "-" ends the copy.
                    // That line and every following line are left out of the new file.
                    int pos = linetxt.IndexOf("-");
                    int count = 0;
                    while (pos != -1)
                    {
                        count++;
                        pos = linetxt.IndexOf("-", pos + 1);
                    }
                    if (count > 3)
                    {
                        break;
                    }
                }
                tmpfile.WriteLine(linetxt);

            }
            file.Close();
            tmpfile.Close();
            // The .bak is made only after the temp file is complete, and the ".tmp" file is left
            // in place.
            File.Copy(conPath, conPath + ".bak", true);
            File.Copy(tmpConPath, conPath, true);

        }


        /// <summary>
        /// 修改dhcpport服务
        /// </summary>
        /// <param name="newPort"></param>
        /// <param name="isIpv6"></param>
        public static void ChangeDhcpPort(int newPort, bool isIpv6)
        {
            // Applies the same temp-and-backup rewrite for the HTTP port in the DHCP
            // configuration, then updates ipxe.cfg. A newPort of 0 changes no port but still
            // rewrites the file with the section cut below.
            String base_path = GetInstallPath();

            string conPath = base_path + "\\dhcpsrv.ini";
            string tmpConPath = base_path + "\\dhcpsrv.ini.tmp";
            if (isIpv6)
            {
                conPath = base_path + "\\dhcpsrvv6.ini";
                tmpConPath = base_path + "\\dhcpsrvv6.ini.tmp";
            }
            string linetxt;
            StreamReader file = new StreamReader(conPath, Encoding.GetEncoding("gb2312"));
            StreamWriter tmpfile = new StreamWriter(tmpConPath, false, Encoding.GetEncoding("gb2312"));
            while ((linetxt = file.ReadLine()) != null)
            {
                // Any line starting with PORT_80, whatever follows, is replaced by "PORT_80=" and
                // the new port.
                if (!isIpv6 && (linetxt.StartsWith("PORT_80")) && (newPort != 0))
                {
                    tmpfile.WriteLine("PORT_80=" + newPort);
                    continue;
                }
                else if (isIpv6 && (linetxt.StartsWith("HttpServerPort=")) && (newPort != 0))
                {
                    tmpfile.WriteLine("HttpServerPort=" + newPort);
                    continue;
                }
                else if (linetxt.StartsWith("[") && (linetxt.IndexOf("-") != -1))
                {
                    // Here the cut happens at a "[" line with three or more "-", one fewer than
                    // ChangeDhcpIP requires. That line and all lines after it are dropped.
                    int pos = linetxt.IndexOf("-");
                    pos = linetxt.IndexOf("-", pos + 1);
                    if (pos != -1)
                    {
                        pos = linetxt.IndexOf("-", pos + 1);
                        if (pos != -1)
                            break;
                    }
                }
                tmpfile.WriteLine(linetxt);
            }
            file.Close();
            tmpfile.Close();
            File.Copy(conPath, conPath + ".bak", true);
            File.Copy(tmpConPath, conPath, true);

            // ipxe.cfg is touched only for a non-zero port. Each line containing "set httpPort"
            // becomes "set httpPort:int32 <port>", and no .bak is kept for this file.
            if (newPort != 0)
            {
                conPath = base_path + "\\softwares\\os\\boot\\ipxe.cfg";
                tmpConPath = base_path + "\\softwares\\os\\boot\\ipxe.cfg.tmp";
                file = new StreamReader(conPath, Encoding.GetEncoding("gb2312"));
                tmpfile = new StreamWriter(tmpConPath, false, Encoding.GetEncoding("gb2312"));
                while ((linetxt = file.ReadLine()) != null)
                {
                    if ((linetxt.IndexOf("set httpPort") != -1) && (newPort != 0))
                    {
                        linetxt = "set httpPort:int32 " + newPort;
                    }
                    tmpfile.WriteLine(linetxt);
                }
                file.Close();
                tmpfile.Close();
                File.Copy(tmpConPath, conPath, true);
            }


        }

        /// <summary>
        /// 判断是否存在主机操作系统安装配置
        /// </summary>
        /// <param name="osListFilePath"></param>
        /// <returns></returns>
        public static bool hasUltrapPath(String fileIndexCfgListPath)
        {
            // Reads the list as UTF-8 and looks for "/ULTRAPATH", in any letter case, anywhere in
            // a line; the first hit returns true. A missing file throws.
            String[] content = System.IO.File.ReadAllLines(fileIndexCfgListPath, Encoding.GetEncoding("utf-8"));

            foreach (var line in content)
            {
                if (line.ToUpper().Contains("/ULTRAPATH"))
                {
                    return true;
                }
            }
            Util.WriteLog("No ultrapath fileindex_cfg found in fileindex_cfglist.");
            return false;
        }

        /// <summary>
        /// 根据用户的选择类型修改ipxe.cfg
        /// </summary>
        /// <param name="install_target">kvm或machine</param>
        public static void ChangeInstallTarget(String install_target)
        {
            // Rewrites ipxe.cfg so that each line containing both "kernel" and "install_target"
            // carries install_target=<value>, keeping a .bak of the original.
            String base_path = GetInstallPath();
            string conPath = null, tmpConPath = null, linetxt;
            conPath = base_path + "\\softwares\\os\\boot\\ipxe.cfg";
            tmpConPath = base_path + "\\softwares\\os\\boot\\ipxe.cfg.tmp";
            StreamReader file = new StreamReader(conPath, Encoding.GetEncoding("gb2312"));
            StreamWriter tmpfile = new StreamWriter(tmpConPath, false, Encoding.GetEncoding("gb2312"));
            int pos = 0, end = 0;
            while ((linetxt = file.ReadLine()) != null)
            {
                String local_copy;
                //修改install_target
                if ((linetxt.IndexOf("kernel") != -1) && (linetxt.IndexOf("install_target") != -1))
                {
                    pos = linetxt.IndexOf("install_target");
                    if (pos != -1)
                    {
                        // The replaced token runs from "install_target" to the next space or to
                        // the end of the line. "kernel vmlinuz install_target=kvm quiet" with
                        // "machine" becomes "kernel vmlinuz install_target=machine quiet".
                        end = linetxt.IndexOf(' ', pos + 1);
                        if (end == -1)
                        {
                            end = linetxt.Length;
                        }
                        local_copy = linetxt.Substring(0, pos);
                        String middle_in_copy = "install_target=" + install_target;
                        String end_in_copy = linetxt.Substring(end, linetxt.Length - end);
                        linetxt = local_copy + middle_in_copy + end_in_copy;
                    }
                }
                tmpfile.WriteLine(linetxt);
            }
            file.Close();
            tmpfile.Close();
            File.Copy(conPath, conPath + ".bak", true);
            File.Copy(tmpConPath, conPath, true);
        }

        /// <summary>
        /// 去除文件中的空行
        /// </summary>
        /// <param name="fileName"></param>
        public static void removeBlankLine(String fileName)
        {
            try
            {
                // Drops whitespace-only lines and writes line breaks only between the kept lines,
                // so the result has no trailing newline: "a", "", " b" becomes "a\r\n b". The
                // original is kept as .bak, and any error is written to the console rather than
                // raised.
                string tmpf = fileName + ".tmp";
                string linetxt;
                StreamReader file = new StreamReader(fileName, Encoding.GetEncoding("gb2312"));
                StreamWriter tmpfile = new StreamWriter(tmpf, false, Encoding.GetEncoding("gb2312"));
                int lineNum = 0;
                while ((linetxt = file.ReadLine()) != null)
                {
                    if (linetxt.Trim() == "")
                        continue;
                    lineNum++;
                    if (lineNum == 1)
                    {
                        tmpfile.Write(linetxt);
                    }
                    else
                    {
                        // Writing the break before each line after the first is what avoids a
                        // trailing line break.
                        tmpfile.WriteLine();
                        tmpfile.Write(linetxt);
                    }
                }
                file.Close();
                tmpfile.Close();
                File.Copy(fileName, fileName + ".bak", true);
                File.Copy(tmpf, fileName, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 从install-data.cfg文件中读取OS的platform,约定platform只能是open_euler
        /// </summary>
        /// <returns>OS的platform,OpenEuler</returns>
        public static string getOSPlatform()
        {
            // Reads install-data.cfg from the install directory and returns the platform of the
            // first os entry whose default_os is "true" in any letter case, or "" when there is
            // none. An os list of
            // [{"default_os":"False","platform":"a"},{"default_os":"TRUE","platform":"b"}] gives
            // "b".
            string install_path = GetInstallPath();
            string install_data_cfg_path = install_path + "\\softwares\\sysconf\\install-data.cfg";
            string platform = "";
            //读取install-data.cfg
            StreamReader install_data_cfg_file = new StreamReader(install_data_cfg_path, Encoding.GetEncoding("gb2312"));
            string install_data_cfg_text = install_data_cfg_file.ReadToEnd();
            install_data_cfg_file.Close();
            Util.WriteLog("install-data.cfg, content:" + install_data_cfg_text);
            if (install_data_cfg_text != null)
            {
                // A missing install_info or os section, or an entry without default_os or
                // platform, throws here or in the loop, and nothing catches it.
                InstallDataCfg install_data_cfg_obj = new JavaScriptSerializer().Deserialize<InstallDataCfg>(install_data_cfg_text);
                //遍历os列表

                foreach (Dictionary<string, string> dict in install_data_cfg_obj.install_info.os)
                {

                    if ("true" == dict["default_os"].ToLower())
                    {
                        platform = dict["platform"];
                        break;
                    }
                }
            }
            Util.WriteLog("from install-data.cfg, os platform:" + platform);
            return platform;
        }
    }
}
