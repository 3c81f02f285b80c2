namespace TalsaZa.ZWheel
{
    partial class OptionLaunch
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionLaunch));
            this.tabButton = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.lstModule = new System.Windows.Forms.ListView();
            this.colModName = new System.Windows.Forms.ColumnHeader();
            this.colModNote = new System.Windows.Forms.ColumnHeader();
            this.imgModule = new System.Windows.Forms.ImageList(this.components);
            this.pnlGroups = new System.Windows.Forms.Panel();
            this.stbButton = new System.Windows.Forms.ToolStrip();
            this.btnInsert = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.btnOrderL = new System.Windows.Forms.ToolStripButton();
            this.btnOrderR = new System.Windows.Forms.ToolStripButton();
            this.cmsButton = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmiUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tabButton.SuspendLayout();
            this.pnlGroups.SuspendLayout();
            this.stbButton.SuspendLayout();
            this.cmsButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabButton
            // 
            this.tabButton.AllowDrop = true;
            this.tabButton.Controls.Add(this.tabPage1);
            this.tabButton.Location = new System.Drawing.Point(1, 27);
            this.tabButton.Name = "tabButton";
            this.tabButton.SelectedIndex = 0;
            this.tabButton.Size = new System.Drawing.Size(270, 34);
            this.tabButton.TabIndex = 1;
            this.tabButton.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabButton_Selected);
            this.tabButton.DragOver += new System.Windows.Forms.DragEventHandler(this.tabButton_DragOver);
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(262, 8);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Page1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // pnlButton
            // 
            this.pnlButton.Location = new System.Drawing.Point(1, 61);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(270, 270);
            this.pnlButton.TabIndex = 4;
            // 
            // lstModule
            // 
            this.lstModule.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colModName,
            this.colModNote});
            this.lstModule.FullRowSelect = true;
            this.lstModule.LabelWrap = false;
            this.lstModule.LargeImageList = this.imgModule;
            this.lstModule.Location = new System.Drawing.Point(3, 3);
            this.lstModule.Name = "lstModule";
            this.lstModule.Size = new System.Drawing.Size(138, 332);
            this.lstModule.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lstModule.TabIndex = 0;
            this.lstModule.TileSize = new System.Drawing.Size(120, 32);
            this.lstModule.UseCompatibleStateImageBehavior = false;
            this.lstModule.View = System.Windows.Forms.View.Tile;
            this.lstModule.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lstModule_ItemDrag);
            // 
            // colModName
            // 
            this.colModName.Text = "名称";
            // 
            // colModNote
            // 
            this.colModNote.Text = "説明";
            // 
            // imgModule
            // 
            this.imgModule.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgModule.ImageSize = new System.Drawing.Size(32, 32);
            this.imgModule.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pnlGroups
            // 
            this.pnlGroups.Controls.Add(this.stbButton);
            this.pnlGroups.Controls.Add(this.tabButton);
            this.pnlGroups.Controls.Add(this.pnlButton);
            this.pnlGroups.Location = new System.Drawing.Point(145, 3);
            this.pnlGroups.Name = "pnlGroups";
            this.pnlGroups.Size = new System.Drawing.Size(272, 332);
            this.pnlGroups.TabIndex = 5;
            // 
            // stbButton
            // 
            this.stbButton.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.stbButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnInsert,
            this.btnDelete,
            this.btnOrderL,
            this.btnOrderR});
            this.stbButton.Location = new System.Drawing.Point(0, 0);
            this.stbButton.Name = "stbButton";
            this.stbButton.Size = new System.Drawing.Size(272, 25);
            this.stbButton.TabIndex = 5;
            // 
            // btnInsert
            // 
            this.btnInsert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnInsert.Image = ((System.Drawing.Image)(resources.GetObject("btnInsert.Image")));
            this.btnInsert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(23, 22);
            this.btnInsert.Text = "ページを挿入";
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(23, 22);
            this.btnDelete.Text = "ページを削除";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnOrderL
            // 
            this.btnOrderL.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOrderL.Image = ((System.Drawing.Image)(resources.GetObject("btnOrderL.Image")));
            this.btnOrderL.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOrderL.Name = "btnOrderL";
            this.btnOrderL.Size = new System.Drawing.Size(23, 22);
            this.btnOrderL.Text = "ページを前へ";
            this.btnOrderL.Click += new System.EventHandler(this.btnOrderL_Click);
            // 
            // btnOrderR
            // 
            this.btnOrderR.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOrderR.Image = ((System.Drawing.Image)(resources.GetObject("btnOrderR.Image")));
            this.btnOrderR.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOrderR.Name = "btnOrderR";
            this.btnOrderR.Size = new System.Drawing.Size(23, 22);
            this.btnOrderR.Text = "ページを後へ";
            this.btnOrderR.Click += new System.EventHandler(this.btnOrderR_Click);
            // 
            // cmsButton
            // 
            this.cmsButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiUpdate,
            this.cmiDelete});
            this.cmsButton.Name = "cmsButton";
            this.cmsButton.Size = new System.Drawing.Size(120, 48);
            this.cmsButton.Opening += new System.ComponentModel.CancelEventHandler(this.cmsButton_Opening);
            // 
            // cmiUpdate
            // 
            this.cmiUpdate.Image = ((System.Drawing.Image)(resources.GetObject("cmiUpdate.Image")));
            this.cmiUpdate.Name = "cmiUpdate";
            this.cmiUpdate.Size = new System.Drawing.Size(119, 22);
            this.cmiUpdate.Text = "設定(&S)";
            this.cmiUpdate.Click += new System.EventHandler(this.cmiUpdate_Click);
            // 
            // cmiDelete
            // 
            this.cmiDelete.Image = ((System.Drawing.Image)(resources.GetObject("cmiDelete.Image")));
            this.cmiDelete.Name = "cmiDelete";
            this.cmiDelete.Size = new System.Drawing.Size(119, 22);
            this.cmiDelete.Text = "削除(&D)";
            this.cmiDelete.Click += new System.EventHandler(this.cmiDelete_Click);
            // 
            // OptionLaunch
            // 
            this.Controls.Add(this.pnlGroups);
            this.Controls.Add(this.lstModule);
            this.Name = "OptionLaunch";
            this.Size = new System.Drawing.Size(420, 420);
            this.tabButton.ResumeLayout(false);
            this.pnlGroups.ResumeLayout(false);
            this.pnlGroups.PerformLayout();
            this.stbButton.ResumeLayout(false);
            this.stbButton.PerformLayout();
            this.cmsButton.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lstModule;
        private System.Windows.Forms.ColumnHeader colModName;
        private System.Windows.Forms.ColumnHeader colModNote;
        private System.Windows.Forms.TabControl tabButton;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel pnlButton;
        private System.Windows.Forms.Panel pnlGroups;
        private System.Windows.Forms.ToolStrip stbButton;
        private System.Windows.Forms.ToolStripButton btnInsert;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripButton btnOrderL;
        private System.Windows.Forms.ToolStripButton btnOrderR;
        private System.Windows.Forms.ImageList imgModule;
        private System.Windows.Forms.ContextMenuStrip cmsButton;
        private System.Windows.Forms.ToolStripMenuItem cmiUpdate;
        private System.Windows.Forms.ToolStripMenuItem cmiDelete;

    }
}
