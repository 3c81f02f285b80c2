/*
 * Builds a fixed-size settings dialog with four tabs. Three tabs host OptionBasics, OptionScroll
 * and OptionLaunch pages, each loaded from the saved settings while the dialog is built. The
 * fourth tab shows version information. OK closes the dialog with DialogResult.OK after
 * btnAccept_Click has each page save between ReleaseSettings and RestoreSettings on the current
 * document. Cancel has no handler, so it closes without calling any SaveSetting.
 */
namespace TalsaZa.ZWheel {
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    internal class Option : Form {
        // コンテナ
        private System.ComponentModel.IContainer components;

        // コントロール
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabBasics;
        private System.Windows.Forms.TabPage tabScroll;
        private System.Windows.Forms.TabPage tabLaunch;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
        private OptionBasics usrBasics;
        private OptionScroll usrScroll;
        private OptionLaunch usrLaunch;
        private System.Windows.Forms.TabPage tabVersion;
        private System.Windows.Forms.PictureBox picAppIcon;
        private System.Windows.Forms.Label lblAppName;
        private System.Windows.Forms.LinkLabel lnkAppHelp;
        private System.Windows.Forms.LinkLabel lnkWebSite;
        private System.Windows.Forms.Label lblVerInfo;
        private System.Windows.Forms.Label lblAppInfo;

        // コンストラクタ
        public Option() {
            // If any step throws, the partly built form is disposed before the exception is
            // rethrown. The caller then gets the exception and no form.
            try {
                // 初期化
                InitializeComponent();
                // Each page loads its values before it is added to its tab, so it shows saved
                // settings when first displayed.
                usrBasics = new OptionBasics();
                usrBasics.LoadSetting();
                tabBasics.Controls.Add(usrBasics);
                usrScroll = new OptionScroll();
                usrScroll.LoadSetting();
                tabScroll.Controls.Add(usrScroll);
                usrLaunch = new OptionLaunch();
                usrLaunch.LoadSetting();
                tabLaunch.Controls.Add(usrLaunch);
                // Replaces the designer's placeholder version text with the assembly's product
                // version at run time.
                lblVerInfo.Text = String.Concat("Version ", Application.ProductVersion);
            } catch {
                Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Disposes the designer container only if one was created, so a null container is skipped.
        /// </summary>
        private void DisposeComponents() {
            if ((this.components != null)) {
                this.components.Dispose();
            }
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Option));
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabBasics = new System.Windows.Forms.TabPage();
            this.tabScroll = new System.Windows.Forms.TabPage();
            this.tabLaunch = new System.Windows.Forms.TabPage();
            this.tabVersion = new System.Windows.Forms.TabPage();
            this.picAppIcon = new System.Windows.Forms.PictureBox();
            this.lnkAppHelp = new System.Windows.Forms.LinkLabel();
            this.lnkWebSite = new System.Windows.Forms.LinkLabel();
            this.lblVerInfo = new System.Windows.Forms.Label();
            this.lblAppInfo = new System.Windows.Forms.Label();
            this.lblAppName = new System.Windows.Forms.Label();
            this.tabControl.SuspendLayout();
            this.tabVersion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAppIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // btnAccept
            // 
            this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAccept.Location = new System.Drawing.Point(270, 452);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 1;
            this.btnAccept.Text = "OK";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(351, 452);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabBasics);
            this.tabControl.Controls.Add(this.tabScroll);
            this.tabControl.Controls.Add(this.tabLaunch);
            this.tabControl.Controls.Add(this.tabVersion);
            this.tabControl.Location = new System.Drawing.Point(1, 3);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(428, 446);
            this.tabControl.TabIndex = 0;
            // 
            // tabBasics
            // 
            this.tabBasics.BackColor = System.Drawing.SystemColors.Control;
            this.tabBasics.Location = new System.Drawing.Point(4, 22);
            this.tabBasics.Name = "tabBasics";
            this.tabBasics.Padding = new System.Windows.Forms.Padding(3);
            this.tabBasics.Size = new System.Drawing.Size(420, 420);
            this.tabBasics.TabIndex = 3;
            this.tabBasics.Text = "基本設定";
            // 
            // tabScroll
            // 
            this.tabScroll.BackColor = System.Drawing.SystemColors.Control;
            this.tabScroll.Location = new System.Drawing.Point(4, 22);
            this.tabScroll.Name = "tabScroll";
            this.tabScroll.Padding = new System.Windows.Forms.Padding(3);
            this.tabScroll.Size = new System.Drawing.Size(420, 420);
            this.tabScroll.TabIndex = 0;
            this.tabScroll.Text = "スクロール設定";
            // 
            // tabLaunch
            // 
            this.tabLaunch.BackColor = System.Drawing.SystemColors.Control;
            this.tabLaunch.Location = new System.Drawing.Point(4, 22);
            this.tabLaunch.Name = "tabLaunch";
            this.tabLaunch.Padding = new System.Windows.Forms.Padding(3);
            this.tabLaunch.Size = new System.Drawing.Size(420, 420);
            this.tabLaunch.TabIndex = 1;
            this.tabLaunch.Text = "ランチャ設定";
            // 
            // tabVersion
            // 
            this.tabVersion.BackColor = System.Drawing.SystemColors.Control;
            this.tabVersion.Controls.Add(this.picAppIcon);
            this.tabVersion.Controls.Add(this.lnkAppHelp);
            this.tabVersion.Controls.Add(this.lnkWebSite);
            this.tabVersion.Controls.Add(this.lblVerInfo);
            this.tabVersion.Controls.Add(this.lblAppInfo);
            this.tabVersion.Controls.Add(this.lblAppName);
            this.tabVersion.Location = new System.Drawing.Point(4, 22);
            this.tabVersion.Name = "tabVersion";
            this.tabVersion.Size = new System.Drawing.Size(420, 420);
            this.tabVersion.TabIndex = 2;
            this.tabVersion.Text = "バージョン情報";
            // 
            // picAppIcon
            // 
            this.picAppIcon.Image = ((System.Drawing.Image)(resources.GetObject("picAppIcon.Image")));
            this.picAppIcon.Location = new System.Drawing.Point(7, 12);
            this.picAppIcon.Name = "picAppIcon";
            this.picAppIcon.Size = new System.Drawing.Size(100, 110);
            this.picAppIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picAppIcon.TabIndex = 5;
            this.picAppIcon.TabStop = false;
            // 
            // lnkAppHelp
            // 
            this.lnkAppHelp.AutoSize = true;
            this.lnkAppHelp.Location = new System.Drawing.Point(226, 22);
            this.lnkAppHelp.Name = "lnkAppHelp";
            this.lnkAppHelp.Size = new System.Drawing.Size(64, 12);
            this.lnkAppHelp.TabIndex = 1;
            this.lnkAppHelp.TabStop = true;
            this.lnkAppHelp.Text = "Online Help";
            this.lnkAppHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAppHelp_LinkClicked);
            // 
            // lnkWebSite
            // 
            this.lnkWebSite.AutoSize = true;
            this.lnkWebSite.Location = new System.Drawing.Point(123, 92);
            this.lnkWebSite.Name = "lnkWebSite";
            this.lnkWebSite.Size = new System.Drawing.Size(99, 12);
            this.lnkWebSite.TabIndex = 4;
            this.lnkWebSite.TabStop = true;
            this.lnkWebSite.Text = "TalsaZa WebSite";
            this.lnkWebSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWebSite_LinkClicked);
            // 
            // lblVerInfo
            // 
            this.lblVerInfo.AutoSize = true;
            this.lblVerInfo.Location = new System.Drawing.Point(123, 45);
            this.lblVerInfo.Name = "lblVerInfo";
            this.lblVerInfo.Size = new System.Drawing.Size(78, 12);
            this.lblVerInfo.TabIndex = 2;
            this.lblVerInfo.Text = "Version 0.0.0.0";
            // 
            // lblAppInfo
            // 
            this.lblAppInfo.AutoSize = true;
            this.lblAppInfo.Location = new System.Drawing.Point(123, 67);
            this.lblAppInfo.Name = "lblAppInfo";
            this.lblAppInfo.Size = new System.Drawing.Size(292, 12);
            this.lblAppInfo.TabIndex = 3;
            this.lblAppInfo.Text = "Copyright © TalsaZa 2009-2010, All Rights Reserved.";
            // 
            // lblAppName
            // 
            this.lblAppName.AutoSize = true;
            this.lblAppName.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblAppName.Location = new System.Drawing.Point(108, 16);
            this.lblAppName.Name = "lblAppName";
            this.lblAppName.Size = new System.Drawing.Size(116, 19);
            this.lblAppName.TabIndex = 0;
            this.lblAppName.Text = "ZWheel.NET";
            // 
            // Option
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(429, 482);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAccept);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Option";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "設定 - ZWheel";
            this.tabControl.ResumeLayout(false);
            this.tabVersion.ResumeLayout(false);
            this.tabVersion.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAppIcon)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        // イベント
        protected void btnAccept_Click(Object sender, EventArgs e) {
            // 設定を一時的に解放する
            ZWheelApp.CurrentDocument.ReleaseSettings();

            // 基本設定を保存する
            usrBasics.SaveSetting();
            // All three pages save while the settings are released. Restoring happens only after
            // the last save.
            usrScroll.SaveSetting();
            usrLaunch.SaveSetting();

            // 設定を復元する
            ZWheelApp.CurrentDocument.RestoreSettings();
        }
        protected void lnkAppHelp_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e) {
            // Hands the help address to Process.Start, so the system's default handler opens it.
            Process.Start("http://vendor.example/pro_zwheel2.aspx");
        }
        protected void lnkWebSite_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e) {
            Process.Start("http://vendor.example");
        }

        // ディスポーザ
        protected override void Dispose(Boolean disposing) {
            // The finally makes base disposal run even if disposing the container throws. With
            // disposing false, only the base is called.
            if (disposing) {
                try {
                    DisposeComponents();
                } finally {
                    base.Dispose(true);
                }
            } else {
                base.Dispose(false);
            }
        }
    }
}
