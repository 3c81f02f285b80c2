/*
 * Saves the launcher grid size, page count, current page and the module placed at each cell.
 */
using System;
using System.Collections.Generic;

namespace TalsaZa.ZWheel
{
	/// <summary>
	/// ランチャ設定：ボタンの配置とページを定義します。
	/// </summary>
	[Serializable]
	internal class LaunchSetting
	{
		/// <summary>
		/// ボタンの位置です。X と Y は格子の中央を 0 とします。
		/// </summary>
		[Serializable]
		public struct LaunchSite
		{
			/// <summary>
			/// As a dictionary key a site compares by all three fields, so two sites that differ
			/// only in P are separate entries.
			/// </summary>
			public Int32 P;
			public Int32 X;
			public Int32 Y;
		}

		/// <summary>
		/// 配置されたモジュールです。
		/// </summary>
		[Serializable]
		public class LaunchInfo
		{
			public String ModuleName;
			public readonly ModuleData ModuleData = new ModuleData();
			[NonSerialized]
			public ModuleBase ModuleBase;
		}

		/// <summary>
		/// A 9 by 9 grid, so X and Y around the centre run from -4 to 4.
		/// </summary>
		public Int32 MatrixSizeX = 9;
		public Int32 MatrixSizeY = 9;
		public Int32 MatrixSizeP = 1;
		public Int32 CurrentPage;
		public Dictionary<LaunchSite, LaunchInfo> LaunchInfos = new Dictionary<LaunchSite, LaunchInfo>();
	}
}
