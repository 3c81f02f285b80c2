/*
 * Checks that the resource set holds the strings, cursor and images the windows read, by fetching
 * strings directly and by building the tray, the settings dialog, the status window and the
 * scroller and looking at what they loaded. The Japanese strings must match exactly, while the two
 * error messages only need to be non-empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TalsaZa.ZWheel.Tests
{
    /// <summary>The program's resources: what the tray, the dialogs and the popups read.</summary>
    public class ResourceTests
    {
        [Fact]
        public void TheTrayTheDialogsAndThePopupsFindTheirResources()
        {
            Harness.Start();
            Properties.Resource resource = ZWheelApp.CurrentResource;
            Assert.Equal("何もしない", resource.GetString("OptionBasics.ButtonInfo.Nothing"));
            Assert.Equal("標準動作", resource.GetString("OptionBasics.ButtonInfo.Standard"));
            Assert.NotEmpty(resource.GetString("Msg.ErrFailedToEnumWindow"));
            Assert.NotEmpty(resource.GetString("Msg.ErrFailedToScroll"));
            // Building a Cursor from the stored bytes fails unless they form a loadable cursor.
            using (new Cursor(new MemoryStream((byte[])resource.GetObject("Cur.WinSearch"))))
            using (TaskTray tray = new TaskTray())
            using (Option option = new Option())
            using (Status status = new Status())
            using (Scroller scroller = new Scroller())
            {
                foreach (ToolStripItem item in Harness.Field<NotifyIcon>(tray, "m_TaskTray").ContextMenuStrip.Items)
                {
                    // Separators carry no image; every other item must, and its Name is the
                    // failure message.
                    Assert.True(item is ToolStripSeparator || item.Image != null, item.Name);
                }
                Assert.NotNull(option.Icon);
                Assert.Equal("Version 1.0.0.0", Harness.Field<Label>(option, "lblVerInfo").Text);
                Assert.NotNull(status.Icon);
                ImageList arrows = Harness.Field<ImageList>(scroller, "imgArrows");
                Assert.Equal(2, arrows.Images.Count);
                // The keys are compared in order, so ArrowA must come before ArrowB.
                Assert.Equal(new[] { "ArrowA", "ArrowB" }, arrows.Images.Keys.Cast<string>());
            }
        }
    }
}
