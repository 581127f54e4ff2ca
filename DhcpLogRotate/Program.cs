/*
 * Polls the startup folder every 2 ms for a file named dhcptrc.bak and, when it appears, moves it
 * into a numbered history in the DhcpLogRotate subfolder. It first shifts every existing
 * dhcptrc.bak.N copy up by one and deletes copies at or past the limit, then copies the new file
 * in as .1 and deletes the source. getSortedFileList orders the copies by suffix so the shift can
 * run from the highest number down. Any exception is passed to WriteLog and ends the process.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Text;

namespace DhcpLogRotate
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string currentdir = Application.StartupPath;
            // Thread.Sleep takes milliseconds, so the poll interval is 2 ms.
            int eCycle = 2;
            // Copies with a suffix at or above this are deleted rather than shifted, so after a
            // rotation at most .1 through .100 remain.
            int copyLimit = 100; //取值范围
            string dir_path = Path.Combine(currentdir, "DhcpLogRotate");
            string file_path = Path.Combine(currentdir, "dhcptrc.bak");
            // CreateDirectory leaves an existing folder as it is.
            if (!File.Exists(dir_path))
                System.IO.Directory.CreateDirectory(dir_path);

            DirectoryInfo info = new DirectoryInfo(dir_path);
            do
            {
                Thread.Sleep(eCycle);
                if (File.Exists(file_path))//dhcptrc.bak文件,
                {
                    FileInfo[] files_info = info.GetFiles("dhcptrc.bak*"); //获取dhcptrc.bak.1开始的文件
                    try
                    {
                        getSortedFileList(files_info); //给这些文件排序
                        // Works from the highest suffix down. With .1 and .2 present, .2 becomes
                        // .3 before .1 becomes .2; in ascending order File.Move would find its
                        // target already there and throw.
                        foreach (FileInfo f_info in files_info.Reverse())
                        {
                            int start_ps = f_info.FullName.LastIndexOf(".");

                            // A non-numeric suffix, such as a bare dhcptrc.bak in the folder,
                            // makes int.Parse throw, which ends the process through the catch.
                            int num = int.Parse(f_info.FullName.Substring(start_ps + 1));
                            if (num >= copyLimit)
                            {
                                File.Delete(f_info.FullName);
                                continue;
                            }
                            num++;

                            string newpath = Path.Combine(dir_path, "dhcptrc.bak.");
                            newpath = newpath + num;

                            File.Move(f_info.FullName, newpath);
                        }
                        string firstCopyPath = Path.Combine(dir_path, "dhcptrc.bak.1");
                        // By now the shift has freed the .1 name; overwrite is still passed so a
                        // leftover .1 cannot block the copy.
                        File.Copy(file_path, firstCopyPath, true);
                        File.Delete(file_path);
                    }
                    catch (Exception ex)
                    {
                        // Exit code is 0 even on failure, and polling stops for good.
                        DhcpLogRotate.Program.WriteLog(ex.Message);
                        Environment.Exit(0);
                    }
                }
            }
            while (true);
        }
        /// <summary>
        /// Selection sort in place, ascending by numeric suffix, so .1, the newest copy, comes
        /// first. Arrays of zero or one element are left unchanged.
        /// </summary>
        public static void getSortedFileList(FileInfo[] old_file_info_list) //文件排序，最新的时间应该靠前
        {
            for (int i = 0; i < old_file_info_list.Length - 1; i++) //判断时间的先后顺序
            {
                int index = i;
                for (int j = i + 1; j < old_file_info_list.Length; j++)
                {
                    int indexj = old_file_info_list[j].FullName.LastIndexOf(".") + 1;
                    int indexcur = old_file_info_list[index].FullName.LastIndexOf(".") + 1;
                    int numj = int.Parse(old_file_info_list[j].FullName.Substring(indexj));
                    int numcur = int.Parse(old_file_info_list[index].FullName.Substring(indexcur));
                    if (numj < numcur)
                    {
                        index = j;
                    }
                }
                if (index != i)
                {
                    FileInfo info = old_file_info_list[i];
                    old_file_info_list[i] = old_file_info_list[index];
                    old_file_info_list[index] = info;
                }
            }
        }
        public static void WriteLog(string msg)
        {
            try
            {
                string log_path = Application.StartupPath + "\\exception.log";
                // Append is false, so each call replaces the previous log text.
                StreamWriter writer = new StreamWriter(log_path, false, Encoding.GetEncoding("gb2312"));
                writer.WriteLine(msg);
                writer.Close();
            }
            catch (Exception)
            {
                // A failure to write the log is ignored so that logging cannot throw a second
                // exception.
                return;
            }
        }
    }
}
