namespace InstallFSP
{
    partial class Form1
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.waitFinish1 = new InstallFSP.WaitFinish();
            this.packageConfig1 = new InstallFSP.PackageConfig();
            this.packageSelect1 = new InstallFSP.PackageSelect();
            this.labDisplayInfo = new System.Windows.Forms.Label();
            this.btnPrevious = new Util.StyleButton();
            this.btnExit = new Util.StyleButton();
            this.btnNext = new Util.StyleButton();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // waitFinish1
            // 
            this.waitFinish1.BackColor = System.Drawing.Color.White;
            this.waitFinish1.Location = new System.Drawing.Point(30, 108);
            this.waitFinish1.Name = "waitFinish1";
            this.waitFinish1.Size = new System.Drawing.Size(737, 305);
            this.waitFinish1.TabIndex = 28;
            this.waitFinish1.Visible = false;
            // 
            // packageConfig1
            // 
            this.packageConfig1.BackColor = System.Drawing.Color.White;
            this.packageConfig1.Location = new System.Drawing.Point(30, 108);
            this.packageConfig1.Name = "packageConfig1";
            this.packageConfig1.Size = new System.Drawing.Size(737, 305);
            this.packageConfig1.TabIndex = 26;
            this.packageConfig1.Visible = false;
            // 
            // packageSelect1
            // 
            this.packageSelect1.BackColor = System.Drawing.Color.White;
            this.packageSelect1.Location = new System.Drawing.Point(30, 108);
            this.packageSelect1.Name = "packageSelect1";
            this.packageSelect1.Size = new System.Drawing.Size(737, 305);
            this.packageSelect1.TabIndex = 25;
            this.packageSelect1.Visible = false;
            // 
            // labDisplayInfo
            // 
            this.labDisplayInfo.AutoSize = true;
            this.labDisplayInfo.BackColor = System.Drawing.Color.White;
            this.labDisplayInfo.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDisplayInfo.Location = new System.Drawing.Point(31, 72);
            this.labDisplayInfo.Name = "labDisplayInfo";
            this.labDisplayInfo.Size = new System.Drawing.Size(90, 22);
            this.labDisplayInfo.TabIndex = 24;
            this.labDisplayInfo.Text = "开始安装";
            // 
            // btnPrevious
            // 
            this.btnPrevious.BackColor = System.Drawing.Color.FromArgb(42, 96, 142);
            this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrevious.ForeColor = System.Drawing.Color.White;
            this.btnPrevious.Location = new System.Drawing.Point(490, 433);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(75, 34);
            this.btnPrevious.TabIndex = 22;
            this.btnPrevious.Text = "上一步";
            this.btnPrevious.UseVisualStyleBackColor = false;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.FromArgb(42, 96, 142);
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.ForeColor = System.Drawing.Color.White;
            this.btnExit.Location = new System.Drawing.Point(676, 433);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 34);
            this.btnExit.TabIndex = 23;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.FromArgb(42, 96, 142);
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Location = new System.Drawing.Point(583, 433);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 34);
            this.btnNext.TabIndex = 21;
            this.btnNext.Text = "安装";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(772, 486);
            this.Controls.Add(this.waitFinish1);
            this.Controls.Add(this.packageConfig1);
            this.Controls.Add(this.packageSelect1);
            this.Controls.Add(this.labDisplayInfo);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnNext);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "Install FusionSphere";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Util.StyleButton btnPrevious;
        private Util.StyleButton btnExit;
        private Util.StyleButton btnNext;
        private System.Windows.Forms.Label labDisplayInfo;
        private PackageSelect packageSelect1;
        private PackageConfig packageConfig1;
        private WaitFinish waitFinish1;
        private System.Windows.Forms.Timer timer1;
    }
}
