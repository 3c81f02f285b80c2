/*
 * Drives ZWheelGUI's mouse and key handlers with built events over a borderless window at a known
 * place, and checks the launcher, scroller, cursor wrap, info window and rule finder by their
 * visible state, the document and the logged window calls. Each test starts from a reset ZWheelApp
 * with default settings.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TalsaZa.Utility;
using Xunit;

namespace TalsaZa.ZWheel.Tests
{
    /// <summary>ZWheelGUI's own handlers, the window queries and the popups, with the stand-in on Xvfb.</summary>
    public class InputTests : IDisposable
    {
        private readonly Document m_Document;
        private readonly Form m_Target;
        private readonly TestGUI m_GUI;
        /// <summary>
        /// Inside the target window, which spans x 400 to 599 and y 300 to 449.
        /// </summary>
        private readonly Point m_Point = new Point(500, 370);
        private readonly IntPtr m_Window;

        public InputTests()
        {
            Harness.Reset();
            m_Document = Harness.Start();
            m_Target = Harness.ShowWindow(400, 300);
            m_GUI = new TestGUI();
            // Taken once, so tests can compare logged handles and added rules against it.
            m_Window = ZWheelAPI.GetWindowFromPoint(m_Point);
        }

        public void Dispose()
        {
            m_GUI.Dispose();
            m_Target.Dispose();
        }

        private ScrollSetting.ActionInfo AddRule(ScrollSetting.ActionType state)
        {
            ScrollSetting.ActionInfo rule = new ScrollSetting.ActionInfo();
            // Same executable file name and class as the target, so GetActionInfo picks this rule
            // for wheel events over it.
            rule.ExecuteFile = Path.GetFileName(ZWheelAPI.GetExecuteFilePath(m_Window));
            rule.WindowClass = ZWheelAPI.GetWindowClassName(m_Window);
            rule.ActionState = state;
            m_Document.ScrollSetting.ActionInfos.Add(rule);
            return rule;
        }

        [Fact]
        public void AWheelNotchIsPostedToTheWindowUnderTheCursorAsItsRuleSays()
        {
            // lParam packs y in the high word and x in the low: (370 << 16) | 500 is 0x17201f4.
            string position = Harness.Hex((m_Point.Y << 16) | m_Point.X);
            string post = "PostMessageW " + Harness.Hex(m_Window);
            Assert.True(ZWheelAPI.IsInternalWindow(m_Target.Handle, m_Window));

            string[] lines = Harness.Logged(() => m_GUI.Queue(MouseHookMessage.MouseVWheel, m_Point, -120));
            // With no rule, WM_MOUSEWHEEL (0x20a) is posted with the delta in the high word: -120
            // shows as 0xff880000.
            Assert.Contains(post + " 0x20a 0xff880000 " + position, lines);

            ScrollSetting.ActionInfo rule = AddRule(ScrollSetting.ActionType.Normal);
            rule.ScrollFlipY = true;
            lines = Harness.Logged(() => m_GUI.Queue(MouseHookMessage.MouseVWheel, m_Point, -120));
            // ScrollFlipY negates the delta, so -120 becomes 120, shown as 0x780000.
            Assert.Contains(post + " 0x20a 0x780000 " + position, lines);

            // Custom: one line message a line, the vertical count for the vertical wheel.
            rule.ActionState = ScrollSetting.ActionType.Custom;
            rule.ScrollLineX = 5;
            rule.ScrollLineY = 2;
            lines = Harness.Logged(() => m_GUI.Queue(MouseHookMessage.MouseVWheel, m_Point, -120));
            // 0x115 is WM_VSCROLL and 0x1 SB_LINEDOWN; a count of 2 gives two messages for the one
            // notch.
            Assert.Equal(2, lines.Count(l => l == post + " 0x115 0x1 0x0"));
            lines = Harness.Logged(() => m_GUI.Queue(MouseHookMessage.MouseHWheel, m_Point, 120));
            // A positive horizontal notch gives ScrollLineX, here 5, WM_HSCROLL (0x114) messages
            // with SB_LINERIGHT (0x1).
            Assert.Equal(5, lines.Count(l => l == post + " 0x114 0x1 0x0"));

            // With Ctrl held a page a notch; a line count that gives no step posts no page.
            Harness.PressControl(true);
            try
            {
                lines = Harness.Logged(() => m_GUI.Queue(MouseHookMessage.MouseVWheel, m_Point, -120));
                // 0x3 is SB_PAGEDOWN; one message is posted even though ScrollLineY is 2.
                Assert.Equal(new[] { post + " 0x115 0x3 0x0" }, lines.Where(l => l.StartsWith(post)).ToArray());
                rule.ScrollLineY = 0;
                lines = Harness.Logged(() => m_GUI.Queue(MouseHookMessage.MouseVWheel, m_Point, 120));
                Assert.DoesNotContain(lines, l => l.StartsWith(post));
            }
            finally
            {
                // Released in finally so a failure cannot leave Ctrl held for later tests.
                Harness.PressControl(false);
            }
        }

        [Fact]
        public void TheWheelButtonOpensTheLauncherWhichTheWheelPagesAndAKeyCloses()
        {
            // Three pages, so paging can be seen to wrap both ways.
            m_Document.LaunchSetting.MatrixSizeP = 3;
            Launcher launcher = m_GUI.Launcher;

            m_GUI.Queue(MouseHookMessage.MButtonDown, m_Point);
            m_GUI.Queue(MouseHookMessage.MButtonUp, m_Point);
            Assert.True(launcher.Visible);
            // The launcher is centred on the press point.
            Assert.Equal(new Point(m_Point.X - launcher.Width / 2, m_Point.Y - launcher.Height / 2), launcher.Location);
            Assert.Equal(m_Window, launcher.TargetWindow);
            Assert.Equal(ZWheelAPI.GetTopParentWindow(m_Window), launcher.ParentWindow);

            m_GUI.Queue(MouseHookMessage.MouseVWheel, m_Point, -120);
            // One notch down from page 0 wraps to the last page, 2; one notch up from there wraps
            // back to 0.
            Assert.Equal(2, m_Document.LaunchSetting.CurrentPage);
            m_GUI.Queue(MouseHookMessage.MouseVWheel, m_Point, 120);
            Assert.Equal(0, m_Document.LaunchSetting.CurrentPage);

            // A click inside leaves it open, a key closes it.
            m_GUI.Queue(MouseHookMessage.LButtonDown, m_Point);
            Assert.True(launcher.Visible);
            // A modifier key alone does not close it; Escape does.
            m_GUI.Key(Keys.ShiftKey);
            Assert.True(launcher.Visible);
            m_GUI.Key(Keys.Escape);
            Assert.False(launcher.Visible);

            // Reopened, a click outside closes it; with the button set to nothing it stays shut.
            m_GUI.Queue(MouseHookMessage.MButtonDown, m_Point);
            m_GUI.Queue(MouseHookMessage.MButtonUp, m_Point);
            m_GUI.Queue(MouseHookMessage.LButtonDown, new Point(5, 5));
            Assert.False(launcher.Visible);
            m_Document.CommonSetting.ButtonInfos[0].ButtonType = CommonSetting.ButtonType.Nothing;
            // With the button set to Nothing the press is not cancelled, so it passes on to the
            // window under the cursor.
            Assert.False(m_GUI.Notify(MouseHookMessage.MButtonDown, m_Point).HookCancel);
            m_GUI.Queue(MouseHookMessage.MButtonDown, m_Point);
            m_GUI.Queue(MouseHookMessage.MButtonUp, m_Point);
            Assert.False(launcher.Visible);
        }

        [Fact]
        public void ADragWithTheWheelButtonOpensTheScrollerWhichScrollsAwayFromItsCentre()
        {
            Scroller scroller = m_GUI.Scroller;
            // Scrolling below is driven by moving Cursor.Position, so the cursor starts at the
            // press point.
            Cursor.Position = m_Point;
            m_GUI.Queue(MouseHookMessage.MButtonDown, m_Point);
            m_GUI.Queue(MouseHookMessage.MouseMove, new Point(m_Point.X + 2, m_Point.Y));
            // A 2-pixel move does not start the scroller; a 10-pixel one does.
            Assert.False(scroller.Visible);
            m_GUI.Queue(MouseHookMessage.MouseMove, new Point(m_Point.X + 10, m_Point.Y));
            Assert.True(scroller.Visible);

            string post = "PostMessageW " + Harness.Hex(m_Window) + " 0x20a ";
            string[] near = Harness.Logged(() => Pump(600));
            // At the centre no wheel messages are posted in 600 ms; 80 pixels below, downward ones
            // with delta -120 are.
            Assert.DoesNotContain(near, l => l.StartsWith(post));
            Cursor.Position = new Point(m_Point.X, m_Point.Y + 80);
            string[] far = Harness.Logged(() => Pump(600));
            Assert.Contains(far, l => l.StartsWith(post + "0xff880000"));

            m_GUI.Queue(MouseHookMessage.MButtonUp, m_Point);
            Assert.False(scroller.Visible);
        }

        private static void Pump(int milliseconds)
        {
            // 20 ms steps: 600 gives 30 pumps, and any value under 20 gives none.
            for (int i = 0; i < milliseconds / 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void AMovePastTheScreenEdgeWrapsTheCursorWhenWrapIsOn()
        {
            int width = Screen.PrimaryScreen.Bounds.Width;
            // Without wrap, a point left of the screen is not cancelled.
            Assert.False(m_GUI.Notify(MouseHookMessage.MouseMove, new Point(-5, 100)).HookCancel);

            m_Document.CursorSetting.WarpCursorX = true;
            Assert.True(m_GUI.Notify(MouseHookMessage.MouseMove, new Point(-5, 100)).HookCancel);
            // With WarpCursorX the move is cancelled and the cursor is placed by the screen width:
            // x -5 becomes width - 5.
            Assert.Equal(new Point(width - 5, 100), Cursor.Position);
            // A point at x equal to width, right after the jump, is not cancelled.
            Assert.False(m_GUI.Notify(MouseHookMessage.MouseMove, new Point(width, 100)).HookCancel);
        }

        [Fact]
        public void TheInfoWindowShowsWhatIsUnderTheCursor()
        {
            // Invoked by reflection as a menu click; this call opens the info window and the
            // matching call at the end closes it.
            Harness.Call(m_GUI.TaskTray, "StatusMenu_Click", null, EventArgs.Empty);
            Cursor.Position = m_Point;
            // A move over the target refreshes the text shown.
            m_GUI.Queue(MouseHookMessage.MouseMove, m_Point);

            string text = m_GUI.TaskTray.StatusContent;
            Assert.Contains(String.Format("【位置】 {0}, {1}", m_Point.X, m_Point.Y), text);
            Assert.Contains(String.Format("【対象】 {0} [{1}]", Path.GetFileName(ZWheelAPI.GetExecuteFilePath(m_Window)), ZWheelAPI.GetWindowClassName(m_Window)), text);
            // No rule was added, so this line comes from the default scroll settings.
            Assert.Contains("標準スクロール: X=正, Y=正", text);
            Harness.Call(m_GUI.TaskTray, "StatusMenu_Click", null, EventArgs.Empty);
            Assert.False(m_GUI.TaskTray.StatusVisible);
        }

        [Fact]
        public void TheWindowFinderAddsARuleForTheWindowUnderTheCursor()
        {
            using (Form host = new Form())
            {
                // LoadSetting fills the page from the current document; SaveSetting later writes
                // its rules back.
                OptionScroll page = new OptionScroll();
                page.LoadSetting();
                host.Controls.Add(page);
                host.Show();
                Application.DoEvents();
                PictureBox finder = Harness.Field<PictureBox>(page, "picSearch");

                // The handlers run in the order a real drag takes: press on the finder, move the
                // cursor over the target, release while the finder holds the capture, then the
                // capture handler.
                Harness.Call(page, "picSearch_MouseDown", finder, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Cursor.Position = m_Point;
                finder.Capture = true;
                Harness.Call(page, "picSearch_MouseUp", finder, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Harness.Call(page, "picSearch_Capture", finder, EventArgs.Empty);
                page.SaveSetting();
            }
            // Single fails unless exactly one rule was added.
            ScrollSetting.ActionInfo rule = m_Document.ScrollSetting.ActionInfos.Single();
            Assert.Equal(Path.GetFileName(ZWheelAPI.GetExecuteFilePath(m_Window)), rule.ExecuteFile);
            Assert.Equal(ZWheelAPI.GetWindowClassName(m_Window), rule.WindowClass);
        }
    }
}
