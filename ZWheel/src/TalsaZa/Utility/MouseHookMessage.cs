using System;

namespace TalsaZa.Utility
{
	/// <summary>
	/// インスタンス別マウスフック 定義
	/// </summary>
	#region マウスボタンの状態を表す
	enum MouseHookMessage
	{
		/// <summary>
		/// None
		/// </summary>
		None,
		/// <summary>
		/// Mouse Move.
		/// </summary>
		MouseMove,
		/// <summary>
		/// Mouse Scroll V.
		/// </summary>
		MouseVWheel,
		/// <summary>
		/// Mouse Scroll H.
		/// </summary>
		MouseHWheel,
		/// <summary>
		/// Left Button Released.
		/// </summary>
		LButtonUp,
		/// <summary>
		/// Left Button Pressed.
		/// </summary>
		LButtonDown,
		/// <summary>
		/// Left Button Double Clicked.
		/// </summary>
		LButtonDBL,
		/// <summary>
		/// Right Button Released.
		/// </summary>
		RButtonUp,
		/// <summary>
		/// Right Button Pressed.
		/// </summary>
		RButtonDown,
		/// <summary>
		/// Right Button Double Clicked.
		/// </summary>
		RButtonDBL,
		/// <summary>
		/// Middle Button Released.
		/// </summary>
		MButtonUp,
		/// <summary>
		/// Middle Button Pressed.
		/// </summary>
		MButtonDown,
		/// <summary>
		/// Middle Button Double Clicked.
		/// </summary>
		MButtonDBL,
		/// <summary>
		/// X Button Released.
		/// </summary>
		XButtonUp,
		/// <summary>
		/// X Button Pressed.
		/// </summary>
		XButtonDown,
		/// <summary>
		/// X Button Double Clicked.
		/// </summary>
		XButtonDBL
	}
	#endregion
	#region プロセックイベントのデリゲート
	/// <summary>
	/// マウスフックイベント用デリゲートクラス
	/// </summary>
	internal delegate void MouseHookEventHandler(object sender, MouseHookEventArgs e);
	#endregion
}
