/*
 * Implements a wheel-menu module whose behaviour is chosen by the integer stored under "ToolType"
 * in Data, which defaults to 0 when the key is absent. The same number selects the popup text, the
 * three button images and the action run on the parent window. GetPopupText and GetBackImage build
 * resource names by appending the number, as in "WinToolName2" or "Img.BtnClick2". ExecCommand
 * acts through NativeMethods on the window handle it is given.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalsaZa.ZWheel.Plugin
{
  [WinToolsAttribute(Resource=typeof (WinTools), PartKey="PluginPart", NameKey="PluginName", NoteKey="PluginNote", IconKey="Ico.Plugin", Version="1,0,0,0")]
  public class WinTools : ModuleBase
  {
    public override string GetPopupText()
    {
      int toolType = 0;
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (WinTools));
      // Convert.ToInt32 throws on a non-numeric stored value, so a bad setting surfaces as an
      // exception rather than falling back to 0.
      if (this.Data.ContainsKey("ToolType"))
        toolType = Convert.ToInt32(this.Data["ToolType"]);
      // GetString returns null when no resource has that name, for example with a ToolType of 7.
      return componentResourceManager.GetString("WinToolName" + toolType.ToString());
    }

    public override Bitmap GetBackImage(ImageType type)
    {
      Bitmap bitmap = null;
      int toolType = 0;
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (WinTools));
      if (this.Data.ContainsKey("ToolType"))
        toolType = Convert.ToInt32(this.Data["ToolType"]);
      // Any other ImageType leaves bitmap null.
      if (type == ImageType.MouseEnter)
        bitmap = (Bitmap) componentResourceManager.GetObject("Img.BtnEnter" + toolType.ToString());
      else if (type == ImageType.MouseLeave)
        bitmap = (Bitmap) componentResourceManager.GetObject("Img.BtnLeave" + toolType.ToString());
      else if (type == ImageType.MouseClick)
        bitmap = (Bitmap) componentResourceManager.GetObject("Img.BtnClick" + toolType.ToString());
      return bitmap;
    }

    public override bool ExecCommand(ModuleArgs args)
    {
      int toolType = 0;
      if (this.Data.ContainsKey("ToolType"))
        toolType = Convert.ToInt32(this.Data["ToolType"]);
      IntPtr parentWindow = args.ParentWindow;
      // With no parent window nothing is sent, yet the method still reports success.
      if (parentWindow != IntPtr.Zero)
      {
        // Values outside 0 to 4 match no case and do nothing.
        switch (toolType)
        {
          case 0:
            // Each case sends WM_SYSCOMMAND (274) with a standard SC_ code as wParam.
            NativeMethods.SendMessage(parentWindow, 274U, 61472U, 0);
            break;
          case 1:
            NativeMethods.SendMessage(parentWindow, 274U, 61728U, 0);
            break;
          case 2:
            NativeMethods.SendMessage(parentWindow, 274U, 61488U, 0);
            break;
          case 3:
            NativeMethods.SendMessage(parentWindow, 274U, 61536U, 0);
            break;
          case 4:
            // Reads the window long at index -20 and tests bit 8, choosing insert-after handle -1
            // when the bit is clear and -2 when it is set.
            int exStyle = NativeMethods.GetWindowLongW(parentWindow, -20);
            IntPtr insertAfter;
            if ((exStyle & 8) == 0)
              insertAfter = new IntPtr(-1);
            else
              insertAfter = new IntPtr(-2);
            NativeMethods.SetWindowPos(parentWindow, insertAfter, 0, 0, 0, 0, 19U);
            break;
        }
      }
      // Returns true on every path, including when nothing was done.
      return true;
    }
  }
}
