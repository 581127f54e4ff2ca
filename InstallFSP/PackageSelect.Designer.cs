namespace InstallFSP
{
    partial class PackageSelect
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.inputPanel = new System.Windows.Forms.Panel();
            this.txtHostosPatch = new System.Windows.Forms.TextBox();
            this.labHostosPatch = new System.Windows.Forms.Label();
            this.btnHostosPatchSelectFile = new Util.StyleButton();
            this.txtHostosPkg = new System.Windows.Forms.TextBox();
            this.labHostosPkg = new System.Windows.Forms.Label();
            this.btnHostosPkgSelectFile = new Util.StyleButton();
            this.txtAdapter = new System.Windows.Forms.TextBox();
            this.txtPatch = new System.Windows.Forms.TextBox();
            this.labAdapter = new System.Windows.Forms.Label();
            this.labOpenstackPatch = new System.Windows.Forms.Label();
            this.btnAdapterSelect = new Util.StyleButton();
            this.btnPatchSelectFile = new Util.StyleButton();
            this.radNewInstall = new System.Windows.Forms.RadioButton();
            this.txtPackage = new System.Windows.Forms.TextBox();
            this.labBackupFolder = new System.Windows.Forms.Label();
            this.labHostname = new System.Windows.Forms.Label();
            this.labFMFileName = new System.Windows.Forms.Label();
            this.btnSelectFile = new Util.StyleButton();
            this.labPackageFileName = new System.Windows.Forms.Label();
            this.labUltraPathName = new System.Windows.Forms.Label();
            this.btnBackupDataSelect = new Util.StyleButton();
            this.btnHostName = new Util.StyleButton();
            this.radReinstall = new System.Windows.Forms.RadioButton();
            this.btnFMSelector = new Util.StyleButton();
            this.txtSigma = new System.Windows.Forms.TextBox();
            this.labSigmaFileName = new System.Windows.Forms.Label();
            this.txtUltrapath = new System.Windows.Forms.TextBox();
            this.btnCinderSelectFile = new Util.StyleButton();
            this.txtBackupFolder = new System.Windows.Forms.TextBox();
            this.txtHostname = new System.Windows.Forms.TextBox();
            this.btnSigmaSelectFile = new Util.StyleButton();
            this.txtFusionManager = new System.Windows.Forms.TextBox();
            this.processPlan = new System.Windows.Forms.Panel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.showMessageLabel = new System.Windows.Forms.Label();
            this.languangePanel = new System.Windows.Forms.Panel();
            this.radChinese = new System.Windows.Forms.RadioButton();
            this.radEnglish = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.inputPanel.SuspendLayout();
            this.processPlan.SuspendLayout();
            this.languangePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // inputPanel
            // 
            this.inputPanel.Controls.Add(this.txtHostosPatch);
            this.inputPanel.Controls.Add(this.labHostosPatch);
            this.inputPanel.Controls.Add(this.btnHostosPatchSelectFile);
            this.inputPanel.Controls.Add(this.txtHostosPkg);
            this.inputPanel.Controls.Add(this.labHostosPkg);
            this.inputPanel.Controls.Add(this.btnHostosPkgSelectFile);
            this.inputPanel.Controls.Add(this.txtAdapter);
            this.inputPanel.Controls.Add(this.txtPatch);
            this.inputPanel.Controls.Add(this.labAdapter);
            this.inputPanel.Controls.Add(this.labOpenstackPatch);
            this.inputPanel.Controls.Add(this.btnAdapterSelect);
            this.inputPanel.Controls.Add(this.btnPatchSelectFile);
            this.inputPanel.Controls.Add(this.radNewInstall);
            this.inputPanel.Controls.Add(this.txtPackage);
            this.inputPanel.Controls.Add(this.labBackupFolder);
            this.inputPanel.Controls.Add(this.labHostname);
            this.inputPanel.Controls.Add(this.labFMFileName);
            this.inputPanel.Controls.Add(this.btnSelectFile);
            this.inputPanel.Controls.Add(this.labPackageFileName);
            this.inputPanel.Controls.Add(this.labUltraPathName);
            this.inputPanel.Controls.Add(this.btnBackupDataSelect);
            this.inputPanel.Controls.Add(this.btnHostName);
            this.inputPanel.Controls.Add(this.radReinstall);
            this.inputPanel.Controls.Add(this.btnFMSelector);
            this.inputPanel.Controls.Add(this.txtSigma);
            this.inputPanel.Controls.Add(this.labSigmaFileName);
            this.inputPanel.Controls.Add(this.txtUltrapath);
            this.inputPanel.Controls.Add(this.btnCinderSelectFile);
            this.inputPanel.Controls.Add(this.txtBackupFolder);
            this.inputPanel.Controls.Add(this.txtHostname);
            this.inputPanel.Controls.Add(this.btnSigmaSelectFile);
            this.inputPanel.Controls.Add(this.txtFusionManager);
            this.inputPanel.Location = new System.Drawing.Point(21, 47);
            this.inputPanel.Name = "inputPanel";
            this.inputPanel.Size = new System.Drawing.Size(707, 234);
            this.inputPanel.TabIndex = 29;
            this.inputPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.inputPanel_Paint);
            // 
            // txtHostosPatch
            // 
            this.txtHostosPatch.Location = new System.Drawing.Point(392, 70);
            this.txtHostosPatch.Name = "txtHostosPatch";
            this.txtHostosPatch.Size = new System.Drawing.Size(257, 21);
            this.txtHostosPatch.TabIndex = 32;
            this.txtHostosPatch.TextChanged += new System.EventHandler(this.txtHostosPatch_TextChanged);
            // 
            // labHostosPatch
            // 
            this.labHostosPatch.AutoSize = true;
            this.labHostosPatch.Location = new System.Drawing.Point(390, 55);
            this.labHostosPatch.Name = "labHostosPatch";
            this.labHostosPatch.Size = new System.Drawing.Size(149, 12);
            this.labHostosPatch.TabIndex = 34;
            this.labHostosPatch.Text = "选择HostOS补丁包（可选）";
            this.labHostosPatch.Click += new System.EventHandler(this.labHostosPatch_Click);
            // 
            // btnHostosPatchSelectFile
            // 
            this.btnHostosPatchSelectFile.BackColor = System.Drawing.Color.FromArgb(42, 96, 142);
            this.btnHostosPatchSelectFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHostosPatchSelectFile.ForeColor = System.Drawing.Color.White;
            this.btnHostosPatchSelectFile.Location = new System.Drawing.Point(654, 68);
            this.btnHostosPatchSelectFile.Name = "btnHostosPatchSelectFile";
            this.btnHostosPatchSelectFile.Size = new System.Drawing.Size(38, 23);
            this.btnHostosPatchSelectFile.TabIndex = 33;
            this.btnHostosPatchSelectFile.Text = "...";
            this.btnHostosPatchSelectFile.UseVisualStyleBackColor = false;
            this.btnHostosPatchSelectFile.Click += new System.EventHandler(this.btnHostosPatchSelectFile_Click);
            // 
            // txtHostosPkg
            // 
            this.txtHostosPkg.Location = new System.Drawing.Point(392, 32);
            this.txtHostosPkg.Name = "txtHostosPkg";
            this.txtHostosPkg.Size = new System.Drawing.Size(257, 21);
            this.txtHostosPkg.TabIndex = 29;
            this.txtHostosPkg.TextChanged += new System.EventHandler(this.txtHostosPkg_TextChanged);
            // 
            // labHostosPkg
            // 
            this.labHostosPkg.AutoSize = true;
            this.labHostosPkg.Location = new System.Drawing.Point(389, 17);
            this.labHostosPkg.Name = "labHostosPkg";
            this.labHostosPkg.Size = new System.Drawing.Size(101, 12);
            this.labHostosPkg.TabIndex = 31;
            this.labHostosPkg.Text = "选择HostOS安装包";
            this.labHostosPkg.Click += new System.EventHandler(this.labHostosPkg_Click);
            // 
            // btnHostosPkgSelectFile
            // 
            this.btnHostosPkgSelectFile.BackColor = System.Drawing.Color.FromArgb(42, 96, 142);
            this.btnHostosPkgSelectFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHostosPkgSelectFile.ForeColor = System.Drawing.Color.White;
            this.btnHostosPkgSelectFile.Location = new System.Drawing.Point(654, 30);
            this.btnHostosPkgSelectFile.Name = "btnHostosPkgSelectFile";
            this.btnHostosPkgSelectFile.Size = new System.Drawing.Size(38, 23);
            this.btnHostosPkgSelectFile.TabIndex = 30;
            this.btnHostosPkgSelectFile.Text = "...";
            this.btnHostosPkgSelectFile.UseVisualStyleBackColor = false;
            this.btnHostosPkgSelectFile.Click += new System.EventHandler(this.btnHostosPkgSelectFile_Click);
            // 
            // txtAdapter
            // 
            this.txtAdapter.Location = new System.Drawing.Point(391, 148);
            this.txtAdapter.Name = "txtAdapter";
            this.txtAdapter.Size = new System.Drawing.Size(257, 21);
            this.txtAdapter.TabIndex = 26;
            this.txtAdapter.TextChanged += new System.EventHandler(this.txtAdapter_TextChanged);
            // 
            // txtPatch
            // 
            this.txtPatch.Location = new System.Drawing.Point(46, 70);
            this.txtPatch.Name = "txtPatch";
            this.txtPatch.Size = new System.Drawing.Size(263, 21);
            this.txtPatch.TabIndex = 26;
            // 
            // labAdapter
            // 
            this.labAdapter.AutoSize = true;
            this.labAdapter.Location = new System.Drawing.Point(389, 133);
            this.labAdapter.Name = "labAdapter";
            this.labAdapter.Size = new System.Drawing.Size(131, 12);
            this.labAdapter.TabIndex = 28;
            this.labAdapter.Text = "选择Adapter包（可选）";
            // 
            // labOpenstackPatch
            // 
            this.labOpenstackPatch.AutoSize = true;
            this.labOpenstackPatch.Location = new System.Drawing.Point(44, 55);
            this.labOpenstackPatch.Name = "labOpenstackPatch";
            this.labOpenstackPatch.Size = new System.Drawing.Size(167, 12);
            this.labOpenstackPatch.TabIndex = 28;
            this.labOpenstackPatch.Text = "选择OpenStack补丁包（可选）";
            // 
            // btnAdapterSelect
            // 
            this.btnAdapterSelect.BackColor = System.Drawing.Color.FromArgb(42, 96, 142);
            this.btnAdapterSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdapterSelect.ForeColor = System.Drawing.Color.White;
            this.btnAdapterSelect.Location = new System.Drawing.Point(654, 146);
            this.btnAdapterSelect.Name = "btnAdapterSelect";
            this.btnAdapterSelect.Size = new System.Drawing.Size(38, 23);
            this.btnAdapterSelect.TabIndex = 27;
            this.btnAdapterSelect.Text = "...";
            this.btnAdapterSelect.UseVisualStyleBackColor = false;
            this.btnAdapterSelect.Click += new System.EventHandler(this.btnAdapterSelect_Click);
            // 
            // btnPatchSelectFile
            // 
            this.btnPatchSelectFile.BackColor = System.Drawing.Color.FromArgb(42, 96, 142);
            this.btnPatchSelectFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPatchSelectFile.ForeColor = System.Drawing.Color.White;
            this.btnPatchSelectFile.Location = new System.Drawing.Point(315, 72);
            this.btnPatchSelectFile.Name = "btnPatchSelectFile";
            this.btnPatchSelectFile.Size = new System.Drawing.Size(38, 23);
            this.btnPatchSelectFile.TabIndex = 27;
            this.btnPatchSelectFile.Text = "...";
            this.btnPatchSelectFile.UseVisualStyleBackColor = false;
            this.btnPatchSelectFile.Click += new System.EventHandler(this.btnPatchSelectFile_Click);
            // 
            // radNewInstall
            // 
            this.radNewInstall.AutoSize = true;
            this.radNewInstall.BackColor = System.Drawing.Color.White;
            this.radNewInstall.Checked = true;
            this.radNewInstall.Location = new System.Drawing.Point(3, 0);
            this.radNewInstall.Name = "radNewInstall";
            this.radNewInstall.Size = new System.Drawing.Size(47, 16);
            this.radNewInstall.TabIndex = 0;
            this.radNewInstall.TabStop = true;
            this.radNewInstall.Text = "安装";
            this.radNewInstall.UseVisualStyleBackColor = false;
            this.radNewInstall.Click += new System.EventHandler(this.install_TypeChange);
            // 
            // txtPackage
            // 
            this.txtPackage.Location = new System.Drawing.Point(45, 32);
            this.txtPackage.Name = "txtPackage";
            this.txtPackage.Size = new System.Drawing.Size(264, 21);
            this.txtPackage.TabIndex = 1;
            this.txtPackage.TextChanged += new System.EventHandler(this.txtPackage_TextChanged);
            // 
            // labBackupFolder
            // 
            this.labBackupFolder.AutoSize = true;
            this.labBackupFolder.Location = new System.Drawing.Point(390, 172);
            this.labBackupFolder.Name = "labBackupFolder";
            this.labBackupFolder.Size = new System.Drawing.Size(161, 12);
            this.labBackupFolder.TabIndex = 25;
            this.labBackupFolder.Text = "选择备份数据文件夹（可选）";
            // 
            // labHostname
            // 
            this.labHostname.AutoSize = true;
            this.labHostname.Location = new System.Drawing.Point(390, 94);
            this.labHostname.Name = "labHostname";
            this.labHostname.Size = new System.Drawing.Size(161, 12);
            this.labHostname.TabIndex = 25;
            this.labHostname.Text = "选择主机名规划文件（可选）";
            // 
            // labFMFileName
            // 
            this.labFMFileName.AutoSize = true;
            this.labFMFileName.Location = new System.Drawing.Point(43, 94);
            this.labFMFileName.Name = "labFMFileName";
            this.labFMFileName.Size = new System.Drawing.Size(185, 12);
            this.labFMFileName.TabIndex = 25;
            this.labFMFileName.Text = "选择OpenStack OM软件包（可选）";
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.BackColor = System.Drawing.Color.FromArgb(42, 96, 142);
            this.btnSelectFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectFile.ForeColor = System.Drawing.Color.White;
            this.btnSelectFile.Location = new System.Drawing.Point(315, 32);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new System.Drawing.Size(38, 23);
            this.btnSelectFile.TabIndex = 2;
            this.btnSelectFile.Text = "...";
            this.btnSelectFile.UseVisualStyleBackColor = false;
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            // 
            // labPackageFileName
            // 
            this.labPackageFileName.AutoSize = true;
            this.labPackageFileName.Location = new System.Drawing.Point(43, 17);
            this.labPackageFileName.Name = "labPackageFileName";
            this.labPackageFileName.Size = new System.Drawing.Size(119, 12);
            this.labPackageFileName.TabIndex = 25;
            this.labPackageFileName.Text = "选择OpenStack安装包";
            this.labPackageFileName.Click += new System.EventHandler(this.labPackageFileName_Click);
            // 
            // labUltraPathName
            // 
            this.labUltraPathName.AutoSize = true;
            this.labUltraPathName.Location = new System.Drawing.Point(44, 172);
            this.labUltraPathName.Name = "labUltraPathName";
            this.labUltraPathName.Size = new System.Drawing.Size(173, 12);
            this.labUltraPathName.TabIndex = 25;
            this.labUltraPathName.Text = "选择存储多路径驱动包（可选）";
            // 
            // btnBackupDataSelect
            // 
            this.btnBackupDataSelect.BackColor = System.Drawing.Color.FromArgb(42, 96, 142);
            this.btnBackupDataSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackupDataSelect.ForeColor = System.Drawing.Color.White;
            this.btnBackupDataSelect.Location = new System.Drawing.Point(654, 185);
            this.btnBackupDataSelect.Name = "btnBackupDataSelect";
            this.btnBackupDataSelect.Size = new System.Drawing.Size(38, 23);
            this.btnBackupDataSelect.TabIndex = 23;
            this.btnBackupDataSelect.Text = "...";
            this.btnBackupDataSelect.UseVisualStyleBackColor = false;
            this.btnBackupDataSelect.Click += new System.EventHandler(this.btnBackupdata_Click);
            // 
            // btnHostName
            // 
            this.btnHostName.BackColor = System.Drawing.Color.FromArgb(42, 96, 142);
            this.btnHostName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHostName.ForeColor = System.Drawing.Color.White;
            this.btnHostName.Location = new System.Drawing.Point(654, 107);
            this.btnHostName.Name = "btnHostName";
            this.btnHostName.Size = new System.Drawing.Size(38, 23);
            this.btnHostName.TabIndex = 23;
            this.btnHostName.Text = "...";
            this.btnHostName.UseVisualStyleBackColor = false;
            this.btnHostName.Click += new System.EventHandler(this.btnHostname_Click);
            // 
            // radReinstall
            // 
            this.radReinstall.AutoSize = true;
            this.radReinstall.BackColor = System.Drawing.Color.White;
            this.radReinstall.Location = new System.Drawing.Point(3, 214);
            this.radReinstall.Name = "radReinstall";
            this.radReinstall.Size = new System.Drawing.Size(47, 16);
            this.radReinstall.TabIndex = 1;
            this.radReinstall.Text = "重装";
            this.radReinstall.UseVisualStyleBackColor = false;
            this.radReinstall.CheckedChanged += new System.EventHandler(this.radReinstall_CheckedChanged_1);
            this.radReinstall.Click += new System.EventHandler(this.install_TypeChange);
            // 
            // btnFMSelector
            // 
            this.btnFMSelector.BackColor = System.Drawing.Color.FromArgb(42, 96, 142);
            this.btnFMSelector.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFMSelector.ForeColor = System.Drawing.Color.White;
            this.btnFMSelector.Location = new System.Drawing.Point(315, 107);
            this.btnFMSelector.Name = "btnFMSelector";
            this.btnFMSelector.Size = new System.Drawing.Size(38, 23);
            this.btnFMSelector.TabIndex = 23;
            this.btnFMSelector.Text = "...";
            this.btnFMSelector.UseVisualStyleBackColor = false;
            this.btnFMSelector.Click += new System.EventHandler(this.btnFMSelectFile_Click);
            // 
            // txtSigma
            // 
            this.txtSigma.Location = new System.Drawing.Point(46, 148);
            this.txtSigma.Name = "txtSigma";
            this.txtSigma.Size = new System.Drawing.Size(263, 21);
            this.txtSigma.TabIndex = 22;
            this.txtSigma.TextChanged += new System.EventHandler(this.txtSigma_TextChanged);
            // 
            // labSigmaFileName
            // 
            this.labSigmaFileName.AutoSize = true;
            this.labSigmaFileName.Location = new System.Drawing.Point(43, 133);
            this.labSigmaFileName.Name = "labSigmaFileName";
            this.labSigmaFileName.Size = new System.Drawing.Size(149, 12);
            this.labSigmaFileName.TabIndex = 25;
            this.labSigmaFileName.Text = "选择MLNX网卡驱动包(可选)";
            // 
            // txtUltrapath
            // 
            this.txtUltrapath.Location = new System.Drawing.Point(45, 187);
            this.txtUltrapath.Name = "txtUltrapath";
            this.txtUltrapath.Size = new System.Drawing.Size(264, 21);
            this.txtUltrapath.TabIndex = 22;
            // 
            // btnCinderSelectFile
            // 
            this.btnCinderSelectFile.BackColor = System.Drawing.Color.FromArgb(42, 96, 142);
            this.btnCinderSelectFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCinderSelectFile.ForeColor = System.Drawing.Color.White;
            this.btnCinderSelectFile.Location = new System.Drawing.Point(315, 185);
            this.btnCinderSelectFile.Name = "btnCinderSelectFile";
            this.btnCinderSelectFile.Size = new System.Drawing.Size(38, 23);
            this.btnCinderSelectFile.TabIndex = 23;
            this.btnCinderSelectFile.Text = "...";
            this.btnCinderSelectFile.UseVisualStyleBackColor = false;
            this.btnCinderSelectFile.Click += new System.EventHandler(this.btnCinderSelectFile_Click);
            // 
            // txtBackupFolder
            // 
            this.txtBackupFolder.Location = new System.Drawing.Point(391, 187);
            this.txtBackupFolder.Name = "txtBackupFolder";
            this.txtBackupFolder.Size = new System.Drawing.Size(257, 21);
            this.txtBackupFolder.TabIndex = 22;
            // 
            // txtHostname
            // 
            this.txtHostname.Location = new System.Drawing.Point(392, 109);
            this.txtHostname.Name = "txtHostname";
            this.txtHostname.Size = new System.Drawing.Size(257, 21);
            this.txtHostname.TabIndex = 22;
            // 
            // btnSigmaSelectFile
            // 
            this.btnSigmaSelectFile.BackColor = System.Drawing.Color.FromArgb(42, 96, 142);
            this.btnSigmaSelectFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSigmaSelectFile.ForeColor = System.Drawing.Color.White;
            this.btnSigmaSelectFile.Location = new System.Drawing.Point(315, 146);
            this.btnSigmaSelectFile.Name = "btnSigmaSelectFile";
            this.btnSigmaSelectFile.Size = new System.Drawing.Size(38, 23);
            this.btnSigmaSelectFile.TabIndex = 23;
            this.btnSigmaSelectFile.Text = "...";
            this.btnSigmaSelectFile.UseVisualStyleBackColor = false;
            this.btnSigmaSelectFile.Click += new System.EventHandler(this.btnSigmaSelectFile_Click);
            // 
            // txtFusionManager
            // 
            this.txtFusionManager.Location = new System.Drawing.Point(46, 109);
            this.txtFusionManager.Name = "txtFusionManager";
            this.txtFusionManager.Size = new System.Drawing.Size(263, 21);
            this.txtFusionManager.TabIndex = 22;
            // 
            // processPlan
            // 
            this.processPlan.Controls.Add(this.progressBar1);
            this.processPlan.Controls.Add(this.showMessageLabel);
            this.processPlan.Location = new System.Drawing.Point(21, 283);
            this.processPlan.Name = "processPlan";
            this.processPlan.Size = new System.Drawing.Size(707, 26);
            this.processPlan.TabIndex = 28;
            this.processPlan.Visible = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.BackColor = System.Drawing.Color.White;
            this.progressBar1.Location = new System.Drawing.Point(366, 0);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(326, 22);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 27;
            // 
            // showMessageLabel
            // 
            this.showMessageLabel.AutoSize = true;
            this.showMessageLabel.Location = new System.Drawing.Point(19, 6);
            this.showMessageLabel.Name = "showMessageLabel";
            this.showMessageLabel.Size = new System.Drawing.Size(329, 12);
            this.showMessageLabel.TabIndex = 25;
            this.showMessageLabel.Text = "正在解压缩到softwares子目录下，这个过程大约需要3分钟。";
            // 
            // languangePanel
            // 
            this.languangePanel.Controls.Add(this.radChinese);
            this.languangePanel.Controls.Add(this.radEnglish);
            this.languangePanel.Location = new System.Drawing.Point(128, 1);
            this.languangePanel.Name = "languangePanel";
            this.languangePanel.Size = new System.Drawing.Size(186, 16);
            this.languangePanel.TabIndex = 19;
            // 
            // radChinese
            // 
            this.radChinese.AutoSize = true;
            this.radChinese.BackColor = System.Drawing.Color.White;
            this.radChinese.Checked = true;
            this.radChinese.Location = new System.Drawing.Point(0, 0);
            this.radChinese.Name = "radChinese";
            this.radChinese.Size = new System.Drawing.Size(47, 16);
            this.radChinese.TabIndex = 0;
            this.radChinese.TabStop = true;
            this.radChinese.Text = "中文";
            this.radChinese.UseVisualStyleBackColor = false;
            this.radChinese.Click += new System.EventHandler(this.radEnglish_Click);
            // 
            // radEnglish
            // 
            this.radEnglish.AutoSize = true;
            this.radEnglish.BackColor = System.Drawing.Color.White;
            this.radEnglish.Location = new System.Drawing.Point(84, 0);
            this.radEnglish.Name = "radEnglish";
            this.radEnglish.Size = new System.Drawing.Size(65, 16);
            this.radEnglish.TabIndex = 1;
            this.radEnglish.Text = "English";
            this.radEnglish.UseVisualStyleBackColor = false;
            this.radEnglish.CheckedChanged += new System.EventHandler(this.radEnglish_CheckedChanged);
            this.radEnglish.Click += new System.EventHandler(this.radEnglish_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(4, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 16);
            this.label3.TabIndex = 15;
            this.label3.Text = "选择安装包 :";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 16);
            this.label4.TabIndex = 15;
            this.label4.Text = "系统语言 :";
            // 
            // PackageSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.inputPanel);
            this.Controls.Add(this.processPlan);
            this.Controls.Add(this.languangePanel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Name = "PackageSelect";
            this.Size = new System.Drawing.Size(737, 311);
            this.Load += new System.EventHandler(this.PackageSelect_Load);
            this.inputPanel.ResumeLayout(false);
            this.inputPanel.PerformLayout();
            this.processPlan.ResumeLayout(false);
            this.processPlan.PerformLayout();
            this.languangePanel.ResumeLayout(false);
            this.languangePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox txtPackage;
        private Util.StyleButton btnSelectFile;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.RadioButton radEnglish;
        private System.Windows.Forms.RadioButton radChinese;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton radNewInstall;
        private System.Windows.Forms.RadioButton radReinstall;
        private System.Windows.Forms.Panel languangePanel;
        private Util.StyleButton btnSigmaSelectFile;
        private System.Windows.Forms.TextBox txtSigma;
        private System.Windows.Forms.Label labSigmaFileName;
        private System.Windows.Forms.TextBox txtUltrapath;
        private Util.StyleButton btnCinderSelectFile;
        private System.Windows.Forms.Label labUltraPathName;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label showMessageLabel;
        private System.Windows.Forms.Panel processPlan;
        private System.Windows.Forms.TextBox txtFusionManager;
        private Util.StyleButton btnFMSelector;
        private System.Windows.Forms.Label labFMFileName;
        private System.Windows.Forms.Panel inputPanel;
        private System.Windows.Forms.Label labHostname;
        private Util.StyleButton btnHostName;
        private System.Windows.Forms.TextBox txtHostname;
        private System.Windows.Forms.Label labBackupFolder;
        private Util.StyleButton btnBackupDataSelect;
        private System.Windows.Forms.TextBox txtBackupFolder;
        private System.Windows.Forms.Label labPackageFileName;
        private System.Windows.Forms.TextBox txtPatch;
        private System.Windows.Forms.Label labOpenstackPatch;
        private Util.StyleButton btnPatchSelectFile;
        private System.Windows.Forms.TextBox txtAdapter;
        private System.Windows.Forms.Label labAdapter;
        private Util.StyleButton btnAdapterSelect;
        private System.Windows.Forms.TextBox txtHostosPatch;
        private System.Windows.Forms.Label labHostosPatch;
        private Util.StyleButton btnHostosPatchSelectFile;
        private System.Windows.Forms.TextBox txtHostosPkg;
        private System.Windows.Forms.Label labHostosPkg;
        private Util.StyleButton btnHostosPkgSelectFile;
    }
}
