using System.Drawing;
using Devart.Shell;

namespace Devart.SytaTor.SqlComplete.Core.ContextDetection
{
	/// <summary>
	/// Detects the context at a caret (X column, Y line) of an editor's lines.
	/// </summary>
	public interface IContextHelper
	{
		EntireContext GetContext(IStringListEx lines, Point caret, ISqlCompleteEnvironmentDescriptor environment);
	}
}
