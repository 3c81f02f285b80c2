/*
 * Declares three user32 entry points for sending messages to windows and repositioning them, plus
 * a SendMessage wrapper over SendMessageW. Each declaration sets SetLastError, so the Win32 error
 * code can be read after a failing call.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;


internal static class NativeMethods
  {
    /// <summary>
    /// SuppressUnmanagedCodeSecurity skips the runtime's per-call permission stack walk for these
    /// imports.
    /// </summary>
    [DllImport("user32.dll", CallingConvention=CallingConvention.StdCall, EntryPoint="SetWindowPos", SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);

    [DllImport("user32.dll", CallingConvention=CallingConvention.StdCall, EntryPoint="GetWindowLongW", SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetWindowLongW(IntPtr hWnd, int index);

    [DllImport("user32.dll", CallingConvention=CallingConvention.StdCall, EntryPoint="SendMessageW", SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SendMessageW(IntPtr hWnd, uint msg, uint wParam, int lParam);

    /// <summary>
    /// Forwards its arguments unchanged to the wide-character export and returns that message's
    /// result, which the callers shown here ignore.
    /// </summary>
    internal static int SendMessage(IntPtr hWnd, uint Msg, uint wParam, int lParam)
    {
      return NativeMethods.SendMessageW(hWnd, Msg, wParam, lParam);
    }
}
