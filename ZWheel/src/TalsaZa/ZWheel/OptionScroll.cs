/*
 * A WinForms user control that edits the scroll settings held in
 * ZWheelApp.CurrentDocument.ScrollSetting: a default action, flip flags and line counts, plus a
 * grid of per-window entries keyed by executable file name and window class. LoadSetting copies
 * the shared setting into the controls, and SaveSetting copies the controls back, so edits reach
 * the setting only when SaveSetting is called. Dragging from picSearch starts a timer that
 * highlights the window under the cursor. Releasing the mouse inserts a grid row for that window,
 * filled from the default controls. The up and down buttons reorder the selected rows by tagging
 * each row with its target index and sorting the grid with RowCompare.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TalsaZa.ZWheel
{
	/// <summary>
	/// スクロールタブ
	/// </summary>
	internal class OptionScroll : UserControl
	{
		/// <summary>
		/// インスタンスの初期化処理
		/// </summary>
		public OptionScroll()
		{
			// InitializeComponent has to run first because it creates picSearch, which the next
			// line uses.
			InitializeComponent();
			
			// This is the idle image. MouseDown swaps it out during a drag, and picSearch_Capture
			// puts the same bitmap back afterwards.
			this.picSearch.Image = ZWheelApp.CurrentResource.GetBitmap("Img.WinCross");
		}
		
		#region " Managed "

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(Boolean disposing)
		{
			// Only an explicit dispose releases the designer container, which also owns
			// timDrawRect. The finally block makes sure base.Dispose still runs if that call
			// throws.
			if (disposing) {
				try
				{
					if (components != null) components.Dispose();
				}
				finally
				{
						// 親クラスのDisposeメソッドを呼ぶ
					base.Dispose (disposing);
				}
			}
			else
			{
					// 親クラスのDisposeメソッドを呼ぶ
				base.Dispose (disposing);
			}
		}
		
		#endregion

		#region " Designer generated code "

		/// <summary>
		/// コンポーネント デザイナで必要とされるメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			this.grdScroll = new System.Windows.Forms.DataGridView();
			this.colExecuteFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colWindowClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colActionState = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.colScrollFlipX = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.colScrollFlipY = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.colScrollLineX = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colScrollLineY = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.grpCustom = new System.Windows.Forms.GroupBox();
			this.numScrollLineY = new System.Windows.Forms.NumericUpDown();
			this.numScrollLineX = new System.Windows.Forms.NumericUpDown();
			this.lblScrollLineY = new System.Windows.Forms.Label();
			this.lblScrollLineX = new System.Windows.Forms.Label();
			this.grpNormal = new System.Windows.Forms.GroupBox();
			this.chkScrollFlipY = new System.Windows.Forms.CheckBox();
			this.chkScrollFlipX = new System.Windows.Forms.CheckBox();
			this.btnWindowAdd = new System.Windows.Forms.Button();
			this.btnWindowDel = new System.Windows.Forms.Button();
			this.btnWindowDw = new System.Windows.Forms.Button();
			this.btnWindowUp = new System.Windows.Forms.Button();
			this.cmbActionState = new System.Windows.Forms.ComboBox();
			this.lblActionState = new System.Windows.Forms.Label();
			this.grpScrollEach = new System.Windows.Forms.GroupBox();
			this.picSearch = new System.Windows.Forms.PictureBox();
			this.grpScrollBase = new System.Windows.Forms.GroupBox();
			this.timDrawRect = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.grdScroll)).BeginInit();
			this.grpCustom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numScrollLineY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numScrollLineX)).BeginInit();
			this.grpNormal.SuspendLayout();
			this.grpScrollEach.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picSearch)).BeginInit();
			this.grpScrollBase.SuspendLayout();
			this.SuspendLayout();
			// 
			// grdScroll
			// 
			this.grdScroll.AllowUserToAddRows = false;
			this.grdScroll.AllowUserToDeleteRows = false;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(128)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.grdScroll.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.grdScroll.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grdScroll.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colExecuteFile,
            this.colWindowClass,
            this.colActionState,
            this.colScrollFlipX,
            this.colScrollFlipY,
            this.colScrollLineX,
            this.colScrollLineY});
			this.grdScroll.Location = new System.Drawing.Point(9, 18);
			this.grdScroll.Name = "grdScroll";
			this.grdScroll.RowHeadersWidth = 15;
			this.grdScroll.RowTemplate.Height = 21;
			this.grdScroll.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grdScroll.Size = new System.Drawing.Size(299, 150);
			this.grdScroll.StandardTab = true;
			this.grdScroll.TabIndex = 0;
			this.grdScroll.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdScroll_CellValidated);
			// 
			// colExecuteFile
			// 
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.colExecuteFile.DefaultCellStyle = dataGridViewCellStyle2;
			this.colExecuteFile.HeaderText = "実行ファイル名";
			this.colExecuteFile.MaxInputLength = 256;
			this.colExecuteFile.Name = "colExecuteFile";
			this.colExecuteFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.colExecuteFile.Width = 120;
			// 
			// colWindowClass
			// 
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.colWindowClass.DefaultCellStyle = dataGridViewCellStyle3;
			this.colWindowClass.HeaderText = "ウィンドウクラス名";
			this.colWindowClass.MaxInputLength = 256;
			this.colWindowClass.Name = "colWindowClass";
			this.colWindowClass.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.colWindowClass.Width = 120;
			// 
			// colActionState
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.colActionState.DefaultCellStyle = dataGridViewCellStyle4;
			this.colActionState.HeaderText = "動作";
			this.colActionState.Items.AddRange(new object[] {
            "自動",
            "標準",
            "特殊"});
			this.colActionState.Name = "colActionState";
			this.colActionState.Width = 50;
			// 
			// colScrollFlipX
			// 
			this.colScrollFlipX.HeaderText = "反転(X)";
			this.colScrollFlipX.Name = "colScrollFlipX";
			this.colScrollFlipX.Width = 50;
			// 
			// colScrollFlipY
			// 
			this.colScrollFlipY.HeaderText = "反転(Y)";
			this.colScrollFlipY.Name = "colScrollFlipY";
			this.colScrollFlipY.Width = 50;
			// 
			// colScrollLineX
			// 
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle5.NullValue = null;
			this.colScrollLineX.DefaultCellStyle = dataGridViewCellStyle5;
			this.colScrollLineX.HeaderText = "行数(X)";
			this.colScrollLineX.MaxInputLength = 4;
			this.colScrollLineX.Name = "colScrollLineX";
			this.colScrollLineX.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.colScrollLineX.Width = 50;
			// 
			// colScrollLineY
			// 
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
			dataGridViewCellStyle6.NullValue = null;
			this.colScrollLineY.DefaultCellStyle = dataGridViewCellStyle6;
			this.colScrollLineY.HeaderText = "行数(Y)";
			this.colScrollLineY.MaxInputLength = 4;
			this.colScrollLineY.Name = "colScrollLineY";
			this.colScrollLineY.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.colScrollLineY.Width = 50;
			// 
			// grpCustom
			// 
			this.grpCustom.Controls.Add(this.numScrollLineY);
			this.grpCustom.Controls.Add(this.numScrollLineX);
			this.grpCustom.Controls.Add(this.lblScrollLineY);
			this.grpCustom.Controls.Add(this.lblScrollLineX);
			this.grpCustom.Location = new System.Drawing.Point(207, 48);
			this.grpCustom.Name = "grpCustom";
			this.grpCustom.Size = new System.Drawing.Size(183, 66);
			this.grpCustom.TabIndex = 3;
			this.grpCustom.TabStop = false;
			this.grpCustom.Text = "特殊スクロール設定";
			// 
			// numScrollLineY
			// 
			this.numScrollLineY.Location = new System.Drawing.Point(115, 40);
			this.numScrollLineY.Maximum = new decimal(new int[] {
            128,
            0,
            0,
            0});
			this.numScrollLineY.Minimum = new decimal(new int[] {
            128,
            0,
            0,
            -2147483648});
			this.numScrollLineY.Name = "numScrollLineY";
			this.numScrollLineY.Size = new System.Drawing.Size(51, 19);
			this.numScrollLineY.TabIndex = 3;
			this.numScrollLineY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numScrollLineY.Validated += new System.EventHandler(this.numScrollLine_Validated);
			// 
			// numScrollLineX
			// 
			this.numScrollLineX.Location = new System.Drawing.Point(115, 15);
			this.numScrollLineX.Maximum = new decimal(new int[] {
            128,
            0,
            0,
            0});
			this.numScrollLineX.Minimum = new decimal(new int[] {
            128,
            0,
            0,
            -2147483648});
			this.numScrollLineX.Name = "numScrollLineX";
			this.numScrollLineX.Size = new System.Drawing.Size(51, 19);
			this.numScrollLineX.TabIndex = 1;
			this.numScrollLineX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numScrollLineX.Validated += new System.EventHandler(this.numScrollLine_Validated);
			// 
			// lblScrollLineY
			// 
			this.lblScrollLineY.AutoSize = true;
			this.lblScrollLineY.Location = new System.Drawing.Point(17, 42);
			this.lblScrollLineY.Name = "lblScrollLineY";
			this.lblScrollLineY.Size = new System.Drawing.Size(92, 12);
			this.lblScrollLineY.TabIndex = 2;
			this.lblScrollLineY.Text = "スクロール行数(Y):";
			// 
			// lblScrollLineX
			// 
			this.lblScrollLineX.AutoSize = true;
			this.lblScrollLineX.Location = new System.Drawing.Point(17, 19);
			this.lblScrollLineX.Name = "lblScrollLineX";
			this.lblScrollLineX.Size = new System.Drawing.Size(92, 12);
			this.lblScrollLineX.TabIndex = 0;
			this.lblScrollLineX.Text = "スクロール行数(X):";
			// 
			// grpNormal
			// 
			this.grpNormal.Controls.Add(this.chkScrollFlipY);
			this.grpNormal.Controls.Add(this.chkScrollFlipX);
			this.grpNormal.Location = new System.Drawing.Point(10, 48);
			this.grpNormal.Name = "grpNormal";
			this.grpNormal.Size = new System.Drawing.Size(183, 66);
			this.grpNormal.TabIndex = 2;
			this.grpNormal.TabStop = false;
			this.grpNormal.Text = "標準スクロール設定";
			// 
			// chkScrollFlipY
			// 
			this.chkScrollFlipY.AutoSize = true;
			this.chkScrollFlipY.Location = new System.Drawing.Point(19, 41);
			this.chkScrollFlipY.Name = "chkScrollFlipY";
			this.chkScrollFlipY.Size = new System.Drawing.Size(142, 16);
			this.chkScrollFlipY.TabIndex = 1;
			this.chkScrollFlipY.Text = "スクロール方向(Y)を反転";
			this.chkScrollFlipY.UseVisualStyleBackColor = true;
			// 
			// chkScrollFlipX
			// 
			this.chkScrollFlipX.AutoSize = true;
			this.chkScrollFlipX.Location = new System.Drawing.Point(19, 18);
			this.chkScrollFlipX.Name = "chkScrollFlipX";
			this.chkScrollFlipX.Size = new System.Drawing.Size(142, 16);
			this.chkScrollFlipX.TabIndex = 0;
			this.chkScrollFlipX.Text = "スクロール方向(X)を反転";
			this.chkScrollFlipX.UseVisualStyleBackColor = true;
			// 
			// btnWindowAdd
			// 
			this.btnWindowAdd.Location = new System.Drawing.Point(316, 58);
			this.btnWindowAdd.Name = "btnWindowAdd";
			this.btnWindowAdd.Size = new System.Drawing.Size(75, 23);
			this.btnWindowAdd.TabIndex = 1;
			this.btnWindowAdd.Text = "追加";
			this.btnWindowAdd.UseVisualStyleBackColor = true;
			this.btnWindowAdd.Click += new System.EventHandler(this.btnWindowAdd_Click);
			// 
			// btnWindowDel
			// 
			this.btnWindowDel.Location = new System.Drawing.Point(316, 87);
			this.btnWindowDel.Name = "btnWindowDel";
			this.btnWindowDel.Size = new System.Drawing.Size(75, 23);
			this.btnWindowDel.TabIndex = 2;
			this.btnWindowDel.Text = "削除";
			this.btnWindowDel.UseVisualStyleBackColor = true;
			this.btnWindowDel.Click += new System.EventHandler(this.btnWindowDel_Click);
			// 
			// btnWindowDw
			// 
			this.btnWindowDw.Location = new System.Drawing.Point(316, 145);
			this.btnWindowDw.Name = "btnWindowDw";
			this.btnWindowDw.Size = new System.Drawing.Size(75, 23);
			this.btnWindowDw.TabIndex = 4;
			this.btnWindowDw.Text = "▼";
			this.btnWindowDw.UseVisualStyleBackColor = true;
			this.btnWindowDw.Click += new System.EventHandler(this.btnWindowDw_Click);
			// 
			// btnWindowUp
			// 
			this.btnWindowUp.Location = new System.Drawing.Point(316, 116);
			this.btnWindowUp.Name = "btnWindowUp";
			this.btnWindowUp.Size = new System.Drawing.Size(75, 23);
			this.btnWindowUp.TabIndex = 3;
			this.btnWindowUp.Text = "▲";
			this.btnWindowUp.UseVisualStyleBackColor = true;
			this.btnWindowUp.Click += new System.EventHandler(this.btnWindowUp_Click);
			// 
			// cmbActionState
			// 
			this.cmbActionState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbActionState.FormattingEnabled = true;
			this.cmbActionState.Items.AddRange(new object[] {
            "自動",
            "標準",
            "特殊"});
			this.cmbActionState.Location = new System.Drawing.Point(93, 18);
			this.cmbActionState.Name = "cmbActionState";
			this.cmbActionState.Size = new System.Drawing.Size(65, 20);
			this.cmbActionState.TabIndex = 1;
			// 
			// lblActionState
			// 
			this.lblActionState.AutoSize = true;
			this.lblActionState.Location = new System.Drawing.Point(10, 21);
			this.lblActionState.Name = "lblActionState";
			this.lblActionState.Size = new System.Drawing.Size(77, 12);
			this.lblActionState.TabIndex = 0;
			this.lblActionState.Text = "スクロール動作:";
			// 
			// grpScrollEach
			// 
			this.grpScrollEach.Controls.Add(this.picSearch);
			this.grpScrollEach.Controls.Add(this.grdScroll);
			this.grpScrollEach.Controls.Add(this.btnWindowAdd);
			this.grpScrollEach.Controls.Add(this.btnWindowDel);
			this.grpScrollEach.Controls.Add(this.btnWindowUp);
			this.grpScrollEach.Controls.Add(this.btnWindowDw);
			this.grpScrollEach.Location = new System.Drawing.Point(10, 138);
			this.grpScrollEach.Name = "grpScrollEach";
			this.grpScrollEach.Size = new System.Drawing.Size(399, 180);
			this.grpScrollEach.TabIndex = 1;
			this.grpScrollEach.TabStop = false;
			this.grpScrollEach.Text = "スクロール：個別設定";
			// 
			// picSearch
			// 
			this.picSearch.Location = new System.Drawing.Point(318, 20);
			this.picSearch.Name = "picSearch";
			this.picSearch.Size = new System.Drawing.Size(72, 32);
			this.picSearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picSearch.TabIndex = 4;
			this.picSearch.TabStop = false;
			this.picSearch.MouseCaptureChanged += new System.EventHandler(this.picSearch_Capture);
			this.picSearch.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picSearch_MouseDown);
			this.picSearch.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picSearch_MouseUp);
			// 
			// grpScrollBase
			// 
			this.grpScrollBase.Controls.Add(this.lblActionState);
			this.grpScrollBase.Controls.Add(this.grpCustom);
			this.grpScrollBase.Controls.Add(this.cmbActionState);
			this.grpScrollBase.Controls.Add(this.grpNormal);
			this.grpScrollBase.Location = new System.Drawing.Point(10, 8);
			this.grpScrollBase.Name = "grpScrollBase";
			this.grpScrollBase.Size = new System.Drawing.Size(399, 124);
			this.grpScrollBase.TabIndex = 0;
			this.grpScrollBase.TabStop = false;
			this.grpScrollBase.Text = "スクロール：基本設定";
			// 
			// timDrawRect
			// 
			this.timDrawRect.Interval = 200;
			this.timDrawRect.Tick += new System.EventHandler(this.timDrawRect_Tick);
			// 
			// OptionScroll
			// 
			this.Controls.Add(this.grpScrollBase);
			this.Controls.Add(this.grpScrollEach);
			this.Name = "OptionScroll";
			this.Size = new System.Drawing.Size(420, 420);
			((System.ComponentModel.ISupportInitialize)(this.grdScroll)).EndInit();
			this.grpCustom.ResumeLayout(false);
			this.grpCustom.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numScrollLineY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numScrollLineX)).EndInit();
			this.grpNormal.ResumeLayout(false);
			this.grpNormal.PerformLayout();
			this.grpScrollEach.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picSearch)).EndInit();
			this.grpScrollBase.ResumeLayout(false);
			this.grpScrollBase.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
		
		/// <summary>
		/// Holds timDrawRect, because the timer is created with this container, so disposing the
		/// container disposes the timer.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		private GroupBox grpScrollBase;
		private Label lblActionState;
		private GroupBox grpCustom;
		private ComboBox cmbActionState;
		private GroupBox grpNormal;
		private CheckBox chkScrollFlipX;
		private CheckBox chkScrollFlipY;
		private Label lblScrollLineX;
		private NumericUpDown numScrollLineX;
		private Label lblScrollLineY;
		private NumericUpDown numScrollLineY;
		private GroupBox grpScrollEach;
		private DataGridView grdScroll;
		private DataGridViewTextBoxColumn colExecuteFile;
		private DataGridViewTextBoxColumn colWindowClass;
		private DataGridViewComboBoxColumn colActionState;
		private DataGridViewCheckBoxColumn colScrollFlipX;
		private DataGridViewCheckBoxColumn colScrollFlipY;
		private DataGridViewTextBoxColumn colScrollLineX;
		private DataGridViewTextBoxColumn colScrollLineY;
		private PictureBox picSearch;
		/// <summary>
		/// Ticks every 200 ms. It is enabled only between picSearch_MouseDown and
		/// picSearch_Capture.
		/// </summary>
		private Timer timDrawRect;
		private Button btnWindowAdd;
		private Button btnWindowDel;
		private Button btnWindowUp;
		private Button btnWindowDw;
		
		#region " Functions "

		
		/// <summary>設定する</summary>
		public bool LoadSetting()
		{
			// Reads from and writes back into the shared ZWheelApp.CurrentDocument.ScrollSetting.
			// SaveSetting changes that object in place, so nothing needs to be returned to the
			// caller.
			var setting = ZWheelApp.CurrentDocument.ScrollSetting;
			
			// The combo index order 0, 1, 2 maps to Auto, Normal and Custom. This order must match
			// cmbActionState and colActionState. Any other ActionState value falls back to Auto.
			switch (setting.ActionState) {
				case ScrollSetting.ActionType.Auto:
					this.cmbActionState.SelectedIndex = 0;
					break;
				
				case ScrollSetting.ActionType.Normal:
					this.cmbActionState.SelectedIndex = 1;
					break;
				
				case ScrollSetting.ActionType.Custom:
					this.cmbActionState.SelectedIndex = 2;
					break;
				
				default:
					this.cmbActionState.SelectedIndex = 0;
					break;
			}
			
			this.chkScrollFlipX.Checked = setting.ScrollFlipX;
			this.chkScrollFlipY.Checked = setting.ScrollFlipY;
			// NumericUpDown rejects a Value outside its range, so a stored line count outside
			// -128..128 makes this assignment throw.
			this.numScrollLineX.Value = setting.ScrollLineX;
			this.numScrollLineY.Value = setting.ScrollLineY;
			
			// The grid is cleared first so that calling LoadSetting again does not duplicate the
			// rows.
			this.grdScroll.Rows.Clear();
			foreach (var opt in setting.ActionInfos) {
				// (int)opt.ActionState is used directly as an index into colActionState.Items, so
				// the enum values must follow the item order. Line counts go in as strings because
				// grdScroll_CellValidated works on text.
				var rows = new object[] {
					opt.ExecuteFile,
					opt.WindowClass,
					this.colActionState.Items[(int)opt.ActionState],
					opt.ScrollFlipX,
					opt.ScrollFlipY,
					opt.ScrollLineX.ToString(),
					opt.ScrollLineY.ToString()
				};
				grdScroll.Rows.Add(rows);
			}
			
			// Returns true in every case. No failure is reported to the caller.
			return true;
		}
		
		/// <summary>設定を保存する</summary>
		public bool SaveSetting()
		{
			var setting = ZWheelApp.CurrentDocument.ScrollSetting;
			
			// If SelectedIndex is -1, no case matches and the stored ActionState is left as it
			// was.
			switch (this.cmbActionState.SelectedIndex) {
				case 0:
					setting.ActionState = ScrollSetting.ActionType.Auto;
					break;
				
				case 1:
					setting.ActionState = ScrollSetting.ActionType.Normal;
					break;
				
				case 2:
					setting.ActionState = ScrollSetting.ActionType.Custom;
					break;
			}
			
			setting.ScrollFlipX = this.chkScrollFlipX.Checked;
			setting.ScrollFlipY = this.chkScrollFlipY.Checked;
			setting.ScrollLineX = (int)this.numScrollLineX.Value;
			setting.ScrollLineY = (int)this.numScrollLineY.Value;
			// The list is rebuilt from the grid in display order, so the order the rows are shown
			// in becomes the saved order.
			setting.ActionInfos.Clear();
			
			// AllowUserToAddRows is false, so the grid has no placeholder new row and every row is
			// a real entry.
			foreach (DataGridViewRow row in this.grdScroll.Rows) {
				var opt = new ScrollSetting.ActionInfo();
				
				// Cells are read by position. Indexes 0 to 6 follow the column order given to
				// Columns.AddRange.
				opt.ExecuteFile = (String)row.Cells[0].Value;
				opt.WindowClass = (String)row.Cells[1].Value;
				// IndexOf is the reverse of the lookup in LoadSetting. It depends on the same item
				// order.
				opt.ActionState = (ScrollSetting.ActionType)this.colActionState.Items.IndexOf(row.Cells[2].Value);
				// The unboxing casts assume each flip cell holds a bool. Every row-adding path in
				// this control supplies one.
				opt.ScrollFlipX = (Boolean)row.Cells[3].Value;
				opt.ScrollFlipY = (Boolean)row.Cells[4].Value;
				// If parsing fails, TryParse leaves 0 in the out field. A blank or non-numeric
				// cell is therefore saved as 0 lines.
				Int32.TryParse((String)row.Cells[5].Value, out opt.ScrollLineX);
				Int32.TryParse((String)row.Cells[6].Value, out opt.ScrollLineY);
				
				setting.ActionInfos.Add(opt);
			}

			return true;
		}
	
		#endregion

		#region " Event "
		
		/// <summary>ナンバーアップダウンの入力が確定したときにテキスト内容を確定させます</summary>
		protected void numScrollLine_Validated(Object sender, EventArgs e)
		{
			// Both numeric boxes share this handler, and sender tells which one was validated.
			var obj = sender as NumericUpDown;
			if (obj != null) {
				// Writing Text back from Value makes the box show the committed, range-limited
				// number rather than what the user typed.
				obj.Text = obj.Value.ToString();
			}
		}
		
		/// <summary>ウィンドウ捜索ボタンを押したときの処理</summary>
		protected void picSearch_MouseDown(Object sender, MouseEventArgs e)
		{
			// Only a left-button press starts a search. Enabling the timer starts the highlight
			// loop right away.
			if (e.Button == MouseButtons.Left) {
				this.timDrawRect.Enabled = true;
				
				// The drag cursor is built from resource bytes. It is only set for this press, and
				// picSearch_Capture restores Arrow and releases it afterwards.
				byte[] array = ZWheelApp.CurrentResource.GetObject("Cur.WinSearch") as byte[];
				// The cursor object is kept in m_SearchCursor so picSearch_Capture can dispose it
				// once the drag ends.
				using (var ms = new System.IO.MemoryStream(array)) {
					Cursor.Current = this.m_SearchCursor = new Cursor(ms);
					this.picSearch.Image = ZWheelApp.CurrentResource.GetBitmap("Img.WinBlank");
				}
			}
		}

		/// <summary>ウィンドウ捜索ボタンを上げた時のイベント</summary>
		protected void picSearch_MouseUp(Object sender, MouseEventArgs e)
		{
			// Acts only while picSearch still holds the mouse capture from its own MouseDown. A
			// release that started elsewhere adds nothing.
			if (e.Button == MouseButtons.Left && this.picSearch.Capture) {
				// The window is taken from the pointer position at release. A zero handle means no
				// window was found, and no row is added.
				var hWnd = ZWheelAPI.GetWindowFromPoint(Cursor.Position);
				if (hWnd != IntPtr.Zero) {
					string exeFile = ZWheelAPI.GetExecuteFilePath(hWnd);
					string clzName = ZWheelAPI.GetWindowClassName(hWnd);
					
					// The new row is inserted above the current row, or appended at the end when
					// no cell is current.
					int i = 0;
					// This is the same insert position rule as the Add button uses.
					if (this.grdScroll.CurrentCell != null) {
						i = this.grdScroll.CurrentCell.RowIndex;
					}
					else {
						i = this.grdScroll.Rows.Count;
					}
					
					// Path.GetFileName drops the directory, so the row stores only the
					// executable's file name. The action item is indexed by
					// cmbActionState.SelectedIndex, which LoadSetting always sets to 0, 1 or 2.
					var rows = new object[] {
						Path.GetFileName(exeFile),
						clzName,
						this.colActionState.Items[this.cmbActionState.SelectedIndex],
						this.chkScrollFlipX.Checked,
						this.chkScrollFlipY.Checked,
						this.numScrollLineX.Value.ToString(),
						this.numScrollLineY.Value.ToString()
					};
					this.grdScroll.Rows.Insert(i, rows);
					// The new row becomes the current row, so the next insert lands at the same
					// index, above this row.
					this.grdScroll.CurrentCell = this.grdScroll[0, i];
				}
			}
		}
		
		/// <summary>ウィンドウ捜索ボタンのキャプチャを解除した時のイベント</summary>
		protected void picSearch_Capture(Object sender, EventArgs e)
		{
			// Capture is lost after the button is released, so this runs after MouseUp. It ends
			// the highlight loop there.
			this.timDrawRect.Enabled = false;
			
			if (this.m_HighlightWindow != IntPtr.Zero) {
				// Makes one more HighlightingWindow call on the last window, matching the call
				// timDrawRect_Tick makes before moving on. The handle is then reset so the next
				// drag starts with no window highlighted.
				ZWheelAPI.HighlightingWindow(this.m_HighlightWindow);
				this.m_HighlightWindow = IntPtr.Zero;
			}
			
			// Restores the normal pointer. The search cursor is disposed only after it is no
			// longer current.
			Cursor.Current = Cursors.Arrow;
			if (this.m_SearchCursor != null) this.m_SearchCursor.Dispose();
			this.m_SearchCursor = null;
			this.picSearch.Image = ZWheelApp.CurrentResource.GetBitmap("Img.WinCross");
		}
		
		/// <summary>ハイライト処理</summary>
		protected void timDrawRect_Tick(Object sender, EventArgs e)
		{
			var highlightWindow = this.m_HighlightWindow;
			// The current window is looked up on every tick, so the highlight follows the cursor
			// while the button is held.
			var curHWindow = ZWheelAPI.GetWindowFromPoint(ZWheelAPI.GetCursorPosition());
			// Skips the tick when nothing is under the cursor or the window has not changed. The
			// highlight is only redrawn when the cursor moves to another window.
			if (curHWindow != IntPtr.Zero && highlightWindow != curHWindow) {
				// On the first tick of a drag, highlightWindow is still IntPtr.Zero, so this first
				// call receives a zero handle.
				ZWheelAPI.HighlightingWindow(highlightWindow);
				ZWheelAPI.HighlightingWindow(curHWindow);
				this.m_HighlightWindow = curHWindow;
			}
		}
		
		/// <summary>値を確定したときのイベント</summary>
		protected void grdScroll_CellValidated(Object sender, DataGridViewCellEventArgs e)
		{
			// The case numbers below follow the column order, so indexes 0 to 6 match
			// colExecuteFile through colScrollLineY.
			var cell = this.grdScroll[e.ColumnIndex, e.RowIndex];
			var value = cell.Value;
			
			switch (e.ColumnIndex) {
				case 0:			// 実行ファイル名
				case 1:			// ウィンドウクラス名
					// Convert.ToString turns a null value into an empty string, so a cleared name
					// cell is stored as "" rather than null.
					cell.Value = Convert.ToString(value).Trim();
					break;
				
				// The combo and checkbox columns can only hold their own values, so they need no
				// normalizing.
				case 2:			// 動作
					break;
				
				case 3:			// 反転(X)
					break;
				
				case 4:			// 反転(Y)
					break;
				
				case 5:			// 行数(X)
				case 6:			// 行数(Y)
					// Clamps to -128..128, the same range as the numeric boxes. Text that does not
					// parse, or a cleared cell, becomes 0. For example, "300" becomes "128" and "abc"
					// becomes "0".
					String str = Convert.ToString(value).Trim();
					int x = 0;
					Int32.TryParse(str, out x);
					if (x < -128) x = -128;
					if (x > 128) x = 128;
					cell.Value = x.ToString();
					break;
			}
		}
		
		/// <summary>追加ボタンのクリックイベント</summary>
		protected void btnWindowAdd_Click(Object sender, EventArgs e)
		{
			// The new row goes above the current row, or at the end when no cell is current. For
			// example, with row 2 current, the blank row becomes row 2.
			int i = 0;
			if (this.grdScroll.CurrentCell != null) {
				i = this.grdScroll.CurrentCell.RowIndex;
			}
			else {
				i = this.grdScroll.Rows.Count;
			}
			
			var rows = new object[] {
				"",
				"",
				this.colActionState.Items[this.cmbActionState.SelectedIndex],
				this.chkScrollFlipX.Checked,
				this.chkScrollFlipY.Checked,
				this.numScrollLineX.Value.ToString(),
				this.numScrollLineY.Value.ToString()
			};
			this.grdScroll.Rows.Insert(i, rows);
			this.grdScroll.CurrentCell = this.grdScroll[0, i];
		}

		/// <summary>削除ボタンのクリックイベント</summary>
		protected void btnWindowDel_Click(Object sender, EventArgs e)
		{
			// With FullRowSelect, SelectedRows holds every row the user highlighted, and each one
			// is removed.
			foreach (DataGridViewRow row in this.grdScroll.SelectedRows) {
				this.grdScroll.Rows.Remove(row);
			}
		}

		/// <summary>上ボタンのクリックイベント</summary>
		protected void btnWindowUp_Click(Object sender, EventArgs e)
		{
			int i1 = 0;
			int i2;
			// i3 is the last row index. With zero rows the loops below do not run, and with one
			// row nothing is swapped.
			int i3 = this.grdScroll.Rows.Count - 1;

			var curRows = new List<DataGridViewRow>();
			foreach (DataGridViewRow row in this.grdScroll.Rows) {
				curRows.Add(row);
			}
			
			// Walks from the top and swaps each selected row with an unselected row above it. A
			// block of selected rows moves up one place together, and a selected row already at
			// the top stays put. For example, A, B*, C* becomes B*, C*, A.
			for (i2 = i1 + 1; i2 <= i3; i2++) {
				DataGridViewRow row1 = curRows[i2 - 1];
				DataGridViewRow row2 = curRows[i2];
				
				if (row1.Selected == false && row2.Selected == true) {
					curRows[i2 - 1] = row2;
					curRows[i2] = row1;
				}
			}

			// Each row's Tag becomes its target position. The Sort below then uses RowCompare to
			// apply the new order to the grid.
			for (i2 = i1; i2 <= i3; i2++) {
				curRows[i2].Tag = i2;
			}
			
			// Sorting with RowCompare orders the rows by the Tag values set above.
			this.grdScroll.Sort(new RowCompare());
		}
		
		/// <summary>下ボタンのクリックイベント</summary>
		protected void btnWindowDw_Click(Object sender, EventArgs e)
		{
			int i1 = 0;
			int i2;
			int i3 = this.grdScroll.Rows.Count - 1;

			var curRows = new List<DataGridViewRow>();
			foreach (DataGridViewRow row in this.grdScroll.Rows) {
				curRows.Add(row);
			}
			
			// This is the mirror of the Up loop. It walks from the bottom so that a selected block
			// moves down one place together.
			for (i2 = i3 - 1; i2 >= i1; i2--) {
				// Here row1 is the row below. For example, A*, B*, C becomes C, A*, B*, and a
				// selected row already at the bottom stays put.
				DataGridViewRow row1 = curRows[i2 + 1];
				DataGridViewRow row2 = curRows[i2];

				if (row1.Selected == false && row2.Selected == true) {
					curRows[i2 + 1] = row2;
					curRows[i2] = row1;
				}
			}

			// This is the same tag-and-sort step as in btnWindowUp_Click.
			for (i2 = i1; i2 <= i3; i2++) {
				curRows[i2].Tag = i2;
			}
			
			this.grdScroll.Sort(new RowCompare());
		}
		
		/// <summary>
		/// ソートのための比較クラスインスタンスを生成する
		/// </summary>
		protected class RowCompare : IComparer
		{
			/// <summary>比較演算</summary>
			public virtual Int32 Compare(Object obj1, Object obj2)
			{
				// Non-row arguments, or rows without a Tag, compare as equal, so their relative
				// order is left to the sort.
				var row1 = obj1 as DataGridViewRow;
				var row2 = obj2 as DataGridViewRow;

				if (row1 != null && row1.Tag != null && row2 != null && row2.Tag != null) {
					// Tags run from 0 to Count - 1, so the difference stays small and its sign
					// gives the order.
					return (int)row1.Tag - (int)row2.Tag;
				}
				
				return 0;
			}
		}

		#endregion

		#region " Member "
		
		/// <summary>現在ハイライトしているウィンドウ</summary>
		protected IntPtr m_HighlightWindow;
		
		/// <summary>ウィンドウ捜索中のカーソル</summary>
		protected Cursor m_SearchCursor;
		
		#endregion

	}
}
