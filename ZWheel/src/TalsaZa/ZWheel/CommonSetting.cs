/*
 * Holds the launcher's transparency and what each of the five mouse buttons does, with a module
 * name and settings for a button set to an external module.
 */
using System;

namespace TalsaZa.ZWheel
{
	/// <summary>
	/// 基本設定：ウィンドウの透明度とマウスボタンの動作を定義します。
	/// </summary>
	[Serializable]
	internal class CommonSetting
	{
		/// <summary>
		/// ボタンの動作種別です。
		/// </summary>
		public enum ButtonType
		{
			Nothing,
			Standard,
			External
		}

		/// <summary>
		/// ボタン一つの動作です。
		/// </summary>
		[Serializable]
		public class ButtonInfo
		{
			public ButtonType ButtonType;
			public String ModuleName;
			public ModuleData ModuleData = new ModuleData();
			/// <summary>
			/// Not saved; Document.RestoreSettings rebuilds it from ModuleName and ModuleData after
			/// loading.
			/// </summary>
			[NonSerialized]
			public ModuleBase ModuleBase;
		}

		/// <summary>
		/// ランチャの透明度（0～100 パーセント）です。
		/// </summary>
		public Int32 Transparent = 20;

		/// <summary>
		/// ホイールボタン、拡張ボタン1～4の順です。
		/// </summary>
		public ButtonInfo[] ButtonInfos;

		public CommonSetting()
		{
			ButtonInfos = new ButtonInfo[5];
			for (Int32 i = 0; i < ButtonInfos.Length; i++)
			{
				ButtonInfos[i] = new ButtonInfo();
			}
			// Only the wheel button starts as Standard; the others keep the enum's first value,
			// Nothing.
			ButtonInfos[0].ButtonType = ButtonType.Standard;
		}
	}
}
