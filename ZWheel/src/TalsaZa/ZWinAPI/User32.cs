/*
 * Wraps the user32 child-window enumeration so callers get a bool result instead of the raw
 * integer.
 */
using System;
using System.Runtime.InteropServices;

namespace TalsaZa.ZWinAPI
{
	partial class WindowsAPI
	{
		#region ウィンドウの列挙デリゲート
		/// <summary>
		/// EnumChildWindowsStart 用
		/// </summary>
		[return: MarshalAs(UnmanagedType.Bool)]
		internal delegate bool EnumChildWindowsEvent(IntPtr window, IntPtr Params);
		#endregion

		/// <summary>
		/// Kept private so callers go through EnumChildWindowsStart.
		/// </summary>
		[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "EnumChildWindows", ExactSpelling = true, SetLastError = true)]
		static extern private int EnumChildWindows(IntPtr hWndParent, EnumChildWindowsEvent lpEnumFunc, IntPtr lParam);

		/// <summary>
		/// 子ウィンドウを列挙し、各ウィンドウで callback を呼びます。
		/// </summary>
		static internal bool EnumChildWindowsStart(IntPtr window, EnumChildWindowsEvent callback, IntPtr lParam)
		{
			// Maps the native integer result to bool, so any nonzero value becomes true.
			return (EnumChildWindows(window, callback, lParam) != 0);
		}
	}
}
