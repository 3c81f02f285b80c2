/*
 * A fixed-size dialog that edits the PathName, RootPath and IconType values of a ModuleData. The
 * constructor builds the controls, and then LoadSetting copies any keys that are present into
 * them. Moving the scroll bar (range 0 to 9) swaps the preview image. The folder button opens a
 * browser that starts at the expanded current root path or at the desktop. Pressing OK runs
 * SaveSetting, which writes all three values back into the ModuleData the form holds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalsaZa.ZWheel.Plugin
{
    internal class FileMenuSetup : Form
    {
        private System.ComponentModel.Container components;

        #region UIパーツ
        private System.Windows.Forms.PictureBox picIconType;
        private System.Windows.Forms.VScrollBar scrIconType;
        private System.Windows.Forms.TextBox txtPathName;
        private System.Windows.Forms.GroupBox grpSettings;
        private System.Windows.Forms.Label lblRootPath;
        private System.Windows.Forms.TextBox txtRootPath;
        private System.Windows.Forms.Button btnRootPath;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
        #endregion

        protected ModuleData m_ModuleData;

        public FileMenuSetup(ModuleData data)
        {
            InitializeComponent();
            m_ModuleData = data;
            // This must run after InitializeComponent because it writes to controls that method
            // creates; setting a nonzero IconType here also fires ValueChanged and refreshes the
            // preview.
            LoadSetting();
        }

        private void DisposeComponents()
        {
            if (components != null) {
                components.Dispose();
            }
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileMenuSetup));
            this.lblRootPath = new System.Windows.Forms.Label();
            this.txtRootPath = new System.Windows.Forms.TextBox();
            this.txtPathName = new System.Windows.Forms.TextBox();
            this.btnRootPath = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpSettings = new System.Windows.Forms.GroupBox();
            this.scrIconType = new System.Windows.Forms.VScrollBar();
            this.picIconType = new System.Windows.Forms.PictureBox();
            this.grpSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIconType)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRootPath
            // 
            this.lblRootPath.AutoSize = true;
            this.lblRootPath.Location = new System.Drawing.Point(11, 20);
            this.lblRootPath.Name = "lblRootPath";
            this.lblRootPath.Size = new System.Drawing.Size(58, 12);
            this.lblRootPath.TabIndex = 0;
            this.lblRootPath.Text = "ルートパス：";
            // 
            // txtRootPath
            // 
            this.txtRootPath.Location = new System.Drawing.Point(75, 17);
            this.txtRootPath.MaxLength = 260;
            this.txtRootPath.Name = "txtRootPath";
            this.txtRootPath.Size = new System.Drawing.Size(205, 19);
            this.txtRootPath.TabIndex = 1;
            // 
            // txtPathName
            // 
            this.txtPathName.Location = new System.Drawing.Point(72, 14);
            this.txtPathName.MaxLength = 260;
            this.txtPathName.Name = "txtPathName";
            this.txtPathName.Size = new System.Drawing.Size(258, 19);
            this.txtPathName.TabIndex = 0;
            // 
            // btnRootPath
            // 
            this.btnRootPath.Location = new System.Drawing.Point(286, 15);
            this.btnRootPath.Name = "btnRootPath";
            this.btnRootPath.Size = new System.Drawing.Size(30, 23);
            this.btnRootPath.TabIndex = 2;
            this.btnRootPath.Text = "...";
            this.btnRootPath.UseVisualStyleBackColor = true;
            this.btnRootPath.Click += new System.EventHandler(this.btnRootPath_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAccept.Location = new System.Drawing.Point(185, 98);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 3;
            this.btnAccept.Text = "OK";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(266, 98);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // grpSettings
            // 
            this.grpSettings.Controls.Add(this.txtRootPath);
            this.grpSettings.Controls.Add(this.lblRootPath);
            this.grpSettings.Controls.Add(this.btnRootPath);
            this.grpSettings.Location = new System.Drawing.Point(14, 45);
            this.grpSettings.Name = "grpSettings";
            this.grpSettings.Size = new System.Drawing.Size(327, 47);
            this.grpSettings.TabIndex = 2;
            this.grpSettings.TabStop = false;
            this.grpSettings.Text = "設定";
            // 
            // scrIconType
            // 
            this.scrIconType.LargeChange = 1;
            this.scrIconType.Location = new System.Drawing.Point(43, 10);
            this.scrIconType.Maximum = 9;
            this.scrIconType.Name = "scrIconType";
            this.scrIconType.Size = new System.Drawing.Size(17, 27);
            this.scrIconType.TabIndex = 1;
            this.scrIconType.ValueChanged += new System.EventHandler(this.scrIconType_Value);
            // 
            // picIconType
            // 
            this.picIconType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picIconType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picIconType.Image = ((System.Drawing.Image)(resources.GetObject("picIconType.Image")));
            this.picIconType.Location = new System.Drawing.Point(14, 9);
            this.picIconType.Name = "picIconType";
            this.picIconType.Size = new System.Drawing.Size(28, 28);
            this.picIconType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picIconType.TabIndex = 18;
            this.picIconType.TabStop = false;
            // 
            // FileMenuSetup
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(350, 128);
            this.Controls.Add(this.picIconType);
            this.Controls.Add(this.scrIconType);
            this.Controls.Add(this.grpSettings);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtPathName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileMenuSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ファイルメニューの設定";
            this.grpSettings.ResumeLayout(false);
            this.grpSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIconType)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// 設定ファイルからプロパティをロードします。
        /// </summary>
        protected bool LoadSetting()
        {
            bool ret = true;	// OK

            // パス名
            if (m_ModuleData.ContainsKey("PathName")) {
                this.txtPathName.Text = Convert.ToString(m_ModuleData["PathName"]);
            }

            if (m_ModuleData.ContainsKey("RootPath")) {
                this.txtRootPath.Text = Convert.ToString(m_ModuleData["RootPath"]);
            }

            // アイコンタイプ
            if (m_ModuleData.ContainsKey("IconType")) {
                // Convert.ToInt32 throws on a non-numeric value, and the scroll bar rejects values
                // outside 0 to 9 with an ArgumentOutOfRangeException.
                this.scrIconType.Value = Convert.ToInt32(m_ModuleData["IconType"]);
            }

            return ret;
        }

        /// <summary>
        /// プロパティを設定ファイルに保存します。
        /// </summary>
        protected bool SaveSetting()
        {
            bool ret = true;	// OK

            // パス名
            m_ModuleData["PathName"] = this.txtPathName.Text;

            // ルートパス
            m_ModuleData["RootPath"] = this.txtRootPath.Text;

            // アイコンタイプ
            m_ModuleData["IconType"] = this.scrIconType.Value;

            return ret;
        }

        protected void scrIconType_Value(object sender, EventArgs e)
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileMenu));
            // The resource name is built by appending the value, so value 3 reads "Img.BtnEnter3",
            // taken from FileMenu's resources rather than this form's.
            this.picIconType.Image = (Bitmap)resources.GetObject("Img.BtnEnter" + this.scrIconType.Value);
        }

        protected void btnRootPath_Click(object sender, EventArgs e)
        {
            string path = null;

            path = this.txtRootPath.Text;
            // An empty box starts the browser at the desktop. Otherwise %VAR% references are
            // expanded so the dialog can locate the folder, but the box then receives the dialog's
            // expanded path.
            if (!String.IsNullOrEmpty(path)) {
                path = Environment.ExpandEnvironmentVariables(path);
            } else {
                path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            }

            using (FolderBrowserDialog dlg = new FolderBrowserDialog()) {
                dlg.SelectedPath = path;
                // Cancelling leaves the text box unchanged.
                if (dlg.ShowDialog() != DialogResult.OK) {
                    return;
                }

                this.txtRootPath.Text = dlg.SelectedPath;
            } // using (dlg=new FolderBrowserDialog()) 
        }

        /// <summary>
        /// A false result sets DialogResult.None, which keeps the dialog open even though the
        /// button's own DialogResult is OK.
        /// </summary>
        protected void btnAccept_Click(object sender, EventArgs e)
        {
            if (this.SaveSetting()) {
                this.DialogResult = DialogResult.OK;
            } else {
                this.DialogResult = DialogResult.None;
            }
        }

        #region Overridden_methods

        protected override void Dispose(bool disposing)
        {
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

        #endregion
    }
}
