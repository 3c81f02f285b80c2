using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TalsaZa.ZWheel.Plugin
{
  [WinToolsAttribute(Resource=typeof (WinTools), PartKey="PluginPart", NameKey="PluginName", NoteKey="PluginNote", IconKey="Ico.Plugin", Version="1,0,0,0")]
  public class WinTools : ModuleBase
  {
    public override string GetPopupText()
    {
      string @string = null;
      int num = 0;
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (WinTools));
      if (((Dictionary<string, object>) this.Data).ContainsKey("ToolType"))
        num = Convert.ToInt32(((Dictionary<string, object>) this.Data)["ToolType"]);
      // Caption keys run WinToolName0 to WinToolName4; an unknown type yields null.
      @string = componentResourceManager.GetString("WinToolName" + ((object) num).ToString());
      return @string;
    }

    /// <summary>
    /// Image keys pair the hover state with the tool type, for example Img.BtnLeave3; other states
    /// return null.
    /// </summary>
    public override Bitmap GetBackImage(ImageType type)
    {
      Bitmap bitmap = (Bitmap) null;
      int num = 0;
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (WinTools));
      if (((Dictionary<string, object>) this.Data).ContainsKey("ToolType"))
        num = Convert.ToInt32(((Dictionary<string, object>) this.Data)["ToolType"]);
      if (type == ImageType.MouseEnter)
        bitmap = (Bitmap) componentResourceManager.GetObject("Img.BtnEnter" + ((object) num).ToString());
      else if (type == ImageType.MouseLeave)
        bitmap = (Bitmap) componentResourceManager.GetObject("Img.BtnLeave" + ((object) num).ToString());
      else if (type == ImageType.MouseClick)
        bitmap = (Bitmap) componentResourceManager.GetObject("Img.BtnClick" + ((object) num).ToString());
      return bitmap;
    }

    public override bool ExecCommand(ModuleArgs args)
    {
      // A module saved without ToolType falls back to tool 0.
      int num1 = 0;
      if (((Dictionary<string, object>) this.Data).ContainsKey("ToolType"))
        num1 = Convert.ToInt32(((Dictionary<string, object>) this.Data)["ToolType"]);
      IntPtr parentWindow = args.ParentWindow;
      // Without a host window there is nothing to act on, yet the command still reports success.
      if (parentWindow != IntPtr.Zero)
      {
        switch (num1)
        {
          case 0:
            // Each case sends WM_SYSCOMMAND (274) with a standard SC_ code as wParam; OR with 0
            // leaves it unchanged.
            uint num2 = 61472 | 0U;
            int num3 = 0;
            NativeMethods.SendMessage(parentWindow, 274U, num2, num3);
            break;
          case 1:
            uint num4 = 61728 | 0U;
            int num5 = 0;
            NativeMethods.SendMessage(parentWindow, 274U, num4, num5);
            break;
          case 2:
            uint num6 = 61488 | 0U;
            int num7 = 0;
            NativeMethods.SendMessage(parentWindow, 274U, num6, num7);
            break;
          case 3:
            uint num8 = 61536 | 0U;
            int num9 = 0;
            NativeMethods.SendMessage(parentWindow, 274U, num8, num9);
            break;
          case 4:
            // Index -20 is GWL_EXSTYLE; bit 8 is WS_EX_TOPMOST, so the check decides which way to
            // toggle.
            int num10 = NativeMethods.GetWindowLongW(parentWindow, -20);
            IntPtr num11;
            if ((num10 & 8) == 0)
              num11 = new IntPtr(-1);
            else
              num11 = new IntPtr(-2);
            // Flags 19 keep size, position and activation, so only the z-order changes; -1 puts
            // the window on top, -2 removes that.
            NativeMethods.SetWindowPos(parentWindow, num11, 0, 0, 0, 0, 19U);
            break;
        }
      }
      return true;
    }
  }
}
