/*
 * Edits a launch-button layout of several pages, each a grid of buttons, and saves it back to the
 * document's LaunchSetting. InitControl builds the module list from the ModuleInfoAttribute types
 * of the current function and builds one fixed grid of buttons. LoadSetting and SaveSetting copy
 * between the setting and m_LaunchPages, and UpdatePanel redraws that grid for whichever tab is
 * selected. Dragging a module from the list onto a button places it after its setup dialog is
 * confirmed. Dragging a filled button onto another button swaps the two cells, and the drop
 * handler reports the target by writing into the shared DragDropData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalsaZa.ZWheel
{
	/// <summary>
	/// OptionLaunch.
	/// </summary>
	internal partial class OptionLaunch : System.Windows.Forms.UserControl
	{


		/// <summary>
		/// One placed module: the type's full name, which is the key into m_ModuleInfos, and its
		/// own settings object.
		/// </summary>
		protected class LaunchData
		{
			public string ModuleName;
			public readonly ModuleData ModuleData = new ModuleData();
		}

		/// <summary>
		/// One page of the grid, addressed by coordinates centred on the middle cell rather than by
		/// zero-based indexes.
		/// </summary>
		protected class LaunchPage
		{
			/// <summary>
			/// Sized once from the setting's matrix size, so that size must not change while pages
			/// exist.
			/// </summary>
			private LaunchData[,] m_LaunchDatas;

			public LaunchPage()
			{
				LaunchSetting aSetting = null;

				aSetting = ZWheelApp.CurrentDocument.LaunchSetting;

				m_LaunchDatas = new LaunchData[aSetting.MatrixSizeX, aSetting.MatrixSizeY];
			}

			/// <summary>
			/// Shifts by half the size, so with MatrixSizeX 5 the x values -2 to 2 map to slots 0
			/// to 4. With MatrixSizeX 4 they run from -2 to 1. Empty cells read as null.
			/// </summary>
			public LaunchData this[int x, int y]
			{
				get
				{
					LaunchSetting aSetting = null;

					aSetting = ZWheelApp.CurrentDocument.LaunchSetting;

					x = x + aSetting.MatrixSizeX / 2;
					y = y + aSetting.MatrixSizeY / 2;

					return m_LaunchDatas[x, y];
				}
				set
				{
					LaunchSetting aSetting = null;

					aSetting = ZWheelApp.CurrentDocument.LaunchSetting;

					x = x + aSetting.MatrixSizeX / 2;
					y = y + aSetting.MatrixSizeY / 2;

					m_LaunchDatas[x, y] = value;
				}
			}

		}

		/// <summary>
		/// Maps a module type's full name to its attribute, filled only by InitControl.
		/// </summary>
		protected class ModuleInfoCollection : System.Collections.Generic.Dictionary<string, ModuleInfoAttribute>
		{
		}

		/// <summary>
		/// One entry per tab, kept in the same order as tabButton.TabPages by every page operation.
		/// </summary>
		protected class LaunchPageCollection : System.Collections.Generic.List<LaunchPage>
		{
		}

		/// <summary>
		/// Travels with a drag. The source sets its own page and cell, and btnLaunch_DragDrop
		/// overwrites them with the drop target so that the source can read them back after
		/// DoDragDrop returns.
		/// </summary>
		protected class DragDropData
		{
			public int ButtonPage;
			public int ButtonPosX;
			public int ButtonPosY;
		}

		protected readonly ModuleInfoCollection m_ModuleInfos = new ModuleInfoCollection();
		protected readonly LaunchPageCollection m_LaunchPages = new LaunchPageCollection();

		/// <summary>
		/// Indexed by zero-based column and row. Each button's Tag holds its centred coordinates.
		/// </summary>
		protected Button[,] m_ButtonCtrls;

		public OptionLaunch()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			bool aCompleted = false;
			try
			{
				InitializeComponent();
				InitControl();
				aCompleted = true;
			}
			finally
			{
				// If building the controls throws, the partly built control is disposed before the
				// exception leaves the constructor.
				if (!aCompleted)
					base.Dispose(true);
			}
		}

		/// <summary>
		/// Rebuilds every page from the document setting and shows the page that is then selected.
		/// InitControl must have run first, because entries are kept only for registered modules.
		/// </summary>
		public bool LoadSetting()
		{
			int aNumberY;
			LaunchData aData;
			LaunchSetting.LaunchInfo aInfo = null;
			LaunchSetting aSetting = null;
			aData = null;

			aSetting = ZWheelApp.CurrentDocument.LaunchSetting;

			tabButton.TabPages.Clear();
			m_LaunchPages.Clear();

			// One empty page and one tab for each page in the setting.
			for (aNumberY = 0; aNumberY < aSetting.MatrixSizeP; aNumberY++)
			{
				m_LaunchPages.Add(new LaunchPage());
				tabButton.TabPages.Add(String.Format("Page{0}", aNumberY + 1));
			}

			foreach (KeyValuePair<LaunchSetting.LaunchSite, LaunchSetting.LaunchInfo> aPair
				in aSetting.LaunchInfos)
			{
				LaunchSetting.LaunchSite aSite;
				aSite = aPair.Key;
				aInfo = aPair.Value;

				aData = new LaunchData();

				// An entry whose module is not among the registered types is dropped, so
				// UpdatePanel never meets an unknown key.
				if (m_ModuleInfos.ContainsKey(aInfo.ModuleName))
				{
					aData.ModuleName = aInfo.ModuleName;
					// CopyTo is called on the receiving object, the same way btnLaunch_Click makes
					// its working copy, so the page holds its own settings and not the document's.
					aData.ModuleData.CopyTo(aInfo.ModuleData);

					m_LaunchPages[aSite.P][aSite.X, aSite.Y] = aData;
				}
			}

			UpdatePanel();

			return true;
		}

		/// <summary>
		/// Replaces all launch entries in the document with the current pages. Empty cells write
		/// nothing, and the page count is taken from the tabs.
		/// </summary>
		public bool SaveSetting()
		{
			LaunchSetting aSetting = null;

			int aPage;
			int aPositionX;
			int aPositionY;
			int aNumberX;
			int aNumberY;

			LaunchSetting.LaunchInfo aInfo;
			LaunchData aData;

			LaunchPage aPageInfo = null;

			aData = null;
			aInfo = null;

			aSetting = ZWheelApp.CurrentDocument.LaunchSetting;

			aSetting.LaunchInfos.Clear();
			aSetting.CurrentPage = 0;
			aSetting.MatrixSizeP = tabButton.TabCount;

			for (aPage = 0; aPage < aSetting.MatrixSizeP; aPage++)
			{
				aPageInfo = m_LaunchPages[aPage];

				for (aNumberY = 0; aNumberY < aSetting.MatrixSizeY; aNumberY++)
				{
					for (aNumberX = 0; aNumberX < aSetting.MatrixSizeX; aNumberX++)
					{
						// Turns the loop's zero-based index back into the centred coordinate that
						// the page indexer and LaunchSite use.
						aPositionX = aNumberX - aSetting.MatrixSizeX / 2;
						aPositionY = aNumberY - aSetting.MatrixSizeY / 2;

						aData = aPageInfo[aPositionX, aPositionY];

						if (aData != null)
						{
							LaunchSetting.LaunchSite aSite = default(LaunchSetting.LaunchSite);
							aSite.P = aPage;
							aSite.X = aPositionX;
							aSite.Y = aPositionY;

							aInfo = new LaunchSetting.LaunchInfo();
							aInfo.ModuleName = aData.ModuleName;
							// Copies the settings into a fresh info object, so later edits in this
							// control do not reach the saved setting.
							aInfo.ModuleData.CopyTo(aData.ModuleData);

							aSetting.LaunchInfos.Add(aSite, aInfo);
						}
					}
				}
			}

			return true;
		}

		// フォームコントロールを初期化する。
		protected void InitControl()
		{
			Size aTileSize;

			Graphics aGraphics = null;

			int aPositionX;
			int aPositionY;
			int aNumberX;
			int aNumberY;

			Button aButtonCtrl;

			int aWidth;

			Function aAttribFunction = null;
			Document aAttribDocument;

			aAttribFunction = ZWheelApp.CurrentFunction;
			aAttribDocument = ZWheelApp.CurrentDocument;

			// Starts from the designer's tile size of 120 by 32 and only widens it.
			aTileSize = this.lstModule.TileSize;

			aGraphics = Graphics.FromHwnd(this.lstModule.Handle);

			// Each type from the current function that carries a ModuleInfoAttribute becomes one
			// list item, one image and one dictionary entry, all keyed by the type's full name.
			// Dictionary.Add throws if that name appears twice.
			foreach (Type aTypeInfo in aAttribFunction)
			{
				Object[] aAttributeConstructs;

				ModuleInfoAttribute aAttribute = null;

				string aModulePart;

				string[] aModuleInfos;
				ListViewItem aModuleItem;

				aAttributeConstructs = aTypeInfo.GetCustomAttributes(
									typeof(ModuleInfoAttribute), false);

				if ((aAttributeConstructs != null)
						&& (aAttributeConstructs.Length > 0))
				{
					aAttribute = (ModuleInfoAttribute)aAttributeConstructs[0];

					m_ModuleInfos.Add(aTypeInfo.FullName, aAttribute);

					aModulePart = aAttribute.GetModulePart();
					// The module part is both the key and the header of the list group the item is
					// placed in.
					this.lstModule.Groups.Add(aModulePart, aModulePart);

					aModuleInfos = new string[2];
					aModuleInfos[0] = aAttribute.GetModuleName();
					aModuleInfos[1] = aAttribute.GetModuleNote();
					aModuleItem = new ListViewItem(aModuleInfos);
					aModuleItem.Name = aTypeInfo.FullName;
					aModuleItem.ImageKey = aTypeInfo.FullName;
					aModuleItem.Group = this.lstModule.Groups[aModulePart];
					this.lstModule.Items.Add(aModuleItem);

					this.imgModule.Images.Add(
									aTypeInfo.FullName,
									aAttribute.GetModuleBitmap());

					SizeF aSizeInfo;
					aSizeInfo = aGraphics.MeasureString(aModuleInfos[0],
													this.lstModule.Font);
					// The tile must fit the longer of the name and the note plus 40 pixels of
					// room. A name that measures 95.6 pixels gives 135, which widens a 120-pixel
					// tile to 135.
					aWidth = (int)aSizeInfo.Width + 40;
					if (aTileSize.Width < aWidth)
					{
						aTileSize.Width = aWidth;
					}

					aSizeInfo = aGraphics.MeasureString(aModuleInfos[1],
													this.lstModule.Font);
					aWidth = (int)aSizeInfo.Width + 40;
					if (aTileSize.Width < aWidth)
					{
						aTileSize.Width = aWidth;
					}
				}
			}
			aGraphics.Dispose();

			this.lstModule.TileSize = aTileSize;

			LaunchSetting aInfo = aAttribDocument.LaunchSetting;

			// A single set of buttons serves every page. Only their images change, in UpdatePanel.
			m_ButtonCtrls = new Button[aInfo.MatrixSizeX, aInfo.MatrixSizeY];

			for (aNumberY = 0; aNumberY < aInfo.MatrixSizeY; aNumberY++)
			{
				for (aNumberX = 0; aNumberX < aInfo.MatrixSizeX; aNumberX++)
				{
					aPositionX = aNumberX - aInfo.MatrixSizeX / 2;
					aPositionY = aNumberY - aInfo.MatrixSizeY / 2;

					aButtonCtrl = new Button();
					// Positive values get a plus sign and zero shows as +0, so the centre button
					// of a 5 by 5 grid is named LaunchButton_+0_+0.
					aButtonCtrl.Name = "LaunchButton"
										+ "_"
										+ aPositionX.ToString("+0;-0;+0")
										+ "_"
										+ aPositionY.ToString("+0;-0;+0");
					// The buttons are 30 pixels square with no gap, so pnlButton's 270-pixel width
					// holds nine columns.
					aButtonCtrl.Location = new Point(aNumberX * 30, aNumberY * 30);
					aButtonCtrl.Size = new Size(30, 30);
					aButtonCtrl.AllowDrop = true;
					// Every handler below finds its cell through this centred point.
					aButtonCtrl.Tag = new Point(aPositionX, aPositionY);
					aButtonCtrl.ContextMenuStrip = this.cmsButton;
					aButtonCtrl.Click += new EventHandler(btnLaunch_Click);
					aButtonCtrl.MouseMove += new MouseEventHandler(btnLaunch_MouseMove);
					aButtonCtrl.DragEnter += new DragEventHandler(btnLaunch_DragEnter);
					aButtonCtrl.DragLeave += new EventHandler(btnLaunch_DragLeave);
					aButtonCtrl.DragOver += new DragEventHandler(btnLaunch_DragOver);
					aButtonCtrl.DragDrop += new DragEventHandler(btnLaunch_DragDrop);
					m_ButtonCtrls[aNumberX, aNumberY] = aButtonCtrl;

					this.pnlButton.Controls.Add(aButtonCtrl);
				}
			}
		}

		/// <summary>
		/// Sets each button's image from the selected page. A filled cell gets its module's button
		/// bitmap, drawn from that cell's own settings.
		/// </summary>
		protected void UpdatePanel()
		{
			int aNumberX, aNumberY;

			LaunchSetting aSettingInfo = null;
			LaunchData aDataInfo;
			ModuleInfoAttribute aModuleInfo;

			LaunchPage aPageInfo = null;
			aDataInfo = null;
			aModuleInfo = null;

			aSettingInfo = ZWheelApp.CurrentDocument.LaunchSetting;

			// Needs a selected tab. Every page operation keeps at least one page and one
			// selection.
			aPageInfo = m_LaunchPages[this.tabButton.SelectedIndex];

			for (aNumberY = 0; aNumberY < aSettingInfo.MatrixSizeY; aNumberY++)
			{
				for (aNumberX = 0; aNumberX < aSettingInfo.MatrixSizeX; aNumberX++)
				{
					int aPositionX;
					int aPositionY;

					aPositionX = aNumberX - aSettingInfo.MatrixSizeX / 2;
					aPositionY = aNumberY - aSettingInfo.MatrixSizeY / 2;

					aDataInfo = aPageInfo[aPositionX, aPositionY];

					if (aDataInfo != null)
					{
						aModuleInfo = this.m_ModuleInfos[aDataInfo.ModuleName];

						this.m_ButtonCtrls[aNumberX, aNumberY].Image =
										aModuleInfo.GetButtonBitmap(aDataInfo.ModuleData);
					}
					else
					{
						this.m_ButtonCtrls[aNumberX, aNumberY].Image = null;
					}
				}
			}
		}

		/// <summary>
		/// Fires whenever SelectedIndex changes, including from the reorder and drag-over handlers,
		/// so the grid follows the page; insert and delete may keep the index and redraw themselves.
		/// </summary>
		private void tabButton_Selected(object sender, TabControlEventArgs e)
		{
			UpdatePanel();
		}

		/// <summary>
		/// Inserts an empty page in front of the selected one and selects it. At most 32 pages are
		/// allowed.
		/// </summary>
		private void btnInsert_Click(object sender, EventArgs e)
		{
			int aNumber;
			int aInsert = this.tabButton.SelectedIndex;
			int aSelect = this.tabButton.TabCount;

			if (aSelect < 32)
			{
				m_LaunchPages.Insert(aInsert, new LaunchPage());

				this.tabButton.TabPages.Insert(aInsert, "");
				this.tabButton.SelectedIndex = aInsert;

				// Tab captions are positional, so every caption is rewritten after the insert,
				// including the new blank one.
				for (aNumber = 0; aNumber < aSelect + 1; aNumber++)
				{
					this.tabButton.TabPages[aNumber].Text = String.Format("Page{0}", aNumber + 1);
				}

				// The selected index may not change, so the grid is redrawn here.
				UpdatePanel();
			}
		}

		/// <summary>
		/// Removes the selected page. The last remaining page is never deleted.
		/// </summary>
		private void btnDelete_Click(object sender, EventArgs e)
		{
			int aNumber;
			int aDelete = this.tabButton.SelectedIndex;
			int aSelect = this.tabButton.TabCount;

			// With 3 pages and index 2 deleted, Math.Min(2, 1) selects index 1, which is the new
			// last page.
			if (aSelect > 1)
			{
				m_LaunchPages.RemoveAt(aDelete);

				this.tabButton.TabPages.RemoveAt(aDelete);
				// The last page deleted, its left neighbour is selected.
				this.tabButton.SelectedIndex = Math.Min(aDelete, aSelect - 2);

				for (aNumber = 0; aNumber < aSelect - 1; aNumber++)
				{
					this.tabButton.TabPages[aNumber].Text = String.Format("Page{0}", aNumber + 1);
				}

				UpdatePanel();
			}
		}

		/// <summary>
		/// Swaps the selected page with the one before it. Only the page data moves, because the
		/// captions stay in order.
		/// </summary>
		private void btnOrderL_Click(object sender, EventArgs e)
		{
			int aNumber;
			LaunchPage aPage1 = null;
			LaunchPage aPage2 = null;

			aNumber = this.tabButton.SelectedIndex;

			if (aNumber > 0)
			{
				aPage2 = m_LaunchPages[aNumber];
				aPage1 = m_LaunchPages[aNumber - 1];
				m_LaunchPages[aNumber] = aPage1;
				m_LaunchPages[aNumber - 1] = aPage2;

				// Changing the selection raises tabButton_Selected, which redraws the grid with
				// the swapped page.
				this.tabButton.SelectedIndex = aNumber - 1;
			}
		}

		private void btnOrderR_Click(object sender, EventArgs e)
		{
			int aNumber;
			LaunchPage aPage1 = null;
			LaunchPage aPage2 = null;

			aNumber = this.tabButton.SelectedIndex;
			int aCount = this.tabButton.TabCount;

			// The last page has no right neighbour, so nothing is swapped.
			if (aNumber < aCount - 1)
			{
				aPage2 = m_LaunchPages[aNumber];
				aPage1 = m_LaunchPages[aNumber + 1];
				m_LaunchPages[aNumber] = aPage1;
				m_LaunchPages[aNumber + 1] = aPage2;

				this.tabButton.SelectedIndex = aNumber + 1;
			}
		}

		/// <summary>
		/// Opens the same setup dialog as a left click, for the button the menu was opened on.
		/// </summary>
		private void cmiUpdate_Click(object sender, EventArgs e)
		{
			Button aSourceCtrl = null;

			aSourceCtrl = (Button)cmsButton.SourceControl;

			btnLaunch_Click(aSourceCtrl, EventArgs.Empty);
		}

		/// <summary>
		/// Drags a module from the list to place it on a grid button as a new entry.
		/// </summary>
		private void lstModule_ItemDrag(object sender, ItemDragEventArgs e)
		{
			DragDropData aData = null;

			LaunchData aLaunchData;

			ListViewItem aItem = null;
			aLaunchData = null;

			aItem = (ListViewItem)e.Item;

			int aPositionX;
			int aPositionY;

			DragDropEffects aDragDropEffects;
			int aNumberX;
			int aNumberY;
			// Page -1 marks a drag that has not yet reached a button. It is replaced only if
			// btnLaunch_DragDrop runs.
			int aPageNumber = -1;

			aNumberY = 0;
			aNumberX = 0;

			if (e.Button == MouseButtons.Left)
			{
				aData = new DragDropData();
				aData.ButtonPage = aPageNumber;
				aData.ButtonPosX = aNumberX;
				aData.ButtonPosY = aNumberY;

				// Blocks until the drop. Only grid buttons accept the data, and they echo the
				// allowed Copy effect, so Copy here means a button received it.
				aDragDropEffects = this.DoDragDrop(aData, DragDropEffects.Copy);

				// 外部ドロップ時に配置
				if (aDragDropEffects == DragDropEffects.Copy)
				{
					aPageNumber = aData.ButtonPage;
					aPositionX = aData.ButtonPosX;
					aPositionY = aData.ButtonPosY;

					aLaunchData = new LaunchData();
					aLaunchData.ModuleName = aItem.Name;

					if (m_ModuleInfos[aLaunchData.ModuleName]
									.ShowSetupDialog(aLaunchData.ModuleData) == true)
					{
						// A confirmed dialog places the entry on the page that was selected at the
						// drop, replacing anything there. A cancel places nothing.
						m_LaunchPages[aPageNumber][aPositionX, aPositionY] = aLaunchData;
						UpdatePanel();
					}
				}
			}
		}

		/// <summary>
		/// Selects any tab header the drag passes over, so a drop can reach another page. e.X and
		/// e.Y are screen coordinates, which is why each tab rectangle is converted to screen.
		/// </summary>
		private void tabButton_DragOver(object sender, DragEventArgs e)
		{
			int aNumber;

			for (aNumber = 0; aNumber < this.tabButton.TabCount; aNumber++)
			{
				Rectangle aTabRect = this.tabButton.GetTabRect(aNumber);

				Rectangle aScreenRect = this.tabButton.RectangleToScreen(aTabRect);

				if ((e.X >= aScreenRect.Left) && (e.X <= aScreenRect.Right)
					&& (e.Y >= aScreenRect.Top) && (e.Y <= aScreenRect.Bottom))
				{
					this.tabButton.SelectedIndex = aNumber;
				}
			}
		}


		/// <summary>
		/// The entry of the grid button's cell on the selected page, or null for an empty cell.
		/// </summary>
		private LaunchData GetButtonData(Button aButtonCtrl)
		{
			Point aPosition = (Point)aButtonCtrl.Tag;

			return m_LaunchPages[this.tabButton.SelectedIndex][aPosition.X, aPosition.Y];
		}

		private void btnLaunch_Click(object sender, EventArgs e)
		{
			LaunchData aLaunchData = GetButtonData((Button)sender);
			ModuleData aModuleData;

			// The dialog edits a copy, so Cancel leaves the entry as it was.
			if (aLaunchData != null)
			{
				aModuleData = new ModuleData();
				aModuleData.CopyTo(aLaunchData.ModuleData);

				if (m_ModuleInfos[aLaunchData.ModuleName].ShowSetupDialog(aModuleData) == true)
				{
					aLaunchData.ModuleData.CopyTo(aModuleData);
					UpdatePanel();
				}
			}
		}

		private void btnLaunch_MouseMove(object sender, MouseEventArgs e)
		{
			Button aButtonCtrl = (Button)sender;
			Point aPosition = (Point)aButtonCtrl.Tag;
			int aPageNumber = this.tabButton.SelectedIndex;
			LaunchData aLaunchData = GetButtonData(aButtonCtrl);
			LaunchData aTargetData;
			DragDropData aData;

			// Only a left-button drag of a filled cell moves it.
			if (e.Button == MouseButtons.Left && aLaunchData != null)
			{
				aData = new DragDropData();
				aData.ButtonPage = aPageNumber;
				aData.ButtonPosX = aPosition.X;
				aData.ButtonPosY = aPosition.Y;

				// After the drop aData holds the target page and cell. An entry already there
				// takes the dragged entry's old cell, so the two swap.
				if (this.DoDragDrop(aData, DragDropEffects.Move) == DragDropEffects.Move)
				{
					// aPageNumber was read before the drag, and the target page may differ because
					// tab headers switch pages during it. Dropping on the same cell reads the
					// dragged entry back, so nothing changes.
					aTargetData = m_LaunchPages[aData.ButtonPage][aData.ButtonPosX, aData.ButtonPosY];
					m_LaunchPages[aPageNumber][aPosition.X, aPosition.Y] = aTargetData;
					m_LaunchPages[aData.ButtonPage][aData.ButtonPosX, aData.ButtonPosY] = aLaunchData;
					UpdatePanel();
				}
			}
		}

		/// <summary>
		/// Accepts only this control's DragDropData. It echoes the source's effect, Copy from the
		/// list or Move from a button, so that effect is what DoDragDrop returns.
		/// </summary>
		private void btnLaunch_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(DragDropData)))
			{
				e.Effect = e.AllowedEffect;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void btnLaunch_DragDrop(object sender, DragEventArgs e)
		{
			DragDropData aData = (DragDropData)e.Data.GetData(typeof(DragDropData));
			Point aPosition = (Point)((Button)sender).Tag;

			// The drag source reads the target back from the same object.
			aData.ButtonPage = this.tabButton.SelectedIndex;
			aData.ButtonPosX = aPosition.X;
			aData.ButtonPosY = aPosition.Y;
		}

		private void cmsButton_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// An empty cell has nothing to set or delete.
			bool aFilled = (GetButtonData((Button)cmsButton.SourceControl) != null);

			cmiUpdate.Enabled = aFilled;
			cmiDelete.Enabled = aFilled;
		}

		/// <summary>
		/// Empties the cell the context menu was opened on, on the selected page.
		/// </summary>
		private void cmiDelete_Click(object sender, EventArgs e)
		{
			Point aPosition = (Point)cmsButton.SourceControl.Tag;

			m_LaunchPages[this.tabButton.SelectedIndex][aPosition.X, aPosition.Y] = null;
			UpdatePanel();
		}

		private void btnLaunch_DragEnter(object sender, DragEventArgs e)
		{
		}

		private void btnLaunch_DragLeave(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Disposes the designer's components, which include the image list and the context menu.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
