using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// SQL completion's host of an editor. The completion engine (020) is not in the build: the
	/// editor is kept as it is, with no completion window attached.
	/// </summary>
	internal class SqlCompleteWindowHostHelper : ISqlCompleteWindowHostHelper
	{
		public SqlCompleteWindowHostHelper(ICodeEditor editor, object form, object environment)
		{
		}

		public void CreateAdapter(object options)
		{
		}

		public void Dispose()
		{
		}
	}
}
