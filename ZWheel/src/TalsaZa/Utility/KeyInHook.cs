/*
 * Turns each low-level keyboard hook callback into a KeyInHookEventArgs holding the key state and
 * virtual key code, and raises HookNotify with it. LowLevelHook installs the hook and calls
 * Notify; this class only decodes the data and never asks for the key to be discarded.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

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
	internal class KeyInHook : LowLevelHook
	{
		private const Int32 WH_KEYBOARD_LL = 13;
		private const Int32 WM_KEYDOWN     = 0x0100;
		private const Int32 WM_KEYUP       = 0x0101;
		private const Int32 WM_SYSKEYDOWN  = 0x0104;
		private const Int32 WM_SYSKEYUP    = 0x0105;

		[StructLayout(LayoutKind.Sequential)]
		private struct KBDLLHOOKSTRUCT
		{
			/// <summary>
			/// The field order matches the Win32 KBDLLHOOKSTRUCT, so PtrToStructure reads each
			/// field at the right offset.
			/// </summary>
			public UInt32 VkCode;
			public UInt32 ScanCode;
			public UInt32 Flags;
			public UInt32 Time;
			public IntPtr ExtraInfo;
		}

		/// <summary>
		/// キー入力ごとに通知します。
		/// </summary>
		public event KeyInHookEventHandler HookNotify;

		public KeyInHook() : base(WH_KEYBOARD_LL)
		{
		}

		protected override Boolean Notify(IntPtr wParam, IntPtr lParam)
		{
			// lParam points at the struct Windows passes with the callback; only the virtual key
			// code is used from it.
			KBDLLHOOKSTRUCT kbHook = (KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(KBDLLHOOKSTRUCT));
			KeyInHookEventArgs e = new KeyInHookEventArgs();
			// Any other wParam leaves Message unassigned.
			switch (wParam.ToInt32())
			{
				case WM_KEYDOWN:    e.Message = KeyInHookMessage.NormalKeyDown; break;
				case WM_KEYUP:      e.Message = KeyInHookMessage.NormalKeyUp;   break;
				case WM_SYSKEYDOWN: e.Message = KeyInHookMessage.SystemKeyDown; break;
				case WM_SYSKEYUP:   e.Message = KeyInHookMessage.SystemKeyUp;   break;
			}
			e.KeyCode = (Keys)kbHook.VkCode;

			// Copied to a local so that a handler removed between the null check and the call
			// cannot cause a call through null.
			KeyInHookEventHandler handler = HookNotify;
			if (e.Message != KeyInHookMessage.None && handler != null)
			{
				handler(this, e);
			}
			// Always false, so keyboard input goes on to the next hook whatever the handlers do.
			return false;
		}
	}
}
