/*
 * Wraps user32 calls for finding the window under a point and reading its class, style, process
 * and scroll bars, and for delivering scroll input to it. GetTargetInfo inspects a window once and
 * fills a TargetInfo with a ScrollInfo snapshot for each axis it finds. NormalScroll and
 * CustomScroll then consume that TargetInfo. NormalScroll reposts a wheel message to the target.
 * CustomScroll turns the wheel delta into WM_HSCROLL or WM_VSCROLL line or page steps, aimed at
 * the window or scroll bar that GetTargetInfo chose. The other helpers cover cursor position,
 * window highlighting, topmost popups, and child enumeration through a GCHandle handed to a
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;        // For using Windows API
using System.Text;
using TalsaZa.ZWinAPI;

namespace TalsaZa.ZWheel
{
    class ZWheelAPI
    {
        /// <summary>
        /// Flags for GetAncestor and for showing and placing windows; HWND_TOPMOST and the SWP
        /// values are internal, so code elsewhere in the assembly can use them too.
        /// </summary>
        private const uint   GA_ROOT            = 2;
        private const int    SW_SHOWNOACTIVATE  = 4;
        internal static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        internal const uint  SWP_NOSIZE         = 0x0001;
        internal const uint  SWP_NOMOVE         = 0x0002;
        internal const uint  SWP_NOACTIVATE     = 0x0010;
        private const uint   SWP_SHOWWINDOW     = 0x0040;

        /// <summary>
        /// Message ids and scroll codes; WHEEL_DELTA is one wheel notch, the unit CustomScroll
        /// divides the delta by.
        /// </summary>
        private const uint   WM_NULL            = 0x0000;
        private const int    WM_HSCROLL         = 0x0114;
        private const int    WM_VSCROLL         = 0x0115;
        private const uint   WM_MOUSEWHEEL      = 0x020A;
        private const uint   WM_MOUSEHWHEEL     = 0x020E;
        internal const int   WHEEL_DELTA        = 120;
        private const int    SB_PAGEUP          = 2;
        private const int    SB_PAGEDOWN        = 3;

        /// <summary>
        /// Virtual-key codes read with GetAsyncKeyState, paired with the MK_ flags below that
        /// NormalScroll packs into the low word of a wheel message's wParam.
        /// </summary>
        private const int    VK_LBUTTON         = 0x01;
        private const int    VK_RBUTTON         = 0x02;
        private const int    VK_MBUTTON         = 0x04;
        private const int    VK_XBUTTON1        = 0x05;
        private const int    VK_XBUTTON2        = 0x06;
        private const int    VK_SHIFT           = 0x10;
        private const int    VK_CONTROL         = 0x11;

        private const int    MK_LBUTTON         = 0x0001;
        private const int    MK_RBUTTON         = 0x0002;
        private const int    MK_SHIFT           = 0x0004;
        private const int    MK_CONTROL         = 0x0008;
        private const int    MK_MBUTTON         = 0x0010;
        private const int    MK_XBUTTON1        = 0x0020;
        private const int    MK_XBUTTON2        = 0x0040;

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetAncestor", ExactSpelling = true, SetLastError = true)]
        static extern private IntPtr GetAncestor(IntPtr hwnd, uint gaFlags);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetAsyncKeyState", ExactSpelling = true, SetLastError = true)]
        static extern private short GetAsyncKeyState(int vKey);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "IsChild", ExactSpelling = true, SetLastError = true)]
        static extern private int IsChild(IntPtr hwndParent, IntPtr hwnd);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "ShowWindow", ExactSpelling = true, SetLastError = true)]
        static extern private int ShowWindow(IntPtr hwnd, int nCmdShow);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SetWindowPos", ExactSpelling = true, SetLastError = true)]
        static extern private int SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int cx, int cy, uint uFlags);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "PostMessageW", ExactSpelling = true, SetLastError = true)]
        static extern private int PostMessageW(IntPtr hwnd, uint msg, UIntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SendMessageW", ExactSpelling = true, SetLastError = true)]
        static extern private IntPtr SendMessage(IntPtr hwnd, uint msg, UIntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetParent", ExactSpelling = true, SetLastError = true)]
        static extern private IntPtr GetParent(IntPtr hwnd);

        /// <summary>
        /// WS_HSCROLL and WS_VSCROLL mark a window with its own standard bars, SBS_VERT marks a
        /// vertical scroll bar control, and SIF_ALL asks GetScrollInfo for range, page, position
        /// and track position together.
        /// </summary>
        private const int    GWL_STYLE          = -16;
        private const int    WS_HSCROLL         = 0x00100000;
        private const int    WS_VSCROLL         = 0x00200000;
        private const int    SBS_VERT           = 0x0001;
        private const int    SB_HORZ            = 0;
        private const int    SB_VERT            = 1;
        private const int    SB_CTL             = 2;
        private const uint   SIF_ALL            = 0x0017;

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Mirrors the native SCROLLINFO layout field for field; cbSize must hold the struct size
        /// before any GetScrollInfo call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SCROLLINFO
        {
            public uint cbSize;
            public uint fMask;
            public int  nMin;
            public int  nMax;
            public uint nPage;
            public int  nPos;
            public int  nTrackPos;
        }

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "WindowFromPoint", ExactSpelling = true, SetLastError = true)]
        static extern private IntPtr WindowFromPoint(POINT point);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetCursorPos", ExactSpelling = true, SetLastError = true)]
        static extern private int GetCursorPos(out POINT point);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetWindowThreadProcessId", ExactSpelling = true, SetLastError = true)]
        static extern private uint GetWindowThreadProcessId(IntPtr hwnd, out uint processId);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetClassNameW", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        static extern private int GetClassNameW(IntPtr hwnd, StringBuilder className, int maxCount);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetWindowLongW", ExactSpelling = true, SetLastError = true)]
        static extern private int GetWindowLongW(IntPtr hwnd, int index);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetScrollInfo", ExactSpelling = true, SetLastError = true)]
        static extern private int GetScrollInfo(IntPtr hwnd, int bar, ref SCROLLINFO info);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetWindowRect", ExactSpelling = true, SetLastError = true)]
        static extern private int GetWindowRect(IntPtr hwnd, out RECT rect);

        /// <summary>
        /// Copies the managed point into the native struct; the point is in screen coordinates, and
        /// a point over no window gives IntPtr.Zero.
        /// </summary>
        public static IntPtr GetWindowFromPoint(Point cPoint)
        {
            POINT point;
            point.X = cPoint.X;
            point.Y = cPoint.Y;
            return(WindowFromPoint(point));
        }


        /// <summary>
        /// Screen coordinates of the cursor, the same space GetWindowFromPoint and NormalScroll's
        /// lParam use.
        /// </summary>
        public static Point GetCursorPosition()
        {
            POINT point;
            GetCursorPos(out point);
            return(new Point(point.X, point.Y));
        }


        /// <summary>
        /// Maps a window to the full path of its owning process's main module, going through the
        /// process id.
        /// </summary>
        public static string GetExecuteFilePath(IntPtr window)
        {
            uint processId;
            GetWindowThreadProcessId(window, out processId);
            // A window whose process is gone or cannot be read gives an empty path.
            try
            {
                // The using block disposes the Process object whether reading MainModule succeeds
                // or throws.
                using(Process process = Process.GetProcessById((int)processId))
                {
                    return(process.MainModule.FileName);
                }
            }
            catch(Exception)
            {
                return(String.Empty);
            }
        }


        /// <summary>
        /// Class names are at most 256 characters, so this capacity covers any name; a failed call
        /// leaves the builder empty and gives an empty string. GetTargetInfo compares the result
        /// with "ScrollBar".
        /// </summary>
        public static string GetWindowClassName(IntPtr window)
        {
            StringBuilder className = new StringBuilder(256);
            GetClassNameW(window, className, className.Capacity);
            return(className.ToString());
        }


        /// <summary>
        /// Snapshots one bar into a new ScrollInfo. bar is SB_HORZ or SB_VERT for a window's
        /// standard bars, or SB_CTL when window is a scroll bar control itself; format and inhere
        /// are stored as given, so the caller decides the axis and whether the bar belongs to the
        /// window.
        /// </summary>
        private static ScrollInfo GetScrollBarInfo(IntPtr window, int bar, ScrollType format, bool inhere)
        {
            ScrollInfo info = new ScrollInfo();
            SCROLLINFO scroll = new SCROLLINFO();
            // GetScrollInfo needs cbSize set to the struct size and fMask naming which fields to
            // fill.
            scroll.cbSize = (uint)Marshal.SizeOf(typeof(SCROLLINFO));
            scroll.fMask  = SIF_ALL;
            // The values stay zero when the bar reports nothing.
            GetScrollInfo(window, bar, ref scroll);
            info.TargetScroll = window;
            info.ScrollFormat = format;
            info.InhereScroll = inhere;
            info.Position     = scroll.nPos;
            info.Minimum      = scroll.nMin;
            info.Maximum      = scroll.nMax;
            info.PageSize     = (int)scroll.nPage;
            info.TrackPos     = scroll.nTrackPos;
            return(info);
        }


        /// <summary>
        /// Takes the orientation from the control's SBS_VERT style bit (vertical when set,
        /// horizontal otherwise) and marks the bar as not belonging to the window by passing inhere
        /// false.
        /// </summary>
        private static ScrollInfo GetScrollBarControl(IntPtr window)
        {
            ScrollType format = ((GetWindowLongW(window, GWL_STYLE) & SBS_VERT) != 0) ? ScrollType.Vert : ScrollType.Horz;
            return(GetScrollBarInfo(window, SB_CTL, format, false));
        }


        /// <summary>
        /// Classifies a window by the first of three tests that matches: it is a scroll bar
        /// control, it has its own standard bars, or its parent has scroll bar control children.
        /// The order matters because a scroll bar control returns before its style is read, and a
        /// window with its own bars never looks at its siblings. When nothing matches, both
        /// ScrollInfo fields stay null and both flags stay false.
        /// </summary>
        public static TargetInfo GetTargetInfo(IntPtr window)
        {
            TargetInfo info = new TargetInfo();
            info.TargetWindow = window;

            // A scroll bar control itself
            if(GetWindowClassName(window) == "ScrollBar")
            {
                // A control has a single axis, so exactly one of the two ScrollInfo fields is set
                // here.
                ScrollInfo bar = GetScrollBarControl(window);
                info.DirectScroll = true;
                if(bar.ScrollFormat == ScrollType.Horz) info.HxScrollInfo = bar;
                else                                     info.VxScrollInfo = bar;
                return(info);
            }

            // Window with its own scroll bars
            int style = GetWindowLongW(window, GWL_STYLE);
            if((style & (WS_HSCROLL | WS_VSCROLL)) != 0)
            {
                info.InhereScroll = true;
                // Only axes whose style bit is set get a ScrollInfo; a window with WS_VSCROLL
                // alone keeps HxScrollInfo null.
                if((style & WS_HSCROLL) != 0) info.HxScrollInfo = GetScrollBarInfo(window, SB_HORZ, ScrollType.Horz, true);
                if((style & WS_VSCROLL) != 0) info.VxScrollInfo = GetScrollBarInfo(window, SB_VERT, ScrollType.Vert, true);
                return(info);
            }

            // Scroll bar controls beside the window; the first of each axis is taken
            IntPtr parent = GetParent(window);
            if(parent != IntPtr.Zero)
            {
                foreach(IntPtr child in GetChildWindowList(parent))
                {
                    // The target itself is skipped; the null checks keep the first horizontal and
                    // first vertical bar in list order and ignore later ones.
                    if(child != window && GetWindowClassName(child) == "ScrollBar")
                    {
                        ScrollInfo bar = GetScrollBarControl(child);
                        if(bar.ScrollFormat == ScrollType.Horz && info.HxScrollInfo == null) info.HxScrollInfo = bar;
                        if(bar.ScrollFormat == ScrollType.Vert && info.VxScrollInfo == null) info.VxScrollInfo = bar;
                    }
                }
            }
            return(info);
        }


        /// <summary>
        /// Draws a thick inverted frame on the screen around the window's bounds; GetWindowRect
        /// returns screen coordinates, which DrawReversibleFrame also uses. A zero handle or a
        /// failed rectangle lookup draws nothing.
        /// </summary>
        public static void HighlightingWindow(IntPtr window)
        {
            RECT rect;
            // The reversible frame erases itself when drawn a second time over the same rectangle.
            if(window != IntPtr.Zero && GetWindowRect(window, out rect) != 0)
            {
                ControlPaint.DrawReversibleFrame(Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom), Color.Black, FrameStyle.Thick);
            }
        }

        /// <summary>
        /// GA_ROOT follows the parent chain to the root, so a child control maps to the top-level
        /// window that contains it.
        /// </summary>
        public static IntPtr GetTopParentWindow(IntPtr window)
        {
            // Top Window Handle
            return (GetAncestor(window, GA_ROOT));
        }


        /// <summary>
        /// The high bit of GetAsyncKeyState is set while the key is down at the moment of the call.
        /// The cast keeps only the low 16 bits of the Keys value, so modifier flags such as
        /// Keys.Shift become zero, while key codes such as Keys.ShiftKey fit.
        /// </summary>
        public static bool IsPressKeyboard(System.Windows.Forms.Keys keycode)
        {
            if((GetAsyncKeyState((short)keycode) & 0x8000) != 0)
            {
                return(true);
            }
            else
            {
                return(false);
            }
        }


        /// <summary>
        /// True when target is parent itself or any descendant of it; IsChild checks the whole
        /// parent chain, not just direct children.
        /// </summary>
        public static bool IsInternalWindow(IntPtr parent, IntPtr target)
        {
            if(parent == target)
            {
                return(true);
            }
            if(IsChild(parent, target) != 0)
            {
                return(true);
            }
            return(false);
        }


        /// <summary>
        /// Shows the window without taking focus, then places it in the topmost band. SWP_NOSIZE
        /// and SWP_NOMOVE make SetWindowPos ignore the zero position and size arguments, and
        /// SWP_NOACTIVATE leaves the current foreground window active.
        /// </summary>
        public static void DisplayPopupWindow(IntPtr window)
        {
            ShowWindow(window, SW_SHOWNOACTIVATE);
            SetWindowPos(window,
                         HWND_TOPMOST,
                         0,
                         0,
                         0,
                         0,
                         SWP_SHOWWINDOW | SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE);
        }


        /// <summary>
        /// Passes the list to the enumeration as a GCHandle in lParam; GetChildWindowProc turns
        /// that pointer back into the list and appends each handle. The handle is freed only after
        /// the enumeration call returns, because the callback dereferences it during enumeration.
        /// </summary>
        public static IntPtr[] GetChildWindowList(IntPtr window)
        {
            List<IntPtr> childWindowList = new List<IntPtr>();
            GCHandle handle = GCHandle.Alloc(childWindowList);
            WindowsAPI.EnumChildWindowsStart(window, new WindowsAPI.EnumChildWindowsEvent(GetChildWindowProc), GCHandle.ToIntPtr(handle));
            handle.Free();
            return(childWindowList.ToArray());
        }


        /// <summary>
        /// lParam must be a live GCHandle to a List&lt;IntPtr&gt;. The callback always returns
        /// true, which lets the enumeration go on to the next child.
        /// </summary>
        public static bool GetChildWindowProc(IntPtr window, IntPtr lParam)
        {
            GCHandle handle = GCHandle.FromIntPtr(lParam);
            List<IntPtr> childWindowList = (List<IntPtr>)handle.Target;
            if(childWindowList != null)
            {
                childWindowList.Add(window);
            }
            return(true);
        }


        public enum ScrollType
        {
            Vert,
            Horz,
        };


        /// <summary>
        /// Result of GetTargetInfo. DirectScroll marks a target that is a scroll bar control, and
        /// InhereScroll marks one with its own standard bars; HxScrollInfo and VxScrollInfo stay
        /// null for an axis with no bar found.
        /// </summary>
        public class TargetInfo
        {
            public IntPtr     TargetWindow;
            public bool       DirectScroll;
            public bool       InhereScroll;
            public ScrollInfo HxScrollInfo;
            public ScrollInfo VxScrollInfo;
        };


        /// <summary>
        /// Snapshot of one scroll bar at inspection time. TargetScroll is the window that was
        /// queried, which is the control handle when InhereScroll is false; CustomScroll uses it to
        /// pick the message destination and lParam. Range, page and positions are copied once and
        /// do not follow later scrolling.
        /// </summary>
        public class ScrollInfo
        {
            public IntPtr  TargetScroll;
            public ScrollType ScrollFormat;
            public bool    InhereScroll;
            public int     Position;
            public int     Minimum;
            public int     Maximum;
            public int     PageSize;
            public int     TrackPos;
        };


        /// <summary>
        /// Reposts a wheel message to the target window, picking WM_MOUSEHWHEEL or WM_MOUSEWHEEL by
        /// wStyle and negating the delta when the matching flip flag is set. It returns false only
        /// for a zero target handle; twInfo must be non-null, since TargetWindow is read first.
        /// </summary>
        public static bool NormalScroll(Point cPoint, ScrollType wStyle, int wDelta, TargetInfo twInfo, bool sFlipX, bool sFlipY)
        {
            uint   msg;
            int    dlt;
            uint   wParam;
            int    lParam;
            IntPtr target;
            bool   status = false;
            if(twInfo.TargetWindow != IntPtr.Zero)
            {
                // Target Window Handle
                target = twInfo.TargetWindow;

                // Parameter Initialize
                msg = 0;
                dlt = 0;

                // Horizontal Scroll
                if(wStyle == ScrollType.Horz)
                {
                    // For Windows Parameter
                    msg = WM_MOUSEHWHEEL;
                    dlt = (!sFlipX) ? (wDelta) : (-wDelta);
                }
                else if(wStyle == ScrollType.Vert)
                {
                    // For Windows Parameter
                    msg = WM_MOUSEWHEEL;
                    dlt = (!sFlipY) ? (wDelta) : (-wDelta);
                }

                // For Windows Parameter
                wParam = (uint)(dlt << 16);                                                                                  //##### For Delta Value
                // Y goes in the high word and X in the low word, so (300, 200) gives 0x00C8012C.
                // Masking X keeps a negative coordinate from spreading sign bits into the high
                // word.
                lParam = (cPoint.Y << 16) | (cPoint.X & 0xFFFF);                                                             //##### For Position Value
                // Each button or modifier held right now adds its MK_ flag to the low word, so the
                // target sees the same key state a real wheel message carries.
                wParam = wParam | (uint)((GetAsyncKeyState(VK_LBUTTON)  & 0x8000) != 0 ? MK_LBUTTON  : 0);                  //##### For Mouse Key    Value
                wParam = wParam | (uint)((GetAsyncKeyState(VK_RBUTTON)  & 0x8000) != 0 ? MK_RBUTTON  : 0);                  //##### For Mouse Key    Value
                wParam = wParam | (uint)((GetAsyncKeyState(VK_MBUTTON)  & 0x8000) != 0 ? MK_MBUTTON  : 0);                  //##### For Mouse Key    Value
                wParam = wParam | (uint)((GetAsyncKeyState(VK_XBUTTON1) & 0x8000) != 0 ? MK_XBUTTON1 : 0);                  //##### For Mouse Key    Value
                wParam = wParam | (uint)((GetAsyncKeyState(VK_XBUTTON2) & 0x8000) != 0 ? MK_XBUTTON2 : 0);                  //##### For Mouse Key    Value
                wParam = wParam | (uint)((GetAsyncKeyState(VK_SHIFT)    & 0x8000) != 0 ? MK_SHIFT    : 0);                  //##### For Modifier    Value
                wParam = wParam | (uint)((GetAsyncKeyState(VK_CONTROL)  & 0x8000) != 0 ? MK_CONTROL  : 0);                  //##### For Modifier    Value

                // Send Message
                PostMessageW(target, msg, new UIntPtr(wParam), new IntPtr(lParam));
                // The SendMessage of WM_NULL returns only after the target's thread handles it, so
                // this call waits while that thread is busy before reporting true.
                SendMessage(target, WM_NULL, UIntPtr.Zero, IntPtr.Zero);
                status = true;
            }
            return(status);
        }


        /// <summary>
        /// Turns a wheel delta into WM_HSCROLL or WM_VSCROLL requests. A scroll bar control target
        /// uses its own axis whatever wStyle says; otherwise wStyle picks the axis. Without Ctrl it
        /// posts line steps, and with Ctrl a single page step. It returns true once a message kind
        /// is chosen, even if no step is posted, and false for a zero target handle or no message
        /// kind.
        /// </summary>
        public static bool CustomScroll(Point cPoint, ScrollType wStyle, int wDelta, TargetInfo twInfo, int sLineX, int sLineY)
        {
            int        msg;
            ScrollInfo info = null;
            IntPtr     hwnd;
            IntPtr     scrl;
            int        unt;
            int        times;
            bool       status = false;
            if(twInfo.TargetWindow != IntPtr.Zero)
            {
                // Parameter Initialize
                info = null;
                msg  = 0;

                // GetTargetInfo sets exactly one of the two fields for a DirectScroll target, so
                // checking horizontal first does not hide a vertical control.
                if(twInfo.DirectScroll == true)
                {
                    if(twInfo.HxScrollInfo != null)
                    {
                        info = twInfo.HxScrollInfo;
                        msg  = WM_HSCROLL;
                    }
                    else if(twInfo.VxScrollInfo != null)
                    {
                        info = twInfo.VxScrollInfo;
                        msg  = WM_VSCROLL;
                    }
                }
                else if(wStyle == ScrollType.Vert)
                {
                    info = twInfo.VxScrollInfo;
                    msg  = WM_VSCROLL;
                }
                else if(wStyle == ScrollType.Horz)
                {
                    info = twInfo.HxScrollInfo;
                    msg  = WM_HSCROLL;
                }

                if(msg != 0)
                {
                    scrl = IntPtr.Zero;
                    hwnd = IntPtr.Zero;

                    // Not scrolling window
                    if(info == null)
                    {
                        // No bar is known for this axis, so the request goes to the target itself
                        // with lParam zero, which addresses a window's standard bar.
                        scrl = IntPtr.Zero;
                        hwnd = twInfo.TargetWindow;
                    }
                    // Not inherited child window
                    else if(twInfo.DirectScroll == true)
                    {
                        // A scroll bar control reports through its parent, so the message goes to
                        // the control's parent with the control handle in lParam.
                        scrl = info.TargetScroll;
                        hwnd = GetParent(scrl);
                    }
                    // Inherited child window
                    else if(info.InhereScroll == true)
                    {
                        // A standard bar is driven by sending to the window that owns it with
                        // lParam zero.
                        scrl = IntPtr.Zero;
                        hwnd = twInfo.TargetWindow;
                    }
                    // Not inherited child window
                    else
                    {
                        // A sibling control found under the target's parent; as with a direct
                        // control, its parent receives the message with the control handle in
                        // lParam.
                        scrl = info.TargetScroll;
                        hwnd = GetParent(scrl);
                    }

                    // Without Ctrl Pressing
                    if((GetAsyncKeyState(VK_CONTROL) & 0x8000) == 0)
                    {
                        // Calculate the times
                        if(msg == WM_VSCROLL)
                        {
                            // Vertical scrolling uses sLineY and horizontal scrolling uses sLineX.
                            // With integer division, a delta of 120 and a line count of 3 gives
                            // times = 3, and a delta of -40 with 2 lines gives 0, so a partial
                            // notch posts nothing.
                            times = wDelta * sLineY / WHEEL_DELTA;
                        }
                        else
                        {
                            times = wDelta * sLineX / WHEEL_DELTA;
                        }

                        // Calculate The UP or Down Scroll
                        unt = (times > 0) ? (0) : (1);

                        // Toggle Event
                        for(int i = 0; i < Math.Abs(times); i++)
                        {
                            // For WM_VSCROLL the codes 0 and 1 are SB_LINEUP and SB_LINEDOWN
                            // (SB_LINELEFT and SB_LINERIGHT for WM_HSCROLL), so a positive delta
                            // scrolls up or left. One message is posted per line: a delta of 240
                            // with 3 lines gives times = 6 and six SB_LINEUP posts.
                            PostMessageW(hwnd, (uint)msg, new UIntPtr((uint)unt), scrl);
                        }
                        // Waits for the destination thread to handle WM_NULL before returning, as
                        // NormalScroll does.
                        SendMessage(hwnd, WM_NULL, UIntPtr.Zero, IntPtr.Zero);
                    }
                    // Pressed Ctrl Key
                    else
                    {
                        // Calculate the times
                        if(msg == WM_VSCROLL)
                        {
                            times = wDelta * sLineY / WHEEL_DELTA;
                        }
                        else
                        {
                            times = wDelta * sLineX / WHEEL_DELTA;
                        }

                        // Calculate The Page Up or Page Down Scroll
                        unt = (times > 0) ? (SB_PAGEUP) : (SB_PAGEDOWN);

                        // Toggle Event (as without Ctrl, a zero step count posts nothing)
                        if(times != 0)
                        {
                            // Ctrl switches to paging. The computed line count still sets the
                            // direction and whether anything is posted, but never more than one
                            // page per call, so a delta of -360 with 3 lines gives times = -9 and
                            // a single SB_PAGEDOWN.
                            PostMessageW(hwnd, (uint)msg, new UIntPtr((uint)unt), scrl);
                        }
                        SendMessage(hwnd, WM_NULL, UIntPtr.Zero, IntPtr.Zero);
                    }
                    status = true;
                }
            }
            return(status);
        }
    }
}
