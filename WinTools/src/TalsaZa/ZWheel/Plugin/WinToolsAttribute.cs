/*
 * Gives the host the module's list icon and setup dialog. The icon is the "Img.BtnEnter" image for
 * the stored ToolType, shrunk to 16x16, and setup edits the same ModuleData in a modal
 * WinToolsSetup dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace TalsaZa.ZWheel.Plugin
{
	public class WinToolsAttribute : ModuleInfoAttribute
	{
		public override Bitmap GetButtonBitmap(ModuleData data)
		{
			Bitmap bitmap = null;
			int toolType = 0;
			ComponentResourceManager resources = new ComponentResourceManager(typeof(WinTools));
			if (data.ContainsKey("ToolType"))
			{
				toolType = Convert.ToInt32(data["ToolType"]);
			}
			// Resources are read through the WinTools type, so this shares images with
			// GetBackImage; a ToolType of 3 loads "Img.BtnEnter3".
			bitmap = (Bitmap)resources.GetObject("Img.BtnEnter" + toolType);
			if (bitmap != null)
			{
				// Scaled to 16x16 for the button list, the full-size image released; a missing
				// image stays null.
				using (Bitmap source = bitmap)
				{
					bitmap = new Bitmap(source, new Size(0x10, 0x10));
				}
			}
			return bitmap;
		}

		public override bool ShowSetupDialog(ModuleData data)
		{
			using (WinToolsSetup setup = new WinToolsSetup(data))
			{
				// Returns true only when the dialog closes with OK; the using block disposes of
				// the form once ShowDialog returns.
				return (setup.ShowDialog() == DialogResult.OK);
			}
		}
	}
}
