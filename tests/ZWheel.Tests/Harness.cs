/*
 * Support shared by every test: one ZWheelApp per run with its settings under a temporary folder,
 * a log file read to see which window calls were made, key presses on the X display, reflection
 * helpers for private members, and a timer that answers modal dialogs. Parallel runs are off
 * because all tests share that one instance, the log and the real cursor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TalsaZa.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalsaZa.ZWheel.Tests
{
    /// <summary>
    /// One ZWheelApp for the run, with its settings file in a folder of its own, and the stand-in's
    /// command log in a file the tests read.
    /// </summary>
    internal static class Harness
    {
        /// <summary>
        /// A new GUID per run keeps runs apart, and every file the tests create or delete stays
        /// inside this folder.
        /// </summary>
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "zwheel-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string Log = Path.Combine(Folder, "user32.log");

        static Harness()
        {
            Directory.CreateDirectory(Folder);
            // Both variables are set before ZWheelApp starts: the settings go under config inside
            // Folder, and USER32_LOG points at Log, which Logged reads.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
            Environment.SetEnvironmentVariable("USER32_LOG", Log);
        }

        /// <summary>Starts ZWheelApp on a first start's defaults.</summary>
        public static Document Start()
        {
            // Later calls reuse the running instance, so a test that needs defaults calls Reset
            // first.
            if (ZWheelApp.CurrentInstance == null)
            {
                ZWheelApp.CreateInstance();
            }
            return ZWheelApp.CurrentDocument;
        }

        /// <summary>Deletes the instance without saving, and the settings file.</summary>
        public static void Reset()
        {
            if (ZWheelApp.CurrentInstance != null)
            {
                ZWheelApp.CurrentDocument.ReleaseSettings();
                // Clearing the private static field makes the next Start create a fresh instance;
                // nothing is saved first.
                typeof(ZWheelApp).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
            // Searched in all subfolders, so the settings file is found wherever under Folder it
            // was written.
            foreach (string file in Directory.GetFiles(Folder, "*ZWheel.dat", SearchOption.AllDirectories))
            {
                File.Delete(file);
            }
        }

        /// <summary>The stand-in's log lines written while action ran.</summary>
        public static string[] Logged(Action action)
        {
            // Lines already present are counted and skipped, so only lines written during action
            // come back: with 4 lines before and 7 after, the last 3 are returned.
            int before = File.Exists(Log) ? File.ReadAllLines(Log).Length : 0;
            action();
            // One message pump lets messages queued by action be handled before the log is read.
            Application.DoEvents();
            return File.Exists(Log) ? File.ReadAllLines(Log).Skip(before).ToArray() : new string[0];
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")]
        private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libX11.so.6")]
        private static extern int XSync(IntPtr display, bool discard);
        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool press, IntPtr delay);
        private static IntPtr s_Display;

        /// <summary>Presses or releases the left Ctrl key on the X display, as the keyboard would.</summary>
        public static void PressControl(bool press)
        {
            if (s_Display == IntPtr.Zero)
            {
                // Opened once from the DISPLAY environment variable (a null name) and kept for
                // later calls.
                s_Display = XOpenDisplay(IntPtr.Zero);
            }
            // 0xffe3 is the X keysym for Control_L; XSync makes the server handle the event before
            // the method returns.
            XTestFakeKeyEvent(s_Display, XKeysymToKeycode(s_Display, (IntPtr)0xffe3), press, IntPtr.Zero);
            XSync(s_Display, false);
        }

        public static string Hex(long value)
        {
            // The ulong cast prints negatives in two's complement with no padding: -1 gives
            // 0xffffffffffffffff.
            return "0x" + ((ulong)value).ToString("x");
        }

        public static string Hex(IntPtr value)
        {
            return Hex(value.ToInt64());
        }

        /// <summary>A plain window at a known place, for the scroll and window commands to aim at.</summary>
        public static Form ShowWindow(int x, int y)
        {
            Form form = new Form();
            form.StartPosition = FormStartPosition.Manual;
            form.FormBorderStyle = FormBorderStyle.None;
            // Borderless, so the window starts exactly at (x, y) and spans 200 by 150.
            form.Bounds = new Rectangle(x, y, 200, 150);
            form.Show();
            // About 400 ms of pumping lets the window appear before a test asks what is under a
            // point.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return form;
        }

        public static T Field<T>(object target, string name)
        {
            Type type = target.GetType();
            FieldInfo field = null;
            // Walks up the base types because GetField does not return private fields declared in
            // a base class; an unknown name leaves field null and throws.
            while (field == null && type != null)
            {
                field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                type = type.BaseType;
            }
            return (T)field.GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            Type type = target.GetType();
            MethodInfo method = null;
            while (method == null && type != null)
            {
                // DeclaredOnly with the walk finds the most derived declaration first.
                method = type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                type = type.BaseType;
            }
            return method.Invoke(target, args);
        }

        /// <summary>Runs action while a timer hands the modal dialog that it opens to answer.</summary>
        public static void AnswerDialog(Action action, Action<Form> answer)
        {
            Timer timer = new Timer();
            timer.Interval = 200;
            // The Forms timer ticks on the UI thread, so it keeps firing inside the modal loop
            // that action enters; it stops at the first modal form and hands it to answer once.
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    timer.Stop();
                    answer(dialog);
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
        }
    }

    /// <summary>ZWheelGUI with its own handlers opened to the tests.</summary>
    internal class TestGUI : ZWheelGUI
    {
        /// <summary>
        /// Calls MouseNotify directly and returns the args, so a test can read the HookCancel the
        /// handler left.
        /// </summary>
        public MouseHookEventArgs Notify(MouseHookMessage message, Point point, int delta = 0)
        {
            MouseHookEventArgs e = new MouseHookEventArgs();
            e.Message = message;
            e.MousePoint = point;
            e.WheelDelta = delta;
            MouseNotify(this, e);
            return e;
        }

        public void Queue(MouseHookMessage message, Point point, int delta = 0)
        {
            MouseHookEventArgs e = new MouseHookEventArgs();
            e.Message = message;
            e.MousePoint = point;
            e.WheelDelta = delta;
            // Goes through MouseQueues, then pumps messages once before returning.
            MouseQueues(this, e);
            Application.DoEvents();
        }

        public void Key(Keys key)
        {
            KeyInHookEventArgs e = new KeyInHookEventArgs();
            // Always a normal key down; no key up follows.
            e.Message = KeyInHookMessage.NormalKeyDown;
            e.KeyCode = key;
            KeyInQueues(this, e);
        }

        /// <summary>
        /// Read by reflection from ZWheelGUI's private fields on each access.
        /// </summary>
        public Launcher Launcher { get { return Harness.Field<Launcher>(this, "m_Launcher"); } }
        public Scroller Scroller { get { return Harness.Field<Scroller>(this, "m_Scroller"); } }
        public TaskTray TaskTray { get { return Harness.Field<TaskTray>(this, "m_TaskTray"); } }
    }
}
