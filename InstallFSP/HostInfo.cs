/*
 * Stores per-host installation data and a static registry of hosts in currentHost. GetHostInfo
 * builds new HostInfo objects from a text table in a command's output. UpdateHostInfo swaps them
 * into currentHost only when something differs, keeping known passwords. SetBmcInfo adds BMC
 * addresses and MAC lists parsed from ssh session output. Lookups match by id, by management IP or
 * by a substring of a role.
 */
using System;
using System.Collections;

namespace InstallFSP
{
    public class HostInfo
    {
        public static HostInfo firstBoard = new HostInfo();
        /// <summary>
        /// Hosts last accepted by UpdateHostInfo, which replaces the list as a whole.
        /// </summary>
        public static ArrayList currentHost = new ArrayList();
 
        /// <summary>
        /// Role names with commas removed, one per table row of the host.
        /// </summary>
        public ArrayList roles = new ArrayList();
        public string id;
        public string boardtype;
        public string status;
        public string manageip = "";
        /// <summary>
        /// Defaults to 22; the table parser does not set it.
        /// </summary>
        public string port = "22";
        public string fspPassword = "";
        public string rootPassword = "";
        public string bmcip = "";
        public string slotNum = "";

        /// <summary>
        /// MAC addresses appended by SetBmcInfo in the order they appear.
        /// </summary>
        public ArrayList macList = new ArrayList();

        public HostInfo()
        {
        }

        public HostInfo(string id, string boardtype, string status, string manageip)
        {
            this.id = id; 
            this.boardtype = boardtype;
            this.status = status; 
            this.manageip = manageip;
        }

        public override string ToString()
        {
            return id + " " + manageip + " "+ bmcip;
        }

        public void SetPassword(string fspPassword, string rootPassword)
        {
            this.fspPassword = fspPassword;
            this.rootPassword = rootPassword;
        }

        

        /// <summary>
        /// First host in currentHost with exactly this id, or null.
        /// </summary>
        public static HostInfo GetHostByID(string id)
        {
             foreach (HostInfo host in currentHost)
             {
                 if (host.id==id)
                 {
                     return host;
                 }
             }
             return null;
        }

        public static ArrayList GetControlHost()
        {
            return GetHost("control");
        }

        public static ArrayList GetComputeHost()
        {
            return GetHost("compute");
        }

        public static bool ContainHost(ArrayList hostList, string id)
        {
            foreach (HostInfo host in hostList)
            {
                if (host.id==id)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool ContainIP(ArrayList hostList, string ip)
        {
            foreach (HostInfo host in hostList)
            {
                if (host.manageip == ip)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Substring match, so control also finds a role named controller; the break adds a host
        /// only once even if several of its roles match.
        /// </summary>
        public static ArrayList GetHost(string keyword)
        {
            ArrayList returnList = new ArrayList();
            foreach (HostInfo host in currentHost)
            {
                foreach (string role in host.roles)
                {
                    if (role.IndexOf(keyword)!=-1)
                    {
                        returnList.Add(host);
                        break;
                    }
                } 
            }

            return returnList;
        }

        public static ArrayList GetHostInfo(string cmdResult)
        {
            return GetHostInfo(cmdResult, false);
        }

        private static HostInfo getHostInfoByIP(string managerip)
        {
            foreach (HostInfo host in currentHost)
            {
                if (host.manageip == managerip)
                {
                    return host;
                }
            }
            return null;
        }


        /// <summary>
        /// True when both lists have the same count and every item of list1 is in list2; order is
        /// ignored.
        /// </summary>
        private static bool compareList(ArrayList list1, ArrayList list2)
        {
            if (list1.Count != list2.Count)
            {
                return false;
            }
            foreach (string str in list1)
            {
                if (list2.IndexOf(str)==-1)
                {
                    return false;
                }
            }
            return true;
        }



        /// <summary>
        /// Replaces currentHost only when a host is new or gone or its roles or status differ;
        /// known hosts keep their passwords, matched by management IP.
        /// </summary>
        public static bool UpdateHostInfo(ArrayList list)
        {
            // A count difference alone marks a change; with equal counts, a removed host shows up
            // as an unmatched new IP.
            bool bChanged = list.Count != currentHost.Count;
            HostInfo otherHostInfo;
            foreach (HostInfo hostInfo in list)
            {
                otherHostInfo = getHostInfoByIP(hostInfo.manageip);
                if (otherHostInfo == null)
                {
                    bChanged = true;
                    continue;
                }
                if (!compareList(otherHostInfo.roles, hostInfo.roles))
                {
                    bChanged = true;
                }
                if (otherHostInfo.status != hostInfo.status)
                {
                    bChanged = true;
                }

                // Passwords are copied even when nothing changed, but then the new list is dropped
                // and currentHost keeps its own objects.
                hostInfo.fspPassword = otherHostInfo.fspPassword;
                hostInfo.rootPassword = otherHostInfo.rootPassword;
            }

            if (bChanged)
            {
                currentHost = list;
            }
            return bChanged;
        }

        /// <summary>
        /// Data begins at the first +------; text before it is ignored, and with no such marker the
        /// result is empty. Columns between the | signs are id, board type, role, status and
        /// management IP. For example, a row | 7 | blade | compute, | ok | ... | gives host 7 with
        /// role compute, and a next row with an empty id column adds its role to host 7.
        /// </summary>
        public static ArrayList GetHostInfo(string cmdResult, bool runAsRoot)
        {
            ArrayList hostList = new ArrayList();
            int hostStart = cmdResult.IndexOf("+------");
            
            if (hostStart != -1)
            {
                cmdResult = cmdResult.Substring(hostStart, cmdResult.Length - hostStart);
            }
            else
            {
                return hostList;
            }

            string[] allLine = cmdResult.Split('\n');
            // This local hides the static registry, so currentHost is not touched here.
            HostInfo currentHost = null;

            for (int i = 0; i < allLine.Length; i++)
            {
                string line = allLine[i];
                if (line.Trim() == "")
                {
                    continue;
                }

                string[] lineElements = line.Split('|');
                // Reading stops at the first line that is neither a border (five dashes) nor a
                // table row.
                if (line.IndexOf("-----") == -1 && lineElements.Length < 2)
                {
                    break;
                }

                if (lineElements.Length >= 2)
                {
                    string id = lineElements[1].Trim();
                    if (id != "")
                    {
                        // Skips the header row, whose id column reads id.
                        if (id != "id")
                        {
                            if (currentHost != null) 
                            {
                                hostList.Add(currentHost);
                            } 
                            // Needs at least six |-separated parts; a shorter row throws
                            // IndexOutOfRangeException.
                            currentHost = new HostInfo(lineElements[1].Trim(), lineElements[2].Trim(), lineElements[4].Trim(), lineElements[5].Trim());
                            currentHost.roles.Add(lineElements[3].Trim().Replace(",", ""));
                        }
                    }
                    else
                    {
                        if (currentHost != null)
                        {
                            currentHost.roles.Add(lineElements[3].Trim().Replace(",", ""));
                        }
                    }
                }

            }

            //last board
            if (currentHost != null)
            {
                hostList.Add(currentHost);
            }
            return hostList;
        }


        /// <summary>
        /// A spawn ssh fsp@ line selects the host whose manageip equals the untrimmed rest of the
        /// line. Until the next such line, each Link/HWaddr line adds a MAC and an IP Address line
        /// containing a dot sets bmcip. Lines before any spawn line, or for an unknown IP, are
        /// ignored.
        /// </summary>
        public static void SetBmcInfo(string cmdResult, ArrayList hostList)
        {
            // CRLF is normalised so the IP taken after @ carries no trailing carriage return.
            string[] allLine = cmdResult.Replace("\r\n", "\n").Split('\n');
            string currentIP = "";
            string currentMac = "";
            HostInfo host = null;
            for (int i = 0; i < allLine.Length; i++)
            {
                string line = allLine[i];
                int begin = line.IndexOf("spawn ssh fsp@");
                if (begin != -1)
                {
                    begin = line.IndexOf("@");
                    currentIP = line.Substring(begin + 1, line.Length - (begin + 1));
                    host = GetHostByIP(hostList, currentIP);
                }

                if (line.IndexOf("Link") != -1 && line.IndexOf("HWaddr") != -1)
                {
                    begin = line.LastIndexOf("HWaddr");
                    // Text after the last HWaddr, trimmed.
                    currentMac = line.Substring(begin + 6, line.Length - (begin + 6)).Trim();
                    if (host != null)
                    {
                        host.macList.Add(currentMac);
                    }
                }

                if (line.IndexOf("IP Address") != -1 && line.IndexOf(".") != -1)
                {
                    // Text after the last colon, trimmed; a later match for the same host
                    // overwrites it.
                    begin = line.LastIndexOf(":");
                    string ipAddress = line.Substring(begin + 1, line.Length - (begin + 1)).Trim();
                    if (host != null)
                    {
                        host.bmcip = ipAddress;
                    }
                }
            }
        }

        public static HostInfo GetHostByIP(ArrayList hostList, string ip)
        {
            foreach (HostInfo host in hostList)
            {
                if (host.manageip == ip)
                {
                    return host;
                }
            }
            return null;
        }

        /// <summary>
        /// Both id and IP must match; only the first such host is updated.
        /// </summary>
        public static void SetPassword(ArrayList hostList, string id, string ip, string fspPassword, string rootPassword)
        {
            foreach (HostInfo host in hostList)
            {
                if (host.id == id && host.manageip == ip)
                {
                    host.SetPassword(fspPassword, rootPassword);
                    break;
                }
            }
        }
    }
}
