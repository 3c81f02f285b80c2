using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TalsaZa.ZWinAPI;

namespace TalsaZa.Utility
{
	/// <summary>
	/// キーフックイベントの引数
	/// </summary>
	internal class KeyInHookEventArgs : EventArgs
	{
		/// <summary>
		/// キーの状態
		/// </summary>
		public KeyInHookMessage Message { get; set; }

		/// <summary>
		/// 仮想キーコード
		/// </summary>
		public Keys KeyCode { get; set; }
	}

	/// <summary>
	/// 低レベルキーボードフック（WH_KEYBOARD_LL）
	/// </summary>
	internal class KeyInHook : IDisposable
	{
		private const Int32 WH_KEYBOARD_LL = 13;
		private const Int32 WM_KEYDOWN     = 0x0100;
		private const Int32 WM_KEYUP       = 0x0101;
		private const Int32 WM_SYSKEYDOWN  = 0x0104;
		private const Int32 WM_SYSKEYUP    = 0x0105;

		[StructLayout(LayoutKind.Sequential)]
		private struct KBDLLHOOKSTRUCT
		{
			public UInt32 VkCode;
			public UInt32 ScanCode;
			public UInt32 Flags;
			public UInt32 Time;
			public IntPtr ExtraInfo;
		}

		/// <summary>
		/// フック中はデリゲートを参照し続けます。
		/// </summary>
		private WindowsAPI.HookHandler m_HookProc;
		private IntPtr m_HookHandle;

		/// <summary>
		/// キー入力ごとに通知します。
		/// </summary>
		public event KeyInHookEventHandler HookNotify;

		public KeyInHook()
		{
			m_HookProc = new WindowsAPI.HookHandler(this.HookProc);
			m_HookHandle = WindowsAPI.SetWindowsHookExW(WH_KEYBOARD_LL, m_HookProc, Marshal.GetHINSTANCE(typeof(KeyInHook).Module), 0);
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

		private Int32 HookProc(Int32 code, IntPtr wParam, IntPtr lParam)
		{
			if (code >= 0)
			{
				KBDLLHOOKSTRUCT kbHook = (KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(KBDLLHOOKSTRUCT));
				KeyInHookEventArgs e = new KeyInHookEventArgs();
				switch (wParam.ToInt32())
				{
					case WM_KEYDOWN:    e.Message = KeyInHookMessage.NormalKeyDown; break;
					case WM_KEYUP:      e.Message = KeyInHookMessage.NormalKeyUp;   break;
					case WM_SYSKEYDOWN: e.Message = KeyInHookMessage.SystemKeyDown; break;
					case WM_SYSKEYUP:   e.Message = KeyInHookMessage.SystemKeyUp;   break;
				}
				e.KeyCode = (Keys)kbHook.VkCode;

				KeyInHookEventHandler handler = HookNotify;
				if (e.Message != KeyInHookMessage.None && handler != null)
				{
					handler(this, e);
				}
			}
			return WindowsAPI.CallNextHookEx(m_HookHandle, code, wParam, lParam);
		}
	}
}
