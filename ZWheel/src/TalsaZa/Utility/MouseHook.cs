/*
 * Decodes each low-level mouse hook callback into a MouseHookEventArgs with the message kind, the
 * screen point and a signed value from the high word of the mouse data, then raises HookNotify.
 * Unlike the keyboard hook, it returns the HookCancel the handlers left, so a handler can swallow
 * a mouse event by setting it to true.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace TalsaZa.Utility
{
	/// <summary>
	/// マウスフックイベントの引数
	/// </summary>
	internal class MouseHookEventArgs : EventArgs
	{
		/// <summary>
		/// マウスの状態
		/// </summary>
		public MouseHookMessage Message { get; set; }

		/// <summary>
		/// カーソル位置（スクリーン座標）
		/// </summary>
		public Point MousePoint { get; set; }

		/// <summary>
		/// ホイールは回転量、ボタンはボタン番号（0: ホイールボタン、1: 拡張ボタン1、2: 拡張ボタン2）
		/// </summary>
		public Int32 WheelDelta { get; set; }

		/// <summary>
		/// true にすると入力を破棄します。
		/// </summary>
		public Boolean HookCancel { get; set; }
	}

	/// <summary>
	/// 低レベルマウスフック（WH_MOUSE_LL）
	/// </summary>
	internal class MouseHook : LowLevelHook
	{
		private const Int32 WH_MOUSE_LL      = 14;
		private const Int32 WM_MOUSEMOVE     = 0x0200;
		private const Int32 WM_LBUTTONDOWN   = 0x0201;
		private const Int32 WM_LBUTTONUP     = 0x0202;
		private const Int32 WM_LBUTTONDBLCLK = 0x0203;
		private const Int32 WM_RBUTTONDOWN   = 0x0204;
		private const Int32 WM_RBUTTONUP     = 0x0205;
		private const Int32 WM_RBUTTONDBLCLK = 0x0206;
		private const Int32 WM_MBUTTONDOWN   = 0x0207;
		private const Int32 WM_MBUTTONUP     = 0x0208;
		private const Int32 WM_MBUTTONDBLCLK = 0x0209;
		private const Int32 WM_MOUSEWHEEL    = 0x020A;
		private const Int32 WM_XBUTTONDOWN   = 0x020B;
		private const Int32 WM_XBUTTONUP     = 0x020C;
		private const Int32 WM_XBUTTONDBLCLK = 0x020D;
		private const Int32 WM_MOUSEHWHEEL   = 0x020E;

		[StructLayout(LayoutKind.Sequential)]
		private struct MSLLHOOKSTRUCT
		{
			/// <summary>
			/// The field order matches the Win32 MSLLHOOKSTRUCT, so PtrToStructure reads each field
			/// at the right offset.
			/// </summary>
			public Int32  X;
			public Int32  Y;
			public UInt32 MouseData;
			public UInt32 Flags;
			public UInt32 Time;
			public IntPtr ExtraInfo;
		}

		/// <summary>
		/// マウス入力ごとに通知します。
		/// </summary>
		public event MouseHookEventHandler HookNotify;

		public MouseHook() : base(WH_MOUSE_LL)
		{
		}

		protected override Boolean Notify(IntPtr wParam, IntPtr lParam)
		{
			// Read from the pointer in lParam; X and Y are screen coordinates.
			MSLLHOOKSTRUCT msHook = (MSLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(MSLLHOOKSTRUCT));
			MouseHookEventArgs e = new MouseHookEventArgs();
			// The cast to Int16 sign-extends the high word: one notch toward the user gives
			// MouseData 0xFF880000, shifted to 0xFF88 and read as -120. The value is stored only
			// for the wheel and X button cases below.
			Int32 hiWord = (Int16)(msHook.MouseData >> 16);
			// Messages not listed here leave Message unassigned.
			switch (wParam.ToInt32())
			{
				case WM_MOUSEMOVE:     e.Message = MouseHookMessage.MouseMove;   break;
				case WM_MOUSEWHEEL:    e.Message = MouseHookMessage.MouseVWheel; e.WheelDelta = hiWord; break;
				case WM_MOUSEHWHEEL:   e.Message = MouseHookMessage.MouseHWheel; e.WheelDelta = hiWord; break;
				case WM_LBUTTONUP:     e.Message = MouseHookMessage.LButtonUp;   break;
				case WM_LBUTTONDOWN:   e.Message = MouseHookMessage.LButtonDown; break;
				case WM_LBUTTONDBLCLK: e.Message = MouseHookMessage.LButtonDBL;  break;
				case WM_RBUTTONUP:     e.Message = MouseHookMessage.RButtonUp;   break;
				case WM_RBUTTONDOWN:   e.Message = MouseHookMessage.RButtonDown; break;
				case WM_RBUTTONDBLCLK: e.Message = MouseHookMessage.RButtonDBL;  break;
				case WM_MBUTTONUP:     e.Message = MouseHookMessage.MButtonUp;   break;
				case WM_MBUTTONDOWN:   e.Message = MouseHookMessage.MButtonDown; break;
				case WM_MBUTTONDBLCLK: e.Message = MouseHookMessage.MButtonDBL;  break;
				// XBUTTON1 と XBUTTON2 は上位ワードの 1 と 2 で、ボタン番号と同じです。
				case WM_XBUTTONUP:     e.Message = MouseHookMessage.XButtonUp;   e.WheelDelta = hiWord; break;
				case WM_XBUTTONDOWN:   e.Message = MouseHookMessage.XButtonDown; e.WheelDelta = hiWord; break;
				case WM_XBUTTONDBLCLK: e.Message = MouseHookMessage.XButtonDBL;  e.WheelDelta = hiWord; break;
			}
			// Set for every message, including moves and presses that carry no wheel value.
			e.MousePoint = new Point(msHook.X, msHook.Y);

			MouseHookEventHandler handler = HookNotify;
			if (e.Message != MouseHookMessage.None && handler != null)
			{
				handler(this, e);
			}
			// True makes LowLevelHook return 1, so the input does not reach the window under the
			// cursor.
			return e.HookCancel;
		}
	}
}
