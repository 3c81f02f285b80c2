/*
 * Three image states, numbered from zero: leave, enter, click.
 */
using System.Windows.Forms;
using TalsaZa.ZWheel.Properties;

namespace TalsaZa.ZWheel
{
	public enum ImageType
	{
		MouseLeave = 0,
		MouseEnter,
		MouseClick
	}
}
