/*
 * A plain Button subclass with no added members; FocuslessButton builds on it.
 */
using System.Windows.Forms;

namespace Devart.Shell.Compare
{
	public class FixedButton : Button
	{
	}
}
