/*
 * Runs an unattended network install and shows its progress. DoAsyncAction starts a stopwatch
 * timer and the StartInstall worker thread. StartInstall sets the adapter IP, checks ports, starts
 * the PXE/DHCP server and polls its trace file. It then waits on flags that a UDP 514 syslog
 * listener thread sets as stage messages arrive, and an optional UDP 8895 thread reports download
 * progress. Worker threads hand text to printlog, which queues it in logList under logLock. timer1
 * drains the queue on the UI thread, turning "[SYS]" markers into progress-bar values, tips and
 * the success or fail callbacks.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FlatCtrl;
using System.Threading;
using System.Timers;
namespace InstallFSP
{
	/// <summary>
	/// A wizard step whose result is reported through the base class callbacks. IsFinish and
	/// GetCurrentLog let other code read the outcome and the text shown.
	/// </summary>
	public class WaitFinish : SettingControl
	{
		/// <summary>
		/// Seconds since DoAsyncAction. It is incremented on the System.Timers thread and read by
		/// markFinish for the total time.
		/// </summary>
		private int spendTime;

		private System.Timers.Timer spendTimer;

		/// <summary>
		/// The syslog listener. StartInstall aborts any earlier one before checking port 514 and
		/// starts a fresh one after PXE succeeds.
		/// </summary>
		private Thread syslogThread;

		/// <summary>
		/// Loop condition of the syslog listener. It is set by the listener on the web UI message,
		/// by StartInstall after the web checks, or by nextFailCallback. The flag is only seen
		/// between datagrams.
		/// </summary>
		private bool isLogCollectFinish;

		/// <summary>
		/// Holds the file name from the last download packet, so repeated packets for the same file
		/// print only once.
		/// </summary>
		private string lastDownloadFile = "";

		private Thread downloadThread;

		/// <summary>
		/// Set when a download packet maps to a bar value of 100. It ends both the download
		/// thread's loop and StartInstall's transhipment wait.
		/// </summary>
		private bool isDownloadFinish;

		/// <summary>
		/// Set by startTranshipment so the one-second timer stops overwriting labelSpendTime, which
		/// then keeps the web UI text.
		/// </summary>
		private bool skipShowTimer;

		/// <summary>
		/// True when filelist.ini exists at start. It decides whether the download thread runs,
		/// whether StartInstall waits for it, and whether markFinish prints the web UI address.
		/// </summary>
		private bool needTranshipment;

		/// <summary>
		/// The last non-marker line given to printlog. It is shown by installResult on failure,
		/// usually as the reason printed just before "[SYS]ERROR".
		/// </summary>
		private string lastLog = "";

		private string currentlog = "";

		/// <summary>
		/// Guards logList between printlog on worker threads and timer1_Tick on the UI thread.
		/// </summary>
		private object logLock = new object();

		/// <summary>
		/// Once StartInstall reaches the transhipment phase, download packets are printed as
		/// PROCESS markers that move the bar past 85 instead of as plain lines.
		/// </summary>
		private bool isChangeProcess;

		private bool isFinish;

		/// <summary>
		/// Queue of pending output lines and "[SYS]" markers, emptied on every timer1 tick.
		/// </summary>
		private ArrayList logList = new ArrayList();

		/// <summary>
		/// Stage flags set only by the syslog listener and polled by StartInstall. A later-stage
		/// message also sets every earlier flag, so a missed datagram does not stall an earlier
		/// wait loop.
		/// </summary>
		private bool isEnterHostos;

		private bool isInitServiceStarted;

		private bool isCpsReady;

		private bool isWebuiReady;

		private IContainer components;

		private ProgressBar progressBar1;

		/// <summary>
		/// UI-thread timer, every 300 ms, that drains logList.
		/// </summary>
		private System.Windows.Forms.Timer timer1;

		private TextBox outputBox;

		public InstallResult installResult;

		/// <summary>
		/// A one-pixel box placed off-screen. WaitFinish_Click focuses it to pull focus away from
		/// the visible controls.
		/// </summary>
		private TextBox textBox1;

		private Label labelManualPxeTip;

		private Label labelSpendTime;

		public WaitFinish()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Splits seconds into zero-padded fields. Example: 3725 gives "01:02:05". The leading
		/// field and message 5010 appear only when days is not zero.
		/// </summary>
		private string getDateString(int spendTime)
		{
			int seconds = spendTime % 60;
			int rest = spendTime / 60;
			int minutes = rest % 60;
			rest /= 60;
			// Hours wrap at 24. Example: 90061 gives seconds 1, rest 1501, minutes 1, rest 25,
			// hours 1, days 1, so the result is "1", the message, then " 01:01:01".
			int hours = rest % 24;
			int days = rest / 24;
			if (days == 0)
			{
				return hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2");
			}
			return days + GlobalData.GetMessage(5010) + " " + hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2");
		}

		/// <summary>
		/// Returns at once. The outcome comes later, when timer1_Tick sees "[SYS]INSTALL_OK" or
		/// "[SYS]ERROR" and calls callAsyncSuccess or callAsyncFail.
		/// </summary>
		public override void DoAsyncAction(Callback successFunc, Callback failFunc)
		{
			base.DoAsyncAction(successFunc, failFunc);
			progressBar1.Visible = true;
			installResult.Visible = false;
			spendTime = 0;
			// Closes any timer from an earlier run so two timers cannot both increment spendTime.
			// It also hides the label, which is why the next line shows it again.
			stopSpendTime();
			labelSpendTime.Visible = true;
			spendTimer = new System.Timers.Timer();
			spendTimer.Interval = 1000.0;
			spendTimer.Elapsed += spendTime_Elapsed;
			spendTimer.Enabled = true;
			spendTimer.Start();
			// StartInstall resets all its own flags, so a rerun starts from a clean state.
			Thread thread = new Thread(StartInstall);
			thread.Start();
		}

		/// <summary>
		/// Runs on a thread-pool thread. The count keeps rising while skipShowTimer is set, so the
		/// final total still covers the transhipment phase. BeginInvoke moves the label update onto
		/// the UI thread.
		/// </summary>
		private void spendTime_Elapsed(object sender, ElapsedEventArgs e)
		{
			spendTime++;
			if (skipShowTimer)
			{
				return;
			}

			this.BeginInvoke((MethodInvoker)delegate
			{
				labelSpendTime.Text = GlobalData.GetMessage(5011) + getDateString(spendTime);
			});
		}

		/// <summary>
		/// Builds a batch of commands: switch drive, cd to the install path, kill the PXE, syslog
		/// and service-wrapper processes, then stop and remove the dhcpsrv service. It runs before
		/// the server is started and again in markFinish.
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

		public override void SetLableLanguage(bool useEnglish)
		{
			installResult.SetLableLanguage(GlobalData.useEnglish);
		}

		/// <summary>
		/// Called from timer1_Tick on the UI thread when "[SYS]INSTALL_OK" is dequeued.
		/// </summary>
		private void nextSuccessCallback(bool isIpv6)
		{
			isFinish = true;
			progressBar1.Visible = false;
			installResult.Visible = true;
			installResult.SetResult("", needTranshipment, isIpv6);
			stopSpendTime();
			callAsyncSuccess();
		}

		private void nextFailCallback(bool isIpv6)
		{
			isFinish = true;
			// A failure can end the install while the syslog listener waits in ReceiveFrom: it is
			// told to stop and its socket closed, which frees port 514.
			isLogCollectFinish = true;
			MySocket.logsock?.Close();
			progressBar1.Visible = false;
			installResult.Visible = true;
			installResult.SetResult(lastLog, needTranshipment, isIpv6);
			stopSpendTime();
			callAsyncFail();
		}

		public override void ShowControl()
		{
			outputBox.Visible = false;
			installResult.Visible = false;
			progressBar1.Visible = true;
		}

		/// <summary>
		/// The value is cut at the first dash, so a pool "start-end" yields "start".
		/// </summary>
		private string readDhcpClientIP(bool isIpv6)
		{
			string clientIP = isIpv6 ? readDhcpData("DhcpOfferBegin=", isIpv6) : readDhcpData("IPPOOL_1=", isIpv6);
			int dash = clientIP.IndexOf("-");
			if (dash != -1)
			{
				clientIP = clientIP.Substring(0, dash);
			}
			return clientIP;
		}

		private string readDhcpPort(bool isIpv6)
		{
			// An empty value, which is what readDhcpData returns when the key is absent, falls
			// back to "80".
			string port = isIpv6 ? readDhcpData("HttpServerPort=", isIpv6) : readDhcpData("PORT_80=", isIpv6);
			if (port == "")
			{
				return "80";
			}
			return port;
		}

		private string readDhcpSrvIp(bool isIpv6)
		{
			return readDhcpData("DhcpSrvIp=", isIpv6);
		}

		/// <summary>
		/// Reads the IPv6 or IPv4 ini as gb2312 and matches the keyword anywhere in a line. The
		/// last matching line wins. The value is the text between the first and second '=', and no
		/// match gives "". A missing file throws, which StartInstall catches as an error.
		/// </summary>
		private string readDhcpData(string keyword, bool isIpv6)
		{
			string value = "";
			string installPath = Util.GetInstallPath();
			string iniPath = isIpv6 ? installPath + "\\dhcpsrvv6.ini" : installPath + "\\dhcpsrv.ini";
			StreamReader streamReader = new StreamReader(iniPath, Encoding.GetEncoding("gb2312"));
			string line;
			while ((line = streamReader.ReadLine()) != null)
			{
				if (line.IndexOf(keyword) != -1)
				{
					value = line.Split('=')[1];
				}
			}
			streamReader.Close();
			return value;
		}

		private string readDhcpClientActiveIP(bool isIpv6)
		{
			string clientIP = "";
			string installPath = Util.GetInstallPath();
			string tracePath = installPath + "\\dhcptrc.txt";
			if (!File.Exists(tracePath))
			{
				printlog(GlobalData.GetMessage(4028));
			}
			else
			{
				// FileShare.ReadWrite lets the trace be read while the running server still has it
				// open for writing.
				Stream stream = File.Open(tracePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				StreamReader streamReader = new StreamReader(stream, Encoding.GetEncoding("gb2312"));
				string line;
				while ((line = streamReader.ReadLine()) != null)
				{
					if (isIpv6)
					{
						if (line.IndexOf("Assignment IP") != -1)
						{
							// The IPv6 trace gives the address after '>'; IPv4 lines give it after
							// the first '='. As in readDhcpData, the last matching line wins.
							clientIP = line.Split('>')[1].Trim();
						}
					}
					else if (line.IndexOf("IP-Addr") != -1)
					{
						clientIP = line.Split('=')[1].Trim();
					}
				}
				streamReader.Close();
			}
			return clientIP;
		}

		/// <summary>
		/// True once any line of the trace shows ipxe.cfg being fetched. For IPv6 that means a
		/// completed PyPXE TFTP client line; for IPv4 a TFTP read-request line. A missing trace
		/// logs message 4028 and returns false.
		/// </summary>
		private bool checkPxeSuccess(bool isIpv6)
		{
			string installPath = Util.GetInstallPath();
			string tracePath = installPath + "\\dhcptrc.txt";
			bool result = false;
			if (!File.Exists(tracePath))
			{
				printlog(GlobalData.GetMessage(4028));
			}
			else
			{
				Stream stream = File.Open(tracePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				StreamReader streamReader = new StreamReader(stream, Encoding.GetEncoding("gb2312"));
				string line;
				while ((line = streamReader.ReadLine()) != null)
				{
					if (isIpv6)
					{
						if (line.IndexOf("PyPXE.TFTP.Client") != -1 && line.IndexOf("Completed") != -1 && line.IndexOf("ipxe.cfg") != -1)
						{
							Util.WriteLog("first node pxe success.");
							result = true;
						}
					}
					else if (line.IndexOf("TFTP RRQ started on port_index=") != -1 && line.IndexOf("ipxe.cfg") != -1)
					{
						Util.WriteLog("first node pxe success.");
						result = true;
					}
				}
				streamReader.Close();
			}
			return result;
		}

		/// <summary>
		/// True when the name has at least two dashes, e.g. "a-b-c". Otherwise the name is looked
		/// up as a key in hostname.ini, skipping ';' and '[' lines. Any read error gives false.
		/// </summary>
		private bool isuuid(string hostname)
		{
			int dash = hostname.IndexOf("-");
			if (dash != -1)
			{
				dash = hostname.IndexOf("-", dash + 1);
				if (dash != -1)
				{
					return true;
				}
			}
			try
			{
				string hostnameIni = Util.GetInstallPath() + "\\softwares\\sysconf\\hostname.ini";
				if (File.Exists(hostnameIni))
				{
					StreamReader streamReader = null;
					try
					{
						streamReader = new StreamReader(hostnameIni);
						string line;
						while ((line = streamReader.ReadLine()) != null)
						{
							if (!line.StartsWith(";") && !line.StartsWith("[") && line.IndexOf("=") != -1)
							{
								if (line.Split('=')[0].Trim() == hostname)
								{
									return true;
								}
							}
						}
					}
					catch (Exception)
					{
					}
					finally
					{
						if (streamReader != null)
						{
							streamReader.Close();
						}
					}
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Rewrites the file with "\n" endings. ReadLine strips each CR/LF, and every line, the
		/// last included, gets "\n". The original is copied to ".bak" before the temp file is
		/// copied over it, and the ".tmp" file is left in place.
		/// </summary>
		private void dos2unix(string fileName)
		{
			string tmpName = fileName + ".tmp";
			StreamReader streamReader = new StreamReader(fileName, Encoding.GetEncoding("gb2312"));
			StreamWriter streamWriter = new StreamWriter(tmpName, append: false, Encoding.GetEncoding("gb2312"));
			string line;
			while ((line = streamReader.ReadLine()) != null)
			{
				streamWriter.Write(line + "\n");
			}
			streamReader.Close();
			streamWriter.Close();
			File.Copy(fileName, fileName + ".bak", overwrite: true);
			File.Copy(tmpName, fileName, overwrite: true);
		}

		public bool IsFinish()
		{
			return isFinish;
		}

		/// <summary>
		/// Wraps dialog text with a blank line between rows. English wraps by words: at lineLength
		/// 30, a 6-letter word gives 36 &gt; 35, so a break comes first; spaces are not counted.
		/// Other languages break after every 20 characters since the last CR or LF.
		/// </summary>
		private string fixShowMessage(string message)
		{
			StringBuilder stringBuilder = new StringBuilder();
			int lineLength = 0;
			if (GlobalData.useEnglish)
			{
				foreach (string word in message.Split(' '))
				{
					if (word.IndexOf("\r") != -1 || word.IndexOf("\n") != -1)
					{
						lineLength = 0;
					}
					else if (lineLength + word.Length > 35)
					{
						stringBuilder.Append("\r\n\r\n");
						lineLength = 0;
					}
					lineLength += word.Length;
					stringBuilder.Append(word + " ");
				}
			}
			else
			{
				for (int j = 0; j < message.Length; j++)
				{
					stringBuilder.Append(message[j]);
					lineLength++;
					if (message[j] == '\n' || message[j] == '\r')
					{
						lineLength = 0;
					}
					if (lineLength == 20)
					{
						stringBuilder.Append("\r\n\r\n");
						lineLength = 0;
					}
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Once the counter exceeds maxSize, the user is asked whether to keep waiting. Cancel logs
		/// result plus "[SYS]ERROR", which leads to nextFailCallback, and returns false. Any other
		/// answer resets the counter to 0, so the next prompt needs another maxSize+1 rounds.
		/// </summary>
		private bool IsContinueWait(ref int waitParameter, int maxSize, string reason, string result)
		{
			if (waitParameter > maxSize)
			{
				DialogResult dialogResult = FlatBox.ShowYesNoBox(fixShowMessage(GlobalData.GetMessage(4039) + reason), GlobalData.GetMessage(4036), true);
				if (dialogResult == DialogResult.Cancel)
				{
					printlog(result);
					printlog("[SYS]ERROR");
					return false;
				}
				waitParameter = 0;
			}
			return true;
		}

		/// <summary>
		/// Logs only the reason, with no "[SYS]ERROR". The transhipment wait uses this overload, so
		/// Cancel there just breaks the loop and the install still reaches markFinish.
		/// </summary>
		private bool IsContinueWait(ref int waitParameter, int maxSize, string reason)
		{
			if (waitParameter > maxSize)
			{
				DialogResult dialogResult = FlatBox.ShowYesNoBox(fixShowMessage(GlobalData.GetMessage(4039) + reason), GlobalData.GetMessage(4036), true);
				if (dialogResult == DialogResult.Cancel)
				{
					printlog(reason);
					return false;
				}
				waitParameter = 0;
			}
			return true;
		}

		/// <summary>
		/// Besides stopping the timer, clears and hides both labels. It runs at start and on each
		/// outcome.
		/// </summary>
		private void stopSpendTime()
		{
			if (spendTimer != null)
			{
				spendTimer.Stop();
				spendTimer.Close();
			}
			labelSpendTime.Text = "";
			labelSpendTime.Visible = false;
			labelManualPxeTip.Text = "";
			labelManualPxeTip.Visible = false;
		}

		/// <summary>
		/// The install sequence on a worker thread. Each phase prints a PROCESS marker with its
		/// percentage. Every early return follows a "[SYS]ERROR" marker, and any uncaught exception
		/// is turned into one at the end.
		/// </summary>
		private void StartInstall()
		{
			int tries = 0;
			string clientIP = "";
			isFinish = false;
			skipShowTimer = false;
			isLogCollectFinish = false;
			isDownloadFinish = false;
			isChangeProcess = false;
			isEnterHostos = false;
			isInitServiceStarted = false;
			isCpsReady = false;
			isWebuiReady = false;
			try
			{
				bool isIpv6 = false;
				if (GlobalData.ip_type_from_config == "ipv6")
				{
					isIpv6 = true;
				}
				string filelistPath = Util.GetStartPath() + "\\softwares\\transhipment\\filelist.ini";
				FileInfo fileInfo = new FileInfo(filelistPath);
				needTranshipment = fileInfo.Exists;
				if (needTranshipment)
				{
					// Started before anything else so download packets sent early are not lost.
					// Until isChangeProcess is set, they appear as plain lines.
					downloadThread = new Thread(createDownloadThread);
					downloadThread.Start();
				}
				Util.WriteLog("START_INSTALL");
				Util.WriteLog(DateTime.Now.ToString());
				// If the DHCP address is not yet on the adapter, it is assigned and a failure
				// aborts. Otherwise the address is checked and possibly replaced, and a failure to
				// set it only logs a warning.
				if (!Util.IsIpInAdapter(GlobalData.iFAdapterName, GlobalData.dhcpIP))
				{
					Util.WriteLog(GlobalData.GetMessage(4027) + " (" + GlobalData.dhcpIP + " -> " + GlobalData.iFAdapterName + ")");
					printlog(GlobalData.GetMessage(4027) + " (" + GlobalData.dhcpIP + " -> " + GlobalData.iFAdapterName + ")");
					if (!Util.SetIpInfo(GlobalData.iFAdapterName, GlobalData.dhcpIP, isIpv6))
					{
						printlog(Util.returnMsg);
						printlog(GlobalData.GetMessage(2035));
						printlog("[SYS]ERROR");
						return;
					}
				}
				else
				{
					string ipAddress = GlobalData.dhcpIP;
					string newDhcpIP = GlobalData.dhcpIP;
					if (!Util.isCorrectWebIP(ipAddress, isIpv6))
					{
						newDhcpIP = Util.GetNewIP(isIpv6);
						Util.WriteLog("From " + ipAddress + " change to " + newDhcpIP);
					}
					bool isSet = isIpv6 ? Util.SetIpInfo(GlobalData.iFAdapterName, newDhcpIP, true) : Util.SetIpInfo(GlobalData.iFAdapterName, ipAddress, newDhcpIP, Util.NETMASK, "");
					if (!isSet)
					{
						Util.WriteLog(Util.returnMsg);
						printlog(GlobalData.GetMessage(2035));
					}
					// The chosen address is stored even when setting it failed, so the later
					// config and commands use it.
					GlobalData.dhcpIP = newDhcpIP;
				}
				Util.WriteLog("ChangeDhcpIP dhcp=" + GlobalData.dhcpIP + ", client ip=" + GlobalData.dhclientIP);
				// The config is rewritten with the new addresses before the old server processes
				// are stopped and restarted below.
				Util.ChangeDhcpIP(GlobalData.dhcpIP, GlobalData.dhclientIP, isIpv6);
				stopDHCP();
				// Closing the old log socket and aborting the old listener releases port 514
				// before the free-port checks. The exceptions are expected when no socket or
				// thread exists yet.
				try
				{
					MySocket.logsock.Close();
					Util.WriteLog("close socket");
				}
				catch (Exception)
				{
					Util.WriteLog("no need to close socket");
				}
				if (syslogThread != null)
				{
					try
					{
						syslogThread.Abort();
						Util.WriteLog("syslogThread is not null.so kill it");
					}
					catch (Exception)
					{
						Util.WriteLog("syslogThread is not null.Exception happened when killing it");
					}
				}
				else
				{
					Util.WriteLog("syslogThread is null.");
				}
				// Ports 547 or 67 are DHCP, 69 is TFTP and 514 is syslog. Each must be free for
				// the servers and listener started below.
				if (isIpv6)
				{
					if (!Util.IsUdpPortFree(547))
					{
						printlog(GlobalData.GetMessage(4052));
						printlog("[SYS]ERROR");
						return;
					}
				}
				else if (!Util.IsUdpPortFree(67))
				{
					printlog(GlobalData.GetMessage(4040));
					printlog("[SYS]ERROR");
					return;
				}
				if (!Util.IsUdpPortFree(69))
				{
					printlog(GlobalData.GetMessage(4041));
					printlog("[SYS]ERROR");
					return;
				}
				if (!Util.IsUdpPortFree(514))
				{
					printlog(GlobalData.GetMessage(4050));
					printlog("[SYS]ERROR");
					return;
				}
				Thread.Sleep(3000);
				int httpPort = Convert.ToInt32(readDhcpPort(isIpv6));
				IPAddress srvAddress = Dns.Resolve(readDhcpSrvIp(isIpv6)).AddressList[0];
				// The configured port is tried first, then 8001 to 8050; after 50 busy ports the
				// install fails. Example: configured port 80 busy and 8001 free gives httpPort =
				// 8001 and tries = 1.
				while (!Util.IsPortFree(srvAddress, httpPort))
				{
					tries++;
					httpPort = 8000 + tries;
					if (tries > 50)
					{
						printlog(GlobalData.GetMessage(4013));
						printlog("[SYS]ERROR");
						Util.WriteLog("Can't find a suitable DHCP port.");
						return;
					}
				}
				// The chosen port goes to the package tool and to the DHCP config before the
				// server starts, so both agree on it.
				update_server_ip_port(GlobalData.dhcpIP, httpPort, isIpv6);
				Util.ChangeDhcpPort(httpPort, isIpv6);
				if (tries > 0)
				{
					Util.WriteLog("Http port change to " + httpPort);
				}
				// The two config files get LF endings and the package list loses blank lines
				// before ConfigChecker validates the folder.
				dos2unix(Util.GetInstallPath() + "\\softwares\\sysconf\\cps-config.ini");
				dos2unix(Util.GetInstallPath() + "\\softwares\\sysconf\\hostcfg.ini");
				Util.removeBlankLine(Util.GetInstallPath() + "\\softwares\\package.filelist");
				StringBuilder stringBuilder = new StringBuilder();
				if (!ConfigChecker.CheckConfigInFolder(stringBuilder))
				{
					printlog(stringBuilder.ToString());
					printlog(GlobalData.GetMessage(4005));
					printlog("[SYS]ERROR");
					return;
				}
				// Markers take the form "[SYS]PROCESS_<percent>_<text>". timer1_Tick splits them
				// on '_', so the text must not contain '_'.
				printlog("[SYS]PROCESS_5_" + GlobalData.GetMessage(4025));
				Thread.Sleep(1000);
				open_network_promiscuous(GlobalData.dhcpIP);
				Util.WriteLog("Start PXE server");
				try
				{
					string dhcptrcPath = Util.GetInstallPath() + "\\dhcptrc.txt";
					string httplogPath = Util.GetInstallPath() + "\\httplog.txt";
					// The previous trace and HTTP log are backed up and deleted so checkPxeSuccess
					// only sees lines from this run. A failed copy is ignored and the delete is
					// still attempted.
					if (File.Exists(dhcptrcPath))
					{
						try
						{
							File.Copy(dhcptrcPath, dhcptrcPath + ".bak", overwrite: true);
						}
						catch (Exception)
						{
						}
						File.Delete(dhcptrcPath);
					}
					if (File.Exists(httplogPath))
					{
						try
						{
							File.Copy(httplogPath, httplogPath + ".bak", overwrite: true);
						}
						catch (Exception)
						{
						}
						File.Delete(httplogPath);
					}
				}
				catch (Exception ex)
				{
					Util.WriteLog(ex.Message);
				}
				ArrayList cmdList = new ArrayList();
				cmdList.Add("");
				cmdList.Add(Util.GetDrive(Util.GetInstallPath()));
				cmdList.Add("cd \"" + Util.GetInstallPath() + "\"");
				if (isIpv6)
				{
					// The IPv6 server is started in the background without waiting for output.
					cmdList.Add("start /b PypxeForIPv6.exe --config dhcpsrvv6.ini");
					Util.ExecuteNoOutput(cmdList, "startInstall", "", "", true, null);
				}
				else
				{
					cmdList.Add("dhcpsrv.exe -stop -remove");
					// A one-shot ping with a 1000 ms timeout acts as a pause of about a second
					// between removing and reinstalling the service.
					cmdList.Add("ping 1.1.1.1 -n 1 -w 1000 > nul");
					cmdList.Add("dhcpsrv.exe -install -start");
					string output = Util.Execute(cmdList, "startInstall", autosend: true);
					Util.WriteLog("Start dhcpsrv: " + output);
				}
				printlog(GlobalData.GetMessage(4026) + httpPort + ". ");
				printlog("[SYS]PROCESS_10_" + GlobalData.GetMessage(4016));
				printlog("[SYS]SHOWPXETIP");
				Thread.Sleep(5000);
				tries = 0;
				// The trace is polled every 10 s. The prompt comes when tries reaches 91, about 15
				// minutes. The first non-empty client IP found is kept for the progress text.
				while (!checkPxeSuccess(isIpv6))
				{
					Util.WriteLog(DateTime.Now.ToString() + " Check PXE " + (tries + 1) + "/60 ");
					if (!IsContinueWait(ref tries, 90, GlobalData.GetMessage(4014), GlobalData.GetMessage(4015)))
					{
						return;
					}
					Thread.Sleep(10000);
					tries++;
					if (clientIP == "")
					{
						clientIP = readDhcpClientActiveIP(isIpv6);
					}
					printlog("[SYS]ACTIVE");
				}
				// clientIP may still be empty if the trace never showed a leased address.
				printlog("[SYS]PROCESS_20_" + GlobalData.GetMessage(4017) + clientIP + ". ");
				Util.WriteLog("PXE success");
				Util.WriteLog(DateTime.Now.ToString());
				printlog("[SYS]HIDEPXETIP");
				try
				{
					MySocket.logsock.Close();
				}
				catch (Exception)
				{
					Util.WriteLog("no need to close socket");
				}
				if (syslogThread != null)
				{
					try
					{
						syslogThread.Abort();
					}
					catch (Exception)
					{
					}
				}
				syslogThread = new Thread(createSysLogThread);
				// isIpv6 is passed boxed, as the thread start takes an object; createSysLogThread
				// casts it back.
				syslogThread.Start(isIpv6);
				// After a fixed four minutes, the loop polls every 25 s. The prompt comes when
				// tries reaches 75, about 31 more minutes.
				Thread.Sleep(240000);
				tries = 0;
				while (!isEnterHostos)
				{
					if (!IsContinueWait(ref tries, 74, GlobalData.GetMessage(4037), GlobalData.GetMessage(4038)))
					{
						return;
					}
					Thread.Sleep(25000);
					Util.WriteLog(DateTime.Now.ToString() + " Check enter hostos " + (tries + 1) + "/50 ");
					tries++;
					printlog("[SYS]ACTIVE");
				}
				printlog("[SYS]PROCESS_60_" + GlobalData.GetMessage(4019));
				tries = 0;
				while (!isInitServiceStarted)
				{
					// The prompt comes when tries reaches 51, about 21 minutes of 25-second polls.
					if (!IsContinueWait(ref tries, 50, GlobalData.GetMessage(4042), GlobalData.GetMessage(4038)))
					{
						return;
					}
					Thread.Sleep(25000);
					Util.WriteLog(DateTime.Now.ToString() + " Check cps-client " + (tries + 1) + "/50 ");
					tries++;
					printlog("[SYS]ACTIVE");
				}
				printlog("[SYS]PROCESS_70_" + GlobalData.GetMessage(4021));
				Thread.Sleep(2000);
				printlog("[SYS]PROCESS_80_" + GlobalData.GetMessage(4023));
				Util.WriteLog(DateTime.Now.ToString());
				try
				{
					// A fixed four minutes (8 × 30 s) with activity dots before the web service
					// checks.
					for (int i = 0; i < 8; i++)
					{
						Thread.Sleep(30000);
						printlog("[SYS]ACTIVE");
					}
					Util.GetWebUiIP(isIpv6);
					string webUiUrl = Util.GetWebUiUrl(isIpv6);
					string cpsUrl = Util.GetCpsUrl(isIpv6);
					Util.WriteLog("[test webui start]");
					Util.WriteLog(DateTime.Now.ToString());
					Util.WriteLog(webUiUrl);
					Util.WriteLog(cpsUrl);
					tries = 0;
					while (!isWebuiReady || !isCpsReady)
					{
						Thread.Sleep(30000);
						Util.WriteLog(DateTime.Now.ToString() + " Check CPS and  WebUI " + (tries + 1) + "/20 ");
						tries++;
						printlog("[SYS]ACTIVE");
						// Counted after each 30-second sleep, so the prompt comes when tries
						// reaches 51, about 25 minutes. An exception in this block is only logged,
						// and the flow goes on to finish.
						if (!IsContinueWait(ref tries, 50, GlobalData.GetMessage(4043), GlobalData.GetMessage(4030)))
						{
							return;
						}
					}
				}
				catch (Exception ex)
				{
					Util.WriteLog(ex.Message);
				}
				Util.WriteLog("[test webui end]");
				// Stops the listener after its next datagram, since the flag is only checked
				// between receives.
				isLogCollectFinish = true;
				printlog("[SYS]PROCESS_85_" + GlobalData.GetMessage(4049));
				if (needTranshipment)
				{
					isChangeProcess = true;
					printlog("[SYS]TRANSHIPMENT");
					Util.WriteLog("Wait Transhipment");
					Util.WriteLog(DateTime.Now.ToString());
					tries = 0;
					// Polls every 10 s. The prompt comes when tries reaches 121, about 20 minutes.
					while (!isDownloadFinish)
					{
						Thread.Sleep(10000);
						Util.WriteLog(DateTime.Now.ToString() + " Check Transhipment " + (tries + 1) + "/120 ");
						tries++;
						if (!IsContinueWait(ref tries, 120, GlobalData.GetMessage(4047)))
						{
							break;
						}
					}
				}
				markFinish(isIpv6);
			}
			catch (Exception ex)
			{
				printlog(ex.Message);
				printlog("[SYS]ERROR");
			}
		}

		private void update_server_ip_port(string srvIp, int portNum, bool is_ipv6)
		{
			IPAddress parsedIp;
			// The command only runs when srvIp parses as an IP address, so only such text is
			// quoted into the command line.
			if (!IPAddress.TryParse(srvIp, out parsedIp))
			{
				Util.WriteLog("Invalid dhcpsrv ip, update_server_ip_port skipped.");
				return;
			}
			string cmd = "packageinstall update_server_ip_port \"" + srvIp + "\" \"" + portNum + "\"";
			ArrayList cmdList = new ArrayList();
			cmdList.Add("");
			cmdList.Add(Util.GetDrive(Util.GetStartPath()));
			cmdList.Add("cd \"" + Util.GetStartPath() + "\"");
			cmdList.Add("");
			// Run from the start path, with blank lines around the command, through the same
			// Util.Execute helper used by stopDHCP.
			cmdList.Add(cmd);
			cmdList.Add("");
			Util.WriteLog("start cmd: " + cmd);
			Util.WriteLog("Executing of update_server_ip_port. adding dhcpsrv ip=" + srvIp + ", http port=" + portNum + ", is_ipv6=" + is_ipv6);
			Util.Execute(cmdList, "update_server_ip_port", true, null);
			Util.WriteLog("Executed of update_server_ip_port.");
		}

		private void open_network_promiscuous(string srvIp)
		{
			IPAddress parsedIp;
			// Same address check as update_server_ip_port before building the command.
			if (!IPAddress.TryParse(srvIp, out parsedIp))
			{
				Util.WriteLog("Invalid dhcpsrv ip, open_network_promiscuous skipped.");
				return;
			}
			string cmd = "packageinstall open_network_promiscuous \"" + srvIp + "\"";
			ArrayList cmdList = new ArrayList();
			cmdList.Add("");
			cmdList.Add(Util.GetDrive(Util.GetStartPath()));
			cmdList.Add("cd \"" + Util.GetStartPath() + "\"");
			cmdList.Add("");
			cmdList.Add(cmd);
			cmdList.Add("");
			Util.WriteLog("start cmd: " + cmd);
			Util.WriteLog("Executing of open_network_promiscuous. using dhcpsrv ip=" + srvIp);
			Util.Execute(cmdList, "open_network_promiscuous", true, null);
			Util.WriteLog("Executed of open_network_promiscuous.");
		}

		/// <summary>
		/// Runs on the UI thread from the "[SYS]TRANSHIPMENT" marker. It stops the elapsed-time
		/// updates and shows the web UI address in the output and in labelSpendTime.
		/// </summary>
		private void startTranshipment(bool isIpv6)
		{
			skipShowTimer = true;
			labelManualPxeTip.Text = GlobalData.GetMessage(4044);
			labelManualPxeTip.Visible = true;
			add_to_output(GlobalData.GetMessage(4007) + " " + Util.GetWebUiUrl(isIpv6) + " " + GlobalData.GetMessage(4046));
			labelSpendTime.Text = GlobalData.GetMessage(4007) + " " + Util.GetWebUiUrl(isIpv6) + " " + GlobalData.GetMessage(4008);
		}

		/// <summary>
		/// Binds UDP 514 on the IPv4 or IPv6 any-address and decodes each datagram as ASCII. The
		/// first datagram moves the bar to 25%. Only the first matching substring branch applies to
		/// a given datagram, and every message is logged. Receive errors are swallowed and the loop
		/// goes on until isLogCollectFinish is set.
		/// </summary>
		private void createSysLogThread(object isIpv6)
		{
			try
			{
				IPAddress address = IPAddress.Any;
				AddressFamily addressFamily = AddressFamily.InterNetwork;
				if ((bool)isIpv6)
				{
					address = IPAddress.IPv6Any;
					addressFamily = AddressFamily.InterNetworkV6;
				}
				IPEndPoint localEP = new IPEndPoint(address, 514);
				MySocket.logsock = new Socket(addressFamily, SocketType.Dgram, ProtocolType.Udp);
				MySocket.logsock.Bind(localEP);
				Util.WriteLog("[Euler log start]");
				// ReceiveFrom overwrites this with each sender's endpoint.
				EndPoint remoteEP = new IPEndPoint(address, 0);
				bool anyReceived = false;
				while (!isLogCollectFinish)
				{
					try
					{
						byte[] buffer = new byte[10240];
						int bytesRead = MySocket.logsock.ReceiveFrom(buffer, ref remoteEP);
						string message = Encoding.ASCII.GetString(buffer, 0, bytesRead);
						if (!anyReceived)
						{
							printlog("[SYS]PROCESS_25_" + GlobalData.GetMessage(4018));
							anyReceived = true;
						}
						if (message.IndexOf("Change stage to COPY_PKG") != -1)
						{
							printlog("[SYS]PROCESS_30_" + GlobalData.GetMessage(4031));
						}
						else if (message.IndexOf("Change stage to OS_INSTALL") != -1)
						{
							printlog("[SYS]PROCESS_40_" + GlobalData.GetMessage(4032));
						}
						else if (message.IndexOf("Change stage to FINISH") != -1)
						{
							printlog("[SYS]PROCESS_50_" + GlobalData.GetMessage(4033));
						}
						else if (message.IndexOf("system reboot") != -1 || message.IndexOf("Pxe state script exit") != -1)
						{
							printlog("[SYS]PROCESS_55_" + GlobalData.GetMessage(4034));
							Util.WriteLog("[Euler log end]");
						}
						else if (message.IndexOf("deploy osconfig begin") != -1)
						{
							Util.WriteLog("[Host os log start]");
							isEnterHostos = true;
						}
						else if (message.IndexOf("init services start ok") != -1)
						{
							if (!isEnterHostos)
							{
								isEnterHostos = true;
							}
							isInitServiceStarted = true;
						}
						else if (message.IndexOf("check cps service ok") != -1)
						{
							if (!isEnterHostos)
							{
								isEnterHostos = true;
							}
							if (!isInitServiceStarted)
							{
								isInitServiceStarted = true;
							}
							isCpsReady = true;
						}
						else if (message.IndexOf("check webUI service ok") != -1 || message.IndexOf("swift service is not ready") != -1)
						{
							if (!isEnterHostos)
							{
								isEnterHostos = true;
							}
							if (!isInitServiceStarted)
							{
								isInitServiceStarted = true;
							}
							if (!isCpsReady)
							{
								isCpsReady = true;
							}
							isWebuiReady = true;
							// The web UI message is the last stage, so the listener ends itself
							// here.
							isLogCollectFinish = true;
						}
						Util.WriteLog(message);
					}
					catch (Exception)
					{
					}
				}
				Util.WriteLog("[Host os log end]");
				MySocket.logsock.Close();
			}
			catch (Exception ex)
			{
				Util.WriteLog(ex.Message);
			}
		}

		private void createDownloadThread()
		{
			try
			{
				Util.WriteLog("[transhipment thread in]");
				IPEndPoint localEP = new IPEndPoint(IPAddress.Any, 8895);
				MySocket.downloadsock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
				MySocket.downloadsock.Bind(localEP);
				EndPoint remoteEP = new IPEndPoint(IPAddress.Any, 0);
				Util.WriteLog("[transhipment thread start]");
				while (!isDownloadFinish)
				{
					try
					{
						byte[] buffer = new byte[10240];
						int bytesRead = MySocket.downloadsock.ReceiveFrom(buffer, ref remoteEP);
						string message = Encoding.ASCII.GetString(buffer, 0, bytesRead);
						string[] fields = message.Split('\t');
						if (fields.Length == 2)
						{
							int barValue = Convert.ToInt32(Convert.ToInt32(fields[0]) * 0.15 + 85.0);
							string fileName = fields[1];
							// A repeated or blank file name is not printed, but the bar value is
							// still checked against 100.
							if (lastDownloadFile != fileName && fileName.Trim() != "")
							{
								if (isChangeProcess)
								{
									// '_' is swapped for a tab because timer1_Tick splits markers
									// on '_'; it swaps the tabs back before display.
									printlog("[SYS]PROCESS_" + barValue + "_" + GlobalData.GetMessage(4048) + fileName.Replace("_", "\t"));
								}
								else
								{
									printlog(GlobalData.GetMessage(4048) + fileName);
								}
								lastDownloadFile = fileName;
								Util.WriteLog("Transhipment " + fileName);
							}
							if (barValue == 100)
							{
								isDownloadFinish = true;
							}
						}
					}
					catch (Exception)
					{
					}
				}
				Util.WriteLog("[transhipment thread end]");
				MySocket.downloadsock.Close();
			}
			catch (Exception ex)
			{
				Util.WriteLog(ex.Message);
			}
		}

		/// <summary>
		/// The isFinish guard makes it run once. The web UI address is printed only without
		/// transhipment, because startTranshipment already showed it. It then prints the total
		/// time, queues INSTALL_OK and stops the servers.
		/// </summary>
		private void markFinish(bool isIpv6)
		{
			if (!isFinish)
			{
				isFinish = true;
				string webUiUrl = Util.GetWebUiUrl(isIpv6);
				if (!needTranshipment)
				{
					printlog(GlobalData.GetMessage(4007) + " " + webUiUrl + " " + GlobalData.GetMessage(4008) + "  ");
				}
				printlog("[SYS]PROCESS_100_" + GlobalData.GetMessage(4024));
				printlog("[SYS]PROCESS_100_" + GlobalData.GetMessage(5013) + " " + getDateString(spendTime));
				printlog("[SYS]INSTALL_OK");
				Util.WriteLog("INSTALL FINISH");
				stopDHCP();
			}
		}

		/// <summary>
		/// Runs on the UI thread and handles queued items in order under logLock, including the
		/// callbacks. Worker printlog calls wait until the tick ends.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			bool isIpv6 = false;
			lock (logLock)
			{
				foreach (string item in logList)
				{
					if (item.StartsWith("[SYS]"))
					{
						isIpv6 = false;
						if (GlobalData.ip_type_from_config == "ipv6")
						{
							isIpv6 = true;
						}
						if (item.StartsWith("[SYS]PROCESS"))
						{
							// "[SYS]PROCESS_85_text" splits into fields[1] "85" and fields[2]
							// "text". Text after a further '_' is dropped, and parse errors are
							// ignored.
							string[] fields = item.Split('_');
							try
							{
								progressBar1.Value = Convert.ToInt32(fields[1]);
								add_to_output(fields[2].Replace("\t", "_"));
							}
							catch (Exception)
							{
							}
						}
						else if (item == "[SYS]ERROR")
						{
							nextFailCallback(isIpv6);
						}
						else if (item == "[SYS]TRANSHIPMENT")
						{
							startTranshipment(isIpv6);
						}
						else if (item == "[SYS]INSTALL_OK")
						{
							nextSuccessCallback(isIpv6);
						}
						else if (item == "[SYS]ACTIVE")
						{
							outputBox.Text += ".";
							outputBox.SelectionStart = outputBox.Text.Length;
							outputBox.ScrollToCaret();
						}
						else if (item == "[SYS]SHOWPXETIP")
						{
							labelManualPxeTip.Text = GlobalData.GetMessage(5012);
							labelManualPxeTip.Visible = true;
						}
						else if (item == "[SYS]HIDEPXETIP")
						{
							labelManualPxeTip.Text = "";
							labelManualPxeTip.Visible = false;
						}
					}
					else
					{
						add_to_output(item);
					}
				}
				logList.Clear();
			}
		}

		/// <summary>
		/// Callable from any thread. Only the queue is locked, and markers never replace lastLog.
		/// </summary>
		private void printlog(string log)
		{
			lock (logLock)
			{
				logList.Add(log);
			}
			if (!log.StartsWith("[SYS]"))
			{
				lastLog = log;
			}
		}

		private void add_to_output(string log)
		{
			currentlog = outputBox.Text;
			// Entries are separated by a blank line and trimmed.
			currentlog = (currentlog == "") ? log.Trim() : currentlog + "\r\n\r\n" + log.Trim();
			outputBox.Text = currentlog;
			outputBox.Visible = true;
			outputBox.SelectionStart = outputBox.Text.Length;
			outputBox.ScrollToCaret();
			// Each separator adds two '\n'. Seven one-line entries give 12 '\n' and 13 parts, so
			// scrollbars appear from the seventh.
			if (outputBox.Text.Split('\n').Length > 11)
			{
				outputBox.ScrollBars = ScrollBars.Both;
			}
		}

		public string GetCurrentLog()
		{
			// The text last written to outputBox by add_to_output.
			return currentlog;
		}

		private void WaitFinish_Click(object sender, EventArgs e)
		{
			textBox1.Focus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// timer1 is enabled here, so queue draining starts when the control is built, before
		/// DoAsyncAction.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.outputBox = new System.Windows.Forms.TextBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.installResult = new InstallFSP.InstallResult();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.labelManualPxeTip = new System.Windows.Forms.Label();
			this.labelSpendTime = new System.Windows.Forms.Label();
			base.SuspendLayout();
			this.timer1.Enabled = true;
			this.timer1.Interval = 300;
			this.timer1.Tick += new System.EventHandler(timer1_Tick);
			this.outputBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.outputBox.BackColor = System.Drawing.Color.White;
			this.outputBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.outputBox.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.outputBox.Location = new System.Drawing.Point(20, 149);
			this.outputBox.Multiline = true;
			this.outputBox.Name = "outputBox";
			this.outputBox.ReadOnly = true;
			this.outputBox.Size = new System.Drawing.Size(675, 149);
			this.outputBox.TabIndex = 25;
			this.outputBox.Visible = false;
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.progressBar1.BackColor = System.Drawing.Color.White;
			this.progressBar1.Location = new System.Drawing.Point(11, 109);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(684, 21);
			this.progressBar1.Step = 1;
			this.progressBar1.TabIndex = 6;
			this.installResult.BackColor = System.Drawing.Color.White;
			this.installResult.Location = new System.Drawing.Point(11, 32);
			this.installResult.Name = "installResult";
			this.installResult.Size = new System.Drawing.Size(689, 99);
			this.installResult.TabIndex = 28;
			this.installResult.Visible = false;
			this.textBox1.Location = new System.Drawing.Point(-6, -46);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(1, 21);
			this.textBox1.TabIndex = 32;
			this.labelManualPxeTip.AutoSize = true;
			this.labelManualPxeTip.Font = new System.Drawing.Font("SimSun", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
			this.labelManualPxeTip.Location = new System.Drawing.Point(18, 67);
			this.labelManualPxeTip.Name = "labelManualPxeTip";
			this.labelManualPxeTip.Size = new System.Drawing.Size(0, 12);
			this.labelManualPxeTip.TabIndex = 35;
			this.labelSpendTime.AutoSize = true;
			this.labelSpendTime.Location = new System.Drawing.Point(17, 89);
			this.labelSpendTime.Name = "labelSpendTime";
			this.labelSpendTime.Size = new System.Drawing.Size(0, 12);
			this.labelSpendTime.TabIndex = 36;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.BackColor = System.Drawing.Color.White;
			base.Controls.Add(this.labelSpendTime);
			base.Controls.Add(this.labelManualPxeTip);
			base.Controls.Add(this.installResult);
			base.Controls.Add(this.textBox1);
			base.Controls.Add(this.outputBox);
			base.Controls.Add(this.progressBar1);
			base.Name = "WaitFinish";
			base.Size = new System.Drawing.Size(737, 305);
			base.Click += new System.EventHandler(WaitFinish_Click);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
