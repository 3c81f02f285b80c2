/*
 * Holds the four setting groups that are saved together, and manages the plugin module instances,
 * which are not saved. After loading or taking defaults, RestoreSettings must run before any
 * ButtonInfo or LaunchInfo ModuleBase is used; ReleaseSettings clears them again. Each raises its
 * event once its work is done.
 */
using System;

namespace TalsaZa.ZWheel
{
	/// <summary>
	/// 設定データ全体を定義します。ZWheelApp が BinaryFormatter で保存・復元します。
	/// </summary>
	[Serializable]
	internal class Document
	{
		public CommonSetting CommonSetting;
		public CursorSetting CursorSetting;
		public ScrollSetting ScrollSetting;
		public LaunchSetting LaunchSetting;

		/// <summary>
		/// モジュールを生成した後に通知します。
		/// </summary>
		[field: NonSerialized]
		public event EventHandler DataRestore;

		/// <summary>
		/// モジュールを解放した後に通知します。
		/// </summary>
		[field: NonSerialized]
		public event EventHandler DataRelease;

		/// <summary>
		/// 初回起動時の設定にします。
		/// </summary>
		public void DefaultSettings()
		{
			// Needed before RestoreSettings on a first start, since the four fields are null until
			// set.
			CommonSetting = new CommonSetting();
			CursorSetting = new CursorSetting();
			ScrollSetting = new ScrollSetting();
			LaunchSetting = new LaunchSetting();
		}

		/// <summary>
		/// 外部モジュールのボタンとランチャの各項目にモジュールを生成します。
		/// </summary>
		public void RestoreSettings()
		{
			foreach (CommonSetting.ButtonInfo btInfo in CommonSetting.ButtonInfos)
			{
				if (btInfo.ButtonType == CommonSetting.ButtonType.External)
				{
					btInfo.ModuleBase = CreateModule(btInfo.ModuleName, btInfo.ModuleData);
				}
			}
			// Every launch entry gets a module, while only External buttons do; a name with no
			// matching type leaves ModuleBase null.
			foreach (LaunchSetting.LaunchInfo lnInfo in LaunchSetting.LaunchInfos.Values)
			{
				lnInfo.ModuleBase = CreateModule(lnInfo.ModuleName, lnInfo.ModuleData);
			}
			DataRestore?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// 生成したモジュールを解放します。
		/// </summary>
		public void ReleaseSettings()
		{
			foreach (CommonSetting.ButtonInfo btInfo in CommonSetting.ButtonInfos)
			{
				btInfo.ModuleBase = null;
			}
			foreach (LaunchSetting.LaunchInfo lnInfo in LaunchSetting.LaunchInfos.Values)
			{
				lnInfo.ModuleBase = null;
			}
			DataRelease?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Plugin フォルダのモジュール型から名前の一致するものを生成します。見つからない場合は null です。
		/// </summary>
		private static ModuleBase CreateModule(String moduleName, ModuleData moduleData)
		{
			// Types are tried in ZWheelApp.CurrentFunction order and the first full-name match
			// wins. The instance is given moduleData itself, not a copy, so its changes land in
			// the saved settings.
			foreach (Type mdType in ZWheelApp.CurrentFunction)
			{
				if (mdType.FullName == moduleName)
				{
					ModuleBase mdBase = (ModuleBase)Activator.CreateInstance(mdType);
					mdBase.Data = moduleData;
					return mdBase;
				}
			}
			return null;
		}
	}
}
