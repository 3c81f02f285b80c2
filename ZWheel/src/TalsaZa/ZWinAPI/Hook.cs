/*
 * Declares user32 bindings for installing, chaining and removing Windows hooks, plus the delegate
 * type that the hook procedure must match.
 */
using System;
using System.Runtime.InteropServices;

namespace TalsaZa.ZWinAPI
{
	partial class WindowsAPI
	{
		#region フックのデリゲート
		/// <summary>
		/// フックプロシージャ用デリゲート
		/// </summary>
		internal delegate int HookHandler(int code, IntPtr wParam, IntPtr lParam);
		#endregion

		/// <summary>
		/// Returns the hook handle, or IntPtr.Zero on failure, with the cause readable through
		/// Marshal.GetLastWin32Error; the caller must keep the delegate referenced while the hook
		/// stays installed.
		/// </summary>
		[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SetWindowsHookExW", ExactSpelling = true, SetLastError = true)]
		static extern internal IntPtr SetWindowsHookExW(int idHook, HookHandler lpfn, IntPtr hMod, uint dwThreadId);

		/// <summary>
		/// Takes the handle that SetWindowsHookExW returned; a nonzero result means the hook was
		/// removed.
		/// </summary>
		[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UnhookWindowsHookEx", ExactSpelling = true, SetLastError = true)]
		static extern internal int UnhookWindowsHookEx(IntPtr hhk);

		/// <summary>
		/// Hands the event on to the next hook in the chain.
		/// </summary>
		[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "CallNextHookEx", ExactSpelling = true, SetLastError = true)]
		static extern internal int CallNextHookEx(IntPtr hhk, int code, IntPtr wParam, IntPtr lParam);
	}
}
