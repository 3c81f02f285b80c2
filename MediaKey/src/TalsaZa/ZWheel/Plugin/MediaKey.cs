/*
 * A plugin module that sends one browser command, such as home, back or refresh, to a parent
 * window as a WM_APPCOMMAND message. The command is chosen by the integer "ToolType" in the module
 * data, which is 0 when absent. The same index picks the button image, the popup text and the
 * entry in the command table, so these must stay in the same order as the setup combo's items.
 * MediaKeySetup reads the index into its combo and writes it back only when OK is pressed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Media;
using System.Runtime.InteropServices;

namespace TalsaZa.ZWheel.Plugin {
	/// <summary>
	/// 機能モジュールを属性付けるための属性クラスです。
	/// </summary>
	public class MediaKeyAttribute : ModuleInfoAttribute {

		// 動作ボタンの画像を取得
		public override Bitmap GetButtonBitmap(ModuleData data) {
			Bitmap imgRet = null;
			int iToolType = 0;
			ComponentResourceManager plugInfo = new ComponentResourceManager(typeof(MediaKey));

			// With no stored ToolType, index 0 is used, so the image key becomes "Img.MediaKey0".
			if (data.ContainsKey("ToolType")) {
				iToolType = Convert.ToInt32(data["ToolType"]);
			}
			imgRet = (Bitmap)plugInfo.GetObject("Img.MediaKey" + iToolType);
			return imgRet;
		}

		/// <summary>
		/// The dialog writes into data itself through SaveSetting, so true means data may have
		/// changed.
		/// </summary>
		public override bool ShowSetupDialog(ModuleData data) {
			using (MediaKeySetup setupdlg = new MediaKeySetup(data)) {
				return (setupdlg.ShowDialog() == DialogResult.OK);
			}
		}

	}

	[MediaKeyAttribute(
		Resource = typeof(MediaKey),
		PartKey = "PluginPart",
		NameKey = "PluginName",
		NoteKey = "PluginNote",
		IconKey = "Ico.Plugin",
		Version = "1,0,0,0"
	)]

	public class MediaKey : ModuleBase {
		public MediaKey() : base() {

		}
		// プラグイン名を取得
		public override string GetPopupText() {
			string strRet = null;
			ComponentResourceManager plugInfo = new ComponentResourceManager(typeof(MediaKey));
			int iToolType = 0;

			if (Data.ContainsKey("ToolType")) {
				iToolType = Convert.ToInt32(Data["ToolType"]);
			}
			strRet = plugInfo.GetString("MediaKeyName" + iToolType);
			return strRet;
		}

		// 動作ボタン前景画像を取得
		public override Bitmap GetForeImage(ImageType type) {
			Bitmap imgRet = null;
			int iToolType = 0;
			ComponentResourceManager plugInfo = new ComponentResourceManager(typeof(MediaKey));

			if (Data.ContainsKey("ToolType")) {
				iToolType = Convert.ToInt32(Data["ToolType"]);
			}
			imgRet = (Bitmap)plugInfo.GetObject("Img.MediaKey" + iToolType);
			return imgRet;
		}

		// 動作ボタン背景画像を取得
		public override Bitmap GetBackImage(ImageType type) {
			Bitmap imgRet = null;
			ComponentResourceManager plugInfo = new ComponentResourceManager(typeof(MediaKey));
			// Any other ImageType leaves imgRet null.
			if (type == ImageType.MouseEnter) {
				imgRet = (Bitmap)plugInfo.GetObject("Img.BtnEnter");
			} else if (type == ImageType.MouseLeave) {
				imgRet = (Bitmap)plugInfo.GetObject("Img.BtnLeave");
			} else if (type == ImageType.MouseClick) {
				imgRet = (Bitmap)plugInfo.GetObject("Img.BtnClick");
			}
			return imgRet;
		}

		// WM_APPCOMMAND を送る
		[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SendMessageW", SetLastError = true)]
		private static extern IntPtr SendMessageW(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Win32 WM_APPCOMMAND message ID.
		/// </summary>
		private const uint WM_APPCOMMAND = 0x0319;

		// コンボの順（ホーム、戻る、進む、更新、中止、検索、お気に入り）の APPCOMMAND_BROWSER_*
		private static readonly int[] s_AppCommands = { 7, 1, 2, 3, 4, 5, 6 };

		// 動作ボタンのコマンドを実行
		public override bool ExecCommand(ModuleArgs args) {
			// ToolType indexes s_AppCommands, so it is expected to lie in 0..6. For example,
			// ToolType 3 (更新) gives command 3, and 3 << 16 gives an lParam of 0x30000. The low
			// word is 0, so no device or key-state bits are sent.
			int iToolType = 0;

			if (Data.ContainsKey("ToolType")) {
				iToolType = Convert.ToInt32(Data["ToolType"]);
			}
			// 対象ウィンドウがなければ送らない
			if (args.ParentWindow == IntPtr.Zero) {
				// No message is sent, and the caller gets false.
				return false;
			}
			// コマンドは lParam の上位ワード
			SendMessageW(args.ParentWindow, WM_APPCOMMAND, args.ParentWindow, new IntPtr(s_AppCommands[iToolType] << 16));
			// SendMessageW waits for the target window to handle the message, and its result is
			// not checked.
			return true;
		}

	} //MediaKey

	public class MediaKeySetup : Form {
		private Button btnAccept;
		private PictureBox picToolType;
		private Button btnCancel;
		private ComboBox cmbToolType;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// そのプrグラムのモジュール・データを設定
		/// </summary>
		protected ModuleData m_ModuleData = null;


		/// <summary>
		/// セットアップ画面表示
		/// </summary>
		public MediaKeySetup(ModuleData data) {
			// The controls and their SelectedIndexChanged handler must exist before LoadSetting
			// sets SelectedIndex.
			InitializeComponent();
			m_ModuleData = data;

			LoadSetting();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		private void DisposeComponents() {
			if (components != null) {
				components.Dispose();
			}
		}

		#region Windows フォーム デザイナで生成されたコード を以下に示します。

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで書き換えないでください。
		/// </summary>
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MediaKeySetup));
			this.btnAccept = new System.Windows.Forms.Button();
			this.picToolType = new System.Windows.Forms.PictureBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.cmbToolType = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.picToolType)).BeginInit();
			this.SuspendLayout();
			// 
			// btnAccept
			// 
			this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnAccept.Location = new System.Drawing.Point(87, 50);
			this.btnAccept.Name = "btnAccept";
			this.btnAccept.Size = new System.Drawing.Size(75, 23);
			this.btnAccept.TabIndex = 19;
			this.btnAccept.Text = "OK";
			this.btnAccept.UseVisualStyleBackColor = true;
			this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
			// 
			// picToolType
			// 
			this.picToolType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.picToolType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picToolType.Location = new System.Drawing.Point(14, 9);
			this.picToolType.Name = "picToolType";
			this.picToolType.Size = new System.Drawing.Size(28, 28);
			this.picToolType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picToolType.TabIndex = 21;
			this.picToolType.TabStop = false;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(168, 50);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 20;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// cmbToolType
			// 
			this.cmbToolType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbToolType.FormattingEnabled = true;
			this.cmbToolType.Items.AddRange(new object[] {
            "ホーム",
            "戻る",
            "進む",
            "更新",
            "中止",
            "検索",
            "お気に入り"});
			this.cmbToolType.Location = new System.Drawing.Point(60, 13);
			this.cmbToolType.Name = "cmbToolType";
			this.cmbToolType.Size = new System.Drawing.Size(183, 20);
			this.cmbToolType.TabIndex = 22;
			this.cmbToolType.SelectedIndexChanged += new System.EventHandler(this.cmbToolType_Value);
			// 
			// MediaKeySetup
			// 
			this.AcceptButton = this.btnAccept;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(255, 82);
			this.Controls.Add(this.cmbToolType);
			this.Controls.Add(this.btnAccept);
			this.Controls.Add(this.picToolType);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MediaKeySetup";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "マルチメディアキーの設定";
			((System.ComponentModel.ISupportInitialize)(this.picToolType)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		/// <summary>
		/// 保存されているデータを読み込み
		/// </summary>
		protected bool LoadSetting() {
			bool 	rslt = true;

			// データの取出し
			if (m_ModuleData.ContainsKey("ToolType")) {
				// Setting SelectedIndex raises SelectedIndexChanged, so cmbToolType_Value shows
				// the matching image at once.
				cmbToolType.SelectedIndex = Convert.ToInt32(m_ModuleData["ToolType"]);
			} else {
				// On a new combo the index moves from -1 to 0, so the event still fires and the
				// picture is filled.
				cmbToolType.SelectedIndex = 0;
			}

			return rslt;
		}

		/// <summary>
		/// コントロールの内容を保存
		/// </summary>
		protected bool SaveSetting() {
			// Stores the index as an int, and later reads convert it back with Convert.ToInt32.
			bool 	rslt = true;

			// データの登録

			m_ModuleData["ToolType"] = cmbToolType.SelectedIndex;
			return rslt;
		}

		/// <summary>
		/// 表示する画像を変更
		/// </summary>
		protected void cmbToolType_Value(object sender, EventArgs e) {
			// リソース・アクセス
			ComponentResourceManager plugInfo = new ComponentResourceManager(typeof(MediaKey));
			// Uses MediaKey's resources, so the preview matches the image GetForeImage returns for
			// the same index.
			picToolType.Image = (Bitmap)plugInfo.GetObject("Img.MediaKey" + cmbToolType.SelectedIndex);
		}

		/// <summary>
		/// 応答ボタンが押されたときの処理
		/// </summary>
		protected void btnAccept_Click(object sender, EventArgs e) {
			// This runs before the OK button's DialogResult closes the form, so the index is saved
			// first. DialogResult.None would keep the dialog open.
			if (SaveSetting()) {
				DialogResult = DialogResult.OK;
			} else {
				DialogResult = DialogResult.None;
			}
		}

		/// <summary>
		/// Managed components are released only when disposing is true, and the finally block makes
		/// sure the base form is disposed even if that step throws.
		/// </summary>
		protected override void Dispose(bool disposing) {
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
