/*
 * Drives the launcher tab of the settings dialog on a real, shown form, calling its private event
 * handlers by reflection instead of producing mouse input. One WinTools entry is put into the
 * document at the default site, the page loads it, and each step then edits the grid and checks
 * either the cell images or, after SaveSetting, what went back into the document. The steps share
 * one page and one document, so their order matters: each starts from the state the previous step
 * left.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TalsaZa.ZWheel.Plugin;
using Xunit;

namespace TalsaZa.ZWheel.Tests
{
    /// <summary>The settings dialog's launcher tab, through OptionLaunch's own handlers.</summary>
    public class LaunchTabTests
    {
        [Fact]
        public void TheGridTakesADropEditsAndDeletesItsCells()
        {
            Harness.Reset();
            Document doc = Harness.Start();
            // The entry sits at a default LaunchSite, which the page is expected to show in
            // cells[4, 4], the middle cell of the default 9 by 9 matrix.
            LaunchSetting.LaunchInfo entry = new LaunchSetting.LaunchInfo();
            entry.ModuleName = typeof(WinTools).FullName;
            entry.ModuleData["ToolType"] = 1;
            doc.LaunchSetting.LaunchInfos.Add(new LaunchSetting.LaunchSite(), entry);

            using (Form host = new Form())
            {
                OptionLaunch page = new OptionLaunch();
                page.LoadSetting();
                host.Controls.Add(page);
                host.Show();
                // DoEvents lets the shown form handle its pending messages before the grid is
                // read.
                Application.DoEvents();
                // The grid is a private two-dimensional array of buttons indexed [x, y], as the
                // drop below shows.
                Button[,] cells = Harness.Field<Button[,]>(page, "m_ButtonCtrls");
                Button centre = cells[4, 4];
                Assert.NotNull(centre.Image);
                Assert.Null(cells[5, 2].Image);

                // A page inserted before the selected one is shown empty; deleted, the entry is back.
                Harness.Call(page, "btnInsert_Click", null, EventArgs.Empty);
                Assert.Null(centre.Image);
                Harness.Call(page, "btnDelete_Click", null, EventArgs.Empty);
                Assert.NotNull(centre.Image);

                // A drop writes the selected page and the cell into the dragged data.
                Type dragType = typeof(OptionLaunch).GetNestedType("DragDropData", BindingFlags.NonPublic);
                // DragDropData is a private nested type, so it is built by reflection; ButtonPage
                // starts at -1 so the assertion after the drop proves the handler overwrote it.
                object drag = Activator.CreateInstance(dragType);
                dragType.GetField("ButtonPage").SetValue(drag, -1);
                // AllowedEffect is Copy and Effect starts at None, so a Copy afterwards can only
                // come from DragOver.
                DragEventArgs over = new DragEventArgs(new DataObject(drag), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
                Harness.Call(page, "btnLaunch_DragOver", cells[5, 2], over);
                Assert.Equal(DragDropEffects.Copy, over.Effect);
                Harness.Call(page, "btnLaunch_DragDrop", cells[5, 2], over);
                // Cell [5, 2] is written as its offset from the middle cell: 5 - 4 = 1 across and
                // 2 - 4 = -2 down, on page 0, the selected one.
                Assert.Equal(new[] { 0, 1, -2 }, new[] { (int)dragType.GetField("ButtonPage").GetValue(drag), (int)dragType.GetField("ButtonPosX").GetValue(drag), (int)dragType.GetField("ButtonPosY").GetValue(drag) });
                // Plain text starts with Effect already Copy, so None afterwards shows DragOver
                // actively refuses data that is not a DragDropData.
                DragEventArgs text = new DragEventArgs(new DataObject("text"), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                Harness.Call(page, "btnLaunch_DragOver", cells[5, 2], text);
                Assert.Equal(DragDropEffects.None, text.Effect);

                // Editing: Cancel leaves the data, OK keeps the change.
                Harness.AnswerDialog(() => Harness.Call(page, "btnLaunch_Click", centre, EventArgs.Empty), dialog =>
                {
                    Harness.Field<ComboBox>(dialog, "cmbToolType").SelectedIndex = 3;
                    dialog.DialogResult = DialogResult.Cancel;
                });
                // Only SaveSetting copies the grid back into the document, so each check of the
                // stored ToolType follows it.
                page.SaveSetting();
                Assert.Equal(1, doc.LaunchSetting.LaunchInfos[new LaunchSetting.LaunchSite()].ModuleData["ToolType"]);
                Harness.AnswerDialog(() => Harness.Call(page, "btnLaunch_Click", centre, EventArgs.Empty), dialog =>
                {
                    Harness.Field<ComboBox>(dialog, "cmbToolType").SelectedIndex = 3;
                    Harness.Call(dialog, "btnAccept_Click", null, EventArgs.Empty);
                });
                page.SaveSetting();
                Assert.Equal(3, doc.LaunchSetting.LaunchInfos[new LaunchSetting.LaunchSite()].ModuleData["ToolType"]);

                // The menu has nothing to do on an empty cell; on a filled one 削除 empties it.
                ContextMenuStrip menu = Harness.Field<ContextMenuStrip>(page, "cmsButton");
                ToolStripMenuItem delete = Harness.Field<ToolStripMenuItem>(page, "cmiDelete");
                // SourceControl has no public setter; the non-public SetSourceControl makes the
                // menu appear opened over the given cell, so the Opening handler sees that cell.
                MethodInfo source = typeof(ContextMenuStrip).GetMethod("SetSourceControl", BindingFlags.NonPublic | BindingFlags.Instance);
                source.Invoke(menu, new object[] { cells[5, 2] });
                Harness.Call(page, "cmsButton_Opening", menu, new CancelEventArgs());
                Assert.False(delete.Enabled);
                source.Invoke(menu, new object[] { centre });
                Harness.Call(page, "cmsButton_Opening", menu, new CancelEventArgs());
                Assert.True(delete.Enabled);
                Harness.Call(page, "cmiDelete_Click", delete, EventArgs.Empty);
                Assert.Null(centre.Image);
                page.SaveSetting();
                // Deleting the only entry leaves the document's launcher table empty rather than
                // holding a blank entry.
                Assert.Empty(doc.LaunchSetting.LaunchInfos);

                // Loaded again after the stored layout changed, the grid holds that layout alone.
                doc.LaunchSetting.LaunchInfos.Add(new LaunchSetting.LaunchSite(), entry);
                // The first load shows the re-added entry; clearing the table and loading again
                // must blank the centre, so a load replaces the grid rather than merging into it.
                page.LoadSetting();
                doc.LaunchSetting.LaunchInfos.Clear();
                page.LoadSetting();
                Assert.Null(centre.Image);
            }
        }
    }
}
