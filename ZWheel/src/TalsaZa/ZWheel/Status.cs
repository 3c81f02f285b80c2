/*
 * A small, always-on-top, read-only text window placed at the primary screen's bottom-right
 * working-area corner. Its three labelled lines are read and replaced through StatusContent. Size
 * limits keep it 80 high and 200 to 500 wide.
 */
namespace TalsaZa.ZWheel {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal class Status : Form {
        // コンテナ
        private System.ComponentModel.IContainer components;
        
        // コントロール
        private System.Windows.Forms.TextBox txtStatus;

        // コンストラクタ
        public Status() {
            // A failure during construction disposes the half-built form and rethrows, so no form
            // reaches the caller.
            try {
                // 初期化
                InitializeComponent();

                // 画面右下に配置する
                this.Left = Screen.PrimaryScreen.WorkingArea.Right - Size.Width;
                // InitializeComponent must run first so that Size is set. The window's
                // bottom-right corner is placed at the working area's bottom-right corner.
                this.Top = Screen.PrimaryScreen.WorkingArea.Bottom - Size.Height;
            } catch {
                Dispose(true);
                throw;
            }
        }

        private void DisposeComponents() {
            if ((this.components != null)) {
                this.components.Dispose();
            }
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Status));
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtStatus
            // 
            this.txtStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtStatus.Location = new System.Drawing.Point(0, 0);
            this.txtStatus.Multiline = true;
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            this.txtStatus.Size = new System.Drawing.Size(194, 43);
            this.txtStatus.TabIndex = 0;
            this.txtStatus.TabStop = false;
            this.txtStatus.Text = "【位置】\r\n【対象】\r\n【動作】";
            this.txtStatus.WordWrap = false;
            // 
            // Status
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(194, 43);
            this.Controls.Add(this.txtStatus);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(500, 80);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(200, 80);
            this.Name = "Status";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "情報 - ZWheel";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        // プロパティ
        public String StatusContent {
            // Reads and writes the text box directly.
            get { return txtStatus.Text; }
            // Setting replaces the whole text, including the designer's three labelled lines.
            set { txtStatus.Text = value; }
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
