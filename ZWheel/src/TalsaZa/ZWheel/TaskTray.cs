/*
 * Puts an icon in the notification area whose context menu changes the scroll action of the
 * current document's ScrollSetting, opens or closes the Status window, runs the Option dialog and
 * exits the application. The constructor builds the icon and the whole menu, and Dispose releases
 * the icon. Each time the menu or its Action drop-down opens, handlers refresh check marks and the
 * enabled state from m_ZwStatus, m_ZwOption and ScrollSetting. This works because both fields are
 * non-null only while their window is open.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using TalsaZa.ZWheel.Properties;

namespace TalsaZa.ZWheel
{
	class TaskTray : IDisposable
	{
		// タスクトレイ
		NotifyIcon m_TaskTray;
		// 設定画面
		Option m_ZwOption;
		// 情報画面
		Status m_ZwStatus;

		#region コンストラクタ/デストラクタ

		public TaskTray()
		{
			CreateTaskTray();
		}

		#endregion

		#region Dispose

		void ReleaseResources()
		{
			DeleteTaskTray();
		}

		#endregion

		#region プロパティ

		/// <summary> 情報画面が表示されているか </summary>
		public bool StatusVisible
		{
			// True from StatusMenu_Click showing the window until StatusForm_Close clears the
			// field.
			get { return m_ZwStatus != null; }
		}
		/// <summary> 情報画面に表示するデータを設定 </summary>
		public string StatusContent
		{
			// With no Status window, the getter returns null and the setter discards the value.
			get { return (m_ZwStatus != null ? m_ZwStatus.StatusContent : null); }
			set { if (m_ZwStatus != null) m_ZwStatus.StatusContent = value; }
		}

		#endregion

		#region タスクトレイ

		/// <summary> タスクトレイアイコンを作成 </summary>
		void CreateTaskTray()
		{
			ToolStripMenuItem	menuItemSub = null, menuItemMain = null;
			ContextMenuStrip	menuContext = null;
			ToolStripSeparator	menuItemSep0 = null;

			// Supplies the tray icon and every menu image by key.
			Resource rcData = ZWheelApp.CurrentResource;

			// タスクトレイアイコン
			m_TaskTray = new NotifyIcon();
			m_TaskTray.Text = "ZWheel";
			m_TaskTray.Icon = rcData.GetIcon("Ico.TaskTray");
			m_TaskTray.Click += new EventHandler(TrayIcon_Click);
			m_TaskTray.Visible = true;
			
			// コンテキストメニューを作成
			menuContext = new ContextMenuStrip();

			// 親メニュー
			menuContext.Name = "TrayMenu";
			// Runs on every opening, so the enabled state and the Status check mark reflect the
			// moment the menu is shown.
			menuContext.Opening += new CancelEventHandler(MenuRootUpdate);

			// スクロール動作メニュー
			menuItemMain = new ToolStripMenuItem();
			menuItemMain.Name = "Action";
			menuItemMain.Text = "動作(&A)";
			menuItemMain.Image = rcData.GetBitmap("Img.TrayMode");
			// Sets the check marks of the Action sub items each time the drop-down opens.
			menuItemMain.DropDownOpening += new EventHandler(MenuItemUpdate);
			menuContext.Items.Add(menuItemMain);

			// ホイールを自動で判定
			menuItemSub = new ToolStripMenuItem();
			menuItemSub.Name = "ActionAuto";
			menuItemSub.Text = "自動(&A)";
			// The Tag carries the ActionType; MenuItemUpdate compares it for the check mark and
			// ActionMenu_Click casts it back, so every Action sub item needs an ActionType Tag.
			menuItemSub.Tag = ScrollSetting.ActionType.Auto;
			menuItemSub.Click += new EventHandler(ActionMenu_Click);
			menuItemMain.DropDownItems.Add(menuItemSub);

			// 標準の Windows 形式
			menuItemSub = new ToolStripMenuItem();
			menuItemSub.Name = "ActionNormal";
			menuItemSub.Text = "標準(&S)";
			menuItemSub.Tag = ScrollSetting.ActionType.Normal;
			menuItemSub.Click += new EventHandler(ActionMenu_Click);
			menuItemMain.DropDownItems.Add(menuItemSub);

			// 特殊
			menuItemSub = new ToolStripMenuItem();
			menuItemSub.Name = "ActionCustom";
			menuItemSub.Text = "特殊(&C)";
			menuItemSub.Tag = ScrollSetting.ActionType.Custom;
			menuItemSub.Click += new EventHandler(ActionMenu_Click);
			menuItemMain.DropDownItems.Add(menuItemSub);

			// 情報
			menuItemMain = new ToolStripMenuItem();
			menuItemMain.Name = "Status";
			menuItemMain.Text = "情報(&I)...";
			menuItemMain.Image = rcData.GetBitmap("Img.TrayInfo");
			menuItemMain.Click += new EventHandler(StatusMenu_Click);
			menuContext.Items.Add(menuItemMain);

			// 設定
			menuItemMain = new ToolStripMenuItem();
			menuItemMain.Name = "Setting";
			menuItemMain.Text = "設定(&S)...";
			menuItemMain.Image = rcData.GetBitmap("Img.TrayData");
			menuItemMain.Click += new EventHandler(SettingMenu_Click);
			menuContext.Items.Add(menuItemMain);

			// セパレーター
			menuItemSep0 = new ToolStripSeparator();
			menuItemSep0.Name = "SeparatorA";
			menuContext.Items.Add(menuItemSep0);

			// 終了
			menuItemMain = new ToolStripMenuItem();
			menuItemMain.Name = "AppExit";
			menuItemMain.Text = "終了(&X)";
			menuItemMain.Image = rcData.GetBitmap("Img.TrayExit");
			menuItemMain.Click += new EventHandler(AppExitMenu_Click);
			menuContext.Items.Add(menuItemMain);

			// タスクトレイにセット
			m_TaskTray.ContextMenuStrip = menuContext;
		}

		/// <summary> タスクトレイアイコンを削除 </summary>
		void DeleteTaskTray()
		{
			// アイコンを手放す
			m_TaskTray?.Dispose();
		}

		#endregion

		#region 各コントロール用メソッド

		/// <summary> コンテキストメニュー項目を Config にあわせて更新 </summary>
		void MenuItemUpdate(object sender, EventArgs e)
		{
			ScrollSetting				uiData = null;
			ToolStripMenuItem			menuRootItem = null;
			ToolStripItemCollection		menuSubItems = null;

			uiData = ZWheelApp.CurrentDocument.ScrollSetting;
			menuRootItem = sender as ToolStripMenuItem;

			// "Action"
			if (menuRootItem != null && menuRootItem.Name == "Action")
			{
				menuSubItems = menuRootItem.DropDownItems;
				// Each sub item is cast to ToolStripMenuItem, and Equals compares the boxed enum
				// values, so when ActionState is Normal only "ActionNormal" is checked.
				foreach (ToolStripItem item in menuSubItems)
				{
					// 動作別メニューのチェック状態を反映
					((ToolStripMenuItem)item).Checked = uiData.ActionState.Equals(item.Tag);
				}
			}

		}

		/// <summary> コンテキストメニュー最上位項目を Config にあわせて更新 </summary>
		void MenuRootUpdate(object sender, CancelEventArgs e)
		{
			// m_ZwOption is non-null only while the modal Option dialog runs, so the menu is
			// disabled for that time.
			if (m_TaskTray.ContextMenuStrip != null)
			{
				// 設定開いてる間は使用不可
				m_TaskTray.ContextMenuStrip.Enabled = (m_ZwOption == null);

				// Only the item named "Status" gets a check mark, showing whether the Status
				// window is open.
				foreach (ToolStripItem item in m_TaskTray.ContextMenuStrip.Items)
				{
					// 情報画面のチェック状態を反映
					if (item.Name == "Status") ((ToolStripMenuItem)item).Checked = this.StatusVisible;
				}
			}
		}

		/// <summary> タスクトレイアイコンのクリックイベント </summary>
		void TrayIcon_Click(object sender, EventArgs e)
		{
		}

		// 動作メニューの項目をクリックしたイベント
		void ActionMenu_Click(object sender, EventArgs e)
		{
			ScrollSetting				uiData = null;
			ToolStripMenuItem			menuItem = null;

			// The new action is written straight into the shared document's ScrollSetting.
			uiData = ZWheelApp.CurrentDocument.ScrollSetting;
			menuItem = sender as ToolStripMenuItem;

			// 動作別メニュー
			if (menuItem != null)
			{
				// 動作態様を変更
				uiData.ActionState = (ScrollSetting.ActionType)menuItem.Tag;
			}
		}

		// 情報メニュー項目をクリックしたイベント
		void StatusMenu_Click(object sender, EventArgs e)
		{
			// 情報画面の操作
			if (m_ZwStatus == null)
			{
				// 表示/前面移動
				m_ZwStatus = new Status();
				m_ZwStatus.FormClosed += new FormClosedEventHandler(StatusForm_Close);
				// Shown modeless with no owner, so the menu stays usable and the same item closes
				// it again.
				m_ZwStatus.Show(null);
			}
			else
			{
				// 非表示
				m_ZwStatus.Close();
			}
		}

		// 情報画面で発生した Close イベント
		void StatusForm_Close(object sender, FormClosedEventArgs e)
		{
			// The field is cleared on close so StatusVisible turns false and the next click opens
			// a new window.
			if (m_ZwStatus != null)
			{
				m_ZwStatus.FormClosed -= new FormClosedEventHandler(StatusForm_Close);
				m_ZwStatus = null;
			}
		}

		// 設定メニュー項目をクリックしたイベント
		void SettingMenu_Click(object sender, EventArgs e)
		{
			// ShowDialog blocks until the dialog closes; the field is disposed and cleared only
			// after it returns.
			if (m_ZwOption == null)
			{
				// オプション画面の操作
				m_ZwOption = new Option();
				// シングルトン
				m_ZwOption.ShowDialog();
				m_ZwOption?.Dispose();
				m_ZwOption = null;
			}
		}

		// 終了メニュー項目をクリックしたイベント
		void AppExitMenu_Click(object sender, EventArgs e)
		{
			// Ends the message loop; the icon itself is removed through Dispose.
			Application.Exit();
		}

		#endregion

		#region IDisposable メンバ

		protected virtual void Dispose(bool isDisposing)
		{
			// With false, nothing is released.
			if (isDisposing)
			{
				//dispose されているとき
				ReleaseResources();
			}
		}

		/// <summary>
		/// IDisposable.Disposeの実装
		/// </summary>
		public void Dispose()
		{
			// Releases the icon first, then stops finalization of this object.
			Dispose(true);
			// GCに処理させない
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
