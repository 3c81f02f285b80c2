/*
 * Covers the settings from three sides: the defaults a first start produces, a save and restart
 * through ZWheelApp.DeleteInstance and CreateInstance, and the settings dialog's OK. Tests that
 * need a first start call Harness.Reset before Harness.Start. After a restart the assertions read
 * ZWheelApp.CurrentDocument, since the earlier Document object is no longer the current one.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using TalsaZa.ZWheel.Plugin;
using Xunit;

namespace TalsaZa.ZWheel.Tests
{
    /// <summary>The settings: a first start's defaults, the settings file, and the settings dialog's OK.</summary>
    public class SettingsTests
    {
        [Fact]
        public void FirstStartGivesTheDefaults()
        {
            Harness.Reset();
            Document doc = Harness.Start();

            // Only the first button does the standard action; the next four do nothing.
            Assert.Equal(CommonSetting.ButtonType.Standard, doc.CommonSetting.ButtonInfos[0].ButtonType);
            for (int i = 1; i < 5; i++)
            {
                Assert.Equal(CommonSetting.ButtonType.Nothing, doc.CommonSetting.ButtonInfos[i].ButtonType);
            }
            Assert.Equal(20, doc.CommonSetting.Transparent);
            Assert.Equal(new[] { 9, 9, 1 }, new[] { doc.LaunchSetting.MatrixSizeX, doc.LaunchSetting.MatrixSizeY, doc.LaunchSetting.MatrixSizeP });
            Assert.Empty(doc.LaunchSetting.LaunchInfos);
            // A file and class with no rule get the Auto action with 3 lines in each direction and
            // no flip.
            ScrollSetting.ActionInfo act = doc.ScrollSetting.GetActionInfo("any", "Any");
            Assert.Equal(ScrollSetting.ActionType.Auto, act.ActionState);
            Assert.Equal(new[] { 3, 3 }, new[] { act.ScrollLineX, act.ScrollLineY });
            Assert.False(act.ScrollFlipX || act.ScrollFlipY);
        }

        [Fact]
        public void SavedSettingsAreInEffectAfterARestart()
        {
            Harness.Reset();
            Document doc = Harness.Start();
            // The changes are made between ReleaseSettings and RestoreSettings, and the restart
            // below reads them back.
            doc.ReleaseSettings();
            CommonSetting.ButtonInfo button = doc.CommonSetting.ButtonInfos[1];
            button.ButtonType = CommonSetting.ButtonType.External;
            button.ModuleName = typeof(WinTools).FullName;
            button.ModuleData["ToolType"] = 4;
            ScrollSetting.ActionInfo rule = new ScrollSetting.ActionInfo();
            rule.ExecuteFile = "xterm";
            rule.WindowClass = "XTerm";
            rule.ActionState = ScrollSetting.ActionType.Custom;
            rule.ScrollFlipY = true;
            rule.ScrollLineY = 7;
            doc.ScrollSetting.ActionInfos.Add(rule);
            LaunchSetting.LaunchInfo entry = new LaunchSetting.LaunchInfo();
            entry.ModuleName = typeof(MediaKey).FullName;
            entry.ModuleData["ToolType"] = 1;
            LaunchSetting.LaunchSite site = new LaunchSetting.LaunchSite();
            // A site away from the centre, (-1, 2), checks that both coordinates of the key
            // survive the restart.
            site.X = -1;
            site.Y = 2;
            doc.LaunchSetting.LaunchInfos.Add(site, entry);
            doc.RestoreSettings();

            ZWheelApp.DeleteInstance();
            ZWheelApp.CreateInstance();
            Document loaded = ZWheelApp.CurrentDocument;

            Assert.NotSame(doc, loaded);
            ModuleBase tool = loaded.CommonSetting.ButtonInfos[1].ModuleBase;
            Assert.IsType<WinTools>(tool);
            Assert.Equal(4, tool.Data["ToolType"]);
            LaunchSetting.LaunchInfo loadedEntry = loaded.LaunchSetting.LaunchInfos[site];
            Assert.IsType<MediaKey>(loadedEntry.ModuleBase);
            // The rebuilt module works on the entry's own ModuleData object, so edits through
            // either one are the same edits.
            Assert.Same(loadedEntry.ModuleData, loadedEntry.ModuleBase.Data);
            Assert.Equal("戻る", loadedEntry.ModuleBase.GetPopupText());
            // The rule is found by file and class, and is handed out as a copy.
            ScrollSetting.ActionInfo act = loaded.ScrollSetting.GetActionInfo("xterm", "XTerm");
            Assert.Equal(ScrollSetting.ActionType.Custom, act.ActionState);
            Assert.True(act.ScrollFlipY);
            Assert.Equal(7, act.ScrollLineY);
            act.ScrollLineY = 0;
            Assert.Equal(7, loaded.ScrollSetting.ActionInfos[0].ScrollLineY);
            // The same file with another class gets the default Auto, not the xterm rule.
            Assert.Equal(ScrollSetting.ActionType.Auto, loaded.ScrollSetting.GetActionInfo("xterm", "Other").ActionState);
        }

        [Fact]
        public void AFileWithATypeOutsideTheBinderGivesTheDefaults()
        {
            Harness.Reset();
            Document doc = Harness.Start();
            doc.CommonSetting.Transparent = 55;
            // ArrayList is a type the settings file does not take; after the restart even the
            // plain Transparent is back at its default 20, so the whole stored file is expected to
            // be dropped, not just that entry.
            doc.CommonSetting.ButtonInfos[2].ModuleData["List"] = new ArrayList();

            ZWheelApp.DeleteInstance();
            ZWheelApp.CreateInstance();

            Assert.Equal(20, ZWheelApp.CurrentDocument.CommonSetting.Transparent);
            Assert.Empty(ZWheelApp.CurrentDocument.CommonSetting.ButtonInfos[2].ModuleData);
        }

        [Fact]
        public void TheDialogsOkPutsTheNewSettingsInEffectAtOnce()
        {
            Harness.Reset();
            Document doc = Harness.Start();
            LaunchSetting.LaunchInfo entry = new LaunchSetting.LaunchInfo();
            entry.ModuleName = typeof(WinTools).FullName;
            entry.ModuleData["ToolType"] = 2;
            doc.LaunchSetting.LaunchInfos.Add(new LaunchSetting.LaunchSite(), entry);
            // The entry is in the document before the dialog is built, so the launcher tab has it
            // to show and later to save.
            doc.RestoreSettings();

            using (Launcher launcher = new Launcher())
            using (Option option = new Option())
            {
                OptionBasics basics = Harness.Field<OptionBasics>(option, "usrBasics");
                // Transparent 35 should become an opacity of 1 - 35 / 100 = 0.65 on the launcher
                // once OK is pressed.
                Harness.Field<TrackBar>(basics, "scrTransparent").Value = 35;
                ComboBox combo = Harness.Field<ComboBox>(basics, "cmbButtonInfo2");
                foreach (object item in combo.Items)
                {
                    // Combo items are matched by their ModuleName field, read by reflection.
                    if (Harness.Field<string>(item, "ModuleName") == typeof(MediaKey).FullName)
                    {
                        combo.SelectedItem = item;
                    }
                }

                // Pressing OK is done by calling its handler directly.
                Harness.Call(option, "btnAccept_Click", null, EventArgs.Empty);

                Assert.Equal(35, doc.CommonSetting.Transparent);
                Assert.Equal(0.65, launcher.Opacity, 2);
                Assert.IsType<MediaKey>(doc.CommonSetting.ButtonInfos[2].ModuleBase);
                // The launcher entry went through the launcher tab and is live again.
                LaunchSetting.LaunchInfo saved = doc.LaunchSetting.LaunchInfos[new LaunchSetting.LaunchSite()];
                Assert.Equal(2, saved.ModuleData["ToolType"]);
                Assert.IsType<WinTools>(saved.ModuleBase);
            }
        }
    }
}
