using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalsaZa.ZWheel.Plugin
{
	partial class ShortCutSetup
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.PictureBox picExecIcon;

		private System.Windows.Forms.TextBox txtExecName;

		private System.Windows.Forms.GroupBox grpSettings;

		private System.Windows.Forms.Label lblExecFile;

		private System.Windows.Forms.TextBox txtExecFile;

		private System.Windows.Forms.Button btnExecFile;

		private System.Windows.Forms.Label lblExecArgs;

		private System.Windows.Forms.TextBox txtExecArgs;

		private System.Windows.Forms.Label lblWorkPath;

		private System.Windows.Forms.TextBox txtWorkPath;

		private System.Windows.Forms.Button btnWorkPath;

		private System.Windows.Forms.Label lblWinStyle;

		private System.Windows.Forms.ComboBox cmbWinStyle;

		private System.Windows.Forms.CheckBox chkExecCtrl;

		private System.Windows.Forms.Label lblIconFile;

		private System.Windows.Forms.TextBox txtIconFile;

		private System.Windows.Forms.Button btnIconFile;

		private System.Windows.Forms.Label lblIcoIndex;

		private System.Windows.Forms.NumericUpDown numIcoIndex;

		private System.Windows.Forms.Button btnAccept;

		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナサポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager componentResourceManager = 
				new System.ComponentModel.ComponentResourceManager(
					typeof (TalsaZa.ZWheel.Plugin.ShortCutSetup));
			this.btnAccept = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblExecFile = new System.Windows.Forms.Label();
			this.lblExecArgs = new System.Windows.Forms.Label();
			this.lblWorkPath = new System.Windows.Forms.Label();
			this.lblIconFile = new System.Windows.Forms.Label();
			this.lblIcoIndex = new System.Windows.Forms.Label();
			this.txtExecName = new System.Windows.Forms.TextBox();
			this.txtExecFile = new System.Windows.Forms.TextBox();
			this.txtWorkPath = new System.Windows.Forms.TextBox();
			this.txtExecArgs = new System.Windows.Forms.TextBox();
			this.txtIconFile = new System.Windows.Forms.TextBox();
			this.numIcoIndex = new System.Windows.Forms.NumericUpDown();
			this.btnExecFile = new System.Windows.Forms.Button();
			this.btnWorkPath = new System.Windows.Forms.Button();
			this.btnIconFile = new System.Windows.Forms.Button();
			this.picExecIcon = new System.Windows.Forms.PictureBox();
			this.lblWinStyle = new System.Windows.Forms.Label();
			this.cmbWinStyle = new System.Windows.Forms.ComboBox();
			this.chkExecCtrl = new System.Windows.Forms.CheckBox();
			this.grpSettings = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize) (this.numIcoIndex)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.picExecIcon)).BeginInit();
			this.grpSettings.SuspendLayout();
			this.SuspendLayout();
			//
			// btnAccept
			//
			this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnAccept.Location = new System.Drawing.Point(185, 220);
			this.btnAccept.Name = "btnAccept";
			this.btnAccept.Size = new System.Drawing.Size(75, 23);
			this.btnAccept.TabIndex = 2;
			this.btnAccept.Text = "OK";
			this.btnAccept.UseVisualStyleBackColor = true;
			this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(266, 220);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			//
			// lblExecFile
			//
			this.lblExecFile.AutoSize = true;
			this.lblExecFile.Location = new System.Drawing.Point(12, 18);
			this.lblExecFile.Name = "lblExecFile";
			this.lblExecFile.Size = new System.Drawing.Size(65, 12);
			this.lblExecFile.TabIndex = 1;
			this.lblExecFile.Text = "コマンドパス：";
			//
			// lblExecArgs
			//
			this.lblExecArgs.AutoSize = true;
			this.lblExecArgs.Location = new System.Drawing.Point(12, 43);
			this.lblExecArgs.Name = "lblExecArgs";
			this.lblExecArgs.Size = new System.Drawing.Size(70, 12);
			this.lblExecArgs.TabIndex = 4;
			this.lblExecArgs.Text = "コマンド引数：";
			//
			// lblWorkPath
			//
			this.lblWorkPath.AutoSize = true;
			this.lblWorkPath.Location = new System.Drawing.Point(12, 68);
			this.lblWorkPath.Name = "lblWorkPath";
			this.lblWorkPath.Size = new System.Drawing.Size(70, 12);
			this.lblWorkPath.TabIndex = 6;
			this.lblWorkPath.Text = "作業フォルダ：";
			//
			// lblIconFile
			//
			this.lblIconFile.AutoSize = true;
			this.lblIconFile.Location = new System.Drawing.Point(12, 120);
			this.lblIconFile.Name = "lblIconFile";
			this.lblIconFile.Size = new System.Drawing.Size(65, 12);
			this.lblIconFile.TabIndex = 12;
			this.lblIconFile.Text = "アイコンパス：";
			//
			// lblIcoIndex
			//
			this.lblIcoIndex.AutoSize = true;
			this.lblIcoIndex.Location = new System.Drawing.Point(12, 145);
			this.lblIcoIndex.Name = "lblIcoIndex";
			this.lblIcoIndex.Size = new System.Drawing.Size(58, 12);
			this.lblIcoIndex.TabIndex = 15;
			this.lblIcoIndex.Text = "アイコンＩＤ：";
			//
			// txtExecName
			//
			this.txtExecName.Location = new System.Drawing.Point(72, 14);
			this.txtExecName.MaxLength = 260;
			this.txtExecName.Name = "txtExecName";
			this.txtExecName.Size = new System.Drawing.Size(259, 19);
			this.txtExecName.TabIndex = 0;
			//
			// txtExecFile
			//
			this.txtExecFile.Location = new System.Drawing.Point(93, 15);
			this.txtExecFile.MaxLength = 260;
			this.txtExecFile.Name = "txtExecFile";
			this.txtExecFile.Size = new System.Drawing.Size(188, 19);
			this.txtExecFile.TabIndex = 2;
			this.txtExecFile.Validated += new System.EventHandler(this.Control_Changed);
			//
			// txtWorkPath
			//
			this.txtWorkPath.Location = new System.Drawing.Point(93, 65);
			this.txtWorkPath.MaxLength = 260;
			this.txtWorkPath.Name = "txtWorkPath";
			this.txtWorkPath.Size = new System.Drawing.Size(188, 19);
			this.txtWorkPath.TabIndex = 7;
			//
			// txtExecArgs
			//
			this.txtExecArgs.Location = new System.Drawing.Point(93, 40);
			this.txtExecArgs.MaxLength = 260;
			this.txtExecArgs.Name = "txtExecArgs";
			this.txtExecArgs.Size = new System.Drawing.Size(188, 19);
			this.txtExecArgs.TabIndex = 5;
			//
			// txtIconFile
			//
			this.txtIconFile.Location = new System.Drawing.Point(93, 117);
			this.txtIconFile.MaxLength = 260;
			this.txtIconFile.Name = "txtIconFile";
			this.txtIconFile.Size = new System.Drawing.Size(188, 19);
			this.txtIconFile.TabIndex = 13;
			this.txtIconFile.Validated += new System.EventHandler(this.Control_Changed);
			//
			// numIcoIndex
			//
			this.numIcoIndex.Location = new System.Drawing.Point(93, 143);
			this.numIcoIndex.Maximum = new decimal(new int[] {32767, 0, 0, 0});
			this.numIcoIndex.Name = "numIcoIndex";
			this.numIcoIndex.Size = new System.Drawing.Size(69, 19);
			this.numIcoIndex.TabIndex = 16;
			this.numIcoIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numIcoIndex.ValueChanged += new System.EventHandler(this.Control_Changed);
			//
			// btnExecFile
			//
			this.btnExecFile.Location = new System.Drawing.Point(287, 13);
			this.btnExecFile.Name = "btnExecFile";
			this.btnExecFile.Size = new System.Drawing.Size(30, 23);
			this.btnExecFile.TabIndex = 3;
			this.btnExecFile.Text = "...";
			this.btnExecFile.UseVisualStyleBackColor = true;
			this.btnExecFile.Click += new System.EventHandler(this.btnExecFile_Click);
			//
			// btnWorkPath
			//
			this.btnWorkPath.Location = new System.Drawing.Point(287, 63);
			this.btnWorkPath.Name = "btnWorkPath";
			this.btnWorkPath.Size = new System.Drawing.Size(30, 23);
			this.btnWorkPath.TabIndex = 8;
			this.btnWorkPath.Text = "...";
			this.btnWorkPath.UseVisualStyleBackColor = true;
			this.btnWorkPath.Click += new System.EventHandler(this.btnWorkPath_Click);
			//
			// btnIconFile
			//
			this.btnIconFile.Location = new System.Drawing.Point(287, 115);
			this.btnIconFile.Name = "btnIconFile";
			this.btnIconFile.Size = new System.Drawing.Size(30, 23);
			this.btnIconFile.TabIndex = 14;
			this.btnIconFile.Text = "...";
			this.btnIconFile.UseVisualStyleBackColor = true;
			this.btnIconFile.Click += new System.EventHandler(this.btnIconFile_Click);
			//
			// picExecIcon
			//
			this.picExecIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.picExecIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picExecIcon.Location = new System.Drawing.Point(14, 9);
			this.picExecIcon.Name = "picExecIcon";
			this.picExecIcon.Size = new System.Drawing.Size(28, 28);
			this.picExecIcon.TabIndex = 17;
			this.picExecIcon.TabStop = false;
			//
			// lblWinStyle
			//
			this.lblWinStyle.AutoSize = true;
			this.lblWinStyle.Location = new System.Drawing.Point(12, 94);
			this.lblWinStyle.Name = "lblWinStyle";
			this.lblWinStyle.Size = new System.Drawing.Size(78, 12);
			this.lblWinStyle.TabIndex = 9;
			this.lblWinStyle.Text = "ウィンドウ状態：";
			//
			// cmbWinStyle
			//
			this.cmbWinStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWinStyle.FormattingEnabled = true;
			this.cmbWinStyle.Items.AddRange(new object[] {"通常", "非表示", "最小化", "最大化"});
			this.cmbWinStyle.Location = new System.Drawing.Point(93, 91);
			this.cmbWinStyle.Name = "cmbWinStyle";
			this.cmbWinStyle.Size = new System.Drawing.Size(69, 20);
			this.cmbWinStyle.TabIndex = 10;
			//
			// chkExecCtrl
			//
			this.chkExecCtrl.AutoSize = true;
			this.chkExecCtrl.Location = new System.Drawing.Point(181, 94);
			this.chkExecCtrl.Name = "chkExecCtrl";
			this.chkExecCtrl.Size = new System.Drawing.Size(105, 16);
			this.chkExecCtrl.TabIndex = 11;
			this.chkExecCtrl.Text = "多重起動を抑制";
			this.chkExecCtrl.UseVisualStyleBackColor = true;
			//
			// grpSettings
			//
			this.grpSettings.Controls.Add(this.chkExecCtrl);
			this.grpSettings.Controls.Add(this.lblExecFile);
			this.grpSettings.Controls.Add(this.cmbWinStyle);
			this.grpSettings.Controls.Add(this.lblExecArgs);
			this.grpSettings.Controls.Add(this.lblWorkPath);
			this.grpSettings.Controls.Add(this.numIcoIndex);
			this.grpSettings.Controls.Add(this.lblWinStyle);
			this.grpSettings.Controls.Add(this.btnExecFile);
			this.grpSettings.Controls.Add(this.txtExecFile);
			this.grpSettings.Controls.Add(this.lblIcoIndex);
			this.grpSettings.Controls.Add(this.txtExecArgs);
			this.grpSettings.Controls.Add(this.txtWorkPath);
			this.grpSettings.Controls.Add(this.lblIconFile);
			this.grpSettings.Controls.Add(this.btnIconFile);
			this.grpSettings.Controls.Add(this.btnWorkPath);
			this.grpSettings.Controls.Add(this.txtIconFile);
			this.grpSettings.Location = new System.Drawing.Point(14, 45);
			this.grpSettings.Name = "grpSettings";
			this.grpSettings.Size = new System.Drawing.Size(327, 169);
			this.grpSettings.TabIndex = 1;
			this.grpSettings.TabStop = false;
			this.grpSettings.Text = "設定";
			//
			// ShortCutSetup
			//
			this.AcceptButton = this.btnAccept;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(350, 249);
			this.Controls.Add(this.btnAccept);
			this.Controls.Add(this.picExecIcon);
			this.Controls.Add(this.txtExecName);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.grpSettings);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon) (componentResourceManager.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShortCutSetup";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ショートカットの設定";
			((System.ComponentModel.ISupportInitialize) (this.numIcoIndex)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.picExecIcon)).EndInit();
			this.grpSettings.ResumeLayout(false);
			this.grpSettings.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
