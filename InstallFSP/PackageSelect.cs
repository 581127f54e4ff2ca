/*
 * Implements an installer wizard page that gathers package paths, checks them, and unpacks the
 * chosen package on a worker thread. On load it detects an existing installation under the
 * softwares folder and searches the start folder and up to three parents for one candidate tar.gz.
 * GetErrorMsg runs its checks in a fixed order and returns the first failure's message.
 * DoAsyncAction calls it, copies the paths into the FileInfo fields, stops helper processes and
 * starts extractPackage. The worker reports through printlog into a locked list, and timer1 drains
 * that list on the UI thread, moving the progress bar and firing the success or failure callback
 * on [SYS]OK or [SYS]ERROR.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Threading;
using System.Security.Principal;
using System.Text;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace InstallFSP
{
    public partial class PackageSelect : SettingControl
    {
        /// <summary>
        /// For a new install this holds the chosen tar.gz; for a reinstall it holds the softwares
        /// folder. extractPackage tests whether its Name ends in .tar.gz to decide whether to clear
        /// and unpack. nextSuccessCallback later stores its FullName in GlobalData.lastLocation.
        /// </summary>
        FileInfo selectFileName;
        /// <summary>
        /// DoAsyncAction sets this from the patch box, or to null when the box is blank. The same
        /// step sets GlobalData.fspPatchFlag to match.
        /// </summary>
        FileInfo selectPatchFileName;

        FileInfo selectSigmaFileName;

        /// <summary>
        /// When this is non-null, extractPackage requires Util.hasUltrapPath to find a matching
        /// entry in the unpacked file index, and fails the step if it does not.
        /// </summary>
        FileInfo selectUltraPathFileName;

        FileInfo selectFMFileName;

        FileInfo selectHostnameFileName;

        /// <summary>
        /// DoAsyncAction fills this and the neighbouring FileInfo fields only for a new install,
        /// and resets each one to null when its text box is blank.
        /// </summary>
        DirectoryInfo selectBackupDirName;

        FileInfo selectAdapterName;

        /// <summary>
        /// These are defaults written back by CollectConfigData. EffectConfigData replaces them
        /// only with non-empty configured values, so a missing or blank key keeps "5" and "false".
        /// </summary>
        string waitSecond = "5";
        string autoInstall = "false";

        /// <summary>
        /// EffectConfigData assigns this directly from the windows section, so a missing key leaves
        /// it as an empty string rather than "false".
        /// </summary>
        string show_pxe = "false";

        /// <summary>
        /// printlog updates this with the most recent line that does not start with [SYS].
        /// setErrorMessage shows it in red when extraction fails, so the user sees the last line
        /// the worker produced before the error.
        /// </summary>
        string lastErrorMessage = "";
        /// <summary>
        /// logLock guards logList, which is shared by printlog on the worker thread and timer1_Tick
        /// on the UI thread; every read and write of the list happens under this lock.
        /// </summary>
        object logLock = new object();
        ArrayList logList = new ArrayList();

        /// <summary>
        /// 构造函数
        /// </summary>
        public PackageSelect()
        {
            // The designer code enables timer1 with a 300 ms interval here, so ticks begin as soon
            // as the control exists and drain logList even before any extraction starts.
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the page first loads. It picks the install type from the state on disk,
        /// pre-fills the main package and the hostname file when they can be found, and then
        /// applies the enabled state of the inputs.
        /// </summary>
        private void PackageSelect_Load(object sender, EventArgs e)
        {
            // 是否已安装
            if (hasInstall())
            {
                // Reinstall is only offered when hasInstall finds a complete softwares folder; in
                // that case it is selected by default.
                radReinstall.Checked = true;
                radReinstall.Enabled = true;
            }
            else
            {
                radNewInstall.Checked = true;
                // With nothing installed, reinstall is disabled, so the page can only proceed as a
                // new install.
                radReinstall.Enabled = false;
            }

            // 自动查找开放云部署工具目录，选择600M到3G之间的tar包
            string tarFileName = getTarFile(1024 * 1024 * 600, 1024L * 1024 * 1024 * 3);
            // The bounds are 600 MiB (629,145,600 bytes) and 3 GiB (3,221,225,472 bytes). The
            // 1024L makes the upper product long, because 3 GiB is larger than int.MaxValue
            // (2,147,483,647). An empty result means either no match or an ambiguous match, and
            // the box is left unchanged.
            if (tarFileName != "")
            {
                this.txtPackage.Text = tarFileName;
            }

            // 自动查找hostname.ini
            string hostFileName = Util.GetStartPath() + "\\hostname.ini";
            // A hostname.ini placed in the start folder is offered automatically. The user can
            // still clear or replace it, because the file is only checked later in GetErrorMsg.
            if (File.Exists(hostFileName))
            {
                FileInfo fileInfo = new FileInfo(hostFileName);
                // FullName gives the absolute path, which is the same form the file dialogs put
                // into the text box.
                this.txtHostname.Text = fileInfo.FullName;
            }

            //补丁包，adapter包，hostos安装包，hostos补丁包不初始化
            install_TypeChange(null, null);
        }

        /// <summary>
        ///  是否已安装开放云计算部署工具
        /// </summary>
        /// <returns>已安装(true),未安装(false)</returns>
        private bool hasInstall()
        {
            // 获取安装目录
            string path = Util.GetStartPath();

            // 判断与TECS相关的目录是否存在
            string softwares_path = path + "\\softwares";
            // patchFSP records whether version.json is present. It is copied to
            // GlobalData.fspPatchFlag only when the install is judged complete, so an incomplete
            // folder leaves the global flag as it was.
            bool patchFSP = false;
            DirectoryInfo softwares_dirInfo = new DirectoryInfo(softwares_path);
            // A missing softwares folder means not installed. The method returns before touching
            // fspPatchFlag.
            if (!softwares_dirInfo.Exists)
            {
                //没有安装，返回false
                return false;
            }

            // GetFileSystemInfos returns both files and subfolders, so sysconf and os count
            // whether they are files or directories. Each name is lowercased before comparison, so
            // matching ignores case.
            FileSystemInfo[] sub_softwares_fileInfos = softwares_dirInfo.GetFileSystemInfos();
            int existCount = 0;
            foreach (FileSystemInfo inf in sub_softwares_fileInfos)
            {
                if (inf.Name.ToLower() == "installer.tar.gz" || inf.Name.ToLower() == "sysconf"
                    || inf.Name.ToLower() == "os" || inf.Name.ToLower() == "package.sdf")
                {
                    // Each matching entry adds one. Four counts are needed to report an
                    // installation, so a folder missing, for example, package.sdf gives a count of
                    // three and a result of false.
                    existCount++;
                }
                else if (inf.Name.ToLower() == "version.json")
                {
                    patchFSP = true;
                }
            }
            //all four files and folders are found, it has been installed
            if (existCount == 4)
            {
                // Set only on the success path. DoAsyncAction later overwrites this flag for a new
                // install according to whether a patch was chosen, and extractPackage's own
                // hasInstall call sets it again after unpacking.
                GlobalData.fspPatchFlag = patchFSP;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 在特定目录下查找在指定大小范围内的安装程序（openstack）
        /// </summary>
        /// <param name="lowFileSizeLevel"></param>
        /// <param name="highFileSizeLevel"></param>
        /// <returns></returns>
        private string getTarFile(long lowFileSizeLevel, long highFileSizeLevel)
        {
            // 获取安装目录
            string startPath = Util.GetStartPath();
            // Starting with depth 3 searches the start folder and then up to three ancestor
            // folders, which is four folders at most.
            return getTarFile(startPath, 3, lowFileSizeLevel, highFileSizeLevel);
        }

        /// <summary>
        /// Looks for exactly one qualifying tar.gz in currentPath. If there are none, it moves to
        /// the parent folder until depth reaches 0 or the drive root is reached. It returns the
        /// full path, or an empty string.
        /// </summary>
        private string getTarFile(string currentPath, int depth, long lowFileSizeLevel, long highFileSizeLevel)
        {
            DirectoryInfo started_dirInfo = new DirectoryInfo(currentPath);
            // GetFiles lists only the files directly in this folder; subfolders are not searched
            // at this level.
            FileInfo[] fileList = started_dirInfo.GetFiles();
            int fromCount = 0;
            string retFileName = "";
            foreach (FileInfo fil in fileList)
            {
                // A file qualifies only if its name contains the fixed fragment, ends with tar.gz,
                // does not contain "Tool", and its size is strictly between the two bounds. These
                // string tests are case-sensitive, so ".TAR.GZ" does not qualify.
                if (fil.Name.IndexOf("FusionSphere") != -1 && fil.Name.EndsWith("tar.gz")
                    && fil.Name.IndexOf("Tool") == -1
                    && fil.Length > lowFileSizeLevel && fil.Length < highFileSizeLevel)
                {
                    fromCount++;
                    // A second qualifying file makes the choice ambiguous. The method returns an
                    // empty string at once and does not try parent folders, so two candidates in
                    // the start folder suppress the auto-fill even when a parent has only one.
                    if (fromCount >= 2)
                    {
                        return "";
                    }
                    else
                    {
                        retFileName = fil.FullName;
                    }
                }
            }
            if (retFileName != "")
            {
                return retFileName;
            }
            else if (depth > 0 && started_dirInfo.Parent != null)
            {
                string parent = started_dirInfo.Parent.FullName;
                return getTarFile(parent, depth - 1, lowFileSizeLevel, highFileSizeLevel);
            }
            return "";
        }

        private bool isFileInSoftware(string fileName)
        {
            // The check is a substring test of the full path against the softwares folder path
            // with its trailing backslash. So C:\tool\softwares\x.tar.gz matches, but
            // C:\tool\softwaresX\x.tar.gz does not. Files directly inside softwares are deleted by
            // extractPackage before unpacking.
            FileInfo tarFile = new FileInfo(fileName);
            DirectoryInfo directory = new DirectoryInfo(Util.GetStartPath() + "\\softwares\\");
            if (tarFile.FullName.IndexOf(directory.FullName) != -1)
                return true;
            else
                return false;
        }

        private bool containWrongChar(string fileName)
        {
            // Any one of these seven characters rejects the path; all of them have special meaning
            // to cmd.exe. The start folder itself is later passed to a cd command.
            string wrongCharList = "!^&();%";
            foreach (char wrongChar in wrongCharList)
            {
                if (fileName.IndexOf(wrongChar) != -1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns an empty string when the inputs are acceptable, and otherwise the message for
        /// the first failed check. The checks run in a fixed order, so two faulty fields report
        /// only the earlier one. A reinstall skips every check.
        /// </summary>
        public override string GetErrorMsg()
        {
            if (radNewInstall.Checked)
            {
                // 当前操作系统本身路径名校验（只做新安装校验）
                if (containWrongChar(Util.GetStartPath()))
                {
                    return GlobalData.GetMessage(1039);
                }

                //检查安装包的情况
                if (txtPackage.Text.Trim() == "")
                {
                    // A blank main package path stops validation before any file access.
                    return GlobalData.GetMessage(1002);
                }

                if (containWrongChar(txtPackage.Text))
                {
                    return GlobalData.GetMessage(1038);
                }
                // The main package is checked for bad characters before its existence is checked.
                // The optional packages below check existence first and bad characters last.
                FileInfo tarFile = new FileInfo(txtPackage.Text);
                if (!tarFile.Exists)
                {
                    return GlobalData.GetMessage(1003);
                }
                // EndsWith here is case-sensitive, so X.TAR.GZ fails. The .zip and .ini checks
                // further down lowercase the name first.
                if (!tarFile.Name.EndsWith(".tar.gz"))
                {
                    return GlobalData.GetMessage(1004);
                }
                // The package must not sit inside softwares, because that folder's files are
                // deleted before packageinstall runs.
                if (isFileInSoftware(txtPackage.Text))
                {
                    return GlobalData.GetMessage(1025);
                }

                //补丁包文件
                if (txtPatch.Text.Trim() != "")
                {
                    // The optional patch package goes through the same sequence of checks as the
                    // main package, but with its own message for the softwares-folder case.
                    FileInfo patchFile = new FileInfo(txtPatch.Text);
                    if (!patchFile.Exists)
                    {
                        return GlobalData.GetMessage(1003);
                    }
                    if (!patchFile.Name.EndsWith(".tar.gz"))
                    {
                        return GlobalData.GetMessage(1004);
                    }
                    if (isFileInSoftware(txtPatch.Text))
                    {
                        return GlobalData.GetMessage(1045);
                    }
                    if (containWrongChar(txtPatch.Text))
                    {
                        return GlobalData.GetMessage(1038);
                    }
                }

                //hostos安装包
                if (txtHostosPkg.Text.Trim() == "")
                {
                    // The HostOS package is mandatory for a new install, so the non-empty block
                    // that follows is always entered when this check passes.
                    return GlobalData.GetMessage(1059);
                }
                if (txtHostosPkg.Text.Trim() != "")
                {
                    FileInfo hostosPkgFile = new FileInfo(txtHostosPkg.Text);
                    if (!hostosPkgFile.Exists)
                    {
                        return GlobalData.GetMessage(1003);
                    }
                    if (!hostosPkgFile.Name.EndsWith(".tar.gz"))
                    {
                        return GlobalData.GetMessage(1004);
                    }
                    if (isFileInSoftware(txtHostosPkg.Text))
                    {
                        return GlobalData.GetMessage(1057);
                    }
                    if (containWrongChar(txtHostosPkg.Text))
                    {
                        return GlobalData.GetMessage(1038);
                    }
                }

                //hostos补丁包
                if (txtHostosPatch.Text.Trim() != "")
                {
                    // The optional HostOS patch uses the same sequence of checks as the other
                    // tar.gz packages, with its own message for the softwares-folder case.
                    FileInfo hostosPatchFile = new FileInfo(txtHostosPatch.Text);
                    if (!hostosPatchFile.Exists)
                    {
                        return GlobalData.GetMessage(1003);
                    }
                    if (!hostosPatchFile.Name.EndsWith(".tar.gz"))
                    {
                        return GlobalData.GetMessage(1004);
                    }
                    if (isFileInSoftware(txtHostosPatch.Text))
                    {
                        return GlobalData.GetMessage(1058);
                    }
                    if (containWrongChar(txtHostosPatch.Text))
                    {
                        return GlobalData.GetMessage(1038);
                    }
                }

                // Sigma可选，但有时需要安装sigma驱动
                if (txtSigma.Text.Trim() != "")
                {
                    // The name rules below are checked against the trimmed path, while
                    // isFileInSoftware and containWrongChar use the box text as typed.
                    string sigmaName = txtSigma.Text.Trim();
                    string Adapter_package_path = txtAdapter.Text.Trim();
                    FileInfo sigmalInfo = new FileInfo(sigmaName);
                    if (!sigmalInfo.Exists)
                    {
                        return GlobalData.GetMessage(1003);
                    }
                    // Three extensions are allowed: .tar.gz, .rpm and .tgz. The comparison is
                    // case-sensitive.
                    if (!sigmaName.EndsWith(".tar.gz") && !sigmaName.EndsWith(".rpm") && !sigmaName.EndsWith(".tgz"))
                    {
                        return GlobalData.GetMessage(1050);   //mlnx adapter package, error message
                    }
                    // A name that contains the first fragment must be a .tgz, so a .tar.gz with
                    // that fragment is rejected here.
                    if (sigmaName.Contains("MLNX_OFED") && !sigmaName.EndsWith(".tgz"))
                    {
                        return GlobalData.GetMessage(1051);   //mlnx driver package, error message
                    }
                    // A .tar.gz must contain one of the other two fragments. Together with the
                    // later checks, this ties each extension to a kind of driver.
                    if (sigmaName.EndsWith(".tar.gz") && !sigmaName.Contains("F8000") && !sigmaName.Contains("kmod-mlnx-ofa_kernel"))
                    {
                        return GlobalData.GetMessage(1015);                          //the file seems is not a mlnx driver or  the file seems is not mlnx adapter
                    }
                    if (isFileInSoftware(txtSigma.Text))
                    {
                        return GlobalData.GetMessage(1026);
                    }
                    if (containWrongChar(txtSigma.Text))
                    {
                        return GlobalData.GetMessage(1038);
                    }
                    // A package with the first fragment also requires an adapter package. For
                    // example, a .tgz with that fragment passes all checks only when the adapter
                    // box is filled.
                    if (sigmaName.Contains("MLNX_OFED") && Adapter_package_path == "")
                    {
                        return GlobalData.GetMessage(1051);
                    }
                    // This catches a .rpm or .tgz that contains none of the three fragments; a
                    // .tar.gz without a fragment was already rejected above.
                    if (!sigmaName.Contains("MLNX_OFED") && !sigmaName.Contains("F8000") && !sigmaName.Contains("kmod-mlnx-ofa_kernel"))
                    {
                        return GlobalData.GetMessage(1015);
                    }
                    // An adapter package is allowed only together with a first-fragment driver.
                    // For example, a .tar.gz holding the second fragment, with the adapter box
                    // filled, fails here.
                    if (!sigmaName.Contains("MLNX_OFED") && Adapter_package_path != "")
                    {
                        return GlobalData.GetMessage(1054);
                    }
                }
                if (txtUltrapath.Text.Trim() != "")
                {
                    // This block and the two after it repeat the existence, extension, location
                    // and character checks for their own boxes.
                    FileInfo ultrapathFile = new FileInfo(txtUltrapath.Text);
                    if (!ultrapathFile.Exists)
                    {
                        return GlobalData.GetMessage(1003);
                    }
                    if (!ultrapathFile.Name.EndsWith(".tar.gz"))
                    {
                        return GlobalData.GetMessage(1004);
                    }
                    if (isFileInSoftware(txtUltrapath.Text))
                    {
                        return GlobalData.GetMessage(1027);
                    }
                    if (containWrongChar(txtUltrapath.Text))
                    {
                        return GlobalData.GetMessage(1038);
                    }
                }
                if (txtFusionManager.Text.Trim() != "")
                {
                    FileInfo fusionManagerFile = new FileInfo(txtFusionManager.Text);
                    if (!fusionManagerFile.Exists)
                    {
                        return GlobalData.GetMessage(1003);
                    }
                    // The name is lowercased before the test, so both .zip and .ZIP are accepted.
                    if (!fusionManagerFile.Name.ToLower().EndsWith(".zip"))
                    {
                        return GlobalData.GetMessage(1023);
                    }
                    if (isFileInSoftware(txtFusionManager.Text))
                    {
                        return GlobalData.GetMessage(1028);
                    }
                    if (containWrongChar(txtFusionManager.Text))
                    {
                        return GlobalData.GetMessage(1038);
                    }
                }
                if (txtHostname.Text.Trim() != "")
                {
                    // The hostname file check runs after the cheap file checks, so its contents
                    // are read only for an existing .ini outside softwares.
                    FileInfo hostnameFile = new FileInfo(txtHostname.Text);
                    if (!hostnameFile.Exists)
                    {
                        return GlobalData.GetMessage(1003);
                    }
                    if (!hostnameFile.Name.ToLower().EndsWith(".ini"))
                    {
                        return GlobalData.GetMessage(1030);
                    }
                    if (isFileInSoftware(txtHostname.Text))
                    {
                        return GlobalData.GetMessage(1029);
                    }
                    if (containWrongChar(txtHostname.Text))
                    {
                        return GlobalData.GetMessage(1038);
                    }
                    //判断hostname.ini中的项是否是合法的，在getHostnameBadLine中进行判断
                    int hostnameBadLine = getHostnameBadLine(txtHostname.Text);
                    // getHostnameBadLine returns the 1-based number of the first bad line, or 0
                    // when all lines are acceptable. That number fills the {0} placeholder in
                    // message 1031.
                    if (hostnameBadLine != 0)
                    {
                        return String.Format(GlobalData.GetMessage(1031), hostnameBadLine);
                    }
                }
                // A hostname file and a backup folder cannot both be given. This test comes after
                // the hostname file has been validated, so a bad hostname file reports its own
                // error first.
                if (txtHostname.Text.Trim() != "" && txtBackupFolder.Text.Trim() != "")
                {
                    return GlobalData.GetMessage(1042);
                }
                if (txtBackupFolder.Text.Trim() != "")
                {
                    if (containWrongChar(txtBackupFolder.Text))
                    {
                        return GlobalData.GetMessage(1038);
                    }
                    string backupFolder = txtBackupFolder.Text;
                    // Directory.Exists is used because this box names a folder, not a file.
                    if (!Directory.Exists(backupFolder))
                    {
                        return GlobalData.GetMessage(1003);
                    }
                    DirectoryInfo backupDataFile = new DirectoryInfo(txtBackupFolder.Text);
                    // Only the immediate entries are examined. Files and subfolders are treated
                    // alike, so a subfolder whose name ends in .tar.gz also counts.
                    FileSystemInfo[] filesInDir = backupDataFile.GetFileSystemInfos();
                    int fileCnt = 0;
                    HashSet<string> backupPackageSet = new HashSet<string>();
                    foreach (FileSystemInfo fileSys in filesInDir)
                    {
                        if (fileSys.Name.EndsWith(".tar.gz"))
                        {
                            fileCnt++;
                            // The text before the first '-' serves as the package key, and two
                            // archives with the same key are rejected with that key at the front
                            // of the message. For example, abc-1.0.tar.gz and abc-2.0.tar.gz both
                            // give abc. Names without '-' are counted but never compared.
                            if (fileSys.Name.IndexOf('-') != -1)
                            {
                                string fileName = fileSys.Name.Substring(0, fileSys.Name.IndexOf('-'));
                                if (backupPackageSet.Contains(fileName))
                                {
                                    return fileName + GlobalData.GetMessage(1036);
                                }
                                backupPackageSet.Add(fileName);
                            }
                        }
                    }
                    // A backup folder must contain at least one .tar.gz entry.
                    if (fileCnt <= 0)
                    {
                        return GlobalData.GetMessage(1034);
                    }
                }
                if (txtAdapter.Text.Trim() != "")           //Adapter 包检验
                {
                    if (containWrongChar(txtAdapter.Text))
                    {
                        return GlobalData.GetMessage(1038);
                    }
                    string Adapter_package_path = txtAdapter.Text;
                    // File.Exists returns false for a folder, so a directory path fails here as
                    // missing.
                    if (!File.Exists(Adapter_package_path))
                        return GlobalData.GetMessage(1003);

                    // Both tests apply to the whole path and are case-sensitive, so "Adapter" in a
                    // parent folder name is enough for the second test.
                    if (!Adapter_package_path.EndsWith(".tar.gz") || !Adapter_package_path.Contains("Adapter"))
                        return GlobalData.GetMessage(1053);
                }

                // The start path length plus the extra length from Util.GetVersionExtractLength
                // must not exceed 256. For example, 40 + 220 = 260 is rejected, while 36 + 220 =
                // 256 passes, because the test uses > and not >=.
                int versionExtractLength = Util.GetVersionExtractLength();
                int newInstallLengh = Util.GetStartPath().Length + versionExtractLength;
                if (newInstallLengh > 256)
                {
                    return GlobalData.GetMessage(1019);
                }
            }
            // An empty string means no error. A reinstall always ends here without any checks.
            return "";
        }

        private bool isEnglishString(string srcString)
        {
            try
            {
                int lengthText = srcString.Length;
                int lengthByte = System.Text.Encoding.UTF8.GetBytes(srcString).Length;
                if (lengthText == lengthByte)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                // If the length or encoding call throws, for example on null, the string is
                // treated as English.
                return true;
            }
        }

        /// <summary>
        /// Scans the hostname file and returns the 1-based number of the first line that breaks a
        /// rule, or 0 when none does. Names and IPs must be unique across the whole file, not just
        /// within a section.
        /// </summary>
        private int getHostnameBadLine(string fileName)
        {
            //保存节点名称的哈希表
            Hashtable nodeNameHashTable = new Hashtable();
            //保存节点IP的哈希表
            Hashtable nodeIPHashTable = new Hashtable();

            // The file is read as gb2312 (code page 936). This is the same encoding used for
            // package.filelist.
            StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding("gb2312"));
            string line;
            int retLine = 0;
            int readLine = 0;
            // readLine counts every physical line, including skipped ones, so the reported number
            // matches the line in the file.
            while ((line = sr.ReadLine()) != null)
            {
                readLine++;
                line = line.Trim();
                // Comment lines starting with ';', section headers starting with '[', and blank
                // lines are skipped. The test runs after trimming, so indented comments are
                // skipped as well.
                if (!line.StartsWith(";") && !line.StartsWith("[") && line != "")
                {
                    if (!isEnglishString(line))
                    {
                        retLine = readLine;
                        break;
                    }
                    if (line.EndsWith(","))
                    {
                        retLine = readLine;
                        break;
                    }
                    if (line.IndexOf("=") == -1)
                    {
                        retLine = readLine;
                        break;
                    }
                    string[] nodes = line.Split('=');
                    // There must be exactly one '='. For example, a=b=c splits into three parts
                    // and marks the line as bad.
                    if (nodes.Length == 2)
                    {
                        string aName = nodes[0].Trim();
                        if (nodeNameHashTable[aName] == null)
                        {
                            nodeNameHashTable[aName] = aName;
                        }
                        else
                        {
                            retLine = readLine;
                            break;
                        }

                        string[] ips = nodes[1].Trim().Split(',');
                        bool ipRepeat = false;
                        foreach (string ipa in ips)
                        {
                            string aip = ipa.Trim();
                            if (aip != "")
                            {
                                if (nodeIPHashTable[aip] == null)
                                {
                                    nodeIPHashTable[aip] = aip;
                                }
                                else
                                {
                                    ipRepeat = true;
                                    break;
                                }
                            }
                        }
                        if (ipRepeat)
                        {
                            retLine = readLine;
                            break;
                        }
                    }
                    else
                    {
                        retLine = readLine;
                        break;
                    }
                }
            }
            sr.Close();
            return retLine;
        }

        /// <summary>
        /// The base class is notified first, then the inputs are validated. On an error a dialog is
        /// shown and the fail callback runs before any field or control is changed. Otherwise the
        /// work continues on a new thread, and the outcome reaches the wizard later through
        /// timer1_Tick.
        /// </summary>
        public override void DoAsyncAction(Callback successFunc, Callback failFunc)
        {
            base.DoAsyncAction(successFunc, failFunc);                  //调用基类的方法
            string errorMsg = GetErrorMsg();
            if (errorMsg != "")
            {
                // The second argument supplies the dialog caption from message 1005.
                FlatCtrl.FlatBox.Show(errorMsg, GlobalData.GetMessage(1005));
                callAsyncFail();
                return;
            }

            try
            {
                if (radNewInstall.Checked)
                {
                    selectFileName = new FileInfo(txtPackage.Text);

                    if (txtPatch.Text.Trim() != "")
                    {
                        selectPatchFileName = new FileInfo(txtPatch.Text);
                        // The patch flag follows the current choice, overriding any value
                        // hasInstall set at load time. extractPackage's own hasInstall call can
                        // later set it again.
                        GlobalData.fspPatchFlag = true;
                    }
                    else
                    {
                        selectPatchFileName = null;
                        GlobalData.fspPatchFlag = false;
                    }

                    if (txtSigma.Text.Trim() != "")
                    {
                        // Unlike the other boxes, the driver path is trimmed before being wrapped,
                        // which matches the trimmed name that GetErrorMsg checked.
                        selectSigmaFileName = new FileInfo(txtSigma.Text.Trim());
                    }
                    else
                    {
                        selectSigmaFileName = null;
                    }

                    if (txtUltrapath.Text.Trim() != "")
                    {
                        selectUltraPathFileName = new FileInfo(txtUltrapath.Text);
                    }
                    else
                    {
                        selectUltraPathFileName = null;
                    }

                    if (txtFusionManager.Text.Trim() != "")
                    {
                        selectFMFileName = new FileInfo(txtFusionManager.Text);
                    }
                    else
                    {
                        selectFMFileName = null;
                    }

                    if (txtHostname.Text.Trim() != "")
                    {
                        selectHostnameFileName = new FileInfo(txtHostname.Text);
                    }
                    else
                    {
                        selectHostnameFileName = null;
                    }

                    if (txtBackupFolder.Text.Trim() != "")
                    {
                        selectBackupDirName = new DirectoryInfo(txtBackupFolder.Text);
                    }
                    else
                    {
                        selectBackupDirName = null;
                    }

                    if (txtAdapter.Text.Trim() != "")
                    {
                        selectAdapterName = new FileInfo(txtAdapter.Text);
                    }
                    else
                    {
                        selectAdapterName = null;
                    }
                }
                else
                {
                    // For a reinstall, selectFileName points at the softwares folder. Its name
                    // does not end in .tar.gz, so extractPackage skips the clearing and unpacking
                    // block.
                    selectFileName = new FileInfo(Util.GetStartPath() + "\\softwares");
                }
                // Helper processes are stopped before unpacking. Their command output goes through
                // printlog, and any line containing TASKKILL moves the bar to 5.
                stopDHCP();
                // The inputs stay disabled until nextSuccessCallback or nextFailCallback
                // re-enables them, so the paths cannot change while the worker runs.
                inputPanel.Enabled = false;
                languangePanel.Enabled = false;
                // The bar is reset to 0 and the panel shown before the thread starts, so the first
                // tick never works with a value left from an earlier run.
                initErrorMessage();
                // 启动线程
                Thread newThread = new Thread(new ThreadStart(extractPackage));
                // extractPackage does not call back directly. Its [SYS] lines in logList are
                // picked up by timer1_Tick on the UI thread.
                newThread.Start();
            }
            catch (Exception err)
            {
                //弹出错误提示框，避免安装怎么也进入不了下一页，但是却无任何错误提示信息
                string message = Util.transformMessage(err.Message);
                // This branch handles exceptions thrown while preparing the fields or starting the
                // thread. nextFailCallback re-enables the inputs and shows lastErrorMessage in
                // red.
                FlatCtrl.FlatBox.Show(message);
                nextFailCallback();
            }
        }

        /// <summary>
        /// Writes the page state into the windows and packages sections using the same keys that
        /// EffectConfigData reads back. The text boxes are saved as typed, including the ones
        /// disabled for a reinstall.
        /// </summary>
        public override void CollectConfigData()
        {
            string windowsSection = "windows";
            string packagesSection = "packages";
            if (this.radChinese.Checked)
            {
                // Only the Chinese radio is tested, so any other state is stored as English.
                Util.SetSysConfigData(windowsSection, "language", "Chinese");
            }
            else
            {
                Util.SetSysConfigData(windowsSection, "language", "English");
            }
            if (radNewInstall.Checked)
            {
                Util.SetSysConfigData(packagesSection, "install_type", "new");
            }
            else
            {
                Util.SetSysConfigData(packagesSection, "install_type", "reinstall");
            }
            Util.SetSysConfigData(packagesSection, "fs_openstack_pkg_path", txtPackage.Text);
            Util.SetSysConfigData(packagesSection, "fs_openstack_patch_pkg_path", txtPatch.Text);
            Util.SetSysConfigData(packagesSection, "fs_hostos_pkg_path", txtHostosPkg.Text);
            Util.SetSysConfigData(packagesSection, "fs_hostos_patch_pkg_path", txtHostosPatch.Text);
            Util.SetSysConfigData(packagesSection, "ultrapath_pkg_path", txtUltrapath.Text);
            Util.SetSysConfigData(packagesSection, "mellanox_driver_pkg_path", txtSigma.Text);
            Util.SetSysConfigData(packagesSection, "fs_om_pkg_path", txtFusionManager.Text);
            Util.SetSysConfigData(packagesSection, "hostname", txtHostname.Text);
            Util.SetSysConfigData(packagesSection, "fs_openstack_backup_folder", txtBackupFolder.Text);
            Util.SetSysConfigData(packagesSection, "mellanox_adapter_pkg_path", txtAdapter.Text);
            // These two values are passed through unchanged: either the defaults, or whatever
            // EffectConfigData loaded.
            Util.SetSysConfigData(windowsSection, "auto_install", autoInstall);
            Util.SetSysConfigData(windowsSection, "wait_second", waitSecond);
        }


        /// <summary>
        /// Loads saved settings into the page. It switches the language first, then restores either
        /// a new install or a reinstall. An install_type other than empty, new or reinstall leaves
        /// the boxes unchanged.
        /// </summary>
        public override void EffectConfigData()
        {
            ArrayList windowsList = (ArrayList)GlobalData.sysConfigData["windows"];
            ArrayList packageList = (ArrayList)GlobalData.sysConfigData["packages"];
            ArrayList serverList = (ArrayList)GlobalData.sysConfigData["config"];
            string language = Util.GetValue(windowsList, "language", "");
            string installType = Util.GetValue(packageList, "install_type", "");
            string openstackTarPkg = Util.GetValue(packageList, "fs_openstack_pkg_path", "");
            string openstackPatchPkg = Util.GetValue(packageList, "fs_openstack_patch_pkg_path", "");
            string hostosPkg = Util.GetValue(packageList, "fs_hostos_pkg_path", "");
            string hostosPatchPkg = Util.GetValue(packageList, "fs_hostos_patch_pkg_path", "");
            string ultrapathPkg = Util.GetValue(packageList, "ultrapath_pkg_path", "");
            string mellaraxDriverPkg = Util.GetValue(packageList, "mellanox_driver_pkg_path", "");
            string openstackOM = Util.GetValue(packageList, "fs_om_pkg_path", "");
            string hostnameConfig = Util.GetValue(packageList, "hostname", "");
            string backupFolder = Util.GetValue(packageList, "fs_openstack_backup_folder", "");
            string openstackInstData = Util.GetValue(packageList, "fs_openstack_pkg_path", "");
            string patchInstData = Util.GetValue(packageList, "fs_openstack_patch_pkg_path", "");
            string adapterInstData = Util.GetValue(packageList, "mellanox_adapter_pkg_path", "");
            string autoInstallData = Util.GetValue(windowsList, "auto_install", "");
            string waitSecondData = Util.GetValue(windowsList, "wait_second", "");
            // Only non-empty values replace the field defaults.
            if (autoInstallData != "")
            {
                this.autoInstall = autoInstallData;
            }
            if (waitSecondData != "")
            {
                this.waitSecond = waitSecondData;
            }
            this.show_pxe = Util.GetValue(windowsList, "show_pxe", "");

            // 系统支持的语言
            if (language.ToLower() == "english")
            {
                // Only a value equal to english, ignoring case, checks the English radio.
                radEnglish.Checked = true;
            }
            else
            {
                radEnglish.Checked = false;
            }
            // Setting Checked from code does not raise Click, so the handler is called directly to
            // relabel every control and refresh the parent page.
            radEnglish_Click(null, null);                         //根据选择的语言切换到对应语言界面

            // An empty install_type is treated as a new install.
            if (installType == "" || installType.ToLower() == "new")
            {
                // A configured package is used only if its lowercased name ends in .tar.gz.
                // Otherwise the package that PackageSelect_Load found automatically, if any, stays
                // in the box.
                if (openstackTarPkg.ToLower().EndsWith(".tar.gz"))
                {
                    radNewInstall.Checked = true;
                    install_TypeChange(null, null);              //根据部署类型更改控件
                    this.txtPackage.Text = openstackTarPkg;
                }
                else
                {
                    if (this.txtPackage.Text != "")
                    {
                        radNewInstall.Checked = true;
                        install_TypeChange(null, null);
                    }
                    else
                    {
                        radNewInstall.Checked = true;
                        // With no configured and no auto-found package, the page stays on a new
                        // install with an empty box. GetErrorMsg will then stop the step.
                        Util.WriteLog("new install but do not select a package.");
                    }
                }
                //查看是否有存储多路径驱动包，Mellanox驱动包，fusionmanager驱动包,hostname配置文件，openstack数据备份文件夹
                this.txtUltrapath.Text = ultrapathPkg;
                // These boxes are overwritten even with empty values, so a blank key clears
                // whatever was typed or found before.
                this.txtSigma.Text = mellaraxDriverPkg;
                this.txtFusionManager.Text = openstackOM;
                // The hostname box is replaced only when the key has a value, so the hostname.ini
                // found at load time survives an empty setting.
                if (hostnameConfig != "")
                {
                    this.txtHostname.Text = hostnameConfig;
                }
                this.txtBackupFolder.Text = backupFolder;
                this.txtPatch.Text = openstackPatchPkg;
                this.txtAdapter.Text = adapterInstData;
                this.txtHostosPkg.Text = hostosPkg;
                this.txtHostosPatch.Text = hostosPatchPkg;
            }
            else if (installType.ToLower() == "reinstall")  //重装
            {
                // A saved reinstall is honoured only if a complete installation still exists.
                // Otherwise the page keeps the state PackageSelect_Load chose.
                if (hasInstall())
                {
                    radReinstall.Checked = true;
                    install_TypeChange(null, null);
                    // DoAsyncAction sets this same value again for a reinstall, so extraction does
                    // not depend on this assignment.
                    this.selectFileName = new FileInfo(Util.GetStartPath() + "\\softwares");
                    this.txtPackage.Text = openstackInstData;
                    this.txtUltrapath.Text = ultrapathPkg;
                    this.txtSigma.Text = mellaraxDriverPkg;
                    this.txtFusionManager.Text = openstackOM;
                    // In this branch the hostname box is overwritten even when the key is empty.
                    this.txtHostname.Text = hostnameConfig;
                    this.txtBackupFolder.Text = backupFolder;
                    this.txtPatch.Text = openstackPatchPkg;
                    this.txtAdapter.Text = adapterInstData;
                    this.txtHostosPkg.Text = hostosPkg;
                    this.txtHostosPatch.Text = hostosPatchPkg;
                }
                else
                {
                    Util.WriteLog("Reinstall but do not select a package.");
                }
            }
        }
       
        /// <summary>
        /// Runs on the UI thread when timer1_Tick sees [SYS]OK. It records the chosen path,
        /// re-enables the inputs, hides the progress row and tells the wizard the step succeeded.
        /// </summary>
        private void nextSuccessCallback()
        {
            GlobalData.lastLocation = selectFileName.FullName;          //记录上次选择的路径
            inputPanel.Enabled = true;
            languangePanel.Enabled = true;
            processPlan.Visible = false;
            callAsyncSuccess();
        }

        /// <summary>
        /// Runs on the UI thread for [SYS]ERROR, or directly from DoAsyncAction's catch block. The
        /// progress row is left visible so the red error line stays on screen.
        /// </summary>
        private void nextFailCallback()
        {
            inputPanel.Enabled = true;
            languangePanel.Enabled = true;         //线程调用的方法中，检验了路径的合法性，如果更改路径会调用nextFailCallback，此时充值控件的可用性
            setErrorMessage();
            callAsyncFail();
        }

        // 提示解压缩程序的错误信息
        private void setErrorMessage()
        {
            // The bar is hidden and the label reused, so the last worker line appears where the
            // progress text was.
            progressBar1.Visible = false;
            showMessageLabel.Text = lastErrorMessage;
            showMessageLabel.ForeColor = System.Drawing.Color.Red;
        }

        private void initErrorMessage()
        {
            // Restores the normal look after an earlier failure: the row is visible, the bar is
            // back at zero, and the text is black.
            processPlan.Visible = true;
            progressBar1.Value = 0;
            progressBar1.Visible = true;
            showMessageLabel.Text = GlobalData.GetMessage(1016);
            showMessageLabel.ForeColor = System.Drawing.Color.Black;
        }
        /// <summary>
        /// Shared Click handler for both language radios. useEnglish is set before the labels are
        /// reloaded, so every GetMessage call below sees the new choice. EffectConfigData also
        /// calls it with null arguments.
        /// </summary>
        private void radEnglish_Click(object sender, EventArgs e)
        {
            GlobalData.useEnglish = radEnglish.Checked;

            label4.Text = GlobalData.GetMessage(1006);
            label3.Text = GlobalData.GetMessage(1007);
            labSigmaFileName.Text = GlobalData.GetMessage(1014);

            radNewInstall.Text = GlobalData.GetMessage(1008);
            radReinstall.Text = GlobalData.GetMessage(1009);
            radReinstall.Text = GlobalData.GetMessage(1009);
            showMessageLabel.Text = GlobalData.GetMessage(1016);
            labUltraPathName.Text = GlobalData.GetMessage(1017);
            labFMFileName.Text = GlobalData.GetMessage(1022);
            labHostname.Text = GlobalData.GetMessage(1013);
            labBackupFolder.Text = GlobalData.GetMessage(1037);
            labPackageFileName.Text = GlobalData.GetMessage(1033);
            labOpenstackPatch.Text = GlobalData.GetMessage(1044);
            labAdapter.Text = GlobalData.GetMessage(1046);
            labHostosPkg.Text = GlobalData.GetMessage(1055);
            labHostosPatch.Text = GlobalData.GetMessage(1056);
            // Switching language hides the progress row and then asks the parent Form1 to redraw
            // the current page. The cast assumes this page is hosted in Form1.
            processPlan.Visible = false;
            ((Form1)this.ParentForm).DisplayPage();
        }
        /// <summary>
        /// Logs the current user and checks membership in the built-in Administrators role. Under
        /// UAC, a token that is not elevated fails this check. Any exception is logged and treated
        /// as not an administrator.
        /// </summary>
        private bool IsAdministrator()
        {
            try
            {
                WindowsIdentity current = WindowsIdentity.GetCurrent();
                WindowsPrincipal windowsPrincipal = new WindowsPrincipal(current);
                Util.WriteLog("当前用户权限：" + windowsPrincipal.Identity.Name);
                Util.WriteLog("管理员权限用户：" + WindowsBuiltInRole.Administrator.ToString());
                return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception err)
            {
                Util.WriteLog(err.Message);
                return false;
            }

        }

        /// <summary>
        /// Force-kills four helper processes and their child processes (/F and /T). The output goes
        /// to printlog, so each reported line containing TASKKILL moves the bar to 5.
        /// </summary>
        private void stopDHCP()
        {
            ArrayList commandList = new ArrayList();
            commandList.Add("");
            commandList.Add("TASKKILL /F /IM dhcpsrv.exe /T");
            commandList.Add("TASKKILL /F /IM syslogd.exe /T");
            commandList.Add("TASKKILL /F /IM srvany.exe /T");
            commandList.Add("TASKKILL /F /IM PypxeForIPv6.exe /T");
            Util.Execute(commandList, "stopService", true, printlog);
        }

        /// <summary>
        /// Opening with append set to false creates package.filelist or truncates it to zero bytes.
        /// The softwares folder must already exist.
        /// </summary>
        private void cleanPackageFile()
        {
            string fileName = Util.GetStartPath() + "\\softwares\\package.filelist";
            StreamWriter sw = new StreamWriter(fileName, false, Encoding.GetEncoding("gb2312"));
            sw.Close();
        }

        /// <summary>
        /// Rewrites package.filelist with packageName moved to the end and blank lines dropped. For
        /// example, the lines a, b, a with packageName a become b, a. Kept lines are trimmed, but
        /// the match uses the untrimmed line.
        /// </summary>
        private void writePackageFile(string packageName)
        {
            string fileName = Util.GetStartPath() + "\\softwares\\package.filelist";
            ArrayList packageList = new ArrayList();
            StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding("gb2312"));
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                if (line.Trim() != "" && line != packageName)
                    packageList.Add(line.Trim());
            }
            sr.Close();
            StreamWriter sw = new StreamWriter(fileName, false, Encoding.GetEncoding("gb2312"));
            foreach (string line2 in packageList)
            {
                sw.WriteLine(line2);
            }
            sw.WriteLine(packageName);
            sw.Close();
        }

        /// <summary>
        /// 线程调用的函数：解压软件的安装包及相关数据
        /// </summary>
        private void extractPackage()
        {
            // Runs on the worker thread. Every exit path posts [SYS]OK or [SYS]ERROR through
            // printlog, and that line is what timer1_Tick turns into the success or failure
            // callback. The surrounding catch maps any unexpected exception to message 1021.
            try
            {
                // 权限检查
                if (!IsAdministrator())
                {
                    // Without administrator rights the step fails before any file is touched.
                    Util.WriteLog(GlobalData.GetMessage(5014));
                    printlog(GlobalData.GetMessage(5014));
                    printlog("[SYS]ERROR");
                    return;
                }

                // selectFileName is set by DoAsyncAction or EffectConfigData. If neither set it,
                // the step fails here.
                if (selectFileName == null)                  //当path为空时，选择FileInfo的到的为空
                {
                    printlog(GlobalData.GetMessage(1002));
                    printlog("[SYS]ERROR");
                    return;
                }

                Util.WriteLog("start extractPackage");

                ArrayList commands = new ArrayList();
                string path = "";
                string softwarePath = Util.GetStartPath() + "\\softwares";
                string patchPath = Util.GetStartPath() + "\\patch";
                DirectoryInfo softwaresDir = new DirectoryInfo(softwarePath);
                DirectoryInfo patchsDir = new DirectoryInfo(patchPath);

                // Only a new install, whose selectFileName is a tar.gz, clears and unpacks. A
                // reinstall goes straight to the reset and adapter steps below.
                if (selectFileName.Name.EndsWith(".tar.gz"))
                {
                    //create softwares directory
                    if (!softwaresDir.Exists)
                    {
                        // Both folders are created if missing, so the clearing loops below always
                        // have a folder to list.
                        softwaresDir.Create();
                    }
                    if (!patchsDir.Exists)
                    {
                        patchsDir.Create();
                    }
                    //delete files in directory
                    FileInfo[] filesInDir = softwaresDir.GetFiles();
                    // Every file in softwares except package.filelist is deleted. A delete that
                    // fails, for example on a locked file, is ignored so the step can continue.
                    foreach (FileInfo file in filesInDir)
                    {
                        //not delete config file
                        if (file.Name != "package.filelist")
                        {
                            //try-catch careless
                            try
                            {
                                file.Delete();
                            }
                            catch (Exception) { }
                        }
                    }
                    // package.filelist survives the delete loop but is truncated here, so it
                    // starts empty for this install.
                    cleanPackageFile();

                    filesInDir = patchsDir.GetFiles();
                    foreach (FileInfo file in filesInDir)
                    {
                        //try-catch careless
                        try
                        {
                            file.Delete();
                        }
                        catch (Exception) { }
                    }

                    //delet decompose files
                    DirectoryInfo[] dirs = softwaresDir.GetDirectories();
                    // Subfolders left from an earlier unpack are removed recursively. Failures are
                    // ignored, as with the files.
                    foreach (DirectoryInfo dir in dirs)
                    {
                        //try-catch careless
                        try
                        {
                            dir.Delete(true);
                        }
                        catch (Exception) { }
                    }

                    //newinstall extract files
                    Util.WriteLog("start packageinstall new_install");
                    // cd in cmd.exe does not switch the current drive, so the drive line from
                    // Util.GetDrive comes first. printlog is the output sink, and a line naming
                    // "packageinstall new_install" moves the bar to 30.
                    commands = new ArrayList();
                    // The list switches to the start folder's drive and directory, then runs
                    // packageinstall new_install. Output lines reach printlog, where this
                    // command's echo moves the bar to 30.
                    commands.Add("");
                    commands.Add(Util.GetDrive(Util.GetStartPath()));
                    commands.Add("cd \"" + Util.GetStartPath() + "\"");
                    commands.Add("");

                    string cmd = "packageinstall new_install";
                    commands.Add(cmd);
                    // With false as the third argument, the result string is only logged. Success
                    // is judged afterwards by hasInstall, not by this return value.
                    string ret = Util.Execute(commands, "makeInstall", false, printlog);
                    Util.WriteLog("end packageinstall new_install, result: " + ret);

                    path = Util.GetStartPath();

                    //wait for execute completely
                    Thread.Sleep(1000);
                    // After a one-second pause, the four expected entries must exist in softwares,
                    // otherwise the unpack is treated as failed. This call also sets fspPatchFlag
                    // from version.json, replacing the value DoAsyncAction set.
                    if (hasInstall() == false)
                    {
                        printlog(GlobalData.GetMessage(1020));
                        printlog("[SYS]ERROR");
                        return;
                    }

                    //判断上传存储多路径驱动包是否为了实现在U盘中选择了速龙的驱动包，防止界面操作过快导致安装错误
                    if (selectUltraPathFileName != null)
                    {
                        string fileIndexPath = softwarePath + "\\\\fileindex_cfglist.tpl";
                        // Util.hasUltrapPath checks the unpacked file index. A chosen multipath
                        // driver with no matching entry fails the step after the unpack.
                        bool ultrpathVersionExist = Util.hasUltrapPath(fileIndexPath);
                        if (!ultrpathVersionExist)
                        {
                            printlog(GlobalData.GetMessage(1032));
                            printlog("[SYS]ERROR");
                            return;
                        }
                    }

                    // 把sysconf中支持的文件提取到默认安装工具目录的_tmp/tools/kvm。
                    //复制sys配置
                    try
                    {
                        // The .ini and .json files from softwares\sysconf are copied into
                        // _tmp\tools\kvm after that folder is emptied, overwriting files of the
                        // same name. Errors here are only logged and never fail the step.
                        string sysConfPath = Util.GetStartPath() + "\\softwares\\sysconf";
                        DirectoryInfo sysConf_dir = new DirectoryInfo(sysConfPath);
                        if (sysConf_dir.Exists)
                        {
                            string default_pre_kvm_install_tool = Util.GetStartPath() + "\\_tmp\\tools\\kvm";
                            DirectoryInfo kvm_dir = new DirectoryInfo(default_pre_kvm_install_tool);
                            if (!kvm_dir.Exists)
                            {
                                kvm_dir.Create();
                            }
                            FileInfo[] kvmFiles = kvm_dir.GetFiles();
                            foreach (FileInfo file in kvmFiles)
                            {
                                try
                                {
                                    file.Delete();
                                }
                                catch (Exception)
                                {
                                }
                            }
                            FileInfo[] sysconfFiles = sysConf_dir.GetFiles();
                            foreach (FileInfo file in sysconfFiles)
                            {
                                if (file.Extension.ToLower() == ".ini" || file.Extension.ToLower() == ".json")
                                {
                                    try
                                    {
                                        System.IO.File.Copy(file.FullName, kvm_dir.FullName + "//" + file.Name, true);
                                    }
                                    catch (Exception err)
                                    {
                                        Util.WriteLog(err.Message);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        Util.WriteLog(err.Message);
                    }
                }

                //新安装或者补丁安装时，取得原始的包名，在压缩包拷贝到安装包目录之前设置
                int posLocation = 0;
                string actualPackageName = "";
                string actualPackageParentstr = "";
                string packageFullName = "";
                if (radNewInstall.Checked)
                {
                    Util.WriteLog("new install, check release package name, select package: " + selectFileName.FullName);
                    // LastIndexOf('\\') plus Substring extracts the file name. For example,
                    // C:\pkgs\X.tar.gz gives 7 and X.tar.gz, and packageFullName becomes the start
                    // folder plus \softwares\X.tar.gz. These values are only written to the log.
                    posLocation = selectFileName.FullName.LastIndexOf('\\');
                    Util.WriteLog("pos " + posLocation);
                    actualPackageName = selectFileName.FullName.Substring(posLocation + 1);
                    Util.WriteLog("actualPackageName: " + actualPackageName);
                    actualPackageParentstr = Util.GetStartPath() + "\\softwares\\";
                    packageFullName = actualPackageParentstr + actualPackageName;
                    Util.WriteLog("packageFullName: " + packageFullName);
                }

                if (radReinstall.Checked)
                {
                    // For a reinstall, path becomes the parent of softwares, which is the start
                    // folder. reset_conf runs synchronously before the install path is recorded.
                    path = softwaresDir.Parent.FullName;
                    reset_conf();
                }

                string installPath = path;
                // In both modes installPath is the start folder; for a new install it was set
                // right after packageinstall ran.
                Util.SetInstallPath(installPath);
                //get the platform information of FILOS,  by x and y
                GlobalData.os_platform = Util.getOSPlatform();

                // 得到可操作的网卡列表
                Util.WriteLog("before  GetIFAdapterInfo");
                try
                {
                    // Both adapter lists are loaded, for false and for true. Failures are ignored,
                    // so a missing adapter does not fail the step.
                    Util.GetIFAdapterInfo(false);
                    Util.GetIFAdapterInfo(true);
                }
                catch (Exception) { }

                // Posting OK is the last step in the try block; timer1_Tick turns it into
                // nextSuccessCallback.
                printlog("[SYS]OK");
            }
            catch (Exception)
            {
                printlog(GlobalData.GetMessage(1021));
                printlog("[SYS]ERROR");
            }
            Util.WriteLog("extract package OK ");
        }

        /// <summary>
        /// Looks for an already-extracted form of a .zip package. It tries the same path with .zip
        /// replaced by .tar.gz or by .rpg, then the same folder with spaces in the name turned into
        /// underscores. For example, D:\p\A B.zip also tries D:\p\A_B.tar.gz. It returns the first
        /// path that exists, or an empty string.
        /// </summary>
        private string getFusionMangerFileName(FileInfo fileInfo)
        {
            ArrayList checkList = new ArrayList();
            checkList.Add(fileInfo.FullName.Replace(".zip", ".tar.gz"));
            checkList.Add(fileInfo.FullName.Replace(".zip", ".rpg"));
            checkList.Add(fileInfo.Directory.FullName + "\\" + fileInfo.Name.Replace(".zip", ".tar.gz").Replace(" ", "_"));
            checkList.Add(fileInfo.Directory.FullName + "\\" + fileInfo.Name.Replace(".zip", ".rpg").Replace(" ", "_"));
            foreach (string path_file in checkList)
            {
                if (File.Exists(path_file))
                {
                    return path_file;
                }
            }
            return "";
        }

        /// <summary>
        /// Cancelling leaves the box unchanged. RestoreDirectory puts the process working directory
        /// back after the dialog closes.
        /// </summary>
        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "tar files(*.tar.gz)|*.tar.gz";
            fileDialog.FileName = "";
            fileDialog.RestoreDirectory = true;
            if (System.Windows.Forms.DialogResult.OK == fileDialog.ShowDialog())
            {
                txtPackage.Text = fileDialog.FileName;
            }
        }

        private void btnSigmaSelectFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            // The filter offers the same three extensions that GetErrorMsg accepts for this box.
            fileDialog.Filter = "tar or rpm files(*.tar.gz;*.rpm;*.tgz)|*.tar.gz;*.rpm;*.tgz";
            fileDialog.FileName = "";
            fileDialog.RestoreDirectory = true;
            if (System.Windows.Forms.DialogResult.OK == fileDialog.ShowDialog())
            {
                txtSigma.Text = fileDialog.FileName;
            }
        }

        private void btnPatchSelectFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "tar files(*.tar.gz)|*.tar.gz";
            fileDialog.FileName = "";
            fileDialog.RestoreDirectory = true;
            if (System.Windows.Forms.DialogResult.OK == fileDialog.ShowDialog())
            {
                txtPatch.Text = fileDialog.FileName;
            }
        }

        private void btnCinderSelectFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "tar files(*.tar.gz)|*.tar.gz";
            fileDialog.FileName = "";
            fileDialog.RestoreDirectory = true;
            if (System.Windows.Forms.DialogResult.OK == fileDialog.ShowDialog())
            {
                txtUltrapath.Text = fileDialog.FileName;
                // After a file is chosen, an information box is shown using messages 1040 and
                // 1041.
                FlatCtrl.FlatBox.Show(GlobalData.GetMessage(1040), GlobalData.GetMessage(1041));   //提示存储多路径驱动包目前只支持UltraPath速龙驱动
            }
        }

        private void btnFMSelectFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "zip files(*.zip)|*.zip";
            fileDialog.FileName = "";
            fileDialog.RestoreDirectory = true;
            if (System.Windows.Forms.DialogResult.OK == fileDialog.ShowDialog())
            {
                txtFusionManager.Text = fileDialog.FileName;
            }
        }

        private void btnHostname_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "ini files(*.ini)|*.ini";
            fileDialog.FileName = "";
            fileDialog.RestoreDirectory = true;
            if (System.Windows.Forms.DialogResult.OK == fileDialog.ShowDialog())
            {
                txtHostname.Text = fileDialog.FileName;
            }
        }

        private void btnBackupdata_Click(object sender, EventArgs e)
        {
            // A folder browser is used because this box names a directory; cancelling leaves the
            // box unchanged.
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();                      //放在控件附近不能实现对应功能
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                txtBackupFolder.Text = folderDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Enables all twenty path boxes and their browse buttons for a new install, and disables
        /// them for a reinstall. The two radio buttons are never disabled, so the user can switch
        /// back. Text in disabled boxes is kept and is still saved by CollectConfigData.
        /// </summary>
        private void install_TypeChange(object sender, EventArgs e)
        {
            //安装类型选择框，根据选择的类型显示，切换状态enable
            if (radNewInstall.Checked)
            {
                txtPackage.Enabled = true;
                btnSelectFile.Enabled = true;

                txtSigma.Enabled = true;
                btnSigmaSelectFile.Enabled = true;


                txtUltrapath.Enabled = true;
                btnCinderSelectFile.Enabled = true;
                txtFusionManager.Enabled = true;
                btnFMSelector.Enabled = true;
                txtHostname.Enabled = true;
                btnHostName.Enabled = true;
                txtBackupFolder.Enabled = true;
                btnBackupDataSelect.Enabled = true;
                txtPatch.Enabled = true;
                txtAdapter.Enabled = true;    //这一段之前没加  logdemo验证引起了错误
                btnAdapterSelect.Enabled = true;
                btnPatchSelectFile.Enabled = true;
                txtHostosPkg.Enabled = true;   //hostos包可安安装程序选择框
                btnHostosPkgSelectFile.Enabled = true;
                txtHostosPatch.Enabled = true;   //hostos补丁包选择框按钮
                btnHostosPatchSelectFile.Enabled = true;
            }
            else
            {
                txtPackage.Enabled = false;
                btnSelectFile.Enabled = false;

                txtSigma.Enabled = false;
                btnSigmaSelectFile.Enabled = false;

                txtUltrapath.Enabled = false;
                btnCinderSelectFile.Enabled = false;
                txtFusionManager.Enabled = false;
                btnFMSelector.Enabled = false;
                txtHostname.Enabled = false;
                btnHostName.Enabled = false;
                txtBackupFolder.Enabled = false;
                btnBackupDataSelect.Enabled = false;
                txtPatch.Enabled = false;
                txtAdapter.Enabled = false;
                btnAdapterSelect.Enabled = false;
                btnPatchSelectFile.Enabled = false;
                txtHostosPkg.Enabled = false;
                btnHostosPkgSelectFile.Enabled = false;
                txtHostosPatch.Enabled = false;
                btnHostosPatchSelectFile.Enabled = false;
            }

        }

        /// <summary>
        /// Called when the wizard shows the page, so the enabled state matches the selected install
        /// type even after EffectConfigData changed it.
        /// </summary>
        public override void ShowControl()
        {
            install_TypeChange(null, null);
        }

        /// <summary>
        /// Runs on the UI thread every 300 ms. Under logLock it handles each queued line: [SYS]OK
        /// and [SYS]ERROR fire the callbacks, and other [SYS] lines are dropped. Everything else
        /// goes to add_to_output. The whole list is cleared afterwards, and an empty list does
        /// nothing.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            lock (logLock)
            {
                foreach (string log in logList)
                {
                    if (log.StartsWith("[SYS]"))
                    {
                        if (log == "[SYS]OK")
                        {
                            nextSuccessCallback();
                        }
                        else if (log == "[SYS]ERROR")
                        {
                            nextFailCallback();
                        }
                    }
                    else
                    {
                        add_to_output(log);
                    }
                }
                logList.Clear();
            }
        }

        /// <summary>
        /// Called from the worker thread and as the output handler given to Util.Execute. Taking
        /// the lock makes each Add atomic with respect to the timer's loop and Clear.
        /// </summary>
        private void printlog(string log)
        {
            lock (logLock)
            {
                logList.Add(log);
                if (!log.StartsWith("[SYS]"))
                {
                    // [SYS] markers are never stored as the error text, so a failure shows the
                    // last real output line rather than [SYS]ERROR.
                    this.lastErrorMessage = log;
                }
            }
        }

        /// <summary>
        /// Maps marker substrings in output lines to fixed progress values, from 5 to 95. The first
        /// matching branch wins, so a line containing both "Copy " and "Everything is Ok" gives 10.
        /// Lines with no marker leave the bar unchanged.
        /// </summary>
        private void add_to_output(string log)
        {
            if (log.IndexOf("TASKKILL") != -1)
            {
                setProgress(5);
            }
            else if (log.IndexOf("Copy ") != -1)
            {
                setProgress(10);
            }
            else if (log.IndexOf("packageinstall new_install") != -1)
            {
                setProgress(30);
            }
            else if (log.IndexOf("Everything is Ok") != -1)
            {
                setProgress(60);
            }
            else if (log.IndexOf("to transhipment") != -1)
            {
                setProgress(70);
            }
            else if (log.IndexOf("start to handle sigma") != -1)
            {
                setProgress(80);
            }
            else if (log.IndexOf("extract package OK") != -1)
            {
                setProgress(90);
            }
            else if (log.IndexOf("Package install succeed") != -1)
            {
                setProgress(95);
            }
        }

        private void setProgress(int value)
        {
            // The bar only moves forward. If a line at 30 arrives after one at 60, the bar stays
            // at 60. All values used stay within the ProgressBar default maximum of 100.
            if (progressBar1.Value < value)
            {
                progressBar1.Value = value;
            }
        }

        private void btnAdapterSelect_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "tar files(*.tar.gz)|*.tar.gz";
            fileDialog.FileName = "";
            fileDialog.RestoreDirectory = true;
            if (System.Windows.Forms.DialogResult.OK == fileDialog.ShowDialog())
            {
                txtAdapter.Text = fileDialog.FileName;
            }
        }

        private void radReinstall_CheckedChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Runs packageinstall reset_scene_conf from the start folder, on the same drive-switch
        /// pattern as the unpack. A null output handler means none of its output reaches printlog
        /// or the progress bar.
        /// </summary>
        private void reset_conf()
        {
            string reset_scene_conf_args = "packageinstall reset_scene_conf";
            ArrayList commands = new ArrayList();
            commands.Add("");
            commands.Add(Util.GetDrive(Util.GetStartPath()));
            commands.Add("cd \"" + Util.GetStartPath() + "\"");
            commands.Add("");
            commands.Add(reset_scene_conf_args);
            commands.Add("");

            Util.WriteLog("reset_scene_conf: " + reset_scene_conf_args);
            Util.WriteLog("start reset_scene_conf.");
            Util.Execute(commands, "reset_scene_conf", true, null);
            Util.WriteLog("end reset_scene_conf.");
        }

        private void radReinstall_CheckedChanged_1(object sender, EventArgs e)
        {

        }

        private void radEnglish_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void labHostosPkg_Click(object sender, EventArgs e)
        {

        }

        private void txtHostosPkg_TextChanged(object sender, EventArgs e)
        {

        }

        private void btnHostosPatchSelectFile_Click(object sender, EventArgs e)
        {
            // Offers only tar.gz files, matching the extension GetErrorMsg requires for the HostOS
            // patch box.
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "tar files(*.tar.gz)|*.tar.gz";
            fileDialog.FileName = "";
            fileDialog.RestoreDirectory = true;
            if (System.Windows.Forms.DialogResult.OK == fileDialog.ShowDialog())
            {
                txtHostosPatch.Text = fileDialog.FileName;
            }
        }

        private void txtHostosPatch_TextChanged(object sender, EventArgs e)
        {

        }

        private void labHostosPatch_Click(object sender, EventArgs e)
        {

        }

        private void btnHostosPkgSelectFile_Click(object sender, EventArgs e)
        {
            // Offers only tar.gz files, matching the extension GetErrorMsg requires for the
            // mandatory HostOS package.
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "tar files(*.tar.gz)|*.tar.gz";
            fileDialog.FileName = "";
            fileDialog.RestoreDirectory = true;
            if (System.Windows.Forms.DialogResult.OK == fileDialog.ShowDialog())
            {
                txtHostosPkg.Text = fileDialog.FileName;
            }
        }

        private void txtSigma_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtAdapter_TextChanged(object sender, EventArgs e)
        {

        }

        private void inputPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        private void txtPackage_TextChanged(object sender, EventArgs e)
        {

        }

        private void labPackageFileName_Click(object sender, EventArgs e)
        {

        }

    }
}
