/*
 * A settings page (a SettingControl) where the user picks the network adapter that will serve
 * DHCP, the solution scene, the cascading install type, IPv6 and soft RAID; the choices are stored
 * in the "config" section of sys_config. EffectConfigData reads the stored values into the
 * controls through setProductForm and reloads the adapter list. CollectConfigData writes the
 * controls back. The fields selectIFAdapterName, selectDhcpIP and clientIP are shared by the
 * selection handler, the validation in DoAsyncAction and the global mirror, while
 * GlobalData.ip_type_from_config carries the IPv6 choice. DoAsyncAction validates the choices,
 * runs "packageinstall config", optionally edits cps-config.ini for SAN boot, then publishes the
 * fields to GlobalData.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FlatCtrl;
using System.IO;

namespace InstallFSP
{
    /// <summary>
    /// The page's behaviour comes from its overrides of SettingControl: SetLableLanguage,
    /// EffectConfigData, ShowControl, CollectConfigData, GetErrorMsg and DoAsyncAction.
    /// </summary>
    public class PackageConfig : SettingControl
    {
        /// <summary>
        /// Holds the product choices as the strings written to sys_config. The defaults are "ipv4"
        /// and "false".
        /// </summary>
        public class CProductForm
        {
           /// <summary>
           /// getProductForm sets this to "cascading" or "openstack". When filled from sys_config
           /// in EffectConfigData, it holds whatever product_type string was stored, possibly
           /// empty.
           /// </summary>
           public string install_type;
           /// <summary>
           /// getProductForm sets this to "private" or "NFVI". It stays null when neither radio
           /// button is checked.
           /// </summary>
           public string solution_scenes;
           public string ip_type = "ipv4";
           public string is_use_soft_raid = "false";
        }

        private IContainer components;
        private Label labDhcpInfo;
        /// <summary>
        /// A drop-down list of adapter strings from Util.GetIFAdapterInfo. SelectedIndex -1 means
        /// no adapter is chosen, which is what GetErrorMsg blocks on.
        /// </summary>
        private ComboBox cbxLocationIP;
        private Label labHelp1;
        private CheckBox useStartFromSan;
        private Label SolutionScene;
        private RadioButton PrivateCloud;
        private RadioButton NFVI;
        private GroupBox groupBox1;
        private Label label_note;
        private CheckBox isIpv6;
        /// <summary>
        /// When checked, install_type becomes "cascading". The box is cleared and disabled whenever
        /// NFVI is the scene.
        /// </summary>
        private CheckBox is_type_one;
        private CheckBox isSoftRaid;

        public PackageConfig()
        {
            InitializeComponent();
        }

        //用户可选网卡，包括掩码
        String selectDhcpIP = "";
        /// <summary>
        /// clientIP and selectDhcpIP (above) are recomputed by cbxLocationIP_SelectedIndexChanged
        /// for the current item. An empty clientIP makes that handler show a warning.
        /// </summary>
        String clientIP = "";
        /// <summary>
        /// Set from the selected item's name or restored from dhcp_nic. reloadIFList uses it to
        /// reselect the item and clears it when no item matches.
        /// </summary>
        String selectIFAdapterName = "";

        /// <summary>
        /// Fills the adapter list when the control loads, using the IPv6 box's state at that
        /// moment.
        /// </summary>
        private void PackageConfig_Load(object sender, EventArgs e)
        {
            reloadIFList();
        }

        /// <summary>
        /// Each caption comes from GlobalData.GetMessage by number. ShowControl may later replace
        /// the useStartFromSan text.
        /// </summary>
        public override void SetLableLanguage(bool useEnglish)
        {
            labDhcpInfo.Text = GlobalData.GetMessage(2002);
            SolutionScene.Text = GlobalData.GetMessage(2055);
            PrivateCloud.Text = GlobalData.GetMessage(2057);
            NFVI.Text = GlobalData.GetMessage(2058);
            label_note.Text = GlobalData.GetMessage(2060);
            useStartFromSan.Text = GlobalData.GetMessage(2053);
            isIpv6.Text = GlobalData.GetMessage(2064);
            is_type_one.Text = GlobalData.GetMessage(2069);
            isSoftRaid.Text = GlobalData.GetMessage(2070);
        }

        /// <summary>
        /// Writes the page's choices into the "config" section of sys_config and mirrors the
        /// adapter and addresses into the globals.
        /// </summary>
        public override void CollectConfigData()
        {
            //新增，修改sys_config.xml的值
            string section = "config";

            // With no adapter selected, dhcp_nic keeps its stored value.
            if (this.cbxLocationIP.SelectedIndex != -1)
            {
                string val = (string)this.cbxLocationIP.Items[this.cbxLocationIP.SelectedIndex];
                selectIFAdapterName = Util.GetIFAdapterName(val);
                // The stored value is the parsed adapter name, not the full display string.
                Util.SetSysConfigData(section, "dhcp_nic", selectIFAdapterName);
            }

            //internalbase_net
            //使用原有值
            if (GlobalData.internalbaseNet != "")
            {
                // A nonempty global wins. EffectConfigData fills it from sys_config, so in that
                // case the same value is rewritten.
                Util.SetSysConfigData(section, "internalbase_net", GlobalData.internalbaseNet);
            }
            else //默认值
            { 
                // If the global is empty, fall back to sys_config's own value and cache it in the
                // global. If both are empty, internalbase_net is not written at all.
                string internalbaseNet = Util.GetValue((ArrayList)GlobalData.sysConfigData["config"], "internalbase_net", "");
                if (internalbaseNet != "")
                {
                    GlobalData.internalbaseNet = internalbaseNet;
                    Util.SetSysConfigData(section, "internalbase_net", GlobalData.internalbaseNet);
                }
            }

            CProductForm product_form = getProductForm();
            string install_type = product_form.install_type;
            string solution_scenes = product_form.solution_scenes;
            string ip_type = product_form.ip_type;
            string is_use_soft_raid = product_form.is_use_soft_raid;
            // sys_config key names differ from the field names: install_type goes to product_type,
            // and is_use_soft_raid goes to try_soft_raid below.
            Util.SetSysConfigData(section, "product_type", install_type);
            Util.SetSysConfigData(section, "solution_scenes", solution_scenes);

            // An empty ip_type keeps the value already stored in sys_config instead of writing an
            // empty one.
            if (ip_type == "")
            {
                ip_type = Util.GetValue((ArrayList)GlobalData.sysConfigData["config"], "ip_type", "");
            }

            Util.SetSysConfigData(section, "ip_type", ip_type);
            // getProductForm always produces "true" or "false" here, whether or not the box is
            // enabled.
            Util.SetSysConfigData(section, "try_soft_raid", is_use_soft_raid);

            //变量
            GlobalData.dhcpIP = selectDhcpIP;
            // These are the values last computed by the selection handler. DoAsyncAction copies
            // the same three again.
            GlobalData.dhclientIP = clientIP;
            GlobalData.iFAdapterName = selectIFAdapterName;
        }


        /// <summary>
        /// Builds a fresh form from the current control states. Only ip_type is read from a global.
        /// </summary>
        public CProductForm getProductForm()
        {
            CProductForm ret = new CProductForm();
            if (PrivateCloud.Checked)
            {
                ret.solution_scenes = "private";
            }
            else if (NFVI.Checked)
            {
                ret.solution_scenes = "NFVI";
            }

            if (is_type_one.Checked)
            {
                ret.install_type = "cascading";
            }
            else
            {
                ret.install_type = "openstack";
            }

            if (isSoftRaid.Checked)
            {
                ret.is_use_soft_raid = "true";
            }
            else
            {
                ret.is_use_soft_raid = "false";
            }

            // ip_type comes from the global rather than the checkbox. EffectConfigData and
            // isIpv6_CheckedChanged keep that global in step with the switch.
            ret.ip_type = GlobalData.ip_type_from_config;

            return ret;
        }

        /// <summary>
        /// Runs "packageinstall config" as a command script: a blank line, a switch to the start
        /// path's drive, a cd into the start path, then the command. Util.Execute receives the name
        /// "packageinstall_config". The result is only logged, and DoAsyncAction continues whatever
        /// it is.
        /// </summary>
        private void packageinstall_config()
        {
            string config_cmd = "packageinstall config";
            ArrayList cmdLines = new ArrayList();
            cmdLines.Add("");
            // Switch to the drive of the start path first, because cd alone does not change the
            // current drive.
            cmdLines.Add(Util.GetDrive(Util.GetStartPath()));
            // The quotes keep a start path containing spaces intact as one argument.
            cmdLines.Add("cd \"" + Util.GetStartPath() + "\"");
            cmdLines.Add("");
            cmdLines.Add(config_cmd);
            cmdLines.Add("");

            Util.WriteLog("packageinstall config cmd: " + config_cmd);
            string result = Util.Execute(cmdLines, "packageinstall_config", true, null);
            Util.WriteLog("end packageinstall config, result:" + result);
        }

        /// <summary>
        /// Compares only install type and scene; ip_type and soft RAID are not considered.
        /// </summary>
        private bool is_product_form_changed(CProductForm old_productform, CProductForm new_productform)
        {
            if (old_productform.install_type != new_productform.install_type)
            {
                return true;
            }

            // For example, openstack/private against openstack/NFVI returns true, while two forms
            // differing only in ip_type return false.
            if (old_productform.solution_scenes != new_productform.solution_scenes)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pushes a form into the controls. Changing a Checked property raises that control's
        /// CheckedChanged handler, so the handlers below run as side effects of this method.
        /// </summary>
        private void setProductForm(CProductForm product_form)
        {
            string install_type = product_form.install_type;
            string solution_scenes = product_form.solution_scenes;
            string ip_type = product_form.ip_type;
            string is_use_soft_raid = product_form.is_use_soft_raid;

            Util.WriteLog("in setProductForm solution_scenes: " + product_form.solution_scenes);
            Util.WriteLog("in setProductForm install_type: " + product_form.install_type);
            Util.WriteLog("in setProductForm ip_type: " + product_form.ip_type);
            Util.WriteLog("in setProductForm try_soft_raid: " + product_form.is_use_soft_raid);

            // Any value other than "cascading", including "openstack" or empty, leaves the box
            // unchecked.
            if ("cascading" == install_type)
            {
                this.is_type_one.Checked = true;
                Util.WriteLog("in setProductForm this.is_type_one.Checked: " + this.is_type_one.Checked);
            }
            else
            {
                this.is_type_one.Checked = false;
                Util.WriteLog("in setProductForm this.is_type_one.Checked: " + this.is_type_one.Checked);
            }

            // Any scene other than "private", including an empty one from an older sys_config,
            // selects NFVI. NFVI always clears and disables the cascading option.
            if ("private" == solution_scenes)
            {
                // Checking PrivateCloud also raises PrivateCloud_CheckedChanged, which enables the
                // cascading box as well.
                this.PrivateCloud.Checked = true;
                this.NFVI.Checked = false;

                this.is_type_one.Enabled = true;

                Util.WriteLog("in setProductForm this.PrivateCloud.Checked: " + this.PrivateCloud.Checked);
            }
            else
            {
                this.NFVI.Checked = true;
                this.PrivateCloud.Checked = false;

                // Disabling and clearing here matches NFVI_CheckedChanged, so the result holds
                // even when NFVI was already checked and no event fires.
                this.is_type_one.Enabled = false;
                this.is_type_one.Checked = false;

                Util.WriteLog("in setProductForm this.NFVI.Checked: " + this.NFVI.Checked);
            }

            // Enabled is set true in both branches, so the lock below always starts from an
            // enabled box.
            if (ip_type == "ipv6")
            {
                isIpv6.Enabled = true;
                // If the box was unchecked before, this raises isIpv6_CheckedChanged, which
                // reloads the list for IPv6 and clears the adapter selection. EffectConfigData
                // reloads the list again afterwards.
                isIpv6.Checked = true;

                Util.WriteLog("in setProductForm this.isIpv6.Checked: " + isIpv6.Checked);
            }
            else
            {
                isIpv6.Enabled = true;
                isIpv6.Checked = false;
                Util.WriteLog("in setProductForm this.isIpv6.Checked: " + isIpv6.Checked);
            }

            // Once internalbase_net is set, the address family is fixed by that network, so the
            // IPv6 switch is locked in whatever state it was just given.
            if (isIpv6.Enabled)
            {
                //关闭ipv6
                if (GlobalData.internalbaseNet != "")
                {
                    isIpv6.Enabled = false;
                }
            }

            // Soft RAID is offered only on aarch64. On any other platform it is cleared whatever
            // the stored value says.
            if (GlobalData.os_platform == "aarch64")
            {
                // For example, on aarch64 a stored "TRUE" has already been lowered to "true" by
                // EffectConfigData, so the box is checked.
                isSoftRaid.Enabled = true;
                if (is_use_soft_raid == "true")
                {
                    isSoftRaid.Checked = true;
                }
                else
                {
                    isSoftRaid.Checked = false;
                }
            }
            else
            {
                isSoftRaid.Enabled = false;
                isSoftRaid.Checked = false;
            }
        }

        /// <summary>
        /// Loads the stored choices into the controls, then restores the saved adapter.
        /// </summary>
        public override void EffectConfigData()
        {
            // dhcp_nic is read twice: once into a local used to restore the selection, and once
            // straight into GlobalData.iFAdapterName.
            ArrayList sysConfigData = (ArrayList)GlobalData.sysConfigData["config"];
            string dhcpIP = Util.GetValue(sysConfigData, "dhcp_nic", "");
            string install_type = Util.GetValue(sysConfigData, "product_type", "");
            string solution_scenes = Util.GetValue(sysConfigData, "solution_scenes", "");
            GlobalData.internalbaseNet = Util.GetValue(sysConfigData, "internalbase_net", "");
            GlobalData.iFAdapterName = Util.GetValue(sysConfigData, "dhcp_nic", "");

            // Lowercasing lets "IPv6" or "IPV4" compare equal to the lowercase literals used below
            // and in setProductForm.
            string ip_type = Util.GetValue(sysConfigData, "ip_type", "").ToLower();
            string try_soft_raid = Util.GetValue(sysConfigData, "try_soft_raid", "").ToLower();
            // A colon in internalbase_net marks an IPv6 network, so it overrides whatever ip_type
            // was stored. An empty ip_type falls back to IPv4.
            if (GlobalData.internalbaseNet.Contains(":"))
            {
                // For example, internalbase_net "fd00::/64" contains ':' and forces ipv6 even if
                // ip_type said ipv4. A dotted IPv4 network never does.
                ip_type = "ipv6";
            }
            else if (ip_type == "")
            {
                ip_type = "ipv4";
            }
            // This global is what getProductForm later reports as ip_type, until the IPv6 box is
            // toggled.
            GlobalData.ip_type_from_config = ip_type;

            //兼容，老版本没有新增try_soft_raid，默认为false
            if (try_soft_raid == "")
            {
                try_soft_raid = "false";
            }

            CProductForm product_form = new CProductForm();
            product_form.install_type = install_type;
            product_form.solution_scenes = solution_scenes;
            // This uses the resolved value, not the raw stored ip_type, so the box follows the
            // internalbase_net rule.
            product_form.ip_type = GlobalData.ip_type_from_config;
            product_form.is_use_soft_raid = try_soft_raid;

            //设置产品形态，兼容旧版sys_config
            setProductForm(product_form);

            // An empty dhcp_nic keeps whatever adapter name the page already remembered.
            if (dhcpIP != "")
            {
                selectIFAdapterName = dhcpIP;
            }

            // Rebuilds the list for the IPv6 state that setProductForm just set, and reselects the
            // restored name if it is still present.
            reloadIFList();
            // This only logs. GetErrorMsg blocks the page later if nothing is selected.
            if (selectIFAdapterName == "" || this.cbxLocationIP.SelectedIndex == -1)
            {
                Util.WriteLog("nic is not correct");
            }

            //刷新显示,1.show help; 2.wrong message
            cbxLocationIP_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Rebuilds the adapter list for the current address family and reselects the remembered
        /// adapter by name.
        /// </summary>
        public void reloadIFList()
        {
            // The list holds IPv4 or IPv6 entries depending on the switch, so it must be reloaded
            // whenever the switch changes.
            ArrayList ifAdapters = Util.GetIFAdapterInfo(isIpv6.Checked);
            // Clearing the items also resets SelectedIndex to -1, so the selection must be
            // restored below.
            this.cbxLocationIP.Items.Clear();

            foreach (string info in ifAdapters)
            {
                this.cbxLocationIP.Items.Add(info);
            }

            //设置用户已选网卡
            if (selectIFAdapterName != "")
            {
                bool found = false;
                for (int i = 0; i < this.cbxLocationIP.Items.Count; i++)
                {
                    string item = (string)this.cbxLocationIP.Items[i];
                    // Items look like "name(...)" or a bare name, so match either the exact name
                    // or the name followed by "(". A saved name that no longer appears is cleared,
                    // leaving nothing selected.
                    if (item.StartsWith(selectIFAdapterName + "(") || item == selectIFAdapterName)
                    {
                        // Because the index moves from -1, this raises
                        // cbxLocationIP_SelectedIndexChanged, which recomputes the addresses and
                        // may show a warning box.
                        this.cbxLocationIP.SelectedIndex = i;
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    selectIFAdapterName = "";
                }
            }
        }

        /// <summary>
        /// Also called directly with null arguments from EffectConfigData and ShowControl to
        /// refresh the addresses and help text. With nothing selected it changes nothing.
        /// </summary>
        private void cbxLocationIP_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cbxLocationIP.SelectedIndex != -1)
            {
                string val = (string)this.cbxLocationIP.Items[this.cbxLocationIP.SelectedIndex];
                selectIFAdapterName = Util.GetIFAdapterName(val);

                // When the adapter has no DHCP address, a new one is proposed and shown in the
                // help label.
                string ifDhcp = Util.GetDhcpFromIF(val, isIpv6.Checked);
                // An address already on the adapter is used as is, and the help label is emptied.
                if (ifDhcp != "")
                {
                    selectDhcpIP = ifDhcp;
                    labHelp1.Text = "";
                }
                else
                {
                    // Without one, a new address from Util.GetNewIP for the current family is
                    // proposed and appended to message 2034 in the help label.
                    selectDhcpIP = Util.GetNewIP(isIpv6.Checked);
                    labHelp1.Text = GlobalData.GetMessage(2034) + selectDhcpIP;
                }

                // clientIP is computed independently of selectDhcpIP. Both use the family chosen
                // by the IPv6 box.
                clientIP = Util.GetDhclientFromIF(val, isIpv6.Checked);
                // A missing client address only warns. The selection and selectDhcpIP stay as they
                // are.
                if (clientIP == "")
                {
                    if (isIpv6.Checked)
                    {
                        FlatBox.Show(GlobalData.GetMessage(2065), GlobalData.GetMessage(2047));
                    }
                    else
                    {
                        FlatBox.Show(GlobalData.GetMessage(2061), GlobalData.GetMessage(2047));
                    }
                }

                // The label is made visible even when its text was just emptied.
                labHelp1.Visible = true;
            }
        }

        /// <summary>
        /// Refreshes the page each time it is shown: the adapter list, the help text and the SAN
        /// boot option.
        /// </summary>
        public override void ShowControl()
        {
            //刷新显示，1.reloadIFList; 2.show help; 3.wrong message, 4.pop up error message
            if (selectIFAdapterName != "")
            {
                // The list is reloaded only when an adapter name is remembered. Otherwise the
                // existing items are left alone.
                this.reloadIFList();
            }

            if (this.cbxLocationIP.SelectedIndex != -1)
            {
                // Recomputes the addresses for the current item. This can show the
                // missing-client-address warning again on each showing.
                cbxLocationIP_SelectedIndexChanged(null, null);
            }
            else
            {
                // With no selection there is no proposed address to show.
                labHelp1.Text = "";
            }

            // SAN boot is offered only when this template file is present. Without it the label
            // switches to message 2054 and the box is disabled.
            string sandsoftwarePath = Util.GetStartPath() + "\\softwares";
            string ultrapathPath = sandsoftwarePath + "\\\\fileindex_cfglist.tpl";
            bool hasUltrapath = Util.hasUltrapPath(ultrapathPath);
            if (!hasUltrapath)
            {
                useStartFromSan.Text = GlobalData.GetMessage(2054);
            }
            // When the file is present, the box keeps the caption SetLableLanguage gave it and is
            // enabled.
            useStartFromSan.Enabled = hasUltrapath;
        }

        /// <summary>
        /// Runs the checks in order: the adapter is selected, the address and mask are valid, and
        /// other adapters are scanned for DHCP. It then runs the config command, does the optional
        /// SAN edit and publishes the globals. Each abort calls callAsyncFail and returns before
        /// the command runs.
        /// </summary>
        public override void DoAsyncAction(Callback successFunc, Callback failFunc)
        {
            // The base call comes first, before any check.
            base.DoAsyncAction(successFunc, failFunc);
            string errorMsg = GetErrorMsg();
            // A missing adapter selection stops the page before any address is checked.
            if (errorMsg != "")
            {
                FlatBox.Show(errorMsg, GlobalData.GetMessage(2008));
                callAsyncFail();
                return;
            }

            //test IP
            bool correctIP = Util.isCorrectWebIP(selectDhcpIP, isIpv6.Checked);
            // The address checked is the one the selection handler chose or proposed, not the
            // suggestion built below.
            bool correctMask = true;
            // The mask is checked only for IPv4. For IPv6 correctMask stays true.
            if (!isIpv6.Checked)
            {
                // The IPv4 mask check uses both the adapter name and the proposed address.
                correctMask = Util.isCorrectWebMask(selectIFAdapterName, selectDhcpIP);
            }
            if (!correctIP || !correctMask)
            {
                // Offers a suggested address in the message. The user may still go on without it.
                string suggestedIP = Util.GetCorrectIP(isIpv6.Checked);
                string ipErrMsg = string.Format(GlobalData.GetMessage(2048), suggestedIP);
                if (!correctIP && !correctMask)
                {
                    // When both checks fail, the suggested-address text and message 2049 are
                    // joined by a newline inside message 2046.
                    errorMsg = string.Format(GlobalData.GetMessage(2046), (ipErrMsg + "\n" + GlobalData.GetMessage(2049)));
                }
                else if (!correctIP)
                {
                    errorMsg = string.Format(GlobalData.GetMessage(2046), ipErrMsg);
                }
                else
                {
                    errorMsg = string.Format(GlobalData.GetMessage(2046), GlobalData.GetMessage(2049));
                }
                // The dialog's result is compared only with Cancel.
                DialogResult result = FlatBox.ShowYesNoBox(errorMsg, GlobalData.GetMessage(2047));
                // Only Cancel aborts. Any other answer carries on with the address as it stands.
                if (result == DialogResult.Cancel)
                {
                    callAsyncFail();
                    return;
                }
            }

            // When Util.isForceSkip returns true, the scan of the other adapters is skipped
            // entirely.
            if (!Util.isForceSkip())
            {
                // Reports only the first other adapter that already has a DHCP address, then
                // stops. The warning does not block the install.
                for (int i = 0; i < this.cbxLocationIP.Items.Count; i++)
                {
                    // The selected adapter is skipped, since its own address is expected.
                    if (i != this.cbxLocationIP.SelectedIndex)
                    {
                        string val = (string)this.cbxLocationIP.Items[i];
                        string ifDhcp = Util.GetDhcpFromIF(val, isIpv6.Checked);

                        //标记msg
                        if (ifDhcp != "")
                        {
                            // This trims the item at its last "(" so only the name remains; for
                            // example, "eth1(...)" becomes "eth1". An item with no "(" is used
                            // whole.
                            int j = val.LastIndexOf("(");
                            if (j != -1)
                            {
                                val = val.Substring(0, j);
                            }

                            // The reserved range text for the current family becomes the second
                            // placeholder of message 2052.
                            string reservedIpMask = Util.GetReservedIpMask(isIpv6.Checked);
                            errorMsg = string.Format(GlobalData.GetMessage(2052), val, reservedIpMask);

                            string lineErrorMsg = "";
                            // Breaks the message into 20-character slices separated by a blank
                            // line. For example, a 45-character message becomes 20 + 20 + 5. One
                            // of exactly 40 characters ends with a trailing "\n\n" and an empty
                            // last slice.
                            while (errorMsg.Length >= 20)
                            {
                                string slicedString = errorMsg.Substring(0, 20);
                                lineErrorMsg = lineErrorMsg + slicedString;
                                lineErrorMsg = lineErrorMsg + "\n\n";

                                errorMsg = errorMsg.Substring(20);
                            }
                            lineErrorMsg = lineErrorMsg + errorMsg;
                            FlatBox.Show(lineErrorMsg, GlobalData.GetMessage(2047));
                            // After one adapter is reported, the loop ends.
                            break;
                        }
                    }
                }
            }
            //step 1: 
            packageinstall_config();

            // The SAN edit happens after the config command has run.
            if (this.useStartFromSan.Checked)
            {
                this.DoAgentAction();
            }

            //step2：copy config from interface
            GlobalData.dhcpIP = selectDhcpIP;
            // These globals mirror the page fields as last computed for the selected adapter.
            GlobalData.dhclientIP = clientIP;
            GlobalData.iFAdapterName = selectIFAdapterName;

            // This point is reached even if DoAgentAction caught an error, because that method
            // handles its own exceptions.
            callAsyncSuccess();
        }

        /// <summary>
        /// Rewrites cps-config.ini under the install path line by line into a .tmp2 copy. It then
        /// backs up the original and replaces it with the copy. Any exception is logged and shown
        /// in a box, not rethrown.
        /// </summary>
        private void DoAgentAction()
        {
            try
            {
                string tmpLine;
                StreamReader sr;
                StreamWriter sw;

                string orgName = Util.GetInstallPath() + "\\softwares\\sysconf\\cps-config.ini";
                string tmpName = orgName + ".tmp2";

                sr = new StreamReader(orgName);
                sw = new StreamWriter(tmpName, false);
                // Lines without a matched key are copied unchanged. Once a line is replaced, later
                // keys no longer match it, so the first key in this order wins when a line
                // mentions several.
                while ((tmpLine = sr.ReadLine()) != null)
                {
                    // Matches the key anywhere in the line, so any line that mentions it is
                    // replaced whole by the fixed setting.
                    if (!(tmpLine.IndexOf("use_ultrapath_for_image_xfer") == -1))
                    {
                        tmpLine = "use_ultrapath_for_image_xfer = true";
                    }
                    if (!(tmpLine.IndexOf("libvirt_iscsi_use_ultrapath") == -1))
                    {
                        tmpLine = "libvirt_iscsi_use_ultrapath = true";
                    }
                    if (!(tmpLine.IndexOf("install_target") == -1))
                    {
                        tmpLine = "install_target = san";
                    }
                    if (!(tmpLine.IndexOf("multipath_flag") == -1))
                    {
                        tmpLine = "multipath_flag = ultrapath";
                    }
                    sw.WriteLine(tmpLine);
                }

                // DoAgentAction is called only when this box is checked, so the install target is
                // always switched to san here.
                if (this.useStartFromSan.Checked)
                {
                    // This is called before the streams close, so it runs while the config file is
                    // still open for reading.
                    Util.ChangeInstallTarget("san");
                }

                // Both streams must be closed before the copies, because the original and the temp
                // file are still open until then.
                sr.Close();
                sw.Close();

                // Back up the original to .bak2 first, then overwrite it with the edited .tmp2
                // copy.
                File.Copy(orgName, orgName + ".bak2", true);
                // The .tmp2 file stays on disk after the copy.
                File.Copy(tmpName, orgName, true);

            }
            catch (Exception e)
            {
                Util.WriteLog("Exception message:" + e.Message);
                // The raw message goes to the log. The text shown to the user passes through
                // Util.transformMessage.
                string message = Util.transformMessage(e.Message);
                FlatBox.Show(message, GlobalData.GetMessage(2017));
            }
        }

        /// <summary>
        /// The only blocking check is that an adapter is selected.
        /// </summary>
        public override string GetErrorMsg()
        {
            //test selectIFAdapterName available
            if (this.cbxLocationIP.SelectedIndex == -1)
            {
                // The returned text comes from message 2007. An empty string means the page has no
                // blocking problem.
                return GlobalData.GetMessage(2007);
            }

            return "";
        }

        private void labProductForm_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This is wired to the SolutionScene label's Click event, and clicking does nothing.
        /// </summary>
        private void SolutionScene_Click(object sender, EventArgs e)
        {
        }

        //背景图片不显示透明背景
        private void groupBox2_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.Clear(this.BackColor);
            }
            catch (Exception)
            {
                Util.WriteLog("Exception has been caught in groupBox2_Paint.");
            }
        }

        private void groupBox1_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Attached to groupBox1.Paint. On every repaint it fills the box's surface with
                // the page's BackColor, which InitializeComponent sets to white. A failure is only
                // logged.
                e.Graphics.Clear(this.BackColor);
            }
            catch (Exception)
            {
                Util.WriteLog("Exception has been caught in groupBox1_Paint.");
            }
        }

        private void PublicCloud_CheckedChanged(object sender, EventArgs e)
        {
            this.is_type_one.Enabled = true;
        }

        private void PrivateCloud_CheckedChanged(object sender, EventArgs e)
        {
            // This runs on both checking and unchecking the private scene.
            this.is_type_one.Enabled = true;
        }

        private void NFVI_CheckedChanged(object sender, EventArgs e)
        {
            // Clearing the box here keeps a cascading install type from being saved with the NFVI
            // scene.
            this.is_type_one.Enabled = false;
            this.is_type_one.Checked = false;
        }

        /// <summary>
        /// Keeps GlobalData.ip_type_from_config in step with the box. This runs both on user clicks
        /// and when setProductForm sets Checked.
        /// </summary>
        private void isIpv6_CheckedChanged(object sender, EventArgs e)
        {
            if (isIpv6.Checked)
            {
                GlobalData.ip_type_from_config = "ipv6";
            }
            else
            {
                GlobalData.ip_type_from_config = "ipv4";
            }

            Util.WriteLog("isIpv6_CheckedChanged start.");
            // The list must be rebuilt for the new family before the selection is cleared.
            reloadIFList();
            // Changing the address family invalidates the earlier pick, so the user has to choose
            // the adapter again.
            this.cbxLocationIP.SelectedIndex = -1; //triger cbxLocationIP_SelectedIndexChanged
            // Clearing the help text removes the address proposed for the previous family.
            labHelp1.Text = "";
        }

        private void is_type_one_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void isSoftRaid_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void useStartFromSan_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the container if it exists, then lets the base class dispose the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, places them, sets their default captions (which SetLableLanguage
        /// replaces with GlobalData messages) and attaches the event handlers. SuspendLayout and
        /// ResumeLayout bracket the setup so the layout is computed once.
        /// </summary>
        private void InitializeComponent()
        {
            this.labHelp1 = new Label();
            this.cbxLocationIP = new ComboBox();
            this.labDhcpInfo = new Label();
            this.useStartFromSan = new CheckBox();
            this.SolutionScene = new Label();
            this.PrivateCloud = new RadioButton();
            this.NFVI = new RadioButton();
            this.groupBox1 = new GroupBox();
            this.label_note = new Label();
            this.isIpv6 = new CheckBox();
            this.is_type_one = new CheckBox();
            this.isSoftRaid = new CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labHelp1
            // 
            this.labHelp1.AutoSize = true;
            this.labHelp1.BackColor = Color.White;
            this.labHelp1.ForeColor = Color.FromArgb(64, 64, 64);
            this.labHelp1.Location = new Point(413, 9);
            this.labHelp1.Name = "labHelp1";
            this.labHelp1.Size = new Size(17, 12);
            this.labHelp1.TabIndex = 31;
            this.labHelp1.Text = "  ";
            // 
            // cbxLocationIP
            // 
            this.cbxLocationIP.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxLocationIP.FormattingEnabled = true;
            this.cbxLocationIP.Location = new Point(193, 5);
            this.cbxLocationIP.Name = "cbxLocationIP";
            this.cbxLocationIP.Size = new Size(210, 20);
            this.cbxLocationIP.TabIndex = 21;
            this.cbxLocationIP.SelectedIndexChanged += new EventHandler(this.cbxLocationIP_SelectedIndexChanged);
            // 
            // labDhcpInfo
            // 
            this.labDhcpInfo.AutoSize = true;
            this.labDhcpInfo.BackColor = Color.White;
            this.labDhcpInfo.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labDhcpInfo.Location = new Point(1, 7);
            this.labDhcpInfo.Name = "labDhcpInfo";
            this.labDhcpInfo.Size = new Size(160, 16);
            this.labDhcpInfo.TabIndex = 17;
            this.labDhcpInfo.Text = "选择DHCP服务的网卡:";
            // 
            // useStartFromSan
            // 
            this.useStartFromSan.AutoSize = true;
            this.useStartFromSan.Font = new Font("Arial", 9.75F);
            this.useStartFromSan.Location = new Point(320, 120);
            this.useStartFromSan.Name = "useStartFromSan";
            this.useStartFromSan.Size = new Size(90, 20);
            this.useStartFromSan.TabIndex = 41;
            this.useStartFromSan.Text = "SANBOOT";
            this.useStartFromSan.UseVisualStyleBackColor = true;
            this.useStartFromSan.CheckedChanged += new EventHandler(this.useStartFromSan_CheckedChanged);
            // 
            // SolutionScene
            // 
            this.SolutionScene.AutoSize = true;
            this.SolutionScene.Font = new Font("Arial", 9.75F);
            this.SolutionScene.Location = new Point(3, 55);
            this.SolutionScene.Name = "SolutionScene";
            this.SolutionScene.Size = new Size(72, 16);
            this.SolutionScene.TabIndex = 60;
            this.SolutionScene.Text = "场景选择";
            this.SolutionScene.Click += new EventHandler(this.SolutionScene_Click);
            // 
            // PrivateCloud
            // 
            this.PrivateCloud.AutoSize = true;
            this.PrivateCloud.Font = new Font("Arial", 9.75F);
            this.PrivateCloud.Location = new Point(88, 26);
            this.PrivateCloud.Name = "PrivateCloud";
            this.PrivateCloud.Size = new Size(71, 20);
            this.PrivateCloud.TabIndex = 62;
            this.PrivateCloud.Text = "私有云";
            this.PrivateCloud.UseVisualStyleBackColor = true;
            this.PrivateCloud.CheckedChanged += new EventHandler(this.PrivateCloud_CheckedChanged);
            // 
            // NFVI
            // 
            this.NFVI.AutoSize = true;
            this.NFVI.Font = new Font("Arial", 9.75F);
            this.NFVI.Location = new Point(224, 26);
            this.NFVI.Name = "NFVI";
            this.NFVI.Size = new Size(55, 20);
            this.NFVI.TabIndex = 63;
            this.NFVI.Text = "NFVI";
            this.NFVI.UseVisualStyleBackColor = true;
            this.NFVI.CheckedChanged += new EventHandler(this.NFVI_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.BackgroundImageLayout = ImageLayout.None;
            this.groupBox1.Controls.Add(this.NFVI);
            this.groupBox1.Controls.Add(this.PrivateCloud);
            this.groupBox1.Location = new Point(124, 26);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(554, 65);
            this.groupBox1.TabIndex = 65;
            this.groupBox1.TabStop = false;
            this.groupBox1.Paint += new PaintEventHandler(this.groupBox1_Paint);
            // 
            // label_note
            // 
            this.label_note.AutoSize = true;
            this.label_note.Font = new Font("Arial", 9.75F);
            this.label_note.Location = new Point(3, 267);
            this.label_note.Name = "label_note";
            this.label_note.Size = new Size(0, 16);
            this.label_note.TabIndex = 67;
            // 
            // isIpv6
            // 
            this.isIpv6.AutoSize = true;
            this.isIpv6.Font = new Font("Arial", 9.75F);
            this.isIpv6.Location = new Point(9, 166);
            this.isIpv6.Name = "isIpv6";
            this.isIpv6.Size = new Size(83, 20);
            this.isIpv6.TabIndex = 69;
            this.isIpv6.Text = "启用IPv6";
            this.isIpv6.UseVisualStyleBackColor = true;
            this.isIpv6.CheckedChanged += new EventHandler(this.isIpv6_CheckedChanged);
            // 
            // is_type_one
            // 
            this.is_type_one.AutoSize = true;
            this.is_type_one.Font = new Font("Arial", 9.75F);
            this.is_type_one.Location = new Point(9, 120);
            this.is_type_one.Name = "is_type_one";
            this.is_type_one.Size = new Size(134, 20);
            this.is_type_one.TabIndex = 70;
            this.is_type_one.Text = "融合SDN控制器";
            this.is_type_one.UseVisualStyleBackColor = true;
            this.is_type_one.CheckedChanged += new EventHandler(this.is_type_one_CheckedChanged);
            // 
            // isSoftRaid
            // 
            this.isSoftRaid.AutoSize = true;
            this.isSoftRaid.Font = new Font("Arial", 9.75F);
            this.isSoftRaid.Location = new Point(319, 166);
            this.isSoftRaid.Name = "isSoftRaid";
            this.isSoftRaid.Size = new Size(169, 20);
            this.isSoftRaid.TabIndex = 71;
            this.isSoftRaid.Text = "启用系统盘组软RAID";
            this.isSoftRaid.UseVisualStyleBackColor = true;
            this.isSoftRaid.CheckedChanged += new EventHandler(this.isSoftRaid_CheckedChanged);
            // 
            // PackageConfig
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.isSoftRaid);
            this.Controls.Add(this.is_type_one);
            this.Controls.Add(this.isIpv6);
            this.Controls.Add(this.label_note);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.SolutionScene);
            this.Controls.Add(this.labHelp1);
            this.Controls.Add(this.useStartFromSan);
            this.Controls.Add(this.cbxLocationIP);
            this.Controls.Add(this.labDhcpInfo);
            this.Name = "PackageConfig";
            this.Size = new Size(737, 305);
            this.Load += new EventHandler(this.PackageConfig_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
