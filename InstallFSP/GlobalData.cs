/*
 * Keeps process-wide static settings and serves fixed interface text in English or Chinese.
 * LoadConfigData reads config.ini from the start directory, hands each key/value line to readData
 * to be split, and files the resulting pairs under their section in sysConfigData. Until
 * LoadConfigData has run and found the file, sysConfigData is the empty table it starts as.
 * GetMessage maps a numeric code to a literal string and reads the static useEnglish flag on each
 * call. The other static fields start as empty strings or false, and nothing in GlobalData assigns
 * them, so their values come only from assignments made by other classes.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace InstallFSP
{
    /// <summary>
    /// Process-wide state shared by every wizard screen. It holds the UI language, network and
    /// install choices, and the parsed config.ini. All members are static and unsynchronised, so
    /// one instance of this state serves the whole process.
    /// </summary>
    public class GlobalData
    {
        /// <summary>
        /// Chooses the language that GetMessage returns. Flipping it affects only text fetched
        /// afterwards, so labels already placed on controls keep their old language until they are
        /// fetched again.
        /// </summary>
        public static bool useEnglish = true;

        /// <summary>
        /// Each of these strings starts as "" rather than null, so comparisons, concatenation and
        /// Length checks work before any other class has assigned them. GlobalData itself never
        /// writes them again after initialisation.
        /// </summary>
        public static string lastLocation = "";
        public static string dhcpIP = "";
        public static string dhclientIP = "";
        public static string iFAdapterName = "";
        public static string internalbaseNet = "";
        public static string reservedIpRecommendV4 = "";
        public static string reservedIpRecommendV6 = "";
        public static string reservedIpEndV4 = "";
        public static string reservedIpEndV6 = "";
        public static string ip_type_from_config = "";
        /// <summary>
        /// Starts false. No member of GlobalData sets or reads it, so its value changes only
        /// through direct assignment elsewhere.
        /// </summary>
        public static Boolean autoDhcp = false;

        /// <summary>
        /// Like the strings above, it starts empty rather than null, and GlobalData never assigns
        /// it.
        /// </summary>
        public static string os_platform = "";


        /// <summary>
        /// Maps a section name to an ArrayList of string[2] pairs {key, value}. Keys are
        /// lower-cased and values are only trimmed. Section names keep their original case, and
        /// Hashtable string keys compare case-sensitively, so "[Net]" and "[net]" are two different
        /// sections.
        /// </summary>
        public static Hashtable sysConfigData = new Hashtable();
        /// <summary>
        /// Starts false and is never touched by LoadConfigData, so reloading config.ini does not
        /// reset it.
        /// </summary>
        public static Boolean fspPatchFlag = false;

        /// <summary>
        /// Rebuilds sysConfigData from config.ini in the start directory. Parsing is line based and
        /// uses these rules. Blank lines are skipped. Lines starting with '#' or ';' are skipped. A
        /// "[name]" line starts a section. Every other line is split at the first '='.
        /// </summary>
        public static void LoadConfigData()
        {
            // The path is built by plain string joining. If GetStartPath already ends in '\', the
            // result holds a double separator, which Windows accepts.
            string configfile = Util.GetStartPath() + "\\config.ini";
            // The path goes to the console before the existence check. The path that was tried
            // therefore appears even when the file is absent and the method returns early.
            Console.WriteLine("LoadConfigData configfile: {0}", configfile);
            // A missing file is not treated as an error. The method returns without throwing and
            // without calling Util.WriteLog, and because it returns void, callers get no signal
            // that nothing was loaded.
            if (!File.Exists(configfile))
            {
                return;
            }
            // Util.WriteLog receives the path only after the file is known to exist, so this entry
            // records the config file that is about to be parsed.
            Util.WriteLog(configfile);
            // Parsing fills this local table instead of sysConfigData. If an exception is thrown
            // while reading, the static field is left exactly as it was before the call.
            Hashtable hashTable = new Hashtable();
            // The file is decoded as GB2312 rather than UTF-8, so Chinese text in values is read
            // correctly only if the file was saved in that encoding. The reader is not in a using
            // block. If ReadLine throws, Close is skipped and the file stays open until the reader
            // is collected.
            StreamReader reader = new StreamReader(configfile, Encoding.GetEncoding("gb2312"));

            string line;
            // Keys that appear before any section header are filed under "DEFAULT".
            string blockId = "DEFAULT";
            // ReadLine strips the terminator from each line and accepts "\n", "\r" or "\r\n"
            // endings, so files saved with any of these are split the same way. It returns null at
            // end of stream, which ends the loop.
            while ((line = reader.ReadLine()) != null)
            {
                // Trimming first means indented comments and headers are recognised too. It also
                // means blank lines made only of spaces are skipped.
                line = line.Trim();
                // Trim removes all white space, including tabs, so a line made only of tabs is
                // also treated as blank here.
                if (line == "")
                {
                    continue;
                }
                // Lines starting with '#' or ';' are comments. They are recognised only at the
                // start of the line, so "key=value ;note" keeps ";note" as part of the value.
                if (line.StartsWith("#"))
                {
                    continue;
                }
                // Both comment tests run before the header test. A line such as ";[net]" or
                // "#[net]" is therefore skipped as a comment and never changes the current
                // section.
                if (line.StartsWith(";"))
                {
                    continue;
                }

                // A '[' line with no closing ']' is still skipped as a header, but it does not
                // change the current section. Its keys stay under the previous section.
                if (line.StartsWith("["))
                {
                    // Worked edge case: the line "[]" has length 2, so Substring(1, 0) gives ""
                    // and later keys are filed under a section whose name is the empty string. A
                    // lone "[" fails this test and is skipped.
                    if (line.EndsWith("]"))
                    {
                        // Strips exactly one leading '[' and one trailing ']'; "[net]" becomes
                        // "net". Inner whitespace is kept, so "[ net ]" gives section " net ".
                        blockId = line.Substring(1, line.Length - 2);
                    }
                    // This continue runs whether or not the header was closed. A line such as
                    // "[net" or "[a]b=1" never reaches readData, so any key/value text on it is
                    // dropped.
                    continue;
                }

                // A line without '=' still adds an entry, but both of its elements are null.
                // Readers of sysConfigData must allow for a null key or value.
                string[] keyValues = readData(line);

                // The section list is created on its first key only. A header with no key/value
                // lines under it never appears in the table.
                if (hashTable[blockId] == null)
                {
                    // The Hashtable indexer returns null for an absent key instead of throwing, so
                    // this test decides whether Add is needed, and Add is never asked to insert a
                    // duplicate. If a section header appears twice in the file, the second
                    // occurrence finds the existing list. Example: "[net] a=1 [x] c=3 [net] b=2"
                    // leaves net holding a then b.
                    hashTable.Add(blockId, new ArrayList());
                }

                // The cast always succeeds because this method adds only ArrayList values to
                // hashTable. Each element of the list is a string[2] returned by readData.
                ArrayList arrayList = (ArrayList)hashTable[blockId];
                // Entries are kept in file order and duplicates are not merged. A key that repeats
                // in a section appears once per occurrence, so any lookup has to pick which one
                // wins.
                arrayList.Add(keyValues);

                continue;

            }
            // Close runs only after the loop reaches end of file. Each call builds a new table
            // from scratch, so calling LoadConfigData again reloads the file completely rather
            // than adding to the old entries.
            reader.Close();

            // The whole table is swapped in only after the file has been read. If the file is
            // missing, sysConfigData keeps its previous contents, which is the empty table at
            // startup.
            sysConfigData = hashTable;

        }

        /// <summary>
        /// Splits at the first '=' only, so later '=' signs stay in the value. Example: "Url = a=b
        /// " gives {"url", "a=b"}. The key is trimmed and lower-cased, and the value is only
        /// trimmed. With no '=', it returns a two-element array holding nulls.
        /// </summary>
        private static String[] readData(string input)
        {
            // The array always has two elements, even on the path with no '=', so code that reads
            // [0] and [1] of any stored entry stays in range.
            String[] keyValues = new String[2];
            // IndexOf finds the first '=' only. Worked example: for "Port = 8080" (length 11),
            // splitPosition is 5. The key is Substring(0, 5) = "Port ", which becomes "port". The
            // value is Substring(6, 11 - 6 = 5) = " 8080", which becomes "8080". A line "=abc" has
            // splitPosition 0 and gives key "" with value "abc".
            int splitPosition = input.IndexOf("=");
            if (splitPosition == -1)
            {
                // Returning here skips the Substring, Trim and ToLower calls, so no null ever
                // reaches them. The early return is also how the {null, null} pair is produced.
                return keyValues;
            }

            // Keys are lower-cased and section names are not. Lookups must therefore use a
            // lower-case key, but the section name exactly as written in the file.
            keyValues[0] = input.Substring(0, splitPosition).Trim().ToLower();
            // The length is everything after the '='. A line ending in '=' gives an empty value
            // rather than null.
            keyValues[1] = input.Substring(splitPosition + 1, input.Length - (splitPosition + 1)).Trim();
            // A new array is built on every call, so no two entries in sysConfigData share the
            // same pair object.
            return keyValues;
        }

        /// <summary>
        /// Returns the interface text for a code in the language set by useEnglish. Codes are
        /// grouped by thousands ranges that follow the wizard's screens: 1xxx for
        /// package selection, 2xxx for system and network configuration, 4xxx for install progress
        /// and errors, and 5xxx for board power, PXE and prompts. Any code not listed returns an
        /// empty string, not null or an exception, so a mistyped code shows up as a blank label.
        /// </summary>
        public static string GetMessage(int code)
        {

            // Every case returns directly, so none falls through to the next. The C# compiler
            // rejects a repeated case label, which keeps each code tied to exactly one pair of
            // texts. To add a message, add a case with the English text inside the if and the
            // Chinese text after it.
            switch (code)
            {
                // Code 0 is the window title and ignores useEnglish, so it reads the same in both
                // languages.
                case 0:
                    return "Install FusionSphere";
                case 1001:
                    // From here on each case has the same shape. The if returns English when
                    // useEnglish is true; otherwise control reaches the Chinese return below it,
                    // so the Chinese text is what a false flag produces.
                    if (useEnglish)
                    {
                        return "Prepare";
                    }
                    return "准备工作";
                case 1002:
                    if (useEnglish)
                    {
                        return "Please select a package of OpenStack.";
                    }
                    return "请选择一个OpenStack安装包";
                case 1003:
                    if (useEnglish)
                    {
                        return "Selected file or directory is not exists.";
                    }
                    return "选择的文件或者文件夹不存在";
                case 1004:
                    if (useEnglish)
                    {
                        // Code 1050 returns this same pair of texts, so either code gives an
                        // identical label. Editing one does not change the other.
                        return "The name of the select file should end with '.tar.gz' or '.rpm'.";
                    }
                    return "选择的文件的扩展名不是 '.tar.gz' 或 '.rpm'。";
                case 1005:
                    if (useEnglish)
                    {
                        return "Parameter Error";
                    }
                    return "输入参数不正确";
                case 1006:
                    if (useEnglish)
                    {
                        return "System Language :";
                    }
                    return "系统语言 :";
                case 1007:
                    if (useEnglish)
                    {
                        return "Select Package  :";
                    }
                    return "选择安装包 :";
                case 1008:
                    if (useEnglish)
                    {
                        return "Install";
                    }
                    return "安装";
                case 1009:
                    if (useEnglish)
                    {
                        return "Reinstall";
                    }
                    return "重装";
                case 1010:
                    if (useEnglish)
                    {
                        return "Next";
                    }
                    return "下一步";
                case 1011:
                    if (useEnglish)
                    {
                        return "Exit";
                    }
                    return "退出";
                case 1012:
                    if (useEnglish)
                    {
                        // "\n\n" leaves a blank line between the two sentences in a message box.
                        // The Chinese text keeps both sentences on one line, so the two languages
                        // wrap differently.
                        return "Choosing windows path failed. \n\nPlease select again.";
                    }
                    return "Windows目录选择失败，请重新选择。";
                case 1013:
                    if (useEnglish)
                    {
                        return "Select the file of Hostname (optional)";
                    }
                    return "选择主机名规划文件（可选）";
                case 1014:
                    if (useEnglish)
                    {
                        return "Select the MLNX package(optional)";
                    }
                    return "选择MLNX网卡驱动包(可选)";
                case 1015:
                    if (useEnglish)
                    {
                        return "The package name of the network driver format error.";
                    }
                    return "选择的mlnx网卡驱动包格式不对。";
                case 1016:
                    if (useEnglish)
                    {
                        // The ten-minute estimate is part of the literal in both languages. It is
                        // not computed from the package or from the machine.
                        return "Unzipping packages, and this phase may take 10 minutes.";
                    }
                    return "正在解压缩到softwares子目录下，这个过程大约需要10分钟。";
                case 1017:
                    if (useEnglish)
                    {
                        return "Select the package of UltraPath (optional)";
                    }
                    return "选择存储多路径驱动包（可选）";
                case 1018:
                    if (useEnglish)
                    {
                        // The required "Tool" suffix is stated only as text in both languages.
                        // GetMessage checks nothing; it only describes the rule.
                        return "The package name of the UltraPath should \n\nend with 'Tool'.";
                    }
                    return "选择的多路径包格式不对（Tool结尾）。";
                case 1019:
                    if (useEnglish)
                    {
                        // The English text is split by four "\n\n" breaks while the Chinese text
                        // is one line, so the two versions take very different heights in a
                        // dialog.
                        return "The length of the install folder is \n\ntoo long. \n\nPlease change the folder of tool and\n\nretry.";
                    }
                    return "安装路径太长，请更换工具的安装目录后重试。";
                case 1020:
                    if (useEnglish)
                    {
                        return "Unzip package failed! Please make sure the disk has free space, and the package is correct.";
                    }
                    // The Chinese text names the batch file packageinstall.bat and lists more
                    // things to check than the English text does. The two literals are maintained
                    // separately, and changing one leaves the other as it is.
                    return "调用packageinstall.bat解压缩软件包失败。请确认是否选中正确的安装包、软件包是否完整，以及磁盘是否有足够的空间。";
                case 1021:
                    if (useEnglish)
                    {
                        return "System error, please call administrator.";
                    }
                    return "系统错误，请联系管理员。";
                case 1022:
                    if (useEnglish)
                    {
                        return "Select the package of OpenStack OM (optional)";
                    }
                    return "选择软件包OpenStack OM（可选）";
                case 1023:
                    if (useEnglish)
                    {
                        return "The name of the select file should end with '.zip'.";
                    }
                    return "选择的文件的扩展名不是 '.zip'。";
                case 1024:
                    if (useEnglish)
                    {
                        return "Unzip OpenStack OM package failed, please call administrator.";
                    }
                    return "解压缩OpenStack OM包失败，请联系管理员。";
                case 1025:
                    if (useEnglish)
                    {
                        // Codes 1025 to 1029, 1045, 1057 and 1058 follow one pattern. Each says
                        // that the chosen item lies inside the tool's own softwares folder, and
                        // only the kind of item named in the text differs.
                        return "The selected package is in the softwares \n\nfolder of current tool. \n\nPlease select another package.";
                    }
                    return "所选择的安装包在工具的softwares目录下，\n\n请重新选择。";
                case 1026:
                    if (useEnglish)
                    {
                        return "The selected F8000 package is in the \n\nsoftwares folder of current tool. \n\nPlease select another package.";
                    }
                    return "所选择的F8000包在工具的softwares目录下，\n\n请重新选择。";
                case 1027:
                    if (useEnglish)
                    {
                        return "The selected UltraPath package is in \n\nthe softwares folder of current tool. \n\nPlease select another package.";
                    }
                    return "所选择的多路径包在工具的softwares目录下，\n\n请重新选择。";
                case 1028:
                    if (useEnglish)
                    {
                        return "The selected OpenStack OM package is in \n\nthe softwares folder of current tool. \n\nPlease select another package.";
                    }
                    return "所选择的OpenStack OM包在工具的\n\nsoftwares目录下，请重新选择。";
                case 1029:
                    if (useEnglish)
                    {
                        return "The selected Hostname file is in \n\nthe softwares folder of current tool. \n\nPlease select another file.";
                    }
                    return "所选择的主机名规划文件在工具的\n\nsoftwares目录下，请重新选择。";
                case 1030:
                    if (useEnglish)
                    {
                        return "The name of the select file should \n\nend with '.ini'.";
                    }
                    return "选择的文件的扩展名不是 '.ini'。";
                case 1031:
                    if (useEnglish)
                    {
                        // The {0} placeholder is filled by the caller with string.Format, here
                        // with the offending line number. Passing the text to Format without an
                        // argument throws FormatException.
                        return "The format of Hostname file is not \n\ncorrect. Please check line {0}.";
                    }
                    // The Chinese text also contains {0}, so both branches need the line-number
                    // argument when they are passed to string.Format.
                    return "选择的文件不是合法的主机名规划文件。\n\n错误行号：{0}。";
                case 1032:
                    if (useEnglish)
                    {
                        return "The UltraPath package install failed. Please select another package.";
                    }
                    return "多路径包安装失败，请重新选择。";
                case 1033:
                    if (useEnglish)
                    {
                        return "Select the package of OpenStack";
                    }
                    return "选择OpenStack安装包";
                case 1034:
                    if (useEnglish)
                    {
                        return "The selected backup data directory exists \n\nnone backup package.";
                    }
                    return "选择的备份数据文件夹不包含任何备份包。";
                case 1035:
                    if (useEnglish)
                    {
                        return "Copy backup packages failed.";
                    }
                    return "备份数据文件拷贝失败。";
                case 1036:
                    if (useEnglish)
                    {
                        // This text starts with a space and is meant to be appended after a
                        // service name. It is not meant to stand alone.
                        return " service exist mutiple backup packages.";
                    }
                    // Unlike the Chinese texts of 2018 and 5001 to 5006, this Chinese text also
                    // starts with a space, so both languages join to a preceding name the same
                    // way.
                    return " 服务存在多个备份数据包。";
                case 1037:
                    if (useEnglish)
                    {
                        return "Select the folder of Backup Data (optional)";
                    }
                    return "选择备份数据文件夹（可选）";
                case 1038:
                    if (useEnglish)
                    {
                        // The characters shown are plain text inside the literal. The string has
                        // no braces, so passing it through string.Format returns it unchanged.
                        return "Select path should not contain !^&&();%";
                    }
                    return "选择的文件路径不能包含特殊字符：!^&&();%";
                case 1039:
                    if (useEnglish)
                    {
                        return "The application path should not\n\ncontain !^&&();%\n\nPlease change the folder of tool and\n\nretry.";
                    }
                    return "安装路径不能包含特殊字符：!^&&();%\n\n请更换工具的安装目录后重试。";
                case 1040:
                    if (useEnglish)
                    {
                        // Every line of the English text, the first included, starts with a space,
                        // so the whole block appears indented in a message box. The Chinese text
                        // has no such indentation.
                        return " Make sure \"Use Storage Multipathing\"\n\n set to ultrapath on Configuration->\n\n OpenStack->Cinder in FusionSphere \n\n OpenStack web client.";
                    }
                    return "请在FusionSphere OpenStack安装部署界面上,\n\n选择\"配置->OpenStack->Cinder\",确保\"使用存\n\n储多路径\"参数为ultrapath。";
                case 1041:
                    if (useEnglish)
                    {
                        return "Warning";
                    }
                    return "提示信息";
                case 1042:
                    if (useEnglish)
                    {
                        return "Please remove the hostname file\n\nin the recover scenario.";
                    }
                    return "恢复安装场景不支持节点重命名，\n\n请去掉主机名规划文件。";
                case 1043:
                    if (useEnglish)
                    {
                        return "Can not copy hostname file.";
                    }
                    return "拷贝主机名规划文件失败。";
                case 1044:
                    if (useEnglish)
                    {
                        return "Select the OpenStack package of Patch (optional)";
                    }
                    return "选择OpenStack补丁包（可选）";
                case 1045:
                    if (useEnglish)
                    {
                        return "The selected OpenStack patch package is in the \n\nsoftwares folder of current tool. \n\nPlease select another package.";
                    }
                    return "所选择OpenStack补丁包在工具softwares目录下\n\n请重新选择。";
                case 1046:
                    if (useEnglish)
                    {
                        return "Select the Adapter package (optional)";
                    }
                    return "选择Adapter包（可选）";
                case 1047:
                    if (useEnglish)
                    {
                        return "There is not file in the folder of \n\nContainer";
                    }
                    return "容器安装包目录不含任何文件";
                case 1048:
                    if (useEnglish)
                    {
                        return "Exit the installation ?";
                    }
                    return "是否退出安装？";
                case 1049:
                    if (useEnglish)
                    {
                        return "Prompt";
                    }
                    return "提示";
                case 1050:
                    if (useEnglish)
                    {
                        return "The name of the select file should end with '.tar.gz' or '.rpm'.";
                    }
                    return "选择的文件的扩展名不是 '.tar.gz' 或 '.rpm'。";
                case 1051:
                    if (useEnglish)
                    {
                        return "the Adapter package not exist";
                    }
                    return "Adapter包不存在";
                // There is no case for 1052. That code reaches the default and returns an empty
                // string in both languages.
                case 1053:
                    if (useEnglish)
                    {
                        return "the Adapter package wrong";
                    }
                    return "Adapter包的格式错误";
                case 1054:
                    if (useEnglish)
                    {
                        return "kmod do not need Adapter";
                    }
                    return "kmod包不需要导入Adapter";
                case 1055:
                    if (useEnglish)
                    {
                        return "Select the package of HostOS";
                    }
                    return "选择HostOS安装包";
                case 1056:
                    if (useEnglish)
                    {
                        return "Select the Hostos package of patch (optional)";
                    }
                    return "选择HostOS补丁包（可选）";
                case 1057:
                    if (useEnglish)
                    {
                        return "The selected Hostos package is in the \n\nsoftwares folder of current tool. \n\nPlease select another package.";
                    }
                    return "所选择Hostos版本包在工具softwares目录下\n\n请重新选择。";
                case 1058:
                    if (useEnglish)
                    {
                        return "The selected Hostos patch package is in the \n\nsoftwares folder of current tool. \n\nPlease select another package.";
                    }
                    return "所选择Hostos补丁包在工具softwares目录下\n\n请重新选择。";
                case 1059:
                    if (useEnglish)
                    {
                        return "Please select a package of HostOS.";
                    }
                    return "请选择一个HostOS安装包";

                // The 2xxx block starts here, and no 3xxx codes exist, so any code from 3000 to
                // 3999 returns "". In this block, 2010, 2011, 2015, 2027 to 2029, 2044, 2056,
                // 2059, 2062 and 2063 have no case and also return "".
                case 2001:
                    if (useEnglish)
                    {
                        return "System Config";
                    }
                    return "系统配置";
                case 2002:
                    if (useEnglish)
                    {
                        return "Select DHCP Adapter :";
                    }
                    return "选择DHCP服务的网卡 :";
                case 2003:
                    if (useEnglish)
                    {
                        return "Change Config :";
                    }
                    return "修改配置 :";
                case 2004:
                    if (useEnglish)
                    {
                        return "Previous";
                    }
                    return "上一步";
                case 2005:
                    if (useEnglish)
                    {
                        // Codes 2004 to 2006 repeat the button texts returned by 1010, 1011, 4002
                        // and 4004. Each screen has its own code, so a label can change on one
                        // screen without touching the others.
                        return "Next";
                    }
                    return "下一步";
                case 2006:
                    if (useEnglish)
                    {
                        return "Exit";
                    }
                    return "退出";
                case 2007:
                    if (useEnglish)
                    {
                        return "Please select a network adapter.";
                    }
                    return "请选择一个网卡";
                case 2008:
                    if (useEnglish)
                    {
                        return "Parameter Error";
                    }
                    return "输入参数不正确";
                case 2009:
                    if (useEnglish)
                    {
                        return "Default Setting";
                    }
                    return "绑CPU数目";
                case 2012:
                    if (useEnglish)
                    {
                        return "Enable Resource Isolation";
                    }
                    return "配置资源隔离";
                case 2013:
                    if (useEnglish)
                    {
                        return "Enable EVS Extensions";
                    }
                    return "启动EVS扩展功能";
                case 2014:
                    if (useEnglish)
                    {
                        return "Enable OVS Extensions";
                    }
                    return "启动OVS扩展功能";
                case 2016:
                    if (useEnglish)
                    {
                        return "Enable Performance Measure Counter by Interrupt";
                    }
                    return "启用高精度CPU占用率统计";
                case 2017:
                    if (useEnglish)
                    {
                        return "Config file modify fail";
                    }
                    return "配置文件修改失败";
                case 2018:
                    if (useEnglish)
                    {
                        // This text starts with a space and is appended after a field name. The
                        // Chinese text has no leading space because Chinese does not separate the
                        // words.
                        return " must not be negative integer.";
                    }
                    return "不能是负整数。";
                case 2019:
                    if (useEnglish)
                    {
                        // Codes 2019 and 2020 are complete sentences that name their own field.
                        // Unlike 2018, they need no prefix from the caller.
                        return "VCPU of Resource must be integer.";
                    }
                    return "资源中的VCPU必须是数字。";
                case 2020:
                    if (useEnglish)
                    {
                        return "Memory of Resource must be integer.";
                    }
                    return "资源中的内存必须是数字。";
                case 2021:
                    if (useEnglish)
                    {
                        return "IP Address";
                    }
                    return "IP地址";
                case 2022:
                    if (useEnglish)
                    {
                        return "Net Mask";
                    }
                    return "子网掩码";
                case 2023:
                    if (useEnglish)
                    {
                        return "Gateway";
                    }
                    return "网关地址";
                case 2024:
                    if (useEnglish)
                    {
                        return "Edit Local IP";
                    }
                    return "编辑本地IP地址";
                case 2025:
                    if (useEnglish)
                    {
                        return "Modify Old IP";
                    }
                    return "修改已有的IP地址";
                case 2026:
                    if (useEnglish)
                    {
                        return "Add New IP";
                    }
                    return "增加新的IP地址";
                case 2030:
                    if (useEnglish)
                    {
                        return "The format of net mask is not correct.";
                    }
                    return "子网格式不正确。";
                case 2031:
                    if (useEnglish)
                    {
                        return "The format of gateway is not correct.";
                    }
                    return "网关格式不正确。";
                case 2032:
                    if (useEnglish)
                    {
                        // Uses "\r\n" where most other multi-line messages use "\n\n". The mix
                        // changes how many visual lines a message box shows.
                        return "Internal Base Subnet number must be \r\ninteger, range in [28,254]. ";
                    }
                    // The range [28,254] appears only as text in both languages. Nothing in
                    // GetMessage compares a number against it.
                    return "Internal Base子网必须是数字，\r\n范围[28,254]。";
                case 2033:
                    if (useEnglish)
                    {
                        // Codes 2033 and 2034 end in a colon or a trailing space and have no
                        // placeholder. The address to show must therefore be joined after the text
                        // rather than formatted into it.
                        return "For using Portal, the DHCP IP is :";
                    }
                    return "为了使用Portal，DHCP IP 是：";
                case 2034:
                    if (useEnglish)
                    {
                        return "For using Portal,add an IP: ";
                    }
                    return "为了使用Portal，新增IP地址：";
                case 2035:
                    if (useEnglish)
                    {
                        return "Setting IP failed, please try manually.";
                    }
                    return "IP地址设置失败，请手动尝试。";
                case 2036:
                    if (useEnglish)
                    {
                        return "Huge Pages";
                    }
                    return "大页内存页数";
                case 2037:
                    if (useEnglish)
                    {
                        return "Bind Cores";
                    }
                    return "绑核数目";
                case 2038:
                    if (useEnglish)
                    {
                        return "Bind Cpus";
                    }
                    return "绑Cpu数目";
                case 2039:
                    if (useEnglish)
                    {
                        return "Use EVS Templates";
                    }
                    return "使用EVS模板";
                case 2040:
                    if (useEnglish)
                    {
                        return "Use OVS Templates";
                    }
                    return "使用OVS模板";
                case 2041:
                    if (useEnglish)
                    {
                        return "Use SR-IOV Templates";
                    }
                    return "使用SR-IOV模板";
                case 2042:
                    if (useEnglish)
                    {
                        return "Select Template";
                    }
                    return "选择模板";
                case 2043:
                    if (useEnglish)
                    {
                        return "Enable Interrupt Request Bind Affinity";
                    }
                    return "启用中断绑定亲和性";
                case 2045:
                    if (useEnglish)
                    {
                        return "Enable Netmap Agent";
                    }
                    return "启用Netmap代理";
                case 2046:
                    if (useEnglish)
                    {
                        // {0} receives a list built from the 2048 and 2049 lines, each of which
                        // ends in "\n".
                        return "The config of selected network adapter\n\nis not correct, which will cause unable\n\nto use Portal:\n\n{0}\nDo you want to continue?\n\nClick Yes, system will change\n\nthe config automatically.\n\nClick No, reconfig the adapter \n\nmanually, and then restart this\n\napplication.\n\n";
                    }
                    // The Chinese text also has exactly one {0}, so the same argument list fills
                    // either language.
                    return "所选网卡的配置不当，会影响到Portal使用：\n\n{0}\n是否继续？\n\n点击是，系统将自动修改该网卡的配置。\n\n点击否，手动修正后，再重启本程序。";
                case 2047:
                    if (useEnglish)
                    {
                        return "Confirm";
                    }
                    return "确认";
                case 2048:
                    if (useEnglish)
                    {
                        // One item in the 2046 list. Its own {0} takes the reserved Portal IP
                        // range and must be formatted before the line is inserted into 2046.
                        return "- IP is not in the scope of Portal\n  ({0})\n";
                    }
                    // The Chinese line keeps the same shape as the English one, with a leading "-
                    // ", its own {0} and a closing "\n". Lines from either language therefore
                    // stack the same way inside 2046.
                    return "- IP不在Portal保留IP范围内\n  ({0})\n";
                case 2049:
                    if (useEnglish)
                    {
                        // The required mask is written into both texts as a literal. It is not
                        // read from sysConfigData or any field here.
                        return "- Netmask is not 255.255.240.0\n";
                    }
                    return "- 掩码不是255.255.240.0\n";
                case 2050:
                    if (useEnglish)
                    {
                        return "Deployment scale";
                    }
                    return "部署规模";
                case 2051:
                    if (useEnglish)
                    {
                        return "Thin Mode";
                    }
                    return "精简模式";
                case 2052:
                    if (useEnglish)
                    {
                        // {0} takes an interface name and {1} takes a subnet.
                        return "\"{0}\" also has ip in {1}, which may cause ip conflict. Please modify the configuration of that interface.";
                    }
                    // The Chinese text uses {0} and {1} in the same order as the English, so one
                    // argument order serves both languages.
                    return "\"{0}\"也含有{1}的IP，可能会产生IP冲突。请手动修改该网口的配置。";
                case 2053:
                    if (useEnglish)
                    {
                        // This code returns the same text whichever way useEnglish is set, as 2058
                        // does. Code 0 has the same result but skips the flag entirely.
                        return "SANBOOT";
                    }
                    return "SANBOOT";
                case 2054:
                    if (useEnglish)
                    {
                        return "SANBOOT (UltraPath driver needed)";
                    }
                    return "SANBOOT（需要存储多路径驱动包）";
                case 2055:
                    if (useEnglish)
                    {
                        return "Select a scenario";
                    }
                    return "场景选择";
                case 2057:
                    if (useEnglish)
                    {
                        return "Private Cloud";
                    }
                    return "私有云";
                case 2058:
                    if (useEnglish)
                    {
                        return "NFVI";
                    }
                    return "NFVI";
                case 2060:
                    if (useEnglish)
                    {
                        // Both languages return an empty string on purpose, so this code behaves
                        // the same as an unknown code.
                        return "";
                    }
                    return "";
                case 2061:
                    if (useEnglish)
                    {
                        return "No ip pool, please remove ip not in use.";
                    }
                    return "没有IP可以分配，请删除多余的IP。";
                case 2064:
                    if (useEnglish)
                    {
                        return "Enable IPv6";
                    }
                    return "启用IPv6";
                case 2065:
                    if (useEnglish)
                    {
                        return "No IPv6 address can be assigned, please remove ip not in use.";
                    }
                    return "没有IPv6地址可以分配，请删除多余的IP。";
                case 2066:
                    if (useEnglish)
                    {
                        return "Setting IPv6 failed, please try manually.";
                    }
                    return "IPv6地址设置失败，请手动尝试。";
                case 2067:
                    if (useEnglish)
                    {
                        return "ipxe.cfg file modify fail";
                    }
                    return "ipxe.cfg文件修改失败";
                case 2068:
                    if (useEnglish)
                    {
                        // This text holds a lone "\r", where other texts use "\n\n" or "\r\n". The
                        // Chinese text has no line break at all.
                        return "Ip type and internal base net is not \rcorrect.";
                    }
                    return "请检查ip type和internal base子网是否正确";
                case 2069:
                    if (useEnglish)
                    {
                        return "Fusion SDN Controller";
                    }
                    return "融合SDN控制器";
                case 2070:
                    if (useEnglish)
                    {
                        return "Enable Soft RAID For System Disk";
                    }
                    return "启用系统盘组软RAID";

                // The 4xxx block starts here. Every code from 4001 to 4052 has a case, with no
                // gaps.
                case 4001:
                    if (useEnglish)
                    {
                        return "Start Install";
                    }
                    return "开始安装";
                case 4002:
                    if (useEnglish)
                    {
                        return "Previous";
                    }
                    return "上一步";
                case 4003:
                    if (useEnglish)
                    {
                        return "Install";
                    }
                    return "安装";
                case 4004:
                    if (useEnglish)
                    {
                        return "Exit";
                    }
                    return "退出";
                case 4005:
                    if (useEnglish)
                    {
                        return "Check config file fail.";
                    }
                    return "配置文件校验出错，请检查。";
                case 4006:
                    if (useEnglish)
                    {
                        return "FusionSphere installation at first node has finished.";
                    }
                    return "已完成FusionSphere基本组件在首节点的安装。";
                case 4007:
                    if (useEnglish)
                    {
                        // This code and 4008 are the two halves of one sentence, and an address is
                        // placed between them. Code 4046 is the alternative second half, used when
                        // the program must stay open.
                        return "Please access ";
                    }
                    return "请用浏览器打开";
                case 4008:
                    if (useEnglish)
                    {
                        return " and use 'admin' to start deployment.";
                    }
                    return "并用admin开始下一步部署。";
                case 4009:
                    if (useEnglish)
                    {
                        return "Please use fs_install_tool to start deployment.";
                    }
                    return "请用 fs_install_tool 开始下一步部署。";
                case 4010:
                    if (useEnglish)
                    {
                        // The English text has a space at both ends so it can sit between earlier
                        // text and an address. The Chinese text starts with a space but has none
                        // at the end.
                        return " First node ip is ";
                    }
                    return " 首节点的IP地址是";
                case 4011:
                    if (useEnglish)
                    {
                        return "FusionSphere basic installation failed.";
                    }
                    return "FusionSphere基本组件安装失败。";
                case 4012:
                    if (useEnglish)
                    {
                        return "Control board by bmc fail.";
                    }
                    return "通过BMC操作单板失败。";
                case 4013:
                    if (useEnglish)
                    {
                        return "Can not find a suitable DHCP port.";
                    }
                    return "找不到一个合适的端口来开启DHCP。";
                case 4014:
                    if (useEnglish)
                    {
                        return "The application is not executed by administrator, firewall is enabled, VLAN is incorrect or network is slow, please refer to FAQ.";
                    }
                    return "未以管理员用户运行安装工具、防火墙处于开启状态、VLAN划分不正确或网络较慢等，请参考FAQ处理。";
                case 4015:
                    if (useEnglish)
                    {
                        return "First board PXE failed.";
                    }
                    return "没有检测到PXE的节点。";
                case 4016:
                    if (useEnglish)
                    {
                        return "Wait first board PXE.";
                    }
                    return "等待首节点PXE.";
                case 4017:
                    if (useEnglish)
                    {
                        // The English text ends in "is " so a value can be appended directly.
                        // Codes 4020 and 4026 end the same way, and their Chinese texts end
                        // without a space.
                        return "First board pxe finished, and its ip is ";
                    }
                    return "首节点PXE完成，它的IP是";
                case 4018:
                    if (useEnglish)
                    {
                        return "Enter the OS installation phase.";
                    }
                    return "进入操作系统安装阶段.";
                case 4019:
                    if (useEnglish)
                    {
                        return "Enter the service start-up phase.";
                    }
                    return "进入服务启动阶段.";
                case 4020:
                    if (useEnglish)
                    {
                        return "First board's hostname is ";
                    }
                    return "首节点的主机名是";
                case 4021:
                    if (useEnglish)
                    {
                        return "First board install finished.";
                    }
                    return "首节点安装完成.";
                case 4022:
                    if (useEnglish)
                    {
                        return "Wait other boards PXE.";
                    }
                    return "等待其它节点完成PXE.";
                case 4023:
                    if (useEnglish)
                    {
                        return "Waiting for the service start-up complete.";
                    }
                    return "等待服务启动完成. ";
                case 4024:
                    if (useEnglish)
                    {
                        return "Installation is finished. Please turn off the installation tool.";
                    }
                    return "安装完成，请关闭安装工具,以免影响其他节点安装.";
                case 4025:
                    if (useEnglish)
                    {
                        // The English text ends with a space after the period, so a further status
                        // text can follow directly. The Chinese text ends at its full stop.
                        return "Config file pass. ";
                    }
                    return "配置文件校验通过.";
                case 4026:
                    if (useEnglish)
                    {
                        return "DHCP port is ";
                    }
                    return "DHCP服务端口为";
                case 4027:
                    if (useEnglish)
                    {
                        return "Add ip to port ";
                    }
                    return "为网卡添加IP";
                case 4028:
                    if (useEnglish)
                    {
                        return "Can not found dhcptrc.txt, please check if this application is executed by administrator. ";
                    }
                    return "没有检测到DHCP服务的日志，请确认是否是使用管理员身份运行本程序。";
                case 4029:
                    if (useEnglish)
                    {
                        return "The following table is for reference only";
                    }
                    return "下表仅供参考";
                case 4030:
                    if (useEnglish)
                    {
                        return "Portal start failed. ";
                    }
                    return "Portal长时间没有启动。";
                case 4031:
                    if (useEnglish)
                    {
                        return "Coping packages.";
                    }
                    return "正在拷贝软件包.";
                case 4032:
                    if (useEnglish)
                    {
                        return "Installing packages.";
                    }
                    return "开始安装软件包.";
                case 4033:
                    if (useEnglish)
                    {
                        return "Install finished.";
                    }
                    return "软件包安装完成.";
                case 4034:
                    if (useEnglish)
                    {
                        return "Ready to start system services.";
                    }
                    return "准备启动系统服务.";
                case 4035:
                    if (useEnglish)
                    {
                        return "See Log";
                    }
                    return "查看日志";
                case 4036:
                    if (useEnglish)
                    {
                        return "Timeout Confirm";
                    }
                    return "超时确认";
                case 4037:
                    if (useEnglish)
                    {
                        return "No disk is detected, the network is not correct or multiple DHCP sources may exist, please refer to FAQ.";
                    }
                    return "没有检测到磁盘、VLan没有划分正确或可能存在多个DHCP源，请参考FAQ处理。";
                case 4038:
                    if (useEnglish)
                    {
                        return "Hostname change to UUID fail.";
                    }
                    return "首节点的主机名长时间没有被改为UUID格式。";
                case 4039:
                    if (useEnglish)
                    {
                        // The reasons appended after this text come from separate codes, such as
                        // 4014, 4037 and 4042.
                        return "Wait has timed out, continue to wait? \r\n\r\nTimeout reason may be: ";
                    }
                    return "等待已经超时，是否需要继续等待？\r\n\r\n超时原因可能有：";
                case 4040:
                    if (useEnglish)
                    {
                        // Codes 4040, 4041, 4050 and 4052 name UDP ports 67, 69, 514 and 547, the
                        // standard ports for DHCP, TFTP, syslog and DHCPv6. The numbers are
                        // literals in both languages.
                        return "Udp port 67 is used by other process, please make sure there is no other dhcp service in your system.";
                    }
                    return "端口67被占用，请确认当前系统是否开启了其他的DHCP服务。";
                case 4041:
                    if (useEnglish)
                    {
                        return "Udp port 69 is used by other process, please make sure there is no other tftp service in your system.";
                    }
                    return "端口69被占用，请确认当前系统是否开启了其他的TFTP服务。";
                case 4042:
                    if (useEnglish)
                    {
                        return "The hardware or driver is faulty or fails to obtain an IP address from the DHCP server, please refer to FAQ.";
                    }
                    return "硬件或驱动有问题，或从DHCP获取IP失败，请参考FAQ处理。";
                case 4043:
                    if (useEnglish)
                    {
                        return "The floating IP addresses of components conflict with one another, please refer to FAQ.";
                    }
                    return "组件浮动IP冲突，请参考FAQ处理。";
                case 4044:
                    if (useEnglish)
                    {
                        return "The basic installation has been completed, but please do not close this program.";
                    }
                    return "基础安装已经完成，正在传输容器镜像，请勿关闭本程序。";
                case 4045:
                    if (useEnglish)
                    {
                        return "FusionSphere installation and transhipment at first node has finished.";
                    }
                    return "已完成FusionSphere基本组件的安装和容器文件的传输。";
                case 4046:
                    if (useEnglish)
                    {
                        // Like 4008, the English text starts with a space, so it can follow the
                        // same address with no change to how the pieces are joined. The Chinese
                        // text starts without a space, as the Chinese 4008 does.
                        return " and use 'admin' to start deployment, but please do not close this program.";
                    }
                    return "并用admin开始下一步部署，但请勿关闭本程序。";
                case 4047:
                    if (useEnglish)
                    {
                        return "Transhipment has closed";
                    }
                    return "首节点上的Transhipment进程异常退出";
                case 4048:
                    if (useEnglish)
                    {
                        // The English and Chinese texts both end with a space, so the name of what
                        // is being transferred can follow directly.
                        return "Transferring ";
                    }
                    return "正在传输 ";
                case 4049:
                    if (useEnglish)
                    {
                        return "WebUI has been started.";
                    }
                    return "WebUI已经启动。";
                case 4050:
                    if (useEnglish)
                    {
                        return "Udp port 514 is used by other process, please make sure there is no other syslog service in your system.";
                    }
                    return "端口514被占用，请确认当前系统是否开启了其他的日志服务。";
                case 4051:
                    if (useEnglish)
                    {
                        return "content of hostname.ini is not valid";
                    }
                    return "hostname.ini配置文件内容不合法";
                case 4052:
                    if (useEnglish)
                    {
                        return "Udp port 547 is used by other process, please make sure there is no other dhcpv6 service in your system.";
                    }
                    return "端口547被占用，请确认当前系统是否开启了其他的DHCPv6服务。";
                case 5001:
                    if (useEnglish)
                    {
                        // Codes 5001 to 5006 start with a space in English so they can follow a
                        // board name. The Chinese texts do not start with a space.
                        return " finish down.";
                    }
                    return "下电成功.";
                case 5002:
                    if (useEnglish)
                    {
                        return " down failed.";
                    }
                    return "下电失败.";

                case 5003:
                    if (useEnglish)
                    {
                        return " finish up.";
                    }
                    return "上电成功.";
                case 5004:
                    if (useEnglish)
                    {
                        return " up failed.";
                    }
                    return "上电失败.";
                case 5005:
                    if (useEnglish)
                    {
                        return " finish PXE.";
                    }
                    return "PXE成功.";
                case 5006:
                    if (useEnglish)
                    {
                        return " PXE failed.";
                    }
                    return "PXE失败.";
                case 5007:
                    if (useEnglish)
                    {
                        // The button captions Yes and No have their own codes, apart from texts
                        // such as 2046 that tell the user which button to click. Changing a
                        // caption does not update those instructions.
                        return "Yes";
                    }
                    return "是";
                case 5008:
                    if (useEnglish)
                    {
                        return "No";
                    }
                    return "否";
                case 5009:
                    if (useEnglish)
                    {
                        // {0} takes the countdown in seconds. The caller formats this again on
                        // each tick.
                        return "Do you want to auto deploy?\n\nAfter {0} seconds will goto auto deploy.";
                    }
                    return "是否从配置文件自动安装？\n\n{0}秒后将自动确认";
                case 5010:
                    if (useEnglish)
                    {
                        return "Day";
                    }
                    return "天";
                case 5011:
                    if (useEnglish)
                    {
                        // The elapsed time is appended after the trailing space. Code 5010
                        // supplies the "Day" unit for that time.
                        return "The installation process takes about 30 minutes (Please check board state when timeout), already spend time ";
                    }
                    return "安装过程大约用时30分钟(如果超时，请及时检查单板PXE状态)，已用时 ";
                case 5012:
                    if (useEnglish)
                    {
                        return "Restart machines manually to execute the PXE operation.";
                    }
                    return "请手动重启单板以进行PXE操作";
                case 5013:
                    if (useEnglish)
                    {
                        // Neither language ends this text with a space or colon. A time appended
                        // directly would touch the last word unless a separator is added first.
                        return "The installation time is";
                    }
                    return "本次安装用时";
                case 5014:
                    if (useEnglish)
                    {
                        return "Insufficient privileges, please run the installation tool with administrator privileges";
                    }
                    return "权限不足，请使用管理员权限运行安装工具";
                // Any code not listed above, in either language, ends here and returns an empty
                // string.
                default:
                    // The result is a real empty string, not null, so callers can concatenate it
                    // or pass it to string.Format without a null check. Format on "" also returns
                    // "".
                    return "";
            }

        }
    }
}
