using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalsaZa.ZWheel
{
	/// <summary>
	/// モジュールの実行時に渡す対象の情報です。
	/// </summary>
	public class ModuleArgs
	{
		/// <summary>ボタンを押したときのカーソル位置（スクリーン座標）</summary>
		public Point TargetLocate { get; set; }

		/// <summary>カーソル位置のウィンドウ</summary>
		public IntPtr TargetWindow { get; set; }

		/// <summary>カーソル位置のウィンドウの最上位ウィンドウ</summary>
		public IntPtr ParentWindow { get; set; }

		/// <summary>ランチャのボタンを押したマウスボタン</summary>
		public MouseButtons MouseButtons { get; set; }
	}
}
