using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TalsaZa.ZWheel.Plugin
{
    [FileMenuAttribute(Resource = typeof(FileMenu), PartKey = "PluginPart", NameKey = "PluginName", NoteKey = "PluginNote", IconKey = "Ico.Plugin", Version = "1,0,0,0")]
    public class FileMenu : ModuleBase
    {
        /// <summary>
        /// The name typed in the setup dialog; null when none is stored.
        /// </summary>
        public override string GetPopupText()
        {
            if (Data.ContainsKey("PathName")) {
                return Convert.ToString(Data["PathName"]);
            }
            return null;
        }

        /// <summary>
        /// Image keys pair the state with the icon type, for example Img.BtnLeave3.
        /// </summary>
        public override Bitmap GetBackImage(ImageType type)
        {
            Bitmap bitmap = null;
            int iconType = 0;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FileMenu));
            if (Data.ContainsKey("IconType")) {
                iconType = Convert.ToInt32(Data["IconType"]);
            }
            if (type == ImageType.MouseEnter) {
                bitmap = (Bitmap)resources.GetObject("Img.BtnEnter" + iconType);
            } else if (type == ImageType.MouseLeave) {
                bitmap = (Bitmap)resources.GetObject("Img.BtnLeave" + iconType);
            } else if (type == ImageType.MouseClick) {
                bitmap = (Bitmap)resources.GetObject("Img.BtnClick" + iconType);
            }
            return bitmap;
        }

        /// <summary>
        /// Shows the content of RootPath as a menu at the click point; an empty or missing folder
        /// shows nothing and reports false.
        /// </summary>
        public override bool ExecCommand(ModuleArgs args)
        {
            string rootPath = null;
            if (Data.ContainsKey("RootPath")) {
                rootPath = Environment.ExpandEnvironmentVariables(Convert.ToString(Data["RootPath"]));
            }
            if (String.IsNullOrEmpty(rootPath) || !Directory.Exists(rootPath)) {
                return false;
            }

            ContextMenuStrip menu = new ContextMenuStrip();
            AddFolderItems(menu.Items, rootPath);

            // The owner closes itself once it loses focus; the menu goes with it.
            FileMenuOwner owner = new FileMenuOwner();
            owner.Location = args.TargetLocate;
            owner.Disposed += delegate { menu.Dispose(); };
            owner.Show();
            owner.Activate();
            menu.Show(owner, Point.Empty);
            return true;
        }

        /// <summary>
        /// Sub-folders become sub-menus filled when they open; files become items that open them.
        /// </summary>
        private static void AddFolderItems(ToolStripItemCollection items, string folderPath)
        {
            string[] folders = Directory.GetDirectories(folderPath);
            string[] files = Directory.GetFiles(folderPath);
            Array.Sort(folders, StringComparer.OrdinalIgnoreCase);
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string folder in folders) {
                ToolStripMenuItem item = new ToolStripMenuItem(Path.GetFileName(folder));
                item.Tag = folder;
                // A placeholder gives the item its sub-menu arrow until it is opened.
                item.DropDownItems.Add(new ToolStripMenuItem("..."));
                item.DropDownOpening += new EventHandler(Folder_DropDownOpening);
                items.Add(item);
            }
            foreach (string file in files) {
                ToolStripMenuItem item = new ToolStripMenuItem(Path.GetFileName(file));
                item.Tag = file;
                item.Click += new EventHandler(File_Click);
                items.Add(item);
            }
        }

        private static void Folder_DropDownOpening(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            item.DropDownItems.Clear();
            AddFolderItems(item.DropDownItems, (string)item.Tag);
        }

        private static void File_Click(object sender, EventArgs e)
        {
            Process.Start((string)((ToolStripMenuItem)sender).Tag);
        }
    }
}
