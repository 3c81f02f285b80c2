/*
 * Saves the default scroll behaviour and a list of per-application rules, and merges them into one
 * ActionInfo for a given executable and window class.
 */
using System;
using System.Collections.Generic;

namespace TalsaZa.ZWheel
{
	/// <summary>
	/// スクロール設定：既定の動作とアプリケーション別の動作を定義します。
	/// </summary>
	[Serializable]
	internal class ScrollSetting
	{
		/// <summary>
		/// スクロールの動作種別です。設定画面のコンボの順（自動、標準、特殊）です。
		/// </summary>
		public enum ActionType
		{
			Auto,
			Normal,
			Custom
		}

		/// <summary>
		/// アプリケーション別の動作です。
		/// </summary>
		[Serializable]
		public class ActionInfo
		{
			public String ExecuteFile;
			public String WindowClass;
			public ActionType ActionState;
			public Boolean ScrollFlipX;
			public Boolean ScrollFlipY;
			public Int32 ScrollLineX;
			public Int32 ScrollLineY;
		}

		public ActionType ActionState = ActionType.Auto;
		public Boolean ScrollFlipX;
		public Boolean ScrollFlipY;
		public Int32 ScrollLineX = 3;
		public Int32 ScrollLineY = 3;
		public List<ActionInfo> ActionInfos = new List<ActionInfo>();

		/// <summary>
		/// 実行ファイル名とクラス名の一致する最初の動作の写しを返します。一致しなければ既定の動作から作ります。
		/// </summary>
		public ActionInfo GetActionInfo(String executeFile, String windowClass)
		{
			// The result starts as a copy of the defaults, so a caller may change it without
			// touching the saved settings.
			ActionInfo actInfo = new ActionInfo();
			actInfo.ExecuteFile = executeFile;
			actInfo.WindowClass = windowClass;
			actInfo.ActionState = ActionState;
			actInfo.ScrollFlipX = ScrollFlipX;
			actInfo.ScrollFlipY = ScrollFlipY;
			actInfo.ScrollLineX = ScrollLineX;
			actInfo.ScrollLineY = ScrollLineY;
			// The first match wins. The executable compares case-insensitively and the class
			// exactly: a rule for ("App.EXE", "Edit") matches ("app.exe", "Edit") but not
			// ("app.exe", "EDIT").
			foreach (ActionInfo rule in ActionInfos)
			{
				if (String.Equals(rule.ExecuteFile, executeFile, StringComparison.OrdinalIgnoreCase) &&
					String.Equals(rule.WindowClass, windowClass, StringComparison.Ordinal))
				{
					actInfo.ActionState = rule.ActionState;
					actInfo.ScrollFlipX = rule.ScrollFlipX;
					actInfo.ScrollFlipY = rule.ScrollFlipY;
					actInfo.ScrollLineX = rule.ScrollLineX;
					actInfo.ScrollLineY = rule.ScrollLineY;
					break;
				}
			}
			return actInfo;
		}
	}
}
