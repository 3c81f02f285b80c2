/*
 * Declares P/Invoke entry points into user32 and shell32 for focusing and restoring windows,
 * reading key state and loading icons, plus the structs those calls take. Window and icon handles
 * are passed as pointers to opaque structs, so callers must use unsafe code and pin any string
 * they pass as a char pointer.
 */
using System.Runtime.InteropServices;
using System.Security;

///<summary>
/// Win32 window, keyboard and icon functions used by the plugin.
///</summary>
internal static class NativeMethods {

    /// <summary>
    /// SuppressUnmanagedCodeSecurity skips the runtime security stack walk on each call, and
    /// SetLastError keeps the Win32 error code readable afterwards; a nonzero result means the
    /// window was brought forward.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    public static extern unsafe int SetForegroundWindow(HWND__* hWnd);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    public static extern unsafe int ShowWindowAsync(HWND__* hWnd, int nCmdShow);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    public static extern unsafe int IsIconic(HWND__* hWnd);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    public static extern short GetAsyncKeyState(int vKey);

    /// <summary>
    /// With SHGFI_ICON the icon handle written into the struct belongs to the caller and must be
    /// released with DestroyIcon.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("shell32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    public static extern unsafe uint SHGetFileInfoW(char* pszPath, uint dwFileAttributes, _SHFILEINFOW* psfi, uint cbFileInfo, uint uFlags);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    public static extern unsafe int DestroyIcon(HICON__* hIcon);

    /// <summary>
    /// Returns the number of icons extracted; passing null for one array asks only for the other
    /// size.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("shell32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    public static extern unsafe uint ExtractIconExW(char* lpszFile, int nIconIndex, HICON__** phiconLarge, HICON__** phiconSmall, uint nIcons);
}

/// <summary>
/// Opaque handle type: only pointers to it are used, and the field merely gives the struct a size.
/// </summary>
internal struct HWND__ {
    public int unused;
}

internal struct HICON__ {
    public int unused;
}

/// <summary>
/// Mirrors the native SHFILEINFOW layout; its size is passed as cbFileInfo, so the fixed arrays
/// must stay 260 and 80 chars long.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
internal unsafe struct _SHFILEINFOW {
    public HICON__* hIcon;
    public int iIcon;
    public uint dwAttributes;
    public fixed char szDisplayName[260];
    public fixed char szTypeName[80];
}
