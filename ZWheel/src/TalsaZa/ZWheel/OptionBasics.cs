/*
 * A settings page that shows and edits the window transparency, the action for each of five mouse
 * buttons (wheel button plus four extended buttons) and two cursor-warp flags. The constructor
 * builds the controls, then InitControl fills each button's combo box with Nothing, Standard and
 * one entry per module type carrying ModuleInfoAttribute. LoadSetting copies the current
 * document's CommonSetting and CursorSetting into the controls and SaveSetting writes them back.
 * Each combo and its "..." button point at each other through Tag, so the shared handlers find
 * their partner without knowing which slot fired.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace TalsaZa.ZWheel {
	class OptionBasics : UserControl {
		public OptionBasics() {
			// If either setup step throws, the control is disposed before the exception is
			// rethrown.
			try {
				InitializeComponent();
				InitControl();
			} catch {
				base.Dispose(true);
				throw;
			}
		}

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// リソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージドリソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				try {
					if (components != null) {
						components.Dispose();
					}
				} finally {
					base.Dispose(true);
				}
			} else {
				base.Dispose(false);
			}
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.grpCursorBase = new System.Windows.Forms.GroupBox();
			this.chkWarpCursorX = new System.Windows.Forms.CheckBox();
			this.chkWarpCursorY = new System.Windows.Forms.CheckBox();
			this.grpCommonBase = new System.Windows.Forms.GroupBox();
			this.grpButtonInfo = new System.Windows.Forms.GroupBox();
			this.btnButtonInfo4 = new System.Windows.Forms.Button();
			this.btnButtonInfo3 = new System.Windows.Forms.Button();
			this.btnButtonInfo2 = new System.Windows.Forms.Button();
			this.btnButtonInfo1 = new System.Windows.Forms.Button();
			this.btnButtonInfo0 = new System.Windows.Forms.Button();
			this.cmbButtonInfo4 = new System.Windows.Forms.ComboBox();
			this.cmbButtonInfo3 = new System.Windows.Forms.ComboBox();
			this.cmbButtonInfo2 = new System.Windows.Forms.ComboBox();
			this.lblButtonInfo4 = new System.Windows.Forms.Label();
			this.cmbButtonInfo1 = new System.Windows.Forms.ComboBox();
			this.lblButtonInfo3 = new System.Windows.Forms.Label();
			this.cmbButtonInfo0 = new System.Windows.Forms.ComboBox();
			this.lblButtonInfo2 = new System.Windows.Forms.Label();
			this.lblButtonInfo1 = new System.Windows.Forms.Label();
			this.lblButtonInfo0 = new System.Windows.Forms.Label();
			this.txtTransparent = new System.Windows.Forms.Label();
			this.scrTransparent = new System.Windows.Forms.TrackBar();
			this.lblTransparent = new System.Windows.Forms.Label();
			this.grpCursorBase.SuspendLayout();
			this.grpCommonBase.SuspendLayout();
			this.grpButtonInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.scrTransparent)).BeginInit();
			this.SuspendLayout();
			//
			// grpCursorBase
			//
			this.grpCursorBase.Controls.Add(this.chkWarpCursorX);
			this.grpCursorBase.Controls.Add(this.chkWarpCursorY);
			this.grpCursorBase.Location = new System.Drawing.Point(11, 247);
			this.grpCursorBase.Name = "grpCursorBase";
			this.grpCursorBase.Size = new System.Drawing.Size(399, 43);
			this.grpCursorBase.TabIndex = 1;
			this.grpCursorBase.TabStop = false;
			this.grpCursorBase.Text = "カーソル設定";
			//
			// chkWarpCursorX
			//
			this.chkWarpCursorX.AutoSize = true;
			this.chkWarpCursorX.Location = new System.Drawing.Point(29, 18);
			this.chkWarpCursorX.Name = "chkWarpCursorX";
			this.chkWarpCursorX.Size = new System.Drawing.Size(96, 16);
			this.chkWarpCursorX.TabIndex = 0;
			this.chkWarpCursorX.Text = "ワープ(左⇔右)";
			this.chkWarpCursorX.UseVisualStyleBackColor = true;
			//
			// chkWarpCursorY
			//
			this.chkWarpCursorY.AutoSize = true;
			this.chkWarpCursorY.Location = new System.Drawing.Point(150, 18);
			this.chkWarpCursorY.Name = "chkWarpCursorY";
			this.chkWarpCursorY.Size = new System.Drawing.Size(96, 16);
			this.chkWarpCursorY.TabIndex = 1;
			this.chkWarpCursorY.Text = "ワープ(上⇔下)";
			this.chkWarpCursorY.UseVisualStyleBackColor = true;
			//
			// grpCommonBase
			//
			this.grpCommonBase.Controls.Add(this.grpButtonInfo);
			this.grpCommonBase.Controls.Add(this.txtTransparent);
			this.grpCommonBase.Controls.Add(this.scrTransparent);
			this.grpCommonBase.Controls.Add(this.lblTransparent);
			this.grpCommonBase.Location = new System.Drawing.Point(11, 8);
			this.grpCommonBase.Name = "grpCommonBase";
			this.grpCommonBase.Size = new System.Drawing.Size(399, 223);
			this.grpCommonBase.TabIndex = 0;
			this.grpCommonBase.TabStop = false;
			this.grpCommonBase.Text = "基本動作設定";
			//
			// grpButtonInfo
			//
			this.grpButtonInfo.Controls.Add(this.btnButtonInfo4);
			this.grpButtonInfo.Controls.Add(this.btnButtonInfo3);
			this.grpButtonInfo.Controls.Add(this.btnButtonInfo2);
			this.grpButtonInfo.Controls.Add(this.btnButtonInfo1);
			this.grpButtonInfo.Controls.Add(this.btnButtonInfo0);
			this.grpButtonInfo.Controls.Add(this.cmbButtonInfo4);
			this.grpButtonInfo.Controls.Add(this.cmbButtonInfo3);
			this.grpButtonInfo.Controls.Add(this.cmbButtonInfo2);
			this.grpButtonInfo.Controls.Add(this.lblButtonInfo4);
			this.grpButtonInfo.Controls.Add(this.cmbButtonInfo1);
			this.grpButtonInfo.Controls.Add(this.lblButtonInfo3);
			this.grpButtonInfo.Controls.Add(this.cmbButtonInfo0);
			this.grpButtonInfo.Controls.Add(this.lblButtonInfo2);
			this.grpButtonInfo.Controls.Add(this.lblButtonInfo1);
			this.grpButtonInfo.Controls.Add(this.lblButtonInfo0);
			this.grpButtonInfo.Location = new System.Drawing.Point(20, 49);
			this.grpButtonInfo.Name = "grpButtonInfo";
			this.grpButtonInfo.Size = new System.Drawing.Size(362, 162);
			this.grpButtonInfo.TabIndex = 3;
			this.grpButtonInfo.TabStop = false;
			this.grpButtonInfo.Text = "マウスボタンの動作";
			//
			// btnButtonInfo4
			//
			this.btnButtonInfo4.Location = new System.Drawing.Point(318, 128);
			this.btnButtonInfo4.Name = "btnButtonInfo4";
			this.btnButtonInfo4.Size = new System.Drawing.Size(28, 20);
			this.btnButtonInfo4.TabIndex = 14;
			this.btnButtonInfo4.Text = "...";
			this.btnButtonInfo4.UseVisualStyleBackColor = true;
			this.btnButtonInfo4.Click += new System.EventHandler(this.btnButtonInfoX_Click);
			//
			// btnButtonInfo3
			//
			this.btnButtonInfo3.Location = new System.Drawing.Point(318, 102);
			this.btnButtonInfo3.Name = "btnButtonInfo3";
			this.btnButtonInfo3.Size = new System.Drawing.Size(28, 20);
			this.btnButtonInfo3.TabIndex = 11;
			this.btnButtonInfo3.Text = "...";
			this.btnButtonInfo3.UseVisualStyleBackColor = true;
			this.btnButtonInfo3.Click += new System.EventHandler(this.btnButtonInfoX_Click);
			//
			// btnButtonInfo2
			//
			this.btnButtonInfo2.Location = new System.Drawing.Point(318, 76);
			this.btnButtonInfo2.Name = "btnButtonInfo2";
			this.btnButtonInfo2.Size = new System.Drawing.Size(28, 20);
			this.btnButtonInfo2.TabIndex = 8;
			this.btnButtonInfo2.Text = "...";
			this.btnButtonInfo2.UseVisualStyleBackColor = true;
			this.btnButtonInfo2.Click += new System.EventHandler(this.btnButtonInfoX_Click);
			//
			// btnButtonInfo1
			//
			this.btnButtonInfo1.Location = new System.Drawing.Point(318, 50);
			this.btnButtonInfo1.Name = "btnButtonInfo1";
			this.btnButtonInfo1.Size = new System.Drawing.Size(28, 20);
			this.btnButtonInfo1.TabIndex = 5;
			this.btnButtonInfo1.Text = "...";
			this.btnButtonInfo1.UseVisualStyleBackColor = true;
			this.btnButtonInfo1.Click += new System.EventHandler(this.btnButtonInfoX_Click);
			//
			// btnButtonInfo0
			//
			this.btnButtonInfo0.Location = new System.Drawing.Point(318, 24);
			this.btnButtonInfo0.Name = "btnButtonInfo0";
			this.btnButtonInfo0.Size = new System.Drawing.Size(28, 20);
			this.btnButtonInfo0.TabIndex = 2;
			this.btnButtonInfo0.Text = "...";
			this.btnButtonInfo0.UseVisualStyleBackColor = true;
			this.btnButtonInfo0.Click += new System.EventHandler(this.btnButtonInfoX_Click);
			//
			// cmbButtonInfo4
			//
			this.cmbButtonInfo4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbButtonInfo4.FormattingEnabled = true;
			this.cmbButtonInfo4.Location = new System.Drawing.Point(89, 128);
			this.cmbButtonInfo4.Name = "cmbButtonInfo4";
			this.cmbButtonInfo4.Size = new System.Drawing.Size(222, 20);
			this.cmbButtonInfo4.Sorted = true;
			this.cmbButtonInfo4.TabIndex = 13;
			this.cmbButtonInfo4.SelectedIndexChanged += new System.EventHandler(this.cmbButtonInfoX_Change);
			//
			// cmbButtonInfo3
			//
			this.cmbButtonInfo3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbButtonInfo3.FormattingEnabled = true;
			this.cmbButtonInfo3.Location = new System.Drawing.Point(89, 102);
			this.cmbButtonInfo3.Name = "cmbButtonInfo3";
			this.cmbButtonInfo3.Size = new System.Drawing.Size(222, 20);
			this.cmbButtonInfo3.Sorted = true;
			this.cmbButtonInfo3.TabIndex = 10;
			this.cmbButtonInfo3.SelectedIndexChanged += new System.EventHandler(this.cmbButtonInfoX_Change);
			//
			// cmbButtonInfo2
			//
			this.cmbButtonInfo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbButtonInfo2.FormattingEnabled = true;
			this.cmbButtonInfo2.Location = new System.Drawing.Point(89, 76);
			this.cmbButtonInfo2.Name = "cmbButtonInfo2";
			this.cmbButtonInfo2.Size = new System.Drawing.Size(222, 20);
			this.cmbButtonInfo2.Sorted = true;
			this.cmbButtonInfo2.TabIndex = 7;
			this.cmbButtonInfo2.SelectedIndexChanged += new System.EventHandler(this.cmbButtonInfoX_Change);
			//
			// lblButtonInfo4
			//
			this.lblButtonInfo4.AutoSize = true;
			this.lblButtonInfo4.Location = new System.Drawing.Point(10, 131);
			this.lblButtonInfo4.Name = "lblButtonInfo4";
			this.lblButtonInfo4.Size = new System.Drawing.Size(64, 12);
			this.lblButtonInfo4.TabIndex = 12;
			this.lblButtonInfo4.Text = "拡張ボタン4:";
			//
			// cmbButtonInfo1
			//
			this.cmbButtonInfo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbButtonInfo1.FormattingEnabled = true;
			this.cmbButtonInfo1.Location = new System.Drawing.Point(89, 50);
			this.cmbButtonInfo1.Name = "cmbButtonInfo1";
			this.cmbButtonInfo1.Size = new System.Drawing.Size(222, 20);
			this.cmbButtonInfo1.Sorted = true;
			this.cmbButtonInfo1.TabIndex = 4;
			this.cmbButtonInfo1.SelectedIndexChanged += new System.EventHandler(this.cmbButtonInfoX_Change);
			//
			// lblButtonInfo3
			//
			this.lblButtonInfo3.AutoSize = true;
			this.lblButtonInfo3.Location = new System.Drawing.Point(10, 105);
			this.lblButtonInfo3.Name = "lblButtonInfo3";
			this.lblButtonInfo3.Size = new System.Drawing.Size(64, 12);
			this.lblButtonInfo3.TabIndex = 9;
			this.lblButtonInfo3.Text = "拡張ボタン3:";
			//
			// cmbButtonInfo0
			//
			this.cmbButtonInfo0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbButtonInfo0.FormattingEnabled = true;
			this.cmbButtonInfo0.Location = new System.Drawing.Point(89, 24);
			this.cmbButtonInfo0.Name = "cmbButtonInfo0";
			this.cmbButtonInfo0.Size = new System.Drawing.Size(222, 20);
			this.cmbButtonInfo0.Sorted = true;
			this.cmbButtonInfo0.TabIndex = 1;
			this.cmbButtonInfo0.SelectedIndexChanged += new System.EventHandler(this.cmbButtonInfoX_Change);
			//
			// lblButtonInfo2
			//
			this.lblButtonInfo2.AutoSize = true;
			this.lblButtonInfo2.Location = new System.Drawing.Point(10, 79);
			this.lblButtonInfo2.Name = "lblButtonInfo2";
			this.lblButtonInfo2.Size = new System.Drawing.Size(64, 12);
			this.lblButtonInfo2.TabIndex = 6;
			this.lblButtonInfo2.Text = "拡張ボタン2:";
			//
			// lblButtonInfo1
			//
			this.lblButtonInfo1.AutoSize = true;
			this.lblButtonInfo1.Location = new System.Drawing.Point(10, 53);
			this.lblButtonInfo1.Name = "lblButtonInfo1";
			this.lblButtonInfo1.Size = new System.Drawing.Size(64, 12);
			this.lblButtonInfo1.TabIndex = 3;
			this.lblButtonInfo1.Text = "拡張ボタン1:";
			//
			// lblButtonInfo0
			//
			this.lblButtonInfo0.AutoSize = true;
			this.lblButtonInfo0.Location = new System.Drawing.Point(10, 27);
			this.lblButtonInfo0.Name = "lblButtonInfo0";
			this.lblButtonInfo0.Size = new System.Drawing.Size(73, 12);
			this.lblButtonInfo0.TabIndex = 0;
			this.lblButtonInfo0.Text = "ホイールボタン:";
			//
			// txtTransparent
			//
			this.txtTransparent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.txtTransparent.Location = new System.Drawing.Point(337, 23);
			this.txtTransparent.Name = "txtTransparent";
			this.txtTransparent.Size = new System.Drawing.Size(45, 18);
			this.txtTransparent.TabIndex = 2;
			this.txtTransparent.Text = "0%";
			this.txtTransparent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// scrTransparent
			//
			this.scrTransparent.AutoSize = false;
			this.scrTransparent.Cursor = System.Windows.Forms.Cursors.Default;
			this.scrTransparent.Location = new System.Drawing.Point(129, 20);
			this.scrTransparent.Maximum = 100;
			this.scrTransparent.Name = "scrTransparent";
			this.scrTransparent.Size = new System.Drawing.Size(202, 23);
			this.scrTransparent.TabIndex = 1;
			this.scrTransparent.TickFrequency = 10;
			this.scrTransparent.TickStyle = System.Windows.Forms.TickStyle.None;
			this.scrTransparent.Scroll += new System.EventHandler(this.scrTransparent_Scroll);
			//
			// lblTransparent
			//
			this.lblTransparent.AutoSize = true;
			this.lblTransparent.Location = new System.Drawing.Point(27, 25);
			this.lblTransparent.Name = "lblTransparent";
			this.lblTransparent.Size = new System.Drawing.Size(96, 12);
			this.lblTransparent.TabIndex = 0;
			this.lblTransparent.Text = "ウィンドウの透明度:";
			//
			// OptionBasics
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpCommonBase);
			this.Controls.Add(this.grpCursorBase);
			this.Name = "OptionBasics";
			this.Size = new System.Drawing.Size(420, 420);
			this.grpCursorBase.ResumeLayout(false);
			this.grpCursorBase.PerformLayout();
			this.grpCommonBase.ResumeLayout(false);
			this.grpCommonBase.PerformLayout();
			this.grpButtonInfo.ResumeLayout(false);
			this.grpButtonInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.scrTransparent)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private GroupBox grpCommonBase;
		private Label lblTransparent;
		private TrackBar scrTransparent;
		private Label txtTransparent;
		private GroupBox grpButtonInfo;
		private Label lblButtonInfo0;
		private Label lblButtonInfo1;
		private Label lblButtonInfo2;
		private Label lblButtonInfo3;
		private Label lblButtonInfo4;
		private ComboBox cmbButtonInfo0;
		private ComboBox cmbButtonInfo1;
		private ComboBox cmbButtonInfo2;
		private ComboBox cmbButtonInfo3;
		private ComboBox cmbButtonInfo4;
		private Button btnButtonInfo0;
		private Button btnButtonInfo1;
		private Button btnButtonInfo2;
		private Button btnButtonInfo3;
		private Button btnButtonInfo4;
		private GroupBox grpCursorBase;
		private CheckBox chkWarpCursorX;
		private CheckBox chkWarpCursorY;
		/// <summary>
		/// Built in InitControl; index i holds the slot for ButtonInfos[i], and the same index in
		/// both arrays is one combo/button pair.
		/// </summary>
		protected ComboBox[] cmbButtonInfos;
		protected Button[] btnButtonInfos;

		public bool LoadSetting() {
			CommonSetting comSetting = null;
			CursorSetting curSetting = null;
			ComboBox[] cmbMouseActions;
			CommonSetting.ButtonInfo item;

			comSetting = ZWheelApp.CurrentDocument.CommonSetting;
			curSetting = ZWheelApp.CurrentDocument.CursorSetting;

			// TrackBar.Value throws if the stored value lies outside 0..100. Setting Value by code
			// does not raise Scroll, so the percentage label is updated by hand.
			scrTransparent.Value = comSetting.Transparent;
			txtTransparent.Text = string.Format("{0}%", comSetting.Transparent);

			// マウスアクション設定
			cmbMouseActions = new ComboBox[5] {
				cmbButtonInfo0,
				cmbButtonInfo1,
				cmbButtonInfo2,
				cmbButtonInfo3,
				cmbButtonInfo4,
			};

			// Matches on both ButtonType and ModuleName, so External entries for different modules
			// stay distinct. Selecting an item raises SelectedIndexChanged, which enables or
			// disables the "..." button.
			for (int i = 0; i < cmbMouseActions.Length; ++i) {
				item = comSetting.ButtonInfos[i];
				foreach (ActionItem action in cmbMouseActions[i].Items) {
					if (action.ButtonType == item.ButtonType &&
						action.ModuleName == item.ModuleName) {
						// データをコピー
						action.ModuleData.CopyTo(item.ModuleData);

						// デフォルトの選択処理
						cmbMouseActions[i].SelectedItem = action;

						break;
					}
				}
				// Reached when no entry matched, for example a module named in the settings that
				// is no longer listed.
				if (cmbMouseActions[i].SelectedItem == null) {
					// なにもしない
					cmbMouseActions[i].SelectedIndex = 0/*0 == Nothing*/;
				}
			}

			chkWarpCursorX.Checked = curSetting.WarpCursorX;
			chkWarpCursorY.Checked = curSetting.WarpCursorY;

			return true;
		}

		public bool SaveSetting() {
			CommonSetting comSetting = null;
			CursorSetting curSetting = null;
			comSetting = ZWheelApp.CurrentDocument.CommonSetting;
			curSetting = ZWheelApp.CurrentDocument.CursorSetting;

			comSetting.Transparent = scrTransparent.Value;

			// マウスアクション設定
			ComboBox[] cmbMouseActions = new ComboBox[5] {
				cmbButtonInfo0,
				cmbButtonInfo1,
				cmbButtonInfo2,
				cmbButtonInfo3,
				cmbButtonInfo4,
			};
			for (int i = 0; i < cmbMouseActions.Length; ++i) {
				CommonSetting.ButtonInfo item = comSetting.ButtonInfos[i];
				ActionItem action = (ActionItem)cmbMouseActions[i].SelectedItem;

				// With no selection the stored entry for that button is left unchanged.
				if (action != null) {
					item.ButtonType = action.ButtonType;
					item.ModuleName = action.ModuleName;
					item.ModuleData.CopyTo(action.ModuleData);
				}
			}

			curSetting.WarpCursorX = chkWarpCursorX.Checked;
			curSetting.WarpCursorY = chkWarpCursorY.Checked;
			return true;
		}

		/// <summary>
		/// One combo entry. Each combo gets its own instances, so a module's ModuleData edited
		/// through one button does not affect another button.
		/// </summary>
		protected class ActionItem {
			public readonly ModuleData ModuleData = new ModuleData();
			public CommonSetting.ButtonType ButtonType;
			public string ModuleName;
			public ModuleInfoAttribute ModuleInfo;

			/// <summary>
			/// The combo shows this text, and because the combos are Sorted the entries are ordered
			/// by it. For Nothing and Standard the text comes from resource strings; for External
			/// it is "part:name" taken from the module attribute.
			/// </summary>
			public override string ToString() {
				switch (ButtonType) {
				case CommonSetting.ButtonType.Nothing:
					return ZWheelApp.CurrentResource.GetString("OptionBasics.ButtonInfo.Nothing");

				case CommonSetting.ButtonType.Standard:
					return ZWheelApp.CurrentResource.GetString("OptionBasics.ButtonInfo.Standard");

				case CommonSetting.ButtonType.External:
					return ModuleInfo.GetModulePart() + ":" +
						ModuleInfo.GetModuleName();

				default:
					return null;
				}
			}
		}

		protected void InitControl() {
			Function f = ZWheelApp.CurrentFunction;
			const int n = 5/*ボタン数*/;

			cmbButtonInfos = new ComboBox[n];
			cmbButtonInfos[0] = cmbButtonInfo0;
			cmbButtonInfos[1] = cmbButtonInfo1;
			cmbButtonInfos[2] = cmbButtonInfo2;
			cmbButtonInfos[3] = cmbButtonInfo3;
			cmbButtonInfos[4] = cmbButtonInfo4;
			btnButtonInfos = new Button[n];
			btnButtonInfos[0] = btnButtonInfo0;
			btnButtonInfos[1] = btnButtonInfo1;
			btnButtonInfos[2] = btnButtonInfo2;
			btnButtonInfos[3] = btnButtonInfo3;
			btnButtonInfos[4] = btnButtonInfo4;

			// Cross-links the pair: the combo's Tag is its button and the button's Tag is its
			// combo.
			for (int i = 0; i < n; ++i) {
				// 紐付け
				cmbButtonInfos[i].Tag = btnButtonInfos[i];
				btnButtonInfos[i].Tag = cmbButtonInfos[i];

				// 何もしない
				{
					ActionItem act = new ActionItem();
					act.ButtonType = CommonSetting.ButtonType.Nothing;
					cmbButtonInfos[i].Items.Add(act);
				}

				// 標準動作
				{
					ActionItem act = new ActionItem();
					act.ButtonType = CommonSetting.ButtonType.Standard;
					cmbButtonInfos[i].Items.Add(act);
				}
			}

			// 外部モジュール
			foreach (Type t in f) {
				object[] attrs;
				attrs = t.GetCustomAttributes(typeof(ModuleInfoAttribute), false);
				if (attrs != null && attrs.Length > 0) {
					for (int i = 0; i < n; ++i) {
						ActionItem act = new ActionItem();
						act.ButtonType = CommonSetting.ButtonType.External;
						act.ModuleName = t.FullName;
						act.ModuleInfo = (ModuleInfoAttribute)attrs[0];
						cmbButtonInfos[i].Items.Add(act);
					}
				}
			}
		}

		/// <summary>
		/// Keeps the label in step while the user drags the slider.
		/// </summary>
		private void scrTransparent_Scroll(object sender, EventArgs e) {
			txtTransparent.Text = string.Format("{0}%", this.scrTransparent.Value);
		}

		private void cmbButtonInfoX_Change(object sender, EventArgs e) {
			ComboBox s = (ComboBox)sender;
			Button b = (Button)s.Tag;
			ActionItem item = (ActionItem)s.SelectedItem;
			if (item != null) {
				// The "..." button is usable only for an External module, the only kind with a
				// setup dialog.
				if (item.ButtonType == CommonSetting.ButtonType.External) {
					b.Enabled = true;
				}
				else {
					b.Enabled = false;
				}
			}
		}

		private void btnButtonInfoX_Click(object sender, EventArgs e) {
			Button s = (Button)sender;
			ComboBox c = (ComboBox)s.Tag;
			ActionItem item = (ActionItem)c.SelectedItem;
			if (item != null) {
				// Lets the module edit this entry's own ModuleData, which SaveSetting later passes
				// to CopyTo.
				item.ModuleInfo.ShowSetupDialog(item.ModuleData);
			}
		}
	}
}
