/*
 * Gives the host the module's button image, read from the FileMenu resources under a key built
 * from the stored IconType, and opens its setup dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalsaZa.ZWheel.Plugin
{
    public class FileMenuAttribute : ModuleInfoAttribute
    {
        /// <summary>
        /// The hover image of the chosen IconType, scaled to 16x16 for the button grid; a missing
        /// image stays null.
        /// </summary>
        public override Bitmap GetButtonBitmap(ModuleData data)
        {
            Bitmap bitmap = null;
            int iconType = 0;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FileMenu));
            if (data.ContainsKey("IconType")) {
                iconType = Convert.ToInt32(data["IconType"]);
            }
            // An IconType of 2 yields the key Img.BtnEnter2.
            bitmap = (Bitmap)resources.GetObject("Img.BtnEnter" + iconType);
            if (bitmap != null) {
                // The scaled copy, not the resource bitmap itself, is what gets returned.
                bitmap = new Bitmap(bitmap, new Size(16, 16));
            }
            return bitmap;
        }

        public override bool ShowSetupDialog(ModuleData data)
        {
            using (FileMenuSetup setup = new FileMenuSetup(data)) {
                // Only an OK close counts as accepted; the using disposes the dialog either way.
                return (setup.ShowDialog() == DialogResult.OK);
            }
        }
    }
}
