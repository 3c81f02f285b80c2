/*
 * Installs a low-level Windows hook of the given type on construction and removes it in Dispose.
 * Each callback goes to the subclass's Notify, then on down the hook chain unless Notify asks to
 * swallow it.
 */
using System;
using System.Runtime.InteropServices;
using TalsaZa.ZWinAPI;

namespace TalsaZa.Utility
{
	/// <summary>
	/// 低レベルフック（WH_MOUSE_LL、WH_KEYBOARD_LL）の設置と解除
	/// </summary>
	internal abstract class LowLevelHook : IDisposable
	{
		/// <summary>
		/// フック中はデリゲートを参照し続けます。
		/// </summary>
		private WindowsAPI.HookHandler m_HookProc;
		private IntPtr m_HookHandle;

		protected LowLevelHook(Int32 idHook)
		{
			m_HookProc = new WindowsAPI.HookHandler(this.HookProc);
			m_HookHandle = WindowsAPI.SetWindowsHookExW(idHook, m_HookProc, Marshal.GetHINSTANCE(GetType().Module), 0);
		}

		public void Dispose()
		{
			if (m_HookHandle != IntPtr.Zero)
			{
				WindowsAPI.UnhookWindowsHookEx(m_HookHandle);
				m_HookHandle = IntPtr.Zero;
			}
			m_HookProc = null;
		}

		/// <summary>
		/// 入力を通知します。true を返すと入力を破棄します。
		/// </summary>
		protected abstract Boolean Notify(IntPtr wParam, IntPtr lParam);

		private Int32 HookProc(Int32 code, IntPtr wParam, IntPtr lParam)
		{
			// Windows requires a negative code to be passed on untouched; returning nonzero keeps
			// the input from later hooks and from the target window.
			if (code >= 0 && Notify(wParam, lParam))
			{
				return 1;
			}
			return WindowsAPI.CallNextHookEx(m_HookHandle, code, wParam, lParam);
		}
	}
}
