/*
 * Two saved flags that turn on cursor wrapping at the horizontal and the vertical screen edges.
 */
using System;

namespace TalsaZa.ZWheel
{
	/// <summary>
	/// カーソル設定：画面端でカーソルを反対側へ移動させるかを定義します。
	/// </summary>
	[Serializable]
	internal class CursorSetting
	{
		public Boolean WarpCursorX;
		public Boolean WarpCursorY;
	}
}
