/*
 * Implements a launcher button module. The attribute class draws the button icon and opens the
 * setup dialog. The module class reads its settings from Data to show a popup name, fetch its icon
 * through its own attribute, and run the command. Settings are optional string-keyed entries such
 * as ExecFile, ExecArgs, WorkPath, WinStyle, IconFile, IcoIndex and ExecCtrl, and file paths have
 * environment variables expanded before use. When ExecCtrl is set and Ctrl is not held, running
 * the command first looks for a live process started from the same file and brings its window
 * forward instead of starting another copy.
 */
namespace TalsaZa.ZWheel.Plugin
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Holds the module's icon and setup hooks; ShortCut is tagged with this type, which is how
    /// GetForeImage reaches GetButtonBitmap.
    /// </summary>
    public class ShortCutAttribute: ModuleInfoAttribute
    {
        /// <summary>
        /// SHGetFileInfo flag asking for the file's icon handle in hIcon.
        /// </summary>
        private const uint SHGFI_ICON = 0x0100;

        /// <summary>
        /// The icon at IcoIndex of IconFile when one is set, else the icon of ExecFile; null when
        /// there is no icon.
        /// </summary>
        public override Bitmap GetButtonBitmap(ModuleData data)
        {
            string sIconFile = null;
            string sExecFile = null;
            int iIcoIndex = 0;
            Bitmap bitmap = null;
            if(data.ContainsKey("IconFile"))
            {
                sIconFile = Environment.ExpandEnvironmentVariables(Convert.ToString(data["IconFile"]));
            }
            if(data.ContainsKey("IcoIndex"))
            {
                iIcoIndex = Convert.ToInt32(data["IcoIndex"]);
            }
            if(data.ContainsKey("ExecFile"))
            {
                sExecFile = Environment.ExpandEnvironmentVariables(Convert.ToString(data["ExecFile"]));
            }
            unsafe
            {
                HICON__ *hIcon = null;
                // IconFile wins over ExecFile, and IcoIndex applies only to IconFile: a DLL set as
                // IconFile with IcoIndex 3 gives its fourth icon, and ExecFile is then ignored for
                // the picture.
                if(!String.IsNullOrEmpty(sIconFile))
                {
                    fixed(char *pFile = sIconFile)
                    {
                        // Only one large icon is requested; on failure hIcon stays null and no
                        // bitmap is made.
                        NativeMethods.ExtractIconExW(pFile, iIcoIndex, &hIcon, null, 1);
                    }
                }
                else if(!String.IsNullOrEmpty(sExecFile))
                {
                    _SHFILEINFOW info = new _SHFILEINFOW();
                    fixed(char *pFile = sExecFile)
                    {
                        // If the call fails, info.hIcon keeps the zero from the constructor, so
                        // hIcon is null and null is returned.
                        NativeMethods.SHGetFileInfoW(pFile, 0, &info, (uint)sizeof(_SHFILEINFOW), SHGFI_ICON);
                    }
                    hIcon = info.hIcon;
                }
                if(hIcon != null)
                {
                    // The bitmap is a copy, so the icon handle is released at once.
                    using(Icon icon = Icon.FromHandle(new IntPtr(hIcon)))
                    {
                        bitmap = icon.ToBitmap();
                    }
                    NativeMethods.DestroyIcon(hIcon);
                }
            }
            return bitmap;
        }


        /// <summary>
        /// Returns true only when the dialog closes with OK; it is disposed on every path.
        /// </summary>
        public override bool ShowSetupDialog(ModuleData data)
        {
            using(ShortCutSetup dlg = new ShortCutSetup(data))
            {
                if(dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Tags the module with its own attribute type, so the lookup in GetForeImage finds
    /// ShortCutAttribute.
    /// </summary>
    [ShortCut(Resource = typeof(ShortCut), PartKey = "PluginPart", NameKey = "PluginName", NoteKey = "PluginNote", IconKey = "Ico.Plugin", Version = "1,0,0,0")]
    public class ShortCut: ModuleBase
    {
        public ShortCut()
        {
        }

        /// <summary>
        /// Returns the ExecName setting as the popup text, or null when it is not stored.
        /// </summary>
        public override string GetPopupText()
        {
            if(Data.ContainsKey("ExecName"))
            {
                return Convert.ToString(Data["ExecName"]);
            }
            return null;
        }

        public override Bitmap GetForeImage(ImageType type)
        {
            object[] attrs = null;
            ModuleInfoAttribute info = null;
            // Only attributes declared directly on the runtime type are searched, not inherited
            // ones, and the first match is used; a subclass without its own attribute gets no
            // image.
            attrs = this.GetType().GetCustomAttributes(typeof(ModuleInfoAttribute), false);
            if ((attrs != null) && (attrs.Length > 0))
            {
                info = (ModuleInfoAttribute)attrs[0];
                return info.GetButtonBitmap(Data);
            }
            return null;
        }

        /// <summary>
        /// Returns true when an existing window was focused or a new process started, and false
        /// when focusing fails, Start throws or Start reports no new process.
        /// </summary>
        public override bool ExecCommand(ModuleArgs args)
        {
 
            using(Process proc = new Process())
            {
                string sExecFile = null;
                string sExecArgs = null;
                string sWorkPath = null;
                if(Data.ContainsKey("ExecFile"))
                {
                    sExecFile = Convert.ToString(Data["ExecFile"]);
                    sExecFile = Environment.ExpandEnvironmentVariables(sExecFile);
                    proc.StartInfo.FileName = sExecFile;
                }
                if(Data.ContainsKey("ExecArgs"))
                {
                    sExecArgs = Convert.ToString(Data["ExecArgs"]);
                    // Arguments are passed as stored, without environment expansion.
                    proc.StartInfo.Arguments = sExecArgs;
                }
                if(Data.ContainsKey("WorkPath"))
                {
                    sWorkPath = Convert.ToString(Data["WorkPath"]);
                    sWorkPath = Environment.ExpandEnvironmentVariables(sWorkPath);
                    proc.StartInfo.WorkingDirectory = sWorkPath;
                }
                if(Data.ContainsKey("WinStyle"))
                {
                    int iStyle = Convert.ToInt32(Data["WinStyle"]);
                    // The stored integer is cast directly, so it must match a ProcessWindowStyle
                    // value, e.g. 2 for Minimized.
                    proc.StartInfo.WindowStyle = (ProcessWindowStyle)iStyle;
                }
                IntPtr hwndFind = IntPtr.Zero;
                // Reuse is tried only when ExecCtrl is true, a file name is set and Ctrl is not
                // down right now (bit 0x8000 of GetAsyncKeyState); holding Ctrl therefore forces a
                // fresh start.
                if(Data.ContainsKey("ExecCtrl") && Convert.ToBoolean(Data["ExecCtrl"]) && (NativeMethods.GetAsyncKeyState((int)System.Windows.Forms.Keys.ControlKey) & 0x8000) == 0 && !String.IsNullOrEmpty(proc.StartInfo.FileName))
                {
                    string sOriginFile = proc.StartInfo.FileName;
                    // Candidates are found by bare name first, e.g. a path ending in app.exe gives
                    // app, then confirmed by full module path compared case-insensitively.
                    string sProcName = Path.GetFileNameWithoutExtension(sOriginFile);
                    Process[] procList = Process.GetProcessesByName(sProcName);
                    foreach(Process run in procList)
                    {
                        // Processes without a main window are skipped, and so are those whose
                        // module cannot be read (elevated, other bitness); the first matching one
                        // wins.
                        try
                        {
                            if((run.MainWindowHandle != IntPtr.Zero) && String.Compare(run.MainModule.FileName, sOriginFile, true) == 0)
                            {
                                hwndFind = run.MainWindowHandle;
                                break;
                            }
                        }
                        catch(System.ComponentModel.Win32Exception)
                        {
                        }
                    }
                    // Every Process from the lookup is disposed, including the matched one, after
                    // its window handle has been copied.
                    foreach(Process run in procList)
                    {
                        run.Dispose();
                    }
                }
                if(hwndFind != IntPtr.Zero)
                {
                    unsafe
                    {
                        HWND__ *hWnd;
                        hWnd = (HWND__ *) hwndFind.ToPointer();
                        // A minimized window is restored first (9 is SW_RESTORE); the async call
                        // does not wait, and focus is requested right after.
                        if(NativeMethods.IsIconic(hWnd) != 0)
                        {
                            NativeMethods.ShowWindowAsync(hWnd, 9);
                            return(NativeMethods.SetForegroundWindow(hWnd) != 0);
                        }
                        else
                        {
                            return(NativeMethods.SetForegroundWindow(hWnd) != 0);
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Start throws for a missing file or an empty FileName; the exception is
                        // swallowed and the method falls through to return false.
                        return proc.Start();
                    }
                    catch(Exception)
                    {
                    }
                }
            }
            return false;
        }

    }

}
