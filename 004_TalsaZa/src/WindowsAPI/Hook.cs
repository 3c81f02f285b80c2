using System;

namespace WindowsAPI
{
	#region フックのデリゲート
	/// <summary>
	/// フックプロシージャ用デリゲート
	/// </summary>
	delegate int HookHandler(int code, IntPtr wParam, IntPtr lParam);
	#endregion
}
