/*
 * Drives a three-page install wizard. Form1_Load loads the configuration, registers the selection,
 * configuration and wait pages in controlPages, and shows the first page. Next saves config.ini,
 * then starts the current page's asynchronous action. Only the success callback advances
 * setupCount and shows the next page, and reaching the wait page presses Next by itself. When the
 * windows section turns on auto_install, a one-second timer presses Next for the user. After the
 * last page, a background thread waits for the install, stops the helper processes and exits.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FlatCtrl;

namespace InstallFSP
{
    public partial class Form1 : FlatForm
    {

        /// <summary>
        /// Index of the shown page in controlPages; the shown code keeps it between 0 and
        /// controlPages.Count - 1.
        /// </summary>
        private int setupCount = 0;
        /// <summary>
        /// Pages in wizard order; getCurrentPage and the timer's exit test rely on this order and
        /// count.
        /// </summary>
        private ArrayList controlPages = new ArrayList();
        /// <summary>
        /// Auto install tick counter, two ticks per page; starting at -2 makes the first tick idle
        /// and the second one press Next.
        /// </summary>
        private int timeLastSetupCount = -2;
        /// <summary>
        /// Language of the last DisplayPage; labels are rewritten only when GlobalData.useEnglish
        /// differs from it, so a first display in Chinese keeps the designer texts.
        /// </summary>
        private bool lastUseEnglish = false;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 1. load the configuration data. 
        /// 2. register the setup pages.  
        /// 3. display the first one.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_Load(object sender, EventArgs e)
        {
            SetCopyRight(false);
            Util.ResetLog();
            GlobalData.LoadConfigData();
            //install package
            this.packageSelect1.DisplayId = 1001;
            // The DisplayId set above is the message id that DisplayPage shows as this page's
            // heading.
            this.packageSelect1.SectionName = "DEFAULT";
            controlPages.Add(this.packageSelect1);

            //config package
            this.packageConfig1.DisplayId = 2001;
            this.packageConfig1.SectionName = "CONFIG";
            controlPages.Add(this.packageConfig1);

            this.waitFinish1.DisplayId = 4001;
            this.waitFinish1.SectionName = "WAIT";
            controlPages.Add(this.waitFinish1);
            
            // Without configuration data the first page is still shown, but no defaults are
            // applied and auto install stays off.
            if (GlobalData.sysConfigData != null)
            {
                this.packageSelect1.EffectConfigData();
                //auto install

                if (Util.SectionExists(GlobalData.sysConfigData,"windows"))
                {
                    bool bAutoinstall = false;
                    ArrayList autoInstallItems = (ArrayList)GlobalData.sysConfigData["windows"];
                    string strAutoInstall = Util.GetValue(autoInstallItems, "auto_install", "");
                    
                    // Compared in lower case, so True or TRUE also turn auto install on.
                    if (strAutoInstall.ToLower() == "true")
                    {
                        bAutoinstall = true;

                        //language
                        string strLanguage = Util.GetValue(autoInstallItems, "language", "");

                        // The language is chosen here only on the auto install path.
                        updateToolLanguage(strLanguage);

                        //confirm message 
                        string strWaitSec = Util.GetValue(autoInstallItems, "wait_second", "10");
                        // Convert.ToInt32 parses the seconds; with 0 or less no prompt appears and
                        // auto install starts at once.
                        int waitSec = Convert.ToInt32(strWaitSec);
                        if (waitSec > 0)
                        {
                            // Yes/No prompt that closes after waitSec seconds; only an OK result
                            // keeps auto install on.
                            DialogResult ddRet = FlatBox.ShowYesNoBox(GlobalData.GetMessage(5009), GlobalData.GetMessage(2047), waitSec);
                            if (ddRet==DialogResult.OK)
                            {
                                bAutoinstall = true;
                            }
                            else
                            {
                                bAutoinstall = false;
                            }
                        }
                    }

                    if (bAutoinstall)
                    {
                        Util.WriteLog("Begin Auto deploy");
                        timer1.Enabled = true;
                    }

                    //check fsp patch sign
                    GlobalData.fspPatchFlag = Util.isFspPatchSelect();
                }
            }

            // Runs whether or not auto install started, so the first page always appears.
            DisplayPage();
        }

        /// <summary>
        /// The system culture sets the language first, then a language value of chinese or english
        /// in any case overrides it; any other value, including empty, keeps the culture's choice,
        /// e.g. empty under zh-CN gives Chinese.
        /// </summary>
        void updateToolLanguage(string language)
        {
            if (isSystemChinese())
            {
                GlobalData.useEnglish = false;
            }
            else
            {
                GlobalData.useEnglish = true;
            }

            if (language.ToLower() == "chinese")
            {
                GlobalData.useEnglish = false;
            }
            if (language.ToLower() == "english")
            {
                GlobalData.useEnglish = true;
            }

            Util.WriteLog("language: " + language + ", GlobalData.useEnglish: "+ GlobalData.useEnglish);
        }


        /// <summary>
        /// True only for culture names starting with zh- in any case, such as zh-CN; a neutral zh,
        /// any other culture or an error reading the culture gives false.
        /// </summary>
        bool isSystemChinese()
        {
            try
            {
                 string curculture =System.Threading.Thread.CurrentThread.CurrentCulture.Name;
                 if (curculture.ToLower().StartsWith("zh-"))
                 {
                     return true;
                 }    
            }
            catch (System.Exception)
            {
            }
            return false;
        }


        /// <summary>
        /// auto install
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Trace with three pages: tick 1 moves -2 to -1 and does nothing; tick 2 reaches 0 and
            // presses Next on page 0; tick 3 reaches 1 only after successCallBack raised
            // setupCount to 1; tick 4 reaches 2 and presses Next on the config page; tick 5
            // reaches 3 = (3-1)*2-1 and starts the closing thread.
            try
            {
                //Click Next
                if (timeLastSetupCount < setupCount*2)
                {
                    // The counter rises only while below twice setupCount, so until a step
                    // succeeds the timer idles instead of pressing Next again.
                    timeLastSetupCount++;
                    // Presses only on even counts; Math.Abs keeps -1, whose C# remainder is -1,
                    // counted as odd.
                    if (Math.Abs(timeLastSetupCount % 2) != 1)
                    {
                        // Sleeps on the UI thread, so the window does not respond for this second.
                        System.Threading.Thread.Sleep(1000);
                        this.btnNext_Click(null, null);
                    }
                }
                
                //Exit
                if (timeLastSetupCount >= (controlPages.Count-1)*2-1)
                {
                    // Disabled first so later ticks cannot start a second closing thread.
                    this.timer1.Enabled = false;
                    Thread thrd;
                    thrd = new Thread(new ThreadStart(CloseFormWhenFinish));
                    thrd.Start();
                }
            }
            catch (Exception exc)
            {
                Util.WriteLog(exc.Message);
                // On any error in auto mode, the exit confirmation appears and waits for a user
                // answer.
                btnExit_Click(null,null);
            }
        }

        /// <summary>
        /// save the configuration information to ini file and its controller memory位置
        /// </summary>
        public void SaveConfigData()
        {
            try
            {
                // Lets the current page collect its fields before the configuration is written
                // out.
                SettingControl control = this.getCurrentPage();
                control.CollectConfigData();

                string[] strSections = { "packages", "config", "windows"};
                string configIni = Util.GetStartPath() + "\\config.ini";
                // The file is rewritten whole in GB2312, so Chinese values stay readable by the
                // loader; only the three listed sections are kept.
                // The writer is closed, and what it holds written, even when a section fails.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(configIni, false, System.Text.Encoding.GetEncoding("gb2312")))
                {
                    for (int i = 0; i < strSections.Length;i++)
                    {
                        string sectionName = strSections[i];
                        sw.WriteLine("["+sectionName+"]");
                        // Each section is an ArrayList of two-string arrays written as key=value
                        // lines; a section that is absent still gets its header, but no items and
                        // no blank line.
                        ArrayList sectionContent = (ArrayList)GlobalData.sysConfigData[sectionName];

                        if (sectionContent != null)
                        {
                            for (int j = 0; j < sectionContent.Count; j++)
                            {
                                string[] itemContent = (string[])sectionContent[j];
                                sw.WriteLine(itemContent[0]+"="+itemContent[1]);
                            }
                            sw.WriteLine();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Failures are only logged, and btnNext_Click goes on with the page action anyway.
                Util.WriteLog(exc.Message);
            }
        }


        /// <summary>
        /// Worst case is 60 s of waiting, up to 540 polls 10 s apart (90 minutes), then 20 s more,
        /// about 91 minutes in all; it exits with code 0 whether the install finished, timed out or
        /// threw.
        /// </summary>
        private void CloseFormWhenFinish()
        {
            try
            {
                int totalPolls = 540;
                int polls = 0;
                System.Threading.Thread.Sleep(60000);
                Util.WriteLog("Start Wait Auto Install Finish");
                for (; polls < totalPolls; polls++)
                {
                    if (this.waitFinish1.IsFinish())
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(10000);
                }
                Util.WriteLog("Auto Install Finish\r\n\r\n");
                System.Threading.Thread.Sleep(20000);
                Util.WriteLog(this.waitFinish1.GetCurrentLog());
                stopDHCP();
            }
            catch (Exception exc)
            {
                Util.WriteLog(exc.Message);
            }
            Util.WriteLog("AUTO CLOSE");
            Environment.Exit(0);
        }

        /// <summary>
        /// Kills the helper processes and then runs dhcpsrv -stop -remove from the install
        /// directory; the whole list, starting with an empty entry, goes to Util.Execute.
        /// </summary>
        private void stopDHCP()
        {
            ArrayList cmdList = new ArrayList();
            cmdList.Add("");
            cmdList.Add(Util.GetDrive(Util.GetInstallPath()));
            cmdList.Add("cd \"" + Util.GetInstallPath() + "\"");
            cmdList.Add("TASKKILL /F /IM dhcpsrv.exe /T");
            cmdList.Add("TASKKILL /F /IM syslogd.exe /T");
            cmdList.Add("TASKKILL /F /IM srvany.exe /T");
            cmdList.Add("TASKKILL /F /IM PypxeForIPv6.exe /T");
            cmdList.Add("dhcpsrv.exe -stop -remove");
            Util.Execute(cmdList, "stopService", true, null);
        }

        /// <summary>
        /// Exit button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExit_Click(object sender, EventArgs e)
        {
            string title = GlobalData.GetMessage(1049);
            string msg = GlobalData.GetMessage(1048);
            // On No nothing changes; on OK the window hides, the helper processes are stopped and
            // the process exits.
            DialogResult ret = FlatBox.ShowYesNoBox(msg, title);
            if (ret == DialogResult.OK)
            {
                this.Hide();
                stopDHCP();
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Previous button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // Going back does not call EffectConfigData, unlike going forward.
            if (this.setupCount > 0)
            {
                this.setupCount--;
                this.DisplayPage();
            }
        }

        /// <summary>
        /// Next button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Both buttons stay disabled until the page calls back with success or failure, so a
            // step cannot start twice.
            btnPrevious.Enabled = false;
            btnNext.Enabled = false;
            
            SettingControl control = this.getCurrentPage();
            // Saves on every Next, including the one DisplayPage triggers on the wait page.
            this.SaveConfigData();

            control.DoAsyncAction(new SettingControl.Callback(successCallBack), new SettingControl.Callback(failCallBack));
        }

        void successCallBack()
        {
            btnPrevious.Enabled = true;
            btnNext.Enabled = true;

            SettingControl control;

            Util.WriteLog("setupCount:" + this.setupCount + " controlPages.Count " + controlPages.Count);
            // With three pages, success on index 0 or 1 moves forward; success on index 2 leaves
            // both buttons disabled, so only Exit remains.
            if (this.setupCount < this.controlPages.Count - 1)
            {
                this.setupCount++;
                control = this.getCurrentPage();
                // The new page loads its values from the configuration before it is shown.
                control.EffectConfigData();
                this.DisplayPage();
                return;
            }
            else
            {
                btnPrevious.Enabled = false;
                btnNext.Enabled = false;
                return;
            }
        }

        void failCallBack()
        {
            Util.WriteLog("in failCallBack");
            // Re-enabled without moving, so the user can correct the page and press Next again.
            btnPrevious.Enabled = true;
            btnNext.Enabled = true;
        }




        /// <summary>
        /// Display the controller according to the count of setups.
        /// </summary>
        public void DisplayPage()
        {
            SettingControl control = this.getCurrentPage();
            this.labDisplayInfo.Text = GlobalData.GetMessage(control.DisplayId);

            foreach (SettingControl controller in this.controlPages)
            {
                if (control == controller)
                {
                    control.Visible = true;
                    control.ShowControl();
                }
                else
                {
                    controller.Visible = false;
                }

                // Only on a language change, so repeated displays do not rewrite every label.
                if (GlobalData.useEnglish != lastUseEnglish)
                {
                    controller.SetLableLanguage(GlobalData.useEnglish);
                }
            }

            if (GlobalData.useEnglish != lastUseEnglish)
            {
                this.btnPrevious.Text = GlobalData.GetMessage(4002); // "上一步";
                this.btnExit.Text = GlobalData.GetMessage(4004); // "退出";
                SetCopyRight(GlobalData.useEnglish);
            }
            
            //Disbale Previous button
            if (control == this.packageSelect1)
            {
                this.btnPrevious.Visible = false;
            }
            else
            {
                this.btnPrevious.Visible = true;
            }
            

            // Default caption, replaced by the install caption on the config and wait pages.
            this.btnNext.Text = GlobalData.GetMessage(1010);// "下一步";
            if (control == this.packageConfig1)
            {
                this.btnNext.Text = GlobalData.GetMessage(4003); //"安装";
            }
            

            if (control==this.waitFinish1)
            {
                this.waitFinish1.installResult.Visible = false;
                // Reaching the wait page starts its action without a click; in auto mode the timer
                // never presses Next for this page itself.
                this.btnNext.Text = GlobalData.GetMessage(4003);// "安装";

                //自动执行BTN_NEXT命令
                this.btnNext_Click(null, null);
            }


            // Updated last so the comparisons above still see the previous language.
            lastUseEnglish = GlobalData.useEnglish;
        }

        /// <summary>
        /// 根据当前安装的步骤判断当前要显示哪个窗口
        /// </summary>
        /// <returns></returns>
        private SettingControl getCurrentPage()
        {
            //配置完成
            if (this.setupCount >= this.controlPages.Count)
            {
                // Guard: setupCount never passes Count - 1 in the shown code, but out-of-range
                // values still map to the last page.
                return (SettingControl)controlPages[this.controlPages.Count - 1];
            }
            return (SettingControl)controlPages[this.setupCount];
        }


    }
}
