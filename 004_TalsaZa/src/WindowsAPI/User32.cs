using System;
using System.Runtime.InteropServices;

namespace WindowsAPI
{
	#region ウィンドウの列挙デリゲート
	/// <summary>
	/// EnumChildWindowsFX 用
	/// </summary>
	[return: MarshalAs(UnmanagedType.Bool)]
	delegate bool EnumChildWindowsEvent(IntPtr window, IntPtr Params);
	#endregion
}
