/*
 * Exercises the four plug-ins by building each module directly with its data and calling
 * ExecCommand, GetPopupText, GetForeImage or its setup dialog. The window calls a module makes are
 * checked as the text lines Harness.Logged returns for the action, each a call name followed by
 * hex arguments. ShortCut runs a shell script and waits for its output file, and FileMenu opens a
 * real form that is found among the open forms and closed again.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TalsaZa.ZWheel.Plugin;
using Xunit;

namespace TalsaZa.ZWheel.Tests
{
    /// <summary>The four plug-ins through their own module code.</summary>
    public class PluginTests
    {
        /// <summary>
        /// Builds a module with fresh ModuleData filled from alternating key and value arguments,
        /// so ("ToolType", 1) sets one key. The count must be even and every key a string: an odd
        /// count reads past the end of the array and a non-string key fails the cast.
        /// </summary>
        private static T Module<T>(params object[] pairs) where T : ModuleBase, new()
        {
            T module = new T();
            module.Data = new ModuleData();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                module.Data[(string)pairs[i]] = pairs[i + 1];
            }
            return module;
        }

        /// <summary>
        /// Both window handles get the same value, and the click point (300, 300) is where
        /// FileMenu's form is expected to open.
        /// </summary>
        private static ModuleArgs Args(IntPtr parent)
        {
            ModuleArgs args = new ModuleArgs();
            args.ParentWindow = parent;
            args.TargetWindow = parent;
            args.TargetLocate = new Point(300, 300);
            return args;
        }

        [Fact]
        public void ThePlugInsAreLoadedFromThePluginFolder()
        {
            Harness.Start();
            // The comparison is by position, so the plug-ins must come back in this order as well
            // as all be present.
            Assert.Equal(new[] { typeof(FileMenu), typeof(MediaKey), typeof(ShortCut), typeof(WinTools) }, ZWheelApp.CurrentFunction.ToArray());
        }

        [Fact]
        public void WinToolsSendsItsCommandToTheTopWindowAndTogglesTopmost()
        {
            using (Form window = Harness.ShowWindow(100, 100))
            {
                string target = Harness.Hex(window.Handle);
                WinTools tool = Module<WinTools>("ToolType", 0);
                string[] lines = Harness.Logged(() => Assert.True(tool.ExecCommand(Args(window.Handle))));
                // The target in each expected line is the shown window's handle in the same hex
                // form.
                Assert.Equal(new[] { "SendMessageW " + target + " 0x112 0xf020 0x0" }, lines);

                tool.Data["ToolType"] = 4;
                lines = Harness.Logged(() => tool.ExecCommand(Args(window.Handle)));
                // Two runs of ToolType 4 log the same call with different second arguments, so
                // each run reverses the state the previous one set.
                Assert.Equal(new[] { "SetWindowPos " + target + " 0xffffffffffffffff 0x0 0x0 0x0 0x0 0x13" }, lines);
                lines = Harness.Logged(() => tool.ExecCommand(Args(window.Handle)));
                Assert.Equal(new[] { "SetWindowPos " + target + " 0xfffffffffffffffe 0x0 0x0 0x0 0x0 0x13" }, lines);
                // A zero window logs nothing yet still counts as success, unlike MediaKey below,
                // which returns false for it.
                Assert.Empty(Harness.Logged(() => Assert.True(tool.ExecCommand(Args(IntPtr.Zero)))));
                Assert.Equal("ウィンドウを最前面", tool.GetPopupText());
            }
        }

        [Fact]
        public void WinToolsSetupLoadsAndSavesTheToolType()
        {
            ModuleData data = new ModuleData();
            data["ToolType"] = 2;
            using (WinToolsSetup setup = new WinToolsSetup(data))
            {
                ComboBox combo = Harness.Field<ComboBox>(setup, "cmbToolType");
                Assert.Equal(2, combo.SelectedIndex);
                combo.SelectedIndex = 4;
                // Changing the combo leaves the data alone; only btnAccept_Click writes the new
                // index back.
                Assert.Equal(2, data["ToolType"]);
                Harness.Call(setup, "btnAccept_Click", null, EventArgs.Empty);
            }
            Assert.Equal(4, data["ToolType"]);
            using (WinToolsSetup setup = new WinToolsSetup(new ModuleData()))
            {
                // Data without a ToolType key opens at the first entry.
                Assert.Equal(0, Harness.Field<ComboBox>(setup, "cmbToolType").SelectedIndex);
            }
        }

        [Fact]
        public void MediaKeySendsTheBrowserCommandToTheTopWindow()
        {
            MediaKey key = Module<MediaKey>("ToolType", 1);
            IntPtr window = new IntPtr(0x1234);
            string[] lines = Harness.Logged(() => Assert.True(key.ExecCommand(Args(window))));
            // The window handle appears twice, as target and as first message argument; ToolType
            // picks the last argument, 1 giving 0x10000 and 0 giving 0x70000.
            Assert.Equal(new[] { "SendMessageW 0x1234 0x319 0x1234 0x10000" }, lines);
            Assert.Equal("戻る", key.GetPopupText());

            key.Data["ToolType"] = 0;
            lines = Harness.Logged(() => key.ExecCommand(Args(window)));
            Assert.Equal(new[] { "SendMessageW 0x1234 0x319 0x1234 0x70000" }, lines);
            Assert.Empty(Harness.Logged(() => Assert.False(key.ExecCommand(Args(IntPtr.Zero)))));
        }

        private static string MakeIcon(string folder)
        {
            // One 16 x 16 image of 32 bits, with its AND mask.
            string path = Path.Combine(folder, "test.ico");
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                // The icon header is reserved 0, type 1 and one image; then comes the 16-byte
                // directory entry with width and height 16, a zero short covering colour count and
                // reserved byte, one plane and 32 bits.
                writer.Write((short)0); writer.Write((short)1); writer.Write((short)1);
                writer.Write((byte)16); writer.Write((byte)16); writer.Write((short)0);
                // The data size is 40 header bytes plus 16 * 16 * 4 = 1024 pixel bytes plus 16 * 4
                // = 64 mask bytes, 1128 in all, since each 16-bit mask row is padded to 4 bytes;
                // offset 22 is the 6-byte header plus the 16-byte entry.
                writer.Write((short)1); writer.Write((short)32); writer.Write(40 + 16 * 16 * 4 + 16 * 4); writer.Write(22);
                // The bitmap header gives height 32 because icon data counts the colour image and
                // the mask together; the 24 zero bytes fill out the rest of the 40-byte header.
                writer.Write(40); writer.Write(16); writer.Write(32); writer.Write((short)1); writer.Write((short)32);
                writer.Write(new byte[24]);
                // Every pixel is the same opaque colour, so the pixel read at (8, 8) must come
                // back as exactly this value; the all-zero mask keeps every pixel visible.
                for (int i = 0; i < 16 * 16; i++) writer.Write(unchecked((int)0xFF2040C0));
                writer.Write(new byte[16 * 4]);
            }
            return path;
        }

        [Fact]
        public void ShortCutStartsItsProgramAndShowsTheIconOfItsIconFile()
        {
            string folder = Path.Combine(Harness.Folder, "shortcut");
            string work = Path.Combine(folder, "work");
            Directory.CreateDirectory(work);
            string script = Path.Combine(folder, "run.sh");
            // The script writes its working directory, then its arguments, so the output shows
            // both WorkPath and ExecArgs.
            File.WriteAllText(script, "#!/bin/sh\npwd > out.txt\necho \"$@\" >> out.txt\n");
            // The script must be executable to be started directly as a program.
            Process.Start("chmod", "+x " + script).WaitForExit();

            ShortCut shortcut = Module<ShortCut>("ExecFile", script, "ExecArgs", "one two", "WorkPath", work, "ExecName", "run");
            Assert.True(shortcut.ExecCommand(Args(IntPtr.Zero)));
            string output = Path.Combine(work, "out.txt");
            // The program runs on its own, so the test polls up to 100 times 50 ms, five seconds,
            // until both lines are written.
            for (int i = 0; i < 100 && !(File.Exists(output) && File.ReadAllLines(output).Length == 2); i++) Thread.Sleep(50);
            // echo joins its arguments with spaces, so this line reads the same whether the module
            // passed one argument or two.
            Assert.Equal(new[] { work, "one two" }, File.ReadAllLines(output));
            Assert.Equal("run", shortcut.GetPopupText());

            shortcut.Data["ExecFile"] = Path.Combine(folder, "missing");
            // A program file that does not exist makes ExecCommand return false.
            Assert.False(shortcut.ExecCommand(Args(IntPtr.Zero)));

            // The icon of IconFile; none for a file that is no icon.
            Assert.Null(shortcut.GetForeImage(ImageType.MouseLeave));
            shortcut.Data["IconFile"] = MakeIcon(folder);
            shortcut.Data["IcoIndex"] = 0;
            Bitmap image = shortcut.GetForeImage(ImageType.MouseLeave);
            Assert.Equal(new Size(16, 16), image.Size);
            Assert.Equal(Color.FromArgb(unchecked((int)0xFF2040C0)), image.GetPixel(8, 8));
            shortcut.Data["IcoIndex"] = 1;
            // The file holds one image, so index 1 is out of range and gives no image.
            Assert.Null(shortcut.GetForeImage(ImageType.MouseLeave));

            // The setup dialog's preview follows the fields.
            shortcut.Data["IcoIndex"] = 0;
            // The setup form's type is looked up by name and built with the very ModuleData object
            // the module uses.
            Type setupType = typeof(ShortCut).Assembly.GetType("TalsaZa.ZWheel.Plugin.ShortCutSetup");
            using (Form setup = (Form)Activator.CreateInstance(setupType, shortcut.Data))
            {
                PictureBox preview = Harness.Field<PictureBox>(setup, "picExecIcon");
                Assert.NotNull(preview.BackgroundImage);
                Harness.Field<TextBox>(setup, "txtIconFile").Text = "";
                // Control_Changed re-reads the fields; with the icon path empty the preview loses
                // its image.
                Harness.Call(setup, "Control_Changed", null, EventArgs.Empty);
                Assert.Null(preview.BackgroundImage);
            }
        }

        [Fact]
        public void FileMenuShowsItsFolderAtTheClickPoint()
        {
            string root = Path.Combine(Harness.Folder, "menu");
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            File.WriteAllText(Path.Combine(root, "a.txt"), "");
            FileMenu menu = Module<FileMenu>("RootPath", root, "PathName", "files", "IconType", 3);
            Assert.Equal("files", menu.GetPopupText());
            Assert.NotNull(new FileMenuAttribute().GetButtonBitmap(menu.Data));

            // Single below fails unless exactly one FileMenuOwner is open after the pending
            // messages are handled.
            Assert.True(menu.ExecCommand(Args(IntPtr.Zero)));
            Application.DoEvents();
            FileMenuOwner owner = Application.OpenForms.OfType<FileMenuOwner>().Single();
            Assert.Equal(new Point(300, 300), owner.Location);
            // The form is closed and disposed here so the last check can expect none open.
            owner.Close();
            owner.Dispose();

            menu.Data["RootPath"] = Path.Combine(root, "missing");
            Assert.False(menu.ExecCommand(Args(IntPtr.Zero)));
            menu.Data["RootPath"] = "";
            Assert.False(menu.ExecCommand(Args(IntPtr.Zero)));
            // Neither failed call may leave a menu form open.
            Assert.Empty(Application.OpenForms.OfType<FileMenuOwner>());
        }
    }
}
